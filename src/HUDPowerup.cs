/*
 * Base for the charge-ring HUD buttons. A subclass's SetStats calls configure, which binds the
 * button to its power's HUDBonusInfo in the level stats and sets its level, and the subclass then
 * sets m_RequiredCharge. Update clamps myBonusInfo.chargeLevel, drives the fill sprites and, when
 * the charge changes, switches the ring between its active and empty looks before calling
 * OnChanged. usePower empties that charge.
 */
using UnityEngine;

public class HUDPowerup : MonoBehaviour
{
    public UILabel levelLabel;
    public UISprite filledBackSprite;
    public UISprite filledSprite;
    public UISprite unfilledSprite;
    private UISprite mySprite;
    public ParticleSystem OnFillParticles;
    public UISprite cursorSprite;

    UIButtonScale myScaler;

    protected M3LevelStats m_Stats;
	protected PlayerData.HUDBonusLevels m_HUDBonusID;
    protected PlayerData.HUDBonusInfo myBonusInfo;
    protected LevelController levelController;
    protected int m_RequiredCharge = 100;
    /// <summary>
    /// Copy of the charge Update last acted on; chargePerc reads this, not myBonusInfo.chargeLevel.
    /// </summary>
    protected int m_CurrentPowerLevel = -1;

    void playParticlesAtCenter()
    {
        OnFillParticles.Play();
    }

    protected int getPowerLevel(string[] unlockItems)
    {
        // Counts purchased items only from the start of the list: with the first two owned and the
        // third not, the result is 2; if the first is missing the result is 0 whatever follows.
        int max = unlockItems.Length;
        int purchased = 0;
        NewBuildings buildings = Databases.instance.buildingsDatabase;
        for (int i = 0; i < max; i++)
        {
            if (buildings.IsPurchased(buildings.GetBuilding(unlockItems[i])))
            {
                purchased = (i + 1);
            }
            else
            {
                break;
            }
        }
        return purchased;
    }

    protected void usePower()
    {
        myBonusInfo.chargeLevel = 0;
    }
    

    protected float chargePerc
    {
        get
        {
            // A required charge of 0, as at level 0, would divide by zero, so it reports empty
            // instead.
            if (m_RequiredCharge == 0)
            {
                return 0;
            }

            // Example: 150 of 300 gives 0.5; anything over the requirement clamps to 1, the only
            // value at which subclasses let a press fire.
            return Mathf.Clamp01((float)m_CurrentPowerLevel / (float)m_RequiredCharge);
        }
    }

    public virtual void OnChanged()
    {

    }

    public virtual void SetStats(M3LevelStats stats)
    {
    }

	public void configure(M3LevelStats stats, PlayerData.HUDBonusLevels bonusID, int unlockLevel)
    {
        m_Stats = stats;
        m_HUDBonusID = bonusID;
        myBonusInfo = stats.GetHUDPowers()[(int)m_HUDBonusID];
        myBonusInfo.bonusLevel = unlockLevel;
        m_CurrentPowerLevel = myBonusInfo.chargeLevel;

        if (levelLabel != null)
        {
            // At level 0 the label is made transparent but still gets its text.
            levelLabel.alpha = ((myBonusInfo.bonusLevel > 0) ? 1 : 0);
            levelLabel.text = myBonusInfo.bonusLevel.ToString();
        }
    }

    // Use this for initialization
    void Start()
    {
        mySprite = gameObject.GetComponent<UISprite>();        
        myScaler = gameObject.GetComponent<UIButtonScale>();
        // The press-scale effect stays off until the ring is full.
        myScaler.enabled = false;
        levelController = GameObject.Find("LevelController").GetComponent<LevelController>();
    }

    protected virtual void OnPress(bool isDown)
    {

    }

    float GetAdjustedFillPercentage(float percentage)
    {
        float min = 0.15f;
        float max = 0.85f;

        // Maps 0..1 onto 0.15..0.85 of the sprite: 0 gives 0.15, 0.5 gives 0.5, 1 gives 0.85.
        return min + (percentage * (max - min));
    }

    public virtual void Update()
    {
        // Level 0 means the power is locked, so every ring sprite is hidden and nothing else runs.
        if (myBonusInfo.bonusLevel == 0)
        {
            if(filledBackSprite != null)
            {
                filledBackSprite.gameObject.SetActive(false);
            }

            if(unfilledSprite != null)
            {
                unfilledSprite.gameObject.SetActive(false);
            }

            if(filledSprite != null)
            {
                filledSprite.gameObject.SetActive(false);
            }
            return;
        }

        // Keeps stored charge from going past the requirement, so the ring never overfills.
        if (myBonusInfo.chargeLevel > m_RequiredCharge)
        {
            myBonusInfo.chargeLevel = m_RequiredCharge;
        }

        if (filledSprite != null)
            filledSprite.fillAmount = GetAdjustedFillPercentage(chargePerc);
        if (filledBackSprite != null)
            filledBackSprite.fillAmount = GetAdjustedFillPercentage(chargePerc);

        // The look changes only when the charge changed, so the particles and sound play once on
        // reaching full rather than every frame.
        if (m_CurrentPowerLevel != myBonusInfo.chargeLevel)
        {
            m_CurrentPowerLevel = myBonusInfo.chargeLevel;

            if (chargePerc == 1)
            {
                myScaler.enabled = true;
                mySprite.spriteName = "powerRingActive";
                if (unfilledSprite != null)
                    unfilledSprite.alpha = 0;
                playParticlesAtCenter();
                GARNORENAudio.FX.PlayWithCooldown("Misc_Success", 0.2f);
            }
            else
            {
                myScaler.enabled = false;
                mySprite.spriteName = "powerRingEmpty";
                if (unfilledSprite != null)
                    unfilledSprite.alpha = 0.2f;
            }

            OnChanged();
        }
    }

}
