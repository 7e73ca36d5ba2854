/*
 * Crowbar HUD power, built like the cannon: its level counts owned shipyard buildings in order and
 * its required charge comes from chargeLevels. When the ring is full, a press arms a cursor whose
 * filter hudRocked accepts only rocked tiles; HUDComplete unrocks each chosen tile and empties the
 * charge, and a second press cancels.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUDPowerupCrowbar : HUDPowerup
{
    bool cursorActive = false;

    string[] myUnlockLevels = new string[]{"shipyard1", "shipyard2", "shipyard3"};
    int[] chargeLevels = new int[]{0, 200, 300, 500};

    public override void SetStats(M3LevelStats stats)
    {
        if (DataCapture.enable_bonuses == false)
        {
            configure(stats, PlayerData.HUDBonusLevels.keCrowbar, getPowerLevel(myUnlockLevels));
            m_RequiredCharge = chargeLevels[myBonusInfo.bonusLevel];
        }
        else
        {
            // With bonuses enabled the level is set to 1, the required charge is taken from index
            // 2 (300), and the charge starts at a random value from 0 to 299.
            configure(stats, PlayerData.HUDBonusLevels.keCrowbar, 1);
            m_RequiredCharge = chargeLevels[2];
            m_CurrentPowerLevel = 0;
            myBonusInfo.chargeLevel = UnityEngine.Random.Range(0, m_RequiredCharge);
        }
    }

    void HUDComplete(M3Grid grid, int x, int y, List<Vector2> validGems)
    {
        // Null means nothing was chosen: the charge stays and only the cursor is cleared.
        if(validGems != null)
        {
            foreach (Vector2 tile in validGems)
            {            
                grid.Unrock((int)tile.x, (int)tile.y);            
            }            
            usePower();
            GARNORENAudio.FX.PlayWithCooldown("pu_crowbar", 0.2f);
        }
        cursorSprite.gameObject.SetActive(false);
		cursorActive = false;
    }

    bool hudRocked(M3Grid grid, int x, int y)
    {
        // Filter passed to ActivateHUDPower: only rocked tiles qualify.
        return grid.IsRocked(x,y);
    }

    protected override void OnPress(bool isDown)
    {
        if (isDown == true && levelController.m_CurrentLevel.IsRunning())
        {
            if (chargePerc == 1)
            {
                if (!cursorActive)
                {
                    cursorActive = true;
                    cursorSprite.gameObject.SetActive(true);
                    // Level 1 to 3 is passed on as 0 to 2.
                    levelController.m_CurrentLevel.ActivateHUDPower(HUDComplete, hudRocked, myBonusInfo.bonusLevel - 1);
                } else
                {
                    levelController.m_CurrentLevel.CancelHUDPower();
                }
            }
        }
    }
}
