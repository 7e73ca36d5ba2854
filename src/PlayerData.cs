using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Data class stores player-data that will persist in player-preferences
/// </summary>
public class PlayerData
{
    public class HUDBonusInfo
    {
        public int bonusLevel, chargeLevel;
    }

    /// <summary>
    /// Private fields are saved through JsonProperty. Their public accessors carry JsonIgnore so
    /// each value is written to the file only once.
    /// </summary>
    [JsonProperty]
    private string m_Name = string.Empty;

    /// <summary>
    /// Returns the user-name - this will not be serialized
    /// </summary>
    [JsonIgnore]
    public string Name { get { return m_Name; } }

    [JsonProperty]
    private int m_CoinsCollected;

    [JsonProperty]
    private int m_CoinsSpent;

    [JsonProperty]
    private int m_CurrentLevel;

    [JsonProperty]
    private int m_HighestLevel;

    [JsonProperty]
    private bool m_IsTimed;

    [JsonIgnore]
    public bool IsTimed { get { return m_IsTimed; } set { m_IsTimed = value; } }
    
    [JsonProperty]
    private IList<buildingData> m_Purchases = new List<buildingData>();
    
    private class StarsData
    {
        public int count;
    }

    [JsonProperty]
    private Dictionary<string, StarsData> levelStars = new Dictionary<string, StarsData>();
    
    /// <summary>
    /// There is one entry for each HUDBonusLevels value before keCount, so there are four slots.
    /// </summary>
    [JsonProperty]
    private HUDBonusInfo[] m_HUDBonus = new HUDBonusInfo[] { new HUDBonusInfo(), new HUDBonusInfo(), new HUDBonusInfo(), new HUDBonusInfo() };
    
    [JsonIgnore]
    public IList<buildingData> Purchases { get { return m_Purchases; } set { m_Purchases = value; } }
    
    public enum HUDBonusLevels
    {
        keSpade, keCrowbar, keEel, keCannon, keCount
    }

    public static int MAX_LEVEL = 80;

    public class LevelScoreInfo
    {
        public int match3;
        public int match4;
        public int match5;
        public int score;
        public float time;
    }

    private class UserLifetimeStats
    {
        public int match3;
        public int match4;
        public int match5;
        public int score;
        public float time;
    }

    [JsonProperty]
    private UserLifetimeStats lifeStats = new UserLifetimeStats();

    /// <summary>
    /// Actual score dictionary <LevelID, LevelScoreInfo>
    /// </summary>
    [JsonProperty]
    public Dictionary<int, LevelScoreInfo> levelScores = new Dictionary<int, LevelScoreInfo>();

    /// <summary>
    /// string data storage
    /// </summary>
    [JsonProperty]
    private Dictionary<string, string> eventStore = new Dictionary<string, string>();

    /// <summary>
    /// trigger action storage
    /// </summary>
    [JsonProperty]
    public Dictionary<string, bool> triggerActions = new Dictionary<string, bool>();
    
    public bool GetTriggerAction(string id)
    {
       return (triggerActions.ContainsKey(id) && triggerActions[id]);
    }

    /// <summary>
    /// Returns true only on the first call for an id that is unset or false. The id is always left
    /// true afterwards.
    /// </summary>
    public bool FireTriggerAction(string id)
    {
        bool wasSet = GetTriggerAction(id);
        SetTriggerAction(id, true);
        return !wasSet;
    }

    public void SetTriggerAction(string id, bool value)
    {
        triggerActions[id] = value;
    }
    /// <summary>
    /// gets the score info on the required level
    /// </summary>
    /// <param name="levelNumber"></param>
    public LevelScoreInfo GetLevelStats(int levelNumber)
    {
        // Reading a level that has no entry creates one and stores it. Lookups therefore add keys
        // to levelScores and to the saved file.
        if (!levelScores.ContainsKey(levelNumber))
        {
            levelScores[levelNumber] = new LevelScoreInfo();
        }

        return levelScores[levelNumber];
    }

    /// <summary>
    /// sets the level stats
    /// </summary>
    /// <param name="match3"></param>
    /// <param name="match4"></param>
    /// <param name="match5"></param>
    /// <param name="time"></param>
    /// <param name="score"></param>
    public void SetLevelStats(int match3, int match4, int match5, int score, float time)
    {
        // Stats are stored under the current level minus one. For example, current level 5 writes
        // key 4, and current level 0 writes key -1.
        int levelID = GetCurrentLevel() - 1;

        LevelScoreInfo info = GetLevelStats(levelID);
        // Each field keeps the larger of the stored and the new value. A stored score of 1200
        // against a new 900 stays 1200, and time also keeps the larger value.
        info.match3 = (info.match3 > match3) ? info.match3 : match3;
        info.match4 = (info.match4 > match4) ? info.match4 : match4;
        info.match5 = (info.match5 > match5) ? info.match5 : match5;
        info.score = (info.score > score) ? info.score : score;
        info.time = (info.time > time) ? info.time : time;
        levelScores[levelID] = info;

        // A save holding null for lifeStats deserializes to null, so it is recreated before the
        // totals are added.
        if (lifeStats == null)
        {
            lifeStats = new UserLifetimeStats();
        }

        // Lifetime totals add every call in full, not just new bests.
        lifeStats.match3 += match3;
        lifeStats.match4 += match4;
        lifeStats.match5 += match5;
        lifeStats.score += score;
        lifeStats.time += time;
    }

