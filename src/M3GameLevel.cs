using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Match3;


// This class is responsible for running a match 3 level once it has been generated and is ready to run.
// This includes updating the playing grid, running the match finder to check for completions, spawning
// new gems to replace the old, and smoothing the playing grid (falling of gems, shifting of columns etc)
public class M3GameLevel : MonoBehaviour {

    /// <summary>
    /// The hint delay and the sheen repeat interval, in seconds.
    /// </summary>
    private const float keHINT_PERIOD = 15.0f;
    private const float keSHEEN_PERIOD = 30.0f;

    public static Vector2 kTileSize = new Vector2(66.0f / 100.0f, 66.0f / 100.0f);
    public static Vector2 kHalfTileSize = kTileSize / 2;

    private bool m_LevelRunning = false;
    public bool IsRunning() { return m_LevelRunning; }

    // Convert a local position on the level into grid coordinates
    public static Vector2 LocalposToGrid(Vector3 pos)
    {
        // Rounds to the nearest tile centre, since tile centres sit at whole multiples of
        // kTileSize. For example x = 1.0 gives 1.0 / 0.66 + 0.5 = 2.02, so column 2. The int cast
        // truncates toward zero, so positions just left of or below the origin also map to 0.
        int x = (int)(pos.x / kTileSize.x + 0.5f);
        int y = (int)(pos.y / kTileSize.y + 0.5f);
        return new Vector2(x, y);
    }

    public GoalData[] Goals;
    public tk2dSprite m_BorderPrefab;
    public Match3.CursorBehaviour m_CursorPrefab;
    private Match3.CursorBehaviour m_Cursor;
    public Match3.CursorBehaviour m_CursorSelPrefab;
    private Match3.CursorBehaviour m_CursorSel;

    public bool drawEditorGrid;
    public Vector3 storedPosition;

    [Serializable]
    public class LevelData
    {
        public int goal1;
        public int goal2;
        public int time;
        public int pearl;
        public string levelName;
    }

    [Serializable]
    public class GoalData
    {
        public enum GoalType
        {
            Sand, Collect
        }

        public GoalType Type;        
        public M3Gem Target;
        public int Count;
        
        public M3GemList gemList;
        public Match3.GemGenerator generator;

        public delegate void goalDelegate(M3GameLevel.GoalData self);
        public event goalDelegate onChanged;
        public event goalDelegate onCompleted;

        public GoalData Clone()
        {
            // gemList is not copied here. CreateLevel sets gemList and generator on every goal
            // after the grid objects exist.
            return new GoalData()
            {
                Type=this.Type, Target=this.Target, Count=this.Count, generator=this.generator
            };
        }

        // Merge info about how much sand is left on a tile into the goals system, so 
        // you can set goals on sand on tiles (e.g. clear 10 tiles of sand)
        public void OnUnpainted(int sandRemaining)
        {
            // Completion fires only when a non-zero count reaches zero sand. If the count is
            // already zero, a report of zero sand takes the else branch and only raises onChanged.
            if (Count != 0 && sandRemaining == 0) {
                Count = 0;
                if (onChanged!=null)
                    onChanged(this);
                if (onCompleted!=null)
                    onCompleted(this);
            } else {
                Count = sandRemaining;
                if (onChanged!=null)
                    onChanged(this);
            }
        }

        // When a gem is collected, check the goal is about collecting gems, and check if the
        // gem collected equals the gem that it's aimed at
        public void OnCollect(M3Gem gem)
        {
// The Count > 0 guard means further collections after the goal is met change nothing, so
// onGoalComplete and onCompleted run once per goal.
if (Type == GoalType.Collect && Target.GemID == gem.GemID && Count > 0) {
                Count--;
                if (onChanged!=null)
                    onChanged(this);

                if (Count <= 0) {
                    gem.m_MyBehaviour.onGoalComplete(gem, gemList, generator);

                    if (onCompleted!=null) {
                        onCompleted(this);
                    }
                }
            }
        }
    }


    // The left hand border generated to meet the edge of the grid.
    Transform m_BorderRoot;

    // When the gems are cleared, this flag is set to allow the ending sequence
    // to be triggered
    private bool m_IsComplete = false;
    public bool IsComplete { get { return m_IsComplete; } }

