/*
 * Enlarges a gem sprite while it is hovered. MouseOver sets a flag that the next Update consumes
 * by jumping the extra scale to 0.2; without the flag, the extra scale shrinks by elapsed time
 * down to zero.
 */
using UnityEngine;

namespace Match3
{
    public class GemBaseView : MonoBehaviour
    {
        public tk2dSprite gemPiece;
        private const float kMaxScale = 0.2f;
        private float m_Scale;
        private bool m_ScaleUpFlag;

        private void UpdateScale()
        {
            if (m_ScaleUpFlag)
            {
                m_Scale += Time.deltaTime;
                m_Scale = kMaxScale;
            }
            else
            {
                m_Scale -= Time.deltaTime;
            }
            m_Scale = Mathf.Clamp(m_Scale, 0, kMaxScale);
            // The flag clears every frame, so MouseOver must be called each frame to hold the gem
            // at 1.2 scale; after that stops, it shrinks from 1.2 back to 1.0 in 0.2 s.
            m_ScaleUpFlag = false;
            transform.localScale = new Vector3(1 + m_Scale, 1 + m_Scale, 1);
        }


        public bool IsActive()
        {
            return false;
        }

        public void Landed()
        {
        }

        public void Show()
        {
            gemPiece.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        }

        public void Hide()
        {
        }

        public void MouseOver()
        {
            m_ScaleUpFlag = true;
        }

        public void Update()
        {
            UpdateScale();
        }
    }
}
