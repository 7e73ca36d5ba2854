/*
 * Scene component that lazily builds and caches the player manager, the buildings database and the
 * settings database, each on its first property access. The buildings database reads the player
 * manager's current user, so touching it first also triggers player loading. Inspector flags
 * decide whether stored data is wiped and whether a fixed default user is recreated.
 */
using UnityEngine;

public class Databases : MonoBehaviour {

	public bool m_DisableDefaultUser = false;
	public bool m_ForceDefaultUser = true;
	public bool wipeDataAtStart = false;

	private void createDefaultUser() {
		Debug.Log ("Creating default user");
		// _playerManager is already assigned when the getter calls this, so the property returns
		// the cached object instead of recursing.
		var playerManager = this.playerManager;
		if(playerManager.UserExists("Default"))
		{
			playerManager.DeleteUser("Default");
		}
		playerManager.AddNewUser("Default");
		playerManager.SwitchToUser("Default");
		playerManager.CurrentUser.AddCoins(500000);
		playerManager.CurrentUser.UnlockLevel(200);
		playerManager.CurrentUser.SetCurrentLevel(2);
		playerManager.Save(false);
	}

	/// <summary>
	/// Looks the object up by the name Databases on every access and returns null if it is absent.
	/// </summary>
	public static Databases instance
	{
		get{
			GameObject go = GameObject.Find("Databases");
			if(go == null) return null;
			return go.GetComponent<Databases>();
		}
	}

	void Start () {
	}
	
#region Player Manager
	private PlayerManager _playerManager = null;
	public PlayerManager playerManager
	{
		get{
			if(_playerManager==null)
			{
				_playerManager = new PlayerManager("game");
				if(wipeDataAtStart)
				{
					PlayerPrefs.DeleteAll();
					_playerManager.Save(true);
				}
				_playerManager.Load();

				{
					if(!m_DisableDefaultUser && m_ForceDefaultUser)
					{
						createDefaultUser();
					}
				}
				if(DataCapture.enable_cheat && _playerManager.CurrentUser != null) // extra coins for cheat
				{
					_playerManager.CurrentUser.AddCoins(100000);
				}
			}
			return _playerManager;
		
		} // end of get
	} // end of player
#endregion

#region Buildings Database
	private NewBuildings _buildings = null;
	public NewBuildings buildingsDatabase
	{
		get{
			if(_buildings==null)
			{
				_buildings = new NewBuildings(playerManager.CurrentUser);
				// With the default user forced, the list is rebuilt every time, discarding stored
				// purchase states.
				if(m_ForceDefaultUser)
				{
					_buildings.loadDefaults();
				}
				else
				{
					_buildings.Load();
				}
			}
			return _buildings;
		}
	}
#endregion

#region Menu Choices
	
	private SettingsDatabase _settings = null;
	public SettingsDatabase Settings 
	{
		get {
			if(_settings == null)
			{
				_settings = new SettingsDatabase();
				if(wipeDataAtStart)
				{
					_settings.Save(true);
				}
				_settings.Load();
			}
			return _settings;


		}
	}
	
	#endregion
} // end of databases