    bool m_IsRefreshing = false;
    bool m_IsFinishing  = false;
    bool m_IsPaused     = false;
    int m_LevelTime     = 0;

    public int LevelTime = 900;
    public int LevelNumber = 0;
    M3Grid m_Grid;
    public M3GemList Gems { get { return m_Gems; } }
    public M3Grid Grid { get { return m_Grid; } }
    public M3GemSpawner Spawner { get { return m_Spawner; } }
    M3GemList m_Gems;
    M3GameGridController m_Controller;
    M3BoardInputTranslator m_Input;
    M3GemSpawner m_Spawner;
    float m_SheenTimer = keSHEEN_PERIOD;

    Match3.GemGenerator m_Generator;


    private bool m_InputEnabled = true;

    public void DoComplete(PlayerData.LevelScoreInfo scoreInfo)
    {
        m_IsComplete = true;
        m_CurrentStats.AddScore(scoreInfo.score);
    }
    
    public void CreateLevel(IngameUIController _uiController, M3LevelStats _currentStats, LevelData _levelData)
    {
        if (_levelData!=null)
        {

            // Goals starts out as the serialized template array. Slot 0 is cloned or reused
            // depending on which of goal1, goal2 and pearl are positive. Where a goal slot is
            // kept, its Count is overwritten from the level data.
            if (_levelData.goal1<=0)
            {
                if (_levelData.goal2<=0 && _levelData.pearl<=0) { Goals = new GoalData[]{}; }
                else { Goals=new GoalData[]{Goals[0].Clone()}; Goals[0].Count=_levelData.goal2; }
            } else {
                if (_levelData.goal2<=0)
                {
                    if (_levelData.pearl<=0) {
                        Goals=new GoalData[]{Goals[0].Clone()};
                        Goals[0].Count=_levelData.goal1;
                    }
                    else {
                        Goals[1] = Goals[0].Clone();
                        Goals[1].Count=_levelData.goal1;
                    }
                }
                else
                {
                    Goals[0].Count=_levelData.goal1;
                    Goals[1].Count=_levelData.goal2;
                }
            }

            // Pearl: Add collect goal
            if (_levelData.pearl > 0) {
                GameObject obj_pearl=Resources.Load("Pearl") as GameObject;

                // A pearl count always takes over slot 0, turning it into a collect goal that
                // targets the loaded Pearl gem.
                Goals[0].Count=_levelData.pearl;
                Goals[0].Target=obj_pearl.GetComponent<M3Gem>();
            }            
            
            LevelTime = _levelData.time;
        }
        else
        {
            Goals = new GoalData[]{};
        }
        uiController = _uiController;

        m_CurrentStats = _currentStats;
        m_CurrentStats._levelName = gameObject.name;

        int levelCoinBonus = 0;
        PlayerData user = null;
        NewBuildings buildings = null;

        if (GameObject.Find("Databases") != null) {

        user=GameObject.Find("Databases").GetComponent<Databases>().playerManager.CurrentUser;
        buildings=GameObject.Find("Databases").GetComponent<Databases>().buildingsDatabase;

        levelCoinBonus=GameCurrency.coinsByEndOfLevel(LevelNumber);

// Only the highest purchased tier of each building counts, because of the else-if chains. The mast
// and goldmine bonuses compound: for a base of 100, mast3 gives 100 + 15 = 115, then goldmine2
// gives 115 + 23 = 138. Each step truncates to int.
if (buildings.IsPurchased(buildings.GetBuilding("mast3")))
{
    levelCoinBonus+=(int)(levelCoinBonus*0.15);
}
else if (buildings.IsPurchased(buildings.GetBuilding("mast2")))
{
    levelCoinBonus+=(int)(levelCoinBonus*0.1);
}
else if (buildings.IsPurchased(buildings.GetBuilding("mast1")))
{
    levelCoinBonus+=(int)(levelCoinBonus*0.05);
}
if (buildings.IsPurchased(buildings.GetBuilding("goldmine2")))
{
    levelCoinBonus+=(int)(levelCoinBonus*0.2);
}
else if (buildings.IsPurchased(buildings.GetBuilding("goldmine1")))
{
    levelCoinBonus+=(int)(levelCoinBonus*0.1);
}
// Jewellers raise the score multiplier instead of coins, again using only the highest tier owned.
if (buildings.IsPurchased(buildings.GetBuilding("jewellers3")))
{
    _currentStats.AddMultiplier(0.2f);
}
else if (buildings.IsPurchased(buildings.GetBuilding("jewellers2")))
{
    _currentStats.AddMultiplier(0.15f);
}
else if (buildings.IsPurchased(buildings.GetBuilding("jewellers1")))
{
    _currentStats.AddMultiplier(0.1f);
}

        // The bonus first has the player's collected coins removed and is then divided by
        // GoldCoinValue with integer division, so any remainder is dropped. A result of zero or
        // less means no coin bonus gems.
        levelCoinBonus=levelCoinBonus-user.GetCoinsCollected();
        levelCoinBonus=levelCoinBonus/GameCurrency.GoldCoinValue;

        }

        if (user != null)
            m_CurrentStats._playerName = user.Name;

        m_Generator = GetComponent<Match3.GemGenerator>();

        // Initialize the gem generator (passing the amount of bonus gems for refresh) and pass the current
        // Level data to it.
        m_Generator.OnLevelStart(transform, levelCoinBonus, buildings, _levelData);

        // Initialize the level controller components
        m_Cursor = Instantiate(m_CursorPrefab) as Match3.CursorBehaviour;
        m_CursorSel = Instantiate(m_CursorSelPrefab) as Match3.CursorBehaviour;
        m_Cursor.transform.parent = transform;
        m_CursorSel.transform.parent = transform;
        // Both cursors start far outside the board so they stay out of view until input moves
        // them.
        m_Cursor.transform.position = new Vector3(100,100,0);
        m_CursorSel.transform.position = new Vector3(100,100,0);
        m_Grid = new M3Grid(100, 100, m_CurrentStats);
        m_Gems = new M3GemList();
        m_Controller = new M3GameGridController(m_Grid, m_Cursor, m_CursorSel);
        m_Input = new M3BoardInputTranslator(Vector2.zero, kTileSize);
        m_Spawner = new M3GemSpawner(m_Grid, m_Generator);

        // This runs after m_Gems and m_Generator are created, because OnCollect passes them on
        // when a collect goal completes.
        foreach (var goal in Goals)
        {
            goal.generator = m_Generator;
            goal.gemList = m_Gems;
        }
        // See if Generators need to do anything right before regular preGenerate
	    BroadcastMessage("onPrePreGenerateLevel", gameObject, SendMessageOptions.DontRequireReceiver);

	    // Prepare level by telling extension to do its thing
	    BroadcastMessage("onPreGenerateLevel", gameObject, SendMessageOptions.DontRequireReceiver);

	    // Create a tile border
        m_BorderRoot = m_Grid.CreateBorder(m_BorderPrefab);;
        m_BorderRoot.parent = transform;
        m_BorderRoot.localPosition = new Vector3(0,-10,0);
    }

