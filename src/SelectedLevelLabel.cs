/*
 * Shows the current user's current level every frame, counted from one.
 */
using UnityEngine;

public class SelectedLevelLabel : MonoBehaviour 
{
    private UILabel myLevelNumberLabel;

    private PlayerData m_PlayerData;

    void Start ()
    {
        myLevelNumberLabel = GetComponent<UILabel>();
        m_PlayerData = Databases.instance.playerManager.CurrentUser;
    }

    void Update ()
    {
        // The stored level is zero-based, so level 0 displays as "1".
        myLevelNumberLabel.text = (m_PlayerData.GetCurrentLevel()+1).ToString();
    }
}
