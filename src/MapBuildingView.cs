/*
 * Fades a map building's image and upgrade glow in and out. The building's collider and ambient
 * particles follow its shown or hidden state. Hover events come back to the BuildingController
 * found among its parents.
 */
using UnityEngine;

public class MapBuildingView : MonoBehaviour
{
    public UISprite m_BuildingImage;
	public UISprite m_BuildingGlow;
	public GameObject AmbientParticles;
    private bool visible = false;

    internal void ShowFirst()
    {
        // Half-visible preview: the image fades to 0.4 alpha, unlike the full alpha set by Show.
        TweenAlpha.Begin(m_BuildingImage.gameObject, 0.2f, 0.4f);
    }

    internal void HideFirst()
    {
        TweenAlpha.Begin(m_BuildingImage.gameObject, 0.6f, 0f);
    }

    internal void ShowUpgrade()
    {
        TweenAlpha.Begin(m_BuildingGlow.gameObject, 0.2f, 0.8f);
    }

    internal void HideUpgrade()
    {
        TweenAlpha.Begin(m_BuildingGlow.gameObject, 0.6f, 0f);
    }

    internal void Show(bool doTween)
    {
        if (doTween)
        {
            // A two-second fade; visibility and the collider switch at once, not when the fade
            // ends.
            TweenAlpha.Begin(m_BuildingImage.gameObject, 2, 1f);
        }
        else
        {
            m_BuildingImage.alpha = 1f;
        }
        visible = true;
        // The collider is on only while shown, so a hidden building takes no hover or click.
        m_BuildingImage.collider.enabled = true;
        if(AmbientParticles != null)
		{
			AmbientParticles.SetActive(true);
		}
    }

    internal void Hide(bool doTween)
    {
        if (doTween)
        {
            TweenAlpha.Begin(m_BuildingImage.gameObject, 2, 0f);
        }
        else
        {
            m_BuildingImage.alpha = 0f;
        }
        visible = false;
        m_BuildingImage.collider.enabled = false;
        if(AmbientParticles != null)
		{
			AmbientParticles.SetActive(false);
		}
    }

    internal BoxCollider GetCollider()
    {
        return m_BuildingImage.collider as BoxCollider;
    }

    private void OnHover(bool isOver)
    {
        if (isOver)
        {
            NGUITools.FindInParents<BuildingController>(gameObject).StartHover();
        }
        else
        {
            NGUITools.FindInParents<BuildingController>(gameObject).EndHover();
            // Leaving the building also fades the upgrade glow, so a glow shown during hover does
            // not linger.
            HideUpgrade();
        }
    }

    private void Start()
    {
        // Start applies the state without a tween. If Show ran before Start, visible is already
        // true, so the image snaps to full alpha. Otherwise it starts hidden.
        if (visible)
        {
            Show(false);
        }
        else
        {
            Hide(false);
        }
    }
}