    public void onComplete()
    {
        m_IsComplete = true;
        return;
    }


    // Clear the bonus gems on the board, and wait for all the gems to stabilize
    IEnumerator levelEndSequence()
    {
        m_IsFinishing = true;

        // Set off all the bonus gems
        bool bonusExists = false;
        // Only one bonus gem is set off per pass, and the loop breaks straight away because
        // destroying a square changes the gem list being enumerated. The 0.5 s wait lets each
        // blast and its chain reactions play out before the list is scanned again. The loop ends
        // only after a pass finds no live bonus gem.
        do {
            bonusExists = false;
            foreach (M3Gem cGem in m_Gems.m_Gems) {
                if (cGem.m_MyBehaviour.IsBonus() && cGem.IsAlive) {
                    bonusExists = true;
                    m_Grid.DestroySquare((int)cGem.GridPosition.x, (int)cGem.GridPosition.y, 1, true);
                    break;
                }
            }
            yield return new WaitForSeconds(0.5f);
        } while (bonusExists);

        // While there are still gems are moving around, wait until everything has stabilized
        // before starting the score/rewards sequence
        while (!m_Gems.GetMetrics().allStable)
            yield return new WaitForEndOfFrame();

        //Apply scores
        PlayerManager pManager=GameObject.Find("Databases").GetComponent<Databases>().playerManager;

        // Scores are applied and saved before the end dialog, so progress is stored even if the
        // player leaves during the remaining waits.
        m_CurrentStats.ApplyToPlayer(pManager.CurrentUser);

		// Get the player to the next level
		pManager.CurrentUser.UnlockLevel(pManager.CurrentUser.GetCurrentLevel()+1); //Set the next level to unlocked
		// This must stay after UnlockLevel, because both calls read GetCurrentLevel() + 1.
		// Swapping them would unlock the level two ahead.
		pManager.CurrentUser.SetCurrentLevel(pManager.CurrentUser.GetCurrentLevel()+1); //Set us to be on the next level. We select it from the level menu
		
        pManager.Save(false);

        // Pause for a second to give the player a rest, before moving on
		yield return new WaitForSeconds(1.0f);

		LabelToastCreator.SpawnToast("Level Complete!",3.0f,0.0f);
        GARNORENAudio.FX.PlayWithCooldown("level_end", 0.2f);

		yield return new WaitForSeconds(1.5f);

        // Clean up the grid of any extraneous gems that will confuse the script when trying to detect
        // if all gems are basically 'idle'
		m_Gems.EndLevelSequence();

        // Notify the level extensions that the level has ended
        BroadcastMessage("onEndLevel", gameObject);

        // Trigger the Complete Dialog, which will display logic and pass control back to the Scene
        uiController.StartLevelEndDialog();
        yield return null;
    }

