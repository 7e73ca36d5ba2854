/*
 * Shows the welcome text for the current user and moves the label box. Begin fetches the player
 * manager and starts TweenBox, which refreshes the text through ChangeName, waits 0.3s and then
 * tweens the local position.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class LabelNameSet : MonoBehaviour
{
    #region Inspector Variables

    [SerializeField]
    private UILabel welcomeLabel;

    #endregion

    #region Variables
    private Vector3? startPos = null;
    PlayerManager m_PlayerManager;
    string currentName = string.Empty;

    #endregion

    #region Functions

    IEnumerator ChangeName()
    {
        // Fades out and rewrites the text only when the user differs from the last run or there is
        // no user; the fade back in runs in every case.
        if (m_PlayerManager.CurrentUser != null)
        {
            if (currentName != m_PlayerManager.CurrentUser.Name)
            {
                TweenAlpha.Begin(welcomeLabel.gameObject, 0.3f, 0);
                yield return new WaitForSeconds(0.3f);
                welcomeLabel.text = "Welcome " + m_PlayerManager.CurrentUser.Name;
            }
        }
        else
        {
            TweenAlpha.Begin(welcomeLabel.gameObject, 0.3f, 0);
            yield return new WaitForSeconds(0.3f);
            welcomeLabel.text = "Please create a new user";
        }
        TweenAlpha.Begin(welcomeLabel.gameObject, 0.3f, 1);
        // Remembered so the next call skips the fade when the same user is shown.
        currentName = (m_PlayerManager.CurrentUser != null) ? m_PlayerManager.CurrentUser.Name : string.Empty;
        yield return null;
    }

    public void ChangeUserName()
    {
        StartCoroutine(ChangeName());
    }

    IEnumerator TweenBox(bool shouldTweenIn)
    {
        ChangeUserName();
        yield return new WaitForSeconds(0.3f);
        // The first run records the resting position; later runs reuse it.
        if (startPos == null)
        {
            startPos = transform.localPosition;
        }

        // Tweening in goes to the local origin; tweening out returns to the recorded start
        // position.
        Vector3? targetPos = (!shouldTweenIn && startPos != null) ? startPos : Vector3.zero;
        HOTween.To(transform, 0.3f, new TweenParms().Prop("localPosition", targetPos).Ease(EaseType.EaseOutSine));
    }

    public void Begin(bool shouldTweenIn)
    {
        // Reused once found, so later calls skip the database lookup.
        m_PlayerManager = (m_PlayerManager == null) ? Databases.instance.playerManager : m_PlayerManager;
        StartCoroutine(TweenBox(shouldTweenIn));
    }

    #endregion
}
