/*
 * Fades a full-screen blocker in and out. It starts invisible and inactive; Show enables the
 * Blocker object and tweens the panel alpha to 1 over 0.25s, and Hide tweens it back to 0.
 */
using UnityEngine;
using Holoville.HOTween;

public class BackBlocker : MonoBehaviour
{
    public GameObject Blocker;

    UIPanel myPanel
    {
        get
        {
            return this.GetComponent<UIPanel>();
        }
    }

    void Awake()
    {
        myPanel.alpha = 0;
        Blocker.SetActive(false);
    }

	public void Show()
    {
        Blocker.SetActive(true);
        HOTween.To(myPanel, 0.25f, new TweenParms().Prop("alpha", 1f).Ease(EaseType.EaseInSine));
    }

    public void Hide()
    {
        // Blocker is switched off only in the completion callback, so it keeps catching input
        // until the fade-out ends.
        HOTween.To(myPanel, 0.25f, new TweenParms().Prop("alpha", 0f).Ease(EaseType.EaseInSine).OnComplete(delegate {
            Blocker.SetActive(false);
        }));
    }
}