    /// <summary>
    /// initialises a new player-data
    /// </summary>
    /// <param name="name"></param>
    public PlayerData(string name)
    {
        m_Name = name;
    }

    /// <summary>
    /// Add coins to player account
    /// </summary>
    /// <param name="coins"></param>
    public void AddCoins(int coins)
    {
        m_CoinsCollected += coins;
    }

    /// <summary>
    /// Remove coins from player account
    /// </summary>
    /// <param name="coins"></param>
    public void UseCoins(int coins)
    {
        m_CoinsSpent += coins;
    }

    /// <summary>
    /// The balance is derived, never stored. Collected 500 and spent 120 gives 380. UseCoins does
    /// no check, so the result can go below zero.
    /// </summary>
    public int GetCoins()
    {
        return m_CoinsCollected - m_CoinsSpent;
    }

    public int GetCoinsCollected()
    {
        return m_CoinsCollected;
    }

    /// <summary>
    /// Gets the highest level this player has access to
    /// </summary>
    /// <returns></returns>
    public int GetHighestLevel()
    {
        // While the cheat flag is on, every level up to MAX_LEVEL counts as reachable.
        // SetCurrentLevel and UnlockLevel compare against that value too.
        return DataCapture.enable_cheat ? MAX_LEVEL : m_HighestLevel;
    }

    /// <summary>
    /// gets the current level
    /// </summary>
    /// <returns></returns>
    public int GetCurrentLevel()
    {
        return m_CurrentLevel;
    }

    /// <summary>
    /// Sets the current level
    /// </summary>
    /// <param name="levelNo"></param>
    public void SetCurrentLevel(int levelNo)
    {
        // The level is clamped to 0..highest. With highest 12, a request for 20 gives 12.
        m_CurrentLevel = Mathf.Clamp(levelNo, 0, GetHighestLevel());
    }

    /// <summary>
    /// Unlocks a specific level
    /// </summary>
    /// <param name="levelNo"></param>
    public void UnlockLevel(int levelNo)
    {
        // The highest level never goes down, and values above MAX_LEVEL clamp to it. With the
        // cheat on, only levelNo at or above MAX_LEVEL gets past this check.
        if (levelNo < GetHighestLevel())
        {
            return;
        }

        m_HighestLevel = Mathf.Clamp(levelNo, 0, MAX_LEVEL);
    }

    /// <summary>
    /// Checks if a level is accessible
    /// </summary>
    /// <param name="levelNo"></param>
    /// <returns></returns>
    public bool IsUnlocked(int levelNo)
    {
        // Levels 0 through the highest, inclusive, count as unlocked.
        return levelNo >= 0 && levelNo <= GetHighestLevel();
    }

    /// <summary>
    /// Queries the hud bonus for this player
    /// </summary>
    /// <returns></returns>
    public HUDBonusInfo[] GetHUDPowers()
    {
        return m_HUDBonus;
    }

    /// <summary>
    /// updates the hud bonus for this player
    /// </summary>
    /// <param name="bonusInfo"></param>
    public void SetHUDPowers(HUDBonusInfo[] bonusInfo)
    {
        // Array.Clone is shallow: the array is new, but the HUDBonusInfo objects are shared with
        // the caller.
        m_HUDBonus = bonusInfo.Clone() as HUDBonusInfo[];
    }

    /// <summary>
    /// gets the specified value from event store
    /// </summary>
    /// <param name="eventKey"></param>
    /// <returns></returns>
    public string GetEvent(string eventKey)
    {
        // A missing key comes back as string.Empty rather than null.
        return (eventStore.ContainsKey(eventKey)) ? eventStore[eventKey] : string.Empty;
    }

    /// <summary>
    /// sets the specified key value in event store
    /// </summary>
    /// <param name="eventKey"></param>
    /// <param name="eventVal"></param>
    public void SetEvent(string eventKey, string eventVal)
    {
        eventStore[eventKey] = eventVal;
    }

    /// <summary>
    /// unique event firing checker - will return true only the first time this is called
    /// </summary>
    /// <param name="eventName"></param>
    public bool EventOnce(string eventName)
    {
        // This shares eventStore with SetEvent. Any key already set through SetEvent counts as
        // fired, and its value is overwritten with "set".
        bool ret = !eventStore.ContainsKey(eventName);
        eventStore[eventName] = ("set");
        return ret;
    }
}
