/*
 * A panel for creating a user from a typed name. A name that already exists or is empty is
 * rejected, and the input box's color tween is replayed. A duplicate also shows a message.
 * Otherwise the user is added and made current, the label is appended to the EditUsers list, and
 * both panels are hidden. A relaxed-or-timed dialog then records the choice on the new current
 * user and saves.
 */
using UnityEngine;

public class AddNewUser : MonoBehaviour
{
    [SerializeField]
    private UILabel descriptionText;
    [SerializeField]
    private UIInput inputBox;
    [SerializeField]
    private EditUsers userList;
    [SerializeField]
    private LabelNameSet bottomBar;

    [SerializeField]
    private UILabel notification;

    [SerializeField]
    private OKCancelDialog relaxedOrTimed;

    public void SetUserMessage(string message)
    {
        // Fades the notification to full opacity over one second; OnDisable sets alpha back to 0,
        // so each opening starts with no message visible.
        TweenAlpha.Begin(notification.gameObject, 1f, 1f);

        notification.text = message;
    }

    PlayerManager m_PlayerManager;

    private void OnEnable()
    {
        // Fetched on each enable rather than cached once, so SubmitPressed depends on the panel
        // having been enabled before a submit arrives.
        m_PlayerManager = Databases.instance.playerManager;
        inputBox.isSelected = true;
    }

    void OnDisable()
    {
        inputBox.value = string.Empty;
        inputBox.value = string.Empty;
        notification.alpha = 0;
    }

    public void SubmitPressed()
    {
        var name = inputBox.value;

        // check that they don't already exist
        if (m_PlayerManager.UserExists(name))
        {
            // The duplicate check runs before the empty check, so an empty name is passed to
            // UserExists first.
            SetUserMessage("Username already exists");
            // Rewinding before enabling makes the color flash replay from its start on every
            // rejected submit, even if it played before.
            inputBox.GetComponent<TweenColor>().ResetToBeginning();
            inputBox.GetComponent<TweenColor>().enabled = true;
        }
        // If valid name
        else if (!string.IsNullOrEmpty(name))
        {
            // The user is added before switching, so the name exists when SwitchToUser runs and
            // the bottom bar then shows the new user.
            m_PlayerManager.AddNewUser(name);
            m_PlayerManager.SwitchToUser(name);
            // change name on edit-user button in bottom right corner
            bottomBar.ChangeUserName();

            // remove current panel
            gameObject.SetActive(false);
            // The label goes at the end of the list; HideDialog then tweens the edit menu out and
            // the main menu back in.
            userList.AddUser(name);
            userList.HideDialog();

            // show relaxMode vs. timed dialog
            relaxedOrTimed.Show("Would you like play the game in relaxed mode or timed mode?", "Relaxed", "Timed",
                delegate { m_PlayerManager.CurrentUser.IsTimed = false; m_PlayerManager.Save(false); },
                delegate { m_PlayerManager.CurrentUser.IsTimed = true; m_PlayerManager.Save(false); });
       }
        else
        {
            // An empty name gets only the color flash, with no notification text.
            inputBox.GetComponent<TweenColor>().ResetToBeginning();
            inputBox.GetComponent<TweenColor>().enabled = true;
        }
    }

    public void CancelPressed()
    {
        // remove current panel
        gameObject.SetActive(false);
    }
}
