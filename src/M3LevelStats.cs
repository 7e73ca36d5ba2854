/*
 * Tracks one level's score, match counts, gold, countdown timer and HUD power charges, then pushes
 * the results to the player at the end. Each Add call turns a count into base points and passes
 * them to AddScore, which applies the multiplier and charges the powers. Matches made between
 * StartChain and EndChain also earn a chain bonus. ElapseLevelTime counts down only while time
 * remains and raises onTimeout on the step that reaches zero.
 */
using UnityEngine;

public class M3LevelStats
{
    public delegate void ScoreEvent();

    public event ScoreEvent onTimeout = null;
    public event ScoreEvent onAwesome = null;

    private float m_FloatTime;
    private float m_TotalLevelTime;
    /// <summary>
    /// Starts at 1, so AddScore doubles base points by default; AddMultiplier adds to this value.
    /// </summary>
    private float m_fScoreMultiplier = 1.0f;

    private int chainMatch3;
    private int chainMatch4;
    private int chainMatch5;

    private int chainScore;

    public int match3Count { get; protected set; }
    public int match4Count { get; protected set; }
    public int match5Count { get; protected set; }
    public int score { get; protected set; }
    public int Gold { get; protected set; }

    public string _levelName = string.Empty;
    public string _playerName = string.Empty;

    public int _refreshCount = 0;
    public int _levelNumber = 0;

    public float _loggedTime = 0;

    private PlayerData.HUDBonusInfo[]  m_BonusLevels = null;

    public M3LevelStats()
    {
        // Four HUD power slots; SetHUDPowers swaps in a copy of another array.
        m_BonusLevels = new PlayerData.HUDBonusInfo[]{new PlayerData.HUDBonusInfo(),
            new PlayerData.HUDBonusInfo(),
            new PlayerData.HUDBonusInfo(),
            new PlayerData.HUDBonusInfo()
        };
    }

    public void AddMultiplier(float multFactor) 
    {
        m_fScoreMultiplier += multFactor;
    }
    
    public int LevelTime {
        get { return (int)m_FloatTime; }
    }

    public float LevelTimeFrac {
        // Fraction of the starting time left; e.g. 30 of 120 seconds gives 0.25.
        get { return (m_FloatTime / m_TotalLevelTime); }
    }

    public void SetLevelTime(int time) {
        // A negative time becomes 0, which leaves the level untimed.
        m_FloatTime = (time >=0) ? time : 0;
        m_TotalLevelTime = m_FloatTime;
    }

    public void ElapseLevelTime(float deltaTime) {
        _loggedTime += deltaTime;
        if(IsTimed)
        {
            m_FloatTime = Mathf.Max(0, m_FloatTime - deltaTime);
            // Once time reaches 0, IsTimed turns false, so onTimeout fires on one step only.
            if ((m_FloatTime == 0)&&(onTimeout != null))
                onTimeout();
        }
    }

    public bool IsTimed {
        get {
            return(m_FloatTime > 0);
        }
    }

    public PlayerData.HUDBonusInfo[] GetHUDPowers()
    {
        return m_BonusLevels;
    }
    public void SetHUDPowers(PlayerData.HUDBonusInfo[] bonusInfo)
    {
        // Clone copies the array itself, so later changes to the caller's array do not replace
        // these slots.
        m_BonusLevels = (PlayerData.HUDBonusInfo[])bonusInfo.Clone();
    }


    public void ApplyToPlayer(PlayerData cPlayer) 
    {
        DataCapture.SubmitScores(this);
        cPlayer.AddCoins(this.Gold);
        cPlayer.SetHUDPowers(m_BonusLevels);
        DataCapture.SubmitPlayerData(cPlayer);
    }

    public void CollectHUDPower(int amount)
    {
        if(amount == 0)
            return;
        for(int i=0; i < m_BonusLevels.Length; i++)
        {
            // Only slots with a bonusLevel above 0 gain charge.
            if(m_BonusLevels[i].bonusLevel > 0)
            {
                m_BonusLevels[i].chargeLevel+=amount;
            }
        }
    }
    
    public void AddGold(int collected)
    {
        Gold += collected;
    }
    
    public void AddMatch3(int count) {
        AddScore(count * 10);
        
        CollectHUDPower(count);
        chainMatch3 += count;
        match3Count += count;
        chainScore += count;
    }

    public void AddMatch4(int count) {
        AddScore(count * 20);
        
        CollectHUDPower(count*2);
        chainMatch4 += count;
        match4Count += count;
        // chainScore grows by the count, plus 1 for four-matches and plus 2 for five-matches.
        chainScore += count+1;
    }

    public void AddMatch5(int count) {
        AddScore(count * 30);
        
        CollectHUDPower(count*3);
        chainMatch5 += count;
        match5Count += count;
        chainScore += count+2;
    }

    public void AddGem(int count) {
        AddScore(count * 5);
    }
     
    public void AddUnrock(int count)
    {
        GARNORENAudio.FX.PlayWithCooldown("Ingame_Crate",0.2f);
        AddScore(count*30);
    }
    public void AddUnpaint(int count) {
        AddScore(count * 10);
    }
    
    public void AddUnlock(int count) {
        AddScore(count * 30);
    }
    
    public void AddScore(int scoreInc) 
    {
        if(scoreInc == 0 )
            return;
        
        // Example: with multiplier 1.0, an increment of 10 adds 10+10=20 points and 20/10=2 charge
        // to each active power.
        scoreInc = scoreInc+(int)(scoreInc*m_fScoreMultiplier);
        score += scoreInc;
        CollectHUDPower(scoreInc/10);
    }

    public void StartChain() {
        chainMatch3 = 0;
        chainMatch4 = 0;
        chainMatch5 = 0;

        chainScore = 0;
    }
    
    public void EndChain() {
        // chainScore/100 sets the bonus share; e.g. a chainScore of 50 with 4 three-matches
        // re-awards (int)(4*0.5)=2 three-matches.
        float chainAward = chainScore / 100f;
        AddMatch3((int)(chainMatch3*chainAward));
        AddMatch4((int)(chainMatch4*chainAward));
        AddMatch5((int)(chainMatch5*chainAward));

    }
}