    IEnumerator levelStartSequence(Action OnStarted=null)
    {
        // Tell the Generator to do it's thing to the level before play starts, including
        // randomizing block placement, tile painting etc.
        BroadcastMessage("onGenerateLevel", gameObject);

        // Pause intentionally at the start to let the player prepare
        yield return new WaitForSeconds(3.0f);
        BroadcastMessage("onPostGenerateLevel", gameObject);
        
        m_LevelRunning = true;

        // Show a 'where we go' dialog for a second,
        LabelToastCreator.SpawnToast("Go!",1.0f,0.0f);
        GARNORENAudio.FX.PlayWithCooldown("level_start", 0.2f);

        if (OnStarted != null)
            OnStarted();
    }

    public void SetInputEnabled(bool enabled)
    {
        m_InputEnabled = enabled;
    }

    // Kick things off by starting a coroutine which waits until all the level generation is done before
    // setting m_LevelRunning = true
    public void StartLevel(Action OnStarted=null)
    {
        StartCoroutine(levelStartSequence(OnStarted));
    }

    public void EndLevel()
    {
        m_IsComplete = true;
        StartCoroutine(levelEndSequence());
    }

    // Refresh the level, re-generate the tiles/blocks/gems etc without deleting the block/tile configuration
    public void RefreshLevel()
    {
        if(DataCapture.enabled) {
            m_CurrentStats._refreshCount++;
        }
        m_Gems.Refresh(m_Grid, m_Generator);
    }

    public void UpdateCollectGoals(M3Gem gem)
    {
        foreach (var goal in Goals)
            goal.OnCollect(gem);
    }

    /// <summary>
    /// Only the four orthogonal neighbours of each matched gem are collected. The HashSet keeps a
    /// tile that borders several matched gems from being queued twice.
    /// </summary>
    private void getUnrockList(List<M3Gem> matches, HashSet<Vector2> toUnrock)
    {
        foreach (var gem in matches) {

            int x = (int)gem.GridPosition.x;
            int y = (int)gem.GridPosition.y;

            if (m_Grid.IsRocked(x-1, y))
                toUnrock.Add(new Vector2(x-1, y));

            if (m_Grid.IsRocked(x, y-1))
                toUnrock.Add(new Vector2(x, y-1));

            if (m_Grid.IsRocked(x, y+1))
                toUnrock.Add(new Vector2(x, y+1));

            if (m_Grid.IsRocked(x+1, y)) 
                toUnrock.Add(new Vector2(x+1, y));
        }
    }

    float m_LastMoveTimer = keHINT_PERIOD;
    private List<M3Gem> m_CurrentValidMoves = new List<M3Gem>();

