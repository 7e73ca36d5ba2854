/*
 * Drives the user-editing dialog. On enable it builds one label per stored user under the scroll
 * panel and selects the current user. Clicking a label switches the current user and refreshes the
 * bottom bar. totalUsers keeps the labels in display order, and that order sets each label's ourID
 * and vertical slot. Deletion goes through a confirmation dialog, removes the label and re-stacks
 * the rest. Disabling destroys all labels, so the next enable rebuilds them from the player
 * manager.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class EditUsers : MonoBehaviour
{
    [SerializeField]
    private MenuMover mainMenu;
    [SerializeField]
    private InputBoxMover editMenu;
    [SerializeField]
    private GameObject instantiateUser;
    [SerializeField]
    private GameObject scrollPanel;
    [SerializeField]
    private LabelNameSet bottomBar;
    [SerializeField]
    private AddNewUser NewUserDialog;
    [SerializeField]
    private OKCancelDialog confirmationDialog;

    private GameObject currentSelectedUser;
    /// <summary>
    /// Labels in display order; a label's index matches its ourID and slot, which AddUser and
    /// RearrangeList maintain.
    /// </summary>
    private List<GameObject> totalUsers = new List<GameObject>();

    PlayerManager m_PlayerManager;

    public void UserClicked(GameObject selectedObj)
    {
        currentSelectedUser = selectedObj;

        // change color of this label
        BroadcastMessage("UserChosen", selectedObj.GetComponent<UserEditLabel>().ourID,
            SendMessageOptions.DontRequireReceiver);
        if (currentSelectedUser)
        {
            // The label's text serves as the user name given to the player manager.
            m_PlayerManager.SwitchToUser(currentSelectedUser.GetComponent<UILabel>().text);
            bottomBar.ChangeUserName();
        }
    }

    private IEnumerator StartHide()
    {
	// Each half-second wait lets one tween finish before the next starts. Disabling at the end
	// triggers OnDisable, which destroys every label.
	editMenu.TweenDialog(false);
	yield return new WaitForSeconds(0.5f);
	mainMenu.TweenDialog(true);
	yield return new WaitForSeconds(0.5f);
	gameObject.SetActive(false);
	yield return null;
    }

    public void HideDialog()
    {
	// Started by string name, so StopCoroutine("StartHide") can stop it.
	StartCoroutine("StartHide");
    }

    public GameObject AddUser(string userName)
    {
        GameObject go = (GameObject)Instantiate(instantiateUser);
        go.transform.parent = scrollPanel.transform;
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        // start at the top and scroll down, one label height per user
        go.transform.localPosition = new Vector3(0, -(go.GetComponent<UILabel>().height * totalUsers.Count), 0);
        go.GetComponent<UILabel>().text = userName;
        // Example: with two labels already present, a third gets ourID 2 and sits at y = -2 ×
        // label height.
        go.GetComponent<UserEditLabel>().ourID = totalUsers.Count;
        totalUsers.Add(go);
        return go;
    }

    public void AddButtonPressed()
    {
        NewUserDialog.gameObject.SetActive(true);
    }

    public void SwitchButtonPressed()
    {
        if (currentSelectedUser)
        {
            m_PlayerManager.SwitchToUser(currentSelectedUser.GetComponent<UILabel>().text);
            bottomBar.ChangeUserName();
        }
    }

    public void DeleteButtonPressed()
    {
        if (m_PlayerManager.CurrentUser != null)
        {
            confirmationDialog.Show("Are you sure you want to delete this profile?", "OK", "Cancel",
                delegate { GameObject.Find("editUserDialog").GetComponent<EditUsers>().DoDelete(); }, null);
        }
    }
    
	public void DoneButtonPressed()
	{
		// With no users left, the dialog stays open and the add panel is forced open with a
		// message, so the user cannot leave with zero users.
		if(m_PlayerManager.GetUserCount() > 0){
			if(NewUserDialog.gameObject.activeSelf)
			{
				NewUserDialog.gameObject.SetActive(false);
			}
			HideDialog();
		}else{
			AddButtonPressed();
			NewUserDialog.SetUserMessage("You must have at least one user.");
		}
	}

    public void DoDelete()
    {
        if (currentSelectedUser)
        {
            // The label is removed only if the manager reports success; the selection is cleared
            // and the list re-stacked either way.
            if (m_PlayerManager.DeleteUser(currentSelectedUser.GetComponent<UILabel>().text))
            {
                bottomBar.ChangeUserName();
                totalUsers.Remove(currentSelectedUser);
                Destroy(currentSelectedUser);
            }
            currentSelectedUser = null;
            RearrangeList();
        }
    }

    // updates the positions in the list to fill in the gap if something were deleted
    private void RearrangeList()
    {
        int count = 0;
        foreach (GameObject go in totalUsers)
        {
            // Read after deletion, so it names whichever user is current now; clicking that label
            // keeps the highlight and bottom bar in step.
            var currentUserName = m_PlayerManager.CurrentUser.Name;
            // Example: after deleting the middle of three labels, the last one tweens from slot 2
            // to y = -height over 0.3 seconds and takes ourID 1.
            TweenPosition.Begin(go, .3f, new Vector3(0, -go.GetComponent<UILabel>().height * count, 0));
            go.GetComponent<UserEditLabel>().ourID = count;
            count++;
            // check for currentUser and update so that highlight is in the correct cell
            if (go.GetComponent<UILabel>().text == currentUserName)
            {
                UserClicked(go);
            }
        }
    }

    void OnDisable()
    {
        // Empties the list as well as destroying the labels, so OnEnable re-adds them without
        // duplicates or stale slots.
        while (totalUsers.Count > 0)
        {
            Destroy(totalUsers[0]);
            totalUsers.RemoveAt(0);
        }
    }

    void OnEnable()
    {
        m_PlayerManager = Databases.instance.playerManager;
        var users = m_PlayerManager.GetUserNames();
        foreach (var user in users)
        {
            var go = AddUser(user);
            // Only the label matching the current user is clicked, which sets the selection and
            // broadcasts its highlight.
            if (user == m_PlayerManager.CurrentUser.Name)
            {
                UserClicked(go);
            }
        }
    }
}
