/*
 * On click, swaps the first-user dialog for the edit-user dialog: it hides the first-user panel,
 * slides the main menu out and the edit box in, then shows the edit panel.
 */
using UnityEngine;

public class UserChangeButton : MonoBehaviour
{
    #region Inspector Variables

    [SerializeField]
    private GameObject ourBar;
    [SerializeField]
    private InputBoxMover editBox;
    [SerializeField]
    private GameObject firstUserDialog;   
    [SerializeField]
    private GameObject editUserDialog;
    [SerializeField]
    private MenuMover mainMenu;

    #endregion
    

    #region Functions

    void OnClick()
    {
        firstUserDialog.SetActive(false);
        mainMenu.TweenDialog(false);
        editBox.TweenDialog(true);
        editUserDialog.SetActive(true);
    }

    #endregion

    #region MonoBehaviour Functions

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    #endregion        
}