    M3Gem getBonusGem(List<M3Gem> cGemList)
    {
        int i = 0;
        while (true) {
            i++;
            if (i > 100) {
                Debug.LogWarning("Cannot find a suitable bonus gem for a match");
                return null;
            }

            // This makes up to 100 random picks, skipping locked, rocked or dead gems. If every
            // pick fails it returns null, and that match then spawns no bonus.
            int iIndex = UnityEngine.Random.Range(0, cGemList.Count);
            M3Gem cGem = cGemList[iIndex];

            int x = (int)cGem.GridPosition.x;
            int y = (int)cGem.GridPosition.y;

            if (m_Grid.IsLocked(x, y))
                continue;

            if (m_Grid.IsRocked(x, y))
                continue;

            if (!cGem.IsAlive)
                continue;

            return cGem;
        }
    }

    void processMatchList(List<List<M3Gem>> cGems, HashSet<Vector2> toUnlock, HashSet<Vector2> toUnRock, int bonusLevel)
    {
        foreach (var match in cGems) {
            getUnrockList(match, toUnRock);

            // If we're spawning a bonus gem as a result of this match, we need to randomly choose
            // one gem from the match to replace with a bonus
            M3Gem bonusGem = (bonusLevel > 0 && !m_IsComplete) ? getBonusGem(match) : null ;

            // Go through and delete the gems in the matched list
            foreach (M3Gem cGem in match) {
                int x = (int)cGem.GridPosition.x;
                int y = (int)cGem.GridPosition.y;
                
                // If this gem is supposed to be a bonus, then spawn a bonus after we finish deleting it
                if (cGem == bonusGem) {
                    // The bonus is created and placed on the chosen gem's square before that gem
                    // is killed below, so it takes over the freed cell.
                    M3Gem bgem = m_Generator.CreateBonus(bonusLevel);
                    if (bgem != null) {
                        bgem.Activate(m_Grid, m_Gems);
                        bgem.FadeIn();
                        bgem.GridPosition = cGem.GridPosition;
                    }
                }

                // If we're matching on a locked tile, then queue it up for unlocking
                if (m_Grid.IsLocked(x, y)) {
                    toUnlock.Add(cGem.GridPosition);
                    continue;
                }

                if (m_Grid.IsRocked(x, y)) {                    
                    Debug.LogError("A Rocked gem cannot be part of a match");
                } else if (cGem.IsAlive) {
                    m_Grid.Unpaint( x, y);
                }
                GARNORENAudio.FX.PlayWithCooldownAndPitchVarVol("INGAME_GemPop1", 0.1f, 1.0f, 0.5f, 0.3f);
                m_CurrentStats.AddGem(1);
                cGem.Kill();
            }
        }
    }

    void ProcessMatches(M3Grid.MatchSet matches)
    {
        // Go through the match queues, decide if we need to spawn bonuses based on the match
        // type, and generally tell the grid to remove matched pieces and unlock any known gems
        HashSet<Vector2> toUnlock = new HashSet<Vector2>();
        HashSet<Vector2> toUnRock = new HashSet<Vector2>();
        
        // Match sizes 3, 4 and 5 map to bonus levels 0, 1 and 2. Level 0 never spawns a bonus.
        processMatchList(matches.match3s, toUnlock, toUnRock, 0);
        processMatchList(matches.match4s, toUnlock, toUnRock, 1);
        processMatchList(matches.match5s, toUnlock, toUnRock, 2);
		
        m_CurrentStats.AddMatch3(matches.match3s.Count);
        m_CurrentStats.AddMatch4(matches.match4s.Count);
        m_CurrentStats.AddMatch5(matches.match5s.Count);
		
        // Unlocks and unrocks are applied only after every match list has run. That way a tile
        // touched by several matches changes once, and the grid state does not shift while later
        // lists are still being processed.
        foreach (Vector2 unlockPos in toUnlock) {
            m_Grid.Unlock((int)unlockPos.x, (int)unlockPos.y);
        }

        foreach (Vector2 unrockPos in toUnRock) {
            m_Grid.Unrock((int)unrockPos.x, (int)unrockPos.y);
        }
    }


