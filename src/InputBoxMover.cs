/*
 * Slides a dialog box sideways between a shown and a hidden x position, keeping its own y. The
 * shown position is read from mainMenu in Start, which FirstTimeUser also calls directly; hasSet
 * makes the first call the only one that records it.
 */
using UnityEngine;
using Holoville.HOTween;

public class InputBoxMover : MonoBehaviour
{
    #region Inspector Variables

    [SerializeField]
    private GameObject mainMenu;
    [SerializeField]
    private GameObject hidePos;
    [SerializeField]
    private SettingsMenu settingsDialog;
    [SerializeField]
    private string enterBinding;
    [SerializeField]
    private string escapeBinding;

    #endregion

    #region Variables

    Vector3 menuStartPos;
    bool hasSet = false;
    Tweener ourTweener;

    #endregion

    #region Functions
        
    public void TweenDialog(bool shouldTweenIn)
    {
        // Killing the running tween stops an earlier in or out move from fighting this one.
        if (ourTweener != null)
        {
            ourTweener.Kill();
        }
        Vector3 finalPos;
        if (shouldTweenIn)
        {
            finalPos = menuStartPos;
        }
        else
        {
            finalPos = hidePos.transform.position;
        }
        // Height is taken from the box itself, so only x and z change.
        finalPos.y = transform.position.y;
        ourTweener = HOTween.To(transform, 0.6f, new TweenParms().Prop("position", finalPos).Ease(EaseType.EaseInOutSine));
    }
    #endregion

    #region MonoBehaviour Functions

    public void Start()
    {
        if (!hasSet)
        {
            menuStartPos = mainMenu.transform.position;
            hasSet = true;
        }
    }

    void Update()
    {
    }

    #endregion        
}
