/*
 * Drives the spade power-up button in the match HUD. SetStats picks the power level and the charge
 * it needs. A press while fully charged shows the cursor and hands HUDComplete and hudPainted to
 * the level as callbacks. The level uses hudPainted to decide which cells qualify and then calls
 * HUDComplete. HUDComplete clears and kills those gems, uses up the charge and hides the cursor.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUDPowerupSpade : HUDPowerup
{
    private bool cursorActive = false;
    private string[] myUnlockLevels = new string[]
    {
        "hardwarestore1",
        "hardwarestore2",
        "hardwarestore3"
    };

    /// <summary>
    /// Charge needed, indexed by bonus level; level 1 needs 200, level 2 needs 300, level 3 needs
    /// 500.
    /// </summary>
    private int[] chargeLevels = new int[]
    {
        0,
        200,
        300,
        500
    };

    public override void SetStats(M3LevelStats stats)
    {
        if(!DataCapture.enable_bonuses)
        {
            configure(stats, PlayerData.HUDBonusLevels.keSpade, getPowerLevel(myUnlockLevels));
            m_RequiredCharge = chargeLevels[myBonusInfo.bonusLevel];
        }
        else
        {
            // With bonuses enabled the level is forced to 2 and a random starting charge is drawn
            // from 0 up to 299, because the integer Random.Range excludes 300.
            configure(stats, PlayerData.HUDBonusLevels.keSpade, 2);
            m_RequiredCharge = chargeLevels[2];
            m_CurrentPowerLevel = 0;
            myBonusInfo.chargeLevel = Random.Range(0, m_RequiredCharge);
        }
    }

    private void HUDComplete(M3Grid grid, int x, int y, List<Vector2> validGems)
    {
        // A null list removes nothing and keeps the charge, but the cursor is still hidden below.
        if(validGems != null)
        {
            foreach(Vector2 g in validGems)
            {
                grid.Unpaint((int)g.x, (int)g.y);
                grid.KillGem((int)g.x, (int)g.y);
            }
            usePower();

            GARNORENAudio.FX.PlayWithCooldown("pu_shovel", 0.2f);
        }
        cursorSprite.gameObject.SetActive(false);
        cursorActive = false;
    }

    private bool hudPainted(M3Grid grid, int x, int y)
    {
        // A cell qualifies only when it is painted and neither rocked nor locked.
        return (grid.IsPainted(x, y) && !grid.IsRocked(x, y) && !grid.IsLocked(x,y));
    }

    protected override void OnPress(bool isDown)
    {
        if(isDown && levelController.m_CurrentLevel.IsRunning() && chargePerc == 1f)
        {
            if(!cursorActive)
            {
                cursorActive = true;
                cursorSprite.gameObject.SetActive(true);
                // The level receives an index one below the bonus level.
                levelController.m_CurrentLevel.ActivateHUDPower(HUDComplete, hudPainted,myBonusInfo.bonusLevel - 1);
            }
            else
            {
                levelController.m_CurrentLevel.CancelHUDPower();
            }
        }
    }
}
