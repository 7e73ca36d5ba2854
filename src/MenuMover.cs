/*
 * Slides this menu sideways to the x of showPos or hidePos over 0.6s, keeping its own y, and plays
 * the matching show or hide sound. Unlike InputBoxMover it does not stop a running tween first.
 */
using UnityEngine;
using Holoville.HOTween;

public class MenuMover : MonoBehaviour
{
    #region Inspector Variables

    [SerializeField]
    private GameObject showPos;
    [SerializeField]
    private GameObject hidePos;    

    #endregion

    
    #region Functions

    public void TweenDialog(bool shouldTweenIn)
    {
        Vector3 finalPos;
        if (shouldTweenIn)
        {
            finalPos = showPos.transform.position;
            SoundManager.PlaySFX("UI_DialogShow");
        }
        else
        {
            finalPos = hidePos.transform.position;
            SoundManager.PlaySFX("UI_DialogHide");
        }
        finalPos.y = transform.position.y;
        HOTween.To(transform, 0.6f, new TweenParms().Prop("position", finalPos).Ease(EaseType.EaseInOutSine));
    }
    #endregion
}
