/*
 * Links the map screen's relaxed-mode toggle to the current user's timed setting, with relaxed
 * meaning not timed, and shows that user's score for the current level every frame.
 */
using UnityEngine;

public class MapScreenBar : MonoBehaviour 
{
	
	public UIToggle relaxedModeToggle;
	public UILabel scoreLabel;
	
	private PlayerManager m_PlayerManager;
	private bool m_Inited = false;

	public void onRelaxedToggled()
	{
		readFromUI();
	}
	
	private void writeToUI()
	{
		relaxedModeToggle.value = !Databases.instance.playerManager.CurrentUser.IsTimed;
	}
	
	private void readFromUI()
	{
		// m_PlayerManager is set only in Start, so no write or save happens before then.
		if(m_Inited)
		{
			m_PlayerManager.CurrentUser.IsTimed = !relaxedModeToggle.value;
            m_PlayerManager.Save(false);
		}
	}
	
	void Update() 
	{
        PlayerData.LevelScoreInfo stats = m_PlayerManager.CurrentUser.GetLevelStats(m_PlayerManager.CurrentUser.GetCurrentLevel());
        scoreLabel.text = stats.score.ToString();
	}
	
	void Start ()
	{
		m_PlayerManager = Databases.instance.playerManager;
		writeToUI();
		m_Inited = true;
	}
}
