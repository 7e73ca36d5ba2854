/*
 * Cannon HUD power. Its level counts how many of the three cannon buildings are owned in order,
 * and its required charge comes from chargeLevels at that level. When the ring is full, a press
 * arms a targeting cursor through the current level; HUDComplete then destroys each returned tile
 * and empties the charge, and a second press while armed cancels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

public class HUDPowerCannon : HUDPowerup
{
    bool cursorActive = false;

    string[] myUnlockLevels = new string[] { "cannons1", "cannons2", "cannons3" };
    /// <summary>
    /// Indexed by bonus level 0 to 3; level 0 needs 0 charge, which chargePerc reports as empty.
    /// </summary>
    int[] chargeLevels = new int[] { 0, 200, 300, 500 };

    public override void SetStats(M3LevelStats stats)
    {
        if (DataCapture.enable_bonuses == false)
        {
            configure(stats, PlayerData.HUDBonusLevels.keCannon, getPowerLevel(myUnlockLevels));
            m_RequiredCharge = chargeLevels[myBonusInfo.bonusLevel];
        }
        else
        {
            // With bonuses enabled the power is forced to level 2 and starts with a random charge
            // from 0 to 299, never full.
            configure(stats, PlayerData.HUDBonusLevels.keCannon, 2);
            m_RequiredCharge = chargeLevels[2];
            m_CurrentPowerLevel = 0;
            myBonusInfo.chargeLevel = UnityEngine.Random.Range(0, m_RequiredCharge);
        }
    }

    void HUDComplete(M3Grid grid, int x, int y, List<Vector2> validGems)
    {     
        // A null list leaves the charge in place; the cursor is hidden either way.
        if(validGems != null)
        {
            foreach (Vector2 tile in validGems)
            {
                grid.DestroySquare((int)tile.x, (int)tile.y, 1);
            }            
            GARNORENAudio.FX.PlayWithCooldown("pu_cannon", 0.2f);
            usePower();
        }
        cursorSprite.gameObject.SetActive(false);
		cursorActive = false;
    }

	bool hudBomb(M3Grid grid, int x, int y)
	{
		// Accepts every tile as a valid target.
		return true;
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
                    levelController.m_CurrentLevel.ActivateHUDPower(HUDComplete, hudBomb, myBonusInfo.bonusLevel - 1);
                } else
                {
                    levelController.m_CurrentLevel.CancelHUDPower();
                }
            }
        }
    }
}