    public void CancelHUDPower()
    {
        // The callback is told of the cancel with a null tile list, before the cursor state is
        // cleared.
        if (cursorCallback!=null)
            cursorCallback(m_Grid, 0, 0, null);
        
        m_Input.ClearCursor(m_Grid);
        cursorActive = false;
        cursorCallback = null;
    }

    bool cursorActive = false;
    System.Action<M3Grid, int, int, List<Vector2>> cursorCallback=null;
    M3BoardInputTranslator.HUDPowerPredicate cursorPred;
    int m_HUDPowerRadius = 0;
    public void ActivateHUDPower(System.Action<M3Grid, int, int, List<Vector2>> HUDCallback, M3BoardInputTranslator.HUDPowerPredicate pred, int HUDPowerRadius)
    {
        if (pred==null)
            throw new InvalidOperationException();
        m_HUDPowerRadius = HUDPowerRadius;
        cursorActive = true;
        cursorCallback = HUDCallback;
        m_Input.ActivateCursor();
        cursorPred = pred;
    }

    public M3LevelStats m_CurrentStats;
    IngameUIController uiController;

    // Trigger a batch of the sheen animation across the entire grid. Started from
    // DoUpdate every so often to keep the level visuals fresh
    IEnumerator runSheen()
    {
        // This sweeps diagonals x + y == lines from the origin, one diagonal every 0.05 s, so the
        // sheen travels across the grid as a wave.
        for (int lines = 0; lines < Grid.m_GridWidth + Grid.m_GridHeight - 1; ++lines) {
            for (int x = 0; x <= lines; ++x)
                for (int y = 0; y <= lines; ++y)
                    if (x + y == lines)
                        Grid.SignalTile(x, y, "onSheenOver", null);

            yield return new WaitForSeconds(0.05f);
        }
    }

    public void DoUpdate(float deltaT)
    {
        if (!m_LevelRunning || m_IsPaused)
            return;

        // Pause the level counter while game is complete - this stops the timer continuing
        // to count while links are popping and the level is being ended.
        if (!m_IsComplete)
            m_CurrentStats.ElapseLevelTime(deltaT);

        Vector3 mousePosWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 mouseLevelPos = transform.InverseTransformPoint(mousePosWorld);
        bool IsHeldDown = Input.GetMouseButton(0), RMB = Input.GetMouseButton(1);

// Board input is ignored while the level is ending or refreshing. An active HUD power cursor takes
// precedence over normal swaps, and it bypasses m_InputEnabled.
if (!m_IsComplete && !m_IsRefreshing) {
    if (cursorActive) {
        // if update returns true, we got a good submission, so drop the matters
        if (m_Input.UpdateCursor(deltaT, mouseLevelPos, IsHeldDown, RMB, m_Grid, cursorCallback, cursorPred, m_HUDPowerRadius)) {
            m_Input.ClearCursor(m_Grid);
            cursorActive = false;
            cursorCallback = null;
        }
    } else if (m_InputEnabled)
        m_Input.Update(deltaT, mouseLevelPos, IsHeldDown, m_Controller);
}

        Gems.PreUpdate(m_Grid);

        // Sheen timer. See comments at runSheen()
        m_SheenTimer -= Time.deltaTime;
        if (m_SheenTimer < 0.0f) {
            m_SheenTimer = keSHEEN_PERIOD;
            StartCoroutine(runSheen());
        }
    }

