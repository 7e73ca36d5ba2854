/*
 * At scene start, picks the player's current level, instantiates it and hands it to the level
 * controller. The prefab comes from Levels by index, or DefaultLevel past the end of that list.
 * When the LB_levelData JSON has an entry for the level, the prefab named there under
 * Resources/Levels is used instead, and that entry is passed to StartLevel. The background sprite
 * is chosen from Backgrounds by the same level index.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class GameLevelLoader : MonoBehaviour 
{

	public bool isEditorScreen = false;
	public LevelController m_LevelController;
	public GameObject m_CurrentLevel;
	public GameObject[] Levels;
	public GameObject DefaultLevel;

    public GameObject LevelOverride;
    
    public tk2dSprite bgSprite;
    public LevelBackground[] Backgrounds;

	public int infoCurrentLevel;

    /// <summary>
    /// Backgrounds must be in ascending firstLevel order: the loop keeps the last entry starting at
    /// or below cLevel, e.g. entries starting at 0 and 10 give the second for level 12 and the
    /// first for level 5; if every entry starts above cLevel, the first is used.
    /// </summary>
    void setBackground(int cLevel)
    {
        if (Backgrounds.Length > 0)
        {
            LevelBackground bg = Backgrounds[0];
            foreach (LevelBackground lBg in Backgrounds)
            {
                if (lBg.firstLevel > cLevel)
                    break;
                bg = lBg;
            }
            bgSprite.SetSprite(bg.background);
        }
    }

	// Use this for initialization
	void Start () {

		// Editor screens skip loading a level.
		if( isEditorScreen )return;
        
		PlayerData player = Databases.instance.playerManager.CurrentUser;
		// The JSON is keyed by 1-based level number while GetCurrentLevel is 0-based, so level 0
		// reads key 1. A missing key leaves leveldata null and the level from Levels.
		int clevel = player.GetCurrentLevel () + 1;
		TextAsset textAsset = Resources.Load("LB_levelData") as TextAsset;
		Dictionary<int, M3GameLevel.LevelData> myDictionary = JsonConvert.DeserializeObject<Dictionary<int, M3GameLevel.LevelData>>(textAsset.text);
		M3GameLevel.LevelData leveldata = myDictionary.ContainsKey( clevel ) ? myDictionary[clevel] : null;

		// Indexes at or beyond the end of Levels fall back to DefaultLevel.
		m_CurrentLevel = player.GetCurrentLevel () < Levels.Length ? Levels [player.GetCurrentLevel ()] : DefaultLevel;
        setBackground(player.GetCurrentLevel());
		infoCurrentLevel = player.GetCurrentLevel ();

		// An entry in the JSON overrides the indexed prefab with Levels/levelName from Resources.
		if( leveldata != null )
		{
			Debug.Log( "Attempting to load: Levels/" + leveldata.levelName );
			m_CurrentLevel = Resources.Load("Levels/"+leveldata.levelName) as GameObject;
		}
		GameObject lvlObject = Instantiate( m_CurrentLevel ) as GameObject;
		// The level number is stored 0-based, as GetCurrentLevel returns it.
		lvlObject.GetComponent<M3GameLevel>().LevelNumber = player.GetCurrentLevel();
		m_LevelController.StartLevel( lvlObject.GetComponent<M3GameLevel>(), player.IsTimed, player.GetHUDPowers(), leveldata );

	}
    
    /// <summary>
    /// The sprite named background applies from level firstLevel onward, until a later entry takes
    /// over.
    /// </summary>
    [System.Serializable]
    public class LevelBackground
    {
        public int firstLevel;
        public string background;
    }

}
