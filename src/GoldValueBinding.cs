/*
 * Shows the current user's coin count on the attached label, zero-padded to six digits, refreshed
 * every frame.
 */
using UnityEngine;

public class GoldValueBinding : MonoBehaviour
{
	private PlayerData m_User;


	private UILabel my_Label;

	void Start ()
	{
		m_User = Databases.instance.playerManager.CurrentUser;
		Debug.Log("Name of user: "+m_User.Name);
		my_Label = GetComponent<UILabel>();
	}


	// Update is called once per frame
	void Update ()
	{
		// PadLeft only pads, so 42 shows as 000042 and larger counts are never cut.
		my_Label.text = m_User.GetCoins().ToString().PadLeft(6,'0');
	}
}