    public bool DoLateUpdate()
    {
        if (!m_LevelRunning || m_IsPaused)
            return false;

        Gems.PreUpdate(m_Grid);

        // New gems are spawned only while the level is not complete. Once complete, the board
        // drains so that stability can end the level.
        m_Spawner.SpawnNewGems(m_Gems, m_CurrentStats, !m_IsComplete);
        // PreUpdate runs again after spawning so the grid sees the new gems before the controller
        // moves gems and matches are searched.
        Gems.PreUpdate(m_Grid);
        m_Controller.Update(Time.deltaTime);

        M3Grid.MatchSet matches = m_Grid.FindMatches(M3Grid.GemsMatch);

        ProcessMatches(matches);

        M3GemList.GemMetrics metrics = m_Gems.GetMetrics();

        // Update the hint timer if the board is stable
        if (metrics.allStable) {
            // The hint countdown runs only while the board is stable. Any movement resets it to
            // keHINT_PERIOD, so a hint appears after 15 s of idle, stable play.
            m_LastMoveTimer -= Time.deltaTime;

            // If we're in the middle of ending the level, we will have stopped spawning
            // all new gems. So all we need to do is see if the board is stable,
            // and quit out if it is.
            if (m_IsComplete) {
                // This returns true on every stable frame once the level is complete, but
                // m_IsFinishing makes sure EndLevel starts the end sequence only once.
                if (!m_IsFinishing)                
                    EndLevel();
                return true;
            }

            // Before we see if we need to refresh, skip processing if the level is already refreshing - otherwise
            // we will fire two refreshes shortly after each other sometimes
            if (!m_IsRefreshing) {
                m_CurrentValidMoves = m_Grid.FindMoves(m_Gems.m_Gems);
                // A reshuffle happens only when there are no valid swaps and no bonus gems, since
                // a bonus can still be used to change the board.
                if (m_CurrentValidMoves.Count == 0 && metrics.bonusCount == 0) {
                    StartCoroutine(runRefresh());
                } else if (m_LastMoveTimer < 0 && m_CurrentValidMoves.Count > 0) {
                    m_LastMoveTimer = keHINT_PERIOD;
                    var cGem = m_CurrentValidMoves[UnityEngine.Random.Range(0, m_CurrentValidMoves.Count)];
                    cGem.PulseGem();
                }
            }
        } else {
            m_LastMoveTimer = keHINT_PERIOD;
        }

        return false;
    }


    // This method comes into play for both the pause menu button, and the any key/unpause event mechanism.
    // If they both exist on one object then the order of operations get quessed through BroadCastMessage
    // and frequently the unpause button etch could sometimes be missed causing a lockup.
    public void SetPaused(bool paused)
    {
	Debug.Log ("Pausing");
        // A time scale of 0 also stalls WaitForSeconds in the running coroutines, and m_IsPaused
        // stops DoUpdate and DoLateUpdate.
        Time.timeScale = paused ? 0 : 1;
        m_IsPaused = paused;
    }
        

    // Coroutine to run the new level sequence. Used when we can't detect any more matches on the board anymore
    // after a move
    IEnumerator runRefresh()
    {
        // The flag stays set through both waits, about 1.5 s, which blocks input and further
        // refresh checks until the new gems settle.
        m_IsRefreshing = true;
        LabelToastCreator.SpawnToast("Refreshing Level",1.5f,0);
        yield return new WaitForSeconds(1.3f);
        RefreshLevel();

        // Give a little time to let everything smooth out again
        yield return new WaitForSeconds(0.2f);
        m_IsRefreshing = false;
        yield return null;
    }

    void Start()
    {
        // storedPosition is copied back from Update every frame, so the last local position is
        // restored when play starts.
        transform.localPosition = storedPosition;
    }

    // This is how level designers can draw the grid within the editor to aid with level
    // design.
    void Update()
    {
        storedPosition = transform.localPosition;

        if (drawEditorGrid) {
            Vector3 halfTile = new Vector3(-kHalfTileSize.x, -kHalfTileSize.y, 0.0f);
            // This draws a 15 by 10 tile guide. Lines sit half a tile off the centres so that they
            // outline cells.
            for (int i=0;i<15;i++) {
                for (int j=0;j<10;j++) {
                    Vector3 topHori=transform.TransformPoint(new Vector3(i*kTileSize.x,   0.0f, 0.0f)            +halfTile);
                    Vector3 botHori=transform.TransformPoint(new Vector3(i*kTileSize.x,   9.0f*kTileSize.y, 0.0f)+halfTile);
                    Vector3 leftVer=transform.TransformPoint(new Vector3(0.0f,           j*kTileSize.y, 0.0f)    +halfTile);
                    Vector3 rigtVer=transform.TransformPoint(new Vector3(14.0f*kTileSize.x,   j*kTileSize.y, 0.0f)+halfTile);
                    Debug.DrawLine(topHori , botHori);
                    Debug.DrawLine(leftVer , rigtVer);
                }
            }
        }
    }
}
