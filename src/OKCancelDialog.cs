/*
 * A two-button message dialog. Show sets the texts and stores the callbacks, then slides the
 * dialog to the world origin. Either button runs its callback, if one was given, and slides the
 * dialog back.
 */
using UnityEngine;
using Holoville.HOTween;

public class OKCancelDialog : MonoBehaviour
{

    public UILabel messageText;
    public UILabel okButtonLabel;
    public UILabel cancelButtonLabel;
    public string enterBinding;
    public string escapeBinding;
    public string releaseEnterBinding;
    public string releaseEscapeBinding;

    private Vector3 startPos;

    private event System.Action yes;
    private event System.Action cancel;

    // Use this for initialization
    private void Start()
    {
        // The hidden position keeps the current x and z but uses y 0; doShow and doHide tween
        // between it and the origin.
        startPos = new Vector3(transform.position.x, 0, transform.position.z);
    }

    private void doHide()
    {
        HOTween.To(this.transform, 0.6f, new TweenParms().Prop("position",startPos).Ease(EaseType.EaseInOutQuart));
    }

    private void doShow()
    {
        // Snapping to the hidden position first means each Show slides in from the same place.
        transform.position = startPos;
        HOTween.To(transform, 0.6f, new TweenParms().Prop("position", Vector3.zero).Ease(EaseType.EaseInOutQuart));
    }

    public void Show(string message, string okText, string cancelText, System.Action yesCB, System.Action cancelCB)
    {
        messageText.text = message;
        okButtonLabel.text = okText;
        cancelButtonLabel.text = cancelText;
        // These assignments replace any earlier callbacks, so only the last Show's handlers run.
        yes = yesCB;
        cancel = cancelCB;
        doShow();
    }

    public void onYes()
    {
        if (yes != null)
        {
            yes();
        }
        doHide();
    }

    public void onCancel()
    {
        if (cancel != null)
        {
            cancel();
        }
        doHide();
    }
}
