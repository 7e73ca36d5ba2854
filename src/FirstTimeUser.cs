/*
 * Drives the start-up user flow on the title screen. Start asks the player manager for its user
 * count: with no users it hides the main UI and slides in the name entry box, otherwise it only
 * refreshes the welcome label. SubmitButtonPressed checks the typed name, adds the user and asks
 * for relaxed or timed play. Either answer starts the ShowGame coroutine, which slides the name
 * box away and brings the menu in. m_PlayerManager is set in Start, so the submit handler relies
 * on Start having run first.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class FirstTimeUser : MonoBehaviour
{
    #region Inspector Variables

    [SerializeField]
    private UIInput inputText;
    [SerializeField]
    private GameObject nameBoxContainer;
    [SerializeField]
    private GameObject UIContainer;
    [SerializeField]
    private GameObject nameBar;    
    [SerializeField]
    private GameObject WelcomeLabel;
    [SerializeField]
    private GameObject firstUserDialog;
    [SerializeField]
    private GameObject editUserDialog;
    [SerializeField]
    private GameObject hidePos;    
    [SerializeField]
    private InputBoxMover inputBox;
    [SerializeField]
    private GameObject confirmDelete;
    [SerializeField]
    private OKCancelDialog relaxedOrTimed;

    #endregion

    #region Variables

    private Vector3 menuStartPos;
    private Vector3 newNameStartPos;
    private PlayerManager m_PlayerManager;

    #endregion    

    #region MonoBehaviour Functions

    // Use this for initialization
    void Start()
    {        
        m_PlayerManager = Databases.instance.playerManager;
        firstUserDialog.SetActive(false);
        editUserDialog.SetActive(false);
        // Recorded before any tween moves the box, so ShowGame can use its y and move the box only
        // sideways.
        newNameStartPos = nameBoxContainer.transform.position;

        if (m_PlayerManager.GetUserCount() == 0)
        {
            BeginFirstUser();
        }
        else
        {
            WelcomeLabel.GetComponent<LabelNameSet>().Begin(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    #endregion  

    #region Functions

    IEnumerator ShowGame()
    {
        Vector3 toPos = hidePos.transform.position;
        toPos.y = newNameStartPos.y;
        // This 0.3s tween is matched by the wait below, so the menu starts moving only once the
        // name box has gone.
        HOTween.To(nameBoxContainer.transform, 0.3f, new TweenParms().Prop("position", toPos).Ease(EaseType.EaseInSine));
        WelcomeLabel.GetComponent<LabelNameSet>().Begin(true);
        yield return new WaitForSeconds(0.3f);
        UIContainer.GetComponent<MenuMover>().TweenDialog(true);
        nameBar.SetActive(true);
        confirmDelete.SetActive(true);
    }

    public void SubmitButtonPressed()
    {
        // An empty name restarts the colour tween on the field as a prompt and submits nothing.
        if (!string.IsNullOrEmpty(inputText.value))
        {
            if (!m_PlayerManager.UserExists(inputText.value))
            {
                m_PlayerManager.AddNewUser(inputText.value);                
                // Both answers set the mode on CurrentUser and then start ShowGame by its string
                // name, so the string must match the coroutine's method name.
                relaxedOrTimed.Show("Would you like play the game in relaxed mode or timed mode?", "Relaxed", "Timed",
                    () => { m_PlayerManager.CurrentUser.IsTimed = false; StartCoroutine("ShowGame"); }, 
                    () => { m_PlayerManager.CurrentUser.IsTimed = true; StartCoroutine("ShowGame"); });                
            }
            else
            {
                inputText.value = "Name already exists...";
            }
        }
        else
        {
            inputText.transform.GetComponent<TweenColor>().ResetToBeginning();
            inputText.transform.GetComponent<TweenColor>().enabled = true;
        }
    }

    void HideUI()
    {
        menuStartPos = UIContainer.transform.localPosition;        
        Vector3 dest = hidePos.transform.position;
        // Only x and z come from hidePos; keeping y moves the container sideways off screen.
        dest.y = UIContainer.transform.position.y;
        UIContainer.transform.position = dest;
    }

    void BeginFirstUser()
    {
        // Start is called directly so the box has its shown position before TweenDialog below
        // tweens to it; the hasSet flag in InputBoxMover makes any later call to Start record
        // nothing.
        inputBox.GetComponent<InputBoxMover>().Start();
        HideUI();
        firstUserDialog.SetActive(true);
        editUserDialog.SetActive(false);
        confirmDelete.SetActive(false);
        inputBox.GetComponent<InputBoxMover>().TweenDialog(true);
        inputText.isSelected = true;
    }

    #endregion
}
