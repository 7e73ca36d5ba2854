/*
 * Drives one match-3 level through intro, play and outro. StartLevel builds fresh stats, creates
 * the gem pool, hands the stats to the UI and the level, and starts the intro coroutine. That
 * coroutine waits on the UI's RunningSequence, then switches to play and activates tutorials.
 * During play, Update steps the level each frame and LateUpdate moves to the outro once the level
 * reports it is done. StopLevel tears all of this down.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class LevelController : MonoBehaviour
{
	public M3GameLevel m_CurrentLevel;
	public IngameUIController m_UIController;
	public IngameDialogs m_Dialogs;
    public M3LevelStats m_CurrentStats;
	public BaseTutorial[] Tutorials;
    public ParrotDialog Dialog;
    public M3Gem[] GemLookups;
	
	/// <summary>
	/// A debug forced completion scores the level number times this value; for example, level 3
	/// gives 600.
	/// </summary>
	static int FORCE_COMPLETE_MULT = 200;
	
	void Start()
	{
        if (Dialog == null)
            throw new UnityException("Have not setup the Dialog data member reference");
	}

    enum LevelState
    {
        none,
        intro,
        ingame,
        outro,
        levelEnd,
    }

    LevelState currentState = LevelState.none;
	
	public bool IsIngame()
	{
		return currentState==LevelState.ingame;
	}

    public void StartLevel(M3GameLevel level, bool isTimed, PlayerData.HUDBonusInfo[] hudPowerInfo, M3GameLevel.LevelData levelData)
    {
		// Only logged: the level still starts, just without HUD powers.
		if( hudPowerInfo == null )
		{
			Debug.LogError("HUD power info is null - this is not allowed unless in edit mode");
		}

        // StopLevel destroys this pool when it exists.
        PoolManager.Pools.Create("Gems");

        m_CurrentStats = new M3LevelStats();

		if( hudPowerInfo != null )
		{
	        m_CurrentStats.SetHUDPowers( hudPowerInfo );
		}
		
		// An untimed level, or one without level data, is given a time of -1.
		m_CurrentStats.SetLevelTime( isTimed && levelData != null ? levelData.time : -1 );

        if(m_UIController != null)
		{
			m_UIController.SetScoreData( m_CurrentStats );
		}

        if (level != null)
        {
			var cPlayerData = Databases.instance.playerManager.CurrentUser;

            m_CurrentLevel = level;
			// Set on the stats before CreateLevel receives them.
			m_CurrentStats._levelNumber = cPlayerData.GetCurrentLevel();
            m_CurrentLevel.CreateLevel(m_UIController, m_CurrentStats, levelData);
            StartCoroutine(runIntro());
        }
        else
        {
            Debug.LogError("LevelController has been passed a null level");
        }
    }
	
	public void StopLevel()
    {
        if (PoolManager.Pools.ContainsKey("Gems"))
        {
            PoolManager.Pools.Destroy("Gems");
        }

        GameObject.DestroyObject(m_CurrentLevel.gameObject);
        m_CurrentLevel = null;
		
		currentState = LevelState.none;
		
		// Stops a pending intro, so it cannot switch to ingame or start a level that is already
		// gone.
		this.StopAllCoroutines();
        if(m_UIController!=null)
			m_UIController.Reset();
    }
	
	IEnumerator runIntro()
    {
        currentState = LevelState.intro;

        if (m_UIController != null)
        {
            m_UIController.PlayIntro();
            // Without a UI controller the intro is skipped and play starts at once.
            while (m_UIController.RunningSequence)
            {
                yield return null;
            }
        }

        currentState = LevelState.ingame;
		// Tutorials are activated from the level's start callback, and null entries in Tutorials
		// are skipped.
		m_CurrentLevel.StartLevel(()=>{
			foreach( BaseTutorial cTutorial in Tutorials )
			{
				if( cTutorial != null )
					cTutorial.TutorialActivate(Dialog, m_CurrentLevel);
			}
		});
    }
	
	#region Helpful debug functionality
	public void Update()
	{
        // The G and J shortcuts are for debug builds only, and only while a level is loaded.
		if( Debug.isDebugBuild && m_CurrentLevel != null )
		{
	        if ((Input.GetKeyDown(KeyCode.G)) && (m_CurrentLevel.IsComplete == false))
	        {
	            m_CurrentLevel.DoComplete(new PlayerData.LevelScoreInfo(){score= m_CurrentLevel.LevelNumber * FORCE_COMPLETE_MULT});
	        }
	        if ((Input.GetKeyDown(KeyCode.J)) && (m_CurrentLevel.IsComplete==false))
	        {
	            m_CurrentStats.AddScore(1000);
	        }
		}
		
        switch (currentState)
        {
            case LevelState.ingame:
				m_CurrentLevel.DoUpdate(Time.deltaTime);
                break;
        }
    }

	public void LateUpdate()
	{
		switch( currentState )
        {
            case LevelState.ingame:
				// A true result from DoLateUpdate marks the level as finished. In the outro state
				// DoLateUpdate is still called each frame, but its result is ignored.
				if( m_CurrentLevel.DoLateUpdate() )
				{
		            currentState = LevelState.outro;
		        }
                break;

		    case LevelState.outro:
				m_CurrentLevel.DoLateUpdate();
                break;
        }
	}

	#endregion
	
	public void SetPaused(bool paused)
	{
		m_CurrentLevel.SetPaused(paused);
	}
}
