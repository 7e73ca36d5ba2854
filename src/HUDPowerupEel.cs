/*
 * Eel HUD power, which needs no targeting. Once the ring is full a press starts runSequence, which
 * blocks board input, spawns particle effects and destroys random gems in waves. It then
 * re-enables input and empties the charge. Its level counts owned jeweller buildings in order, and
 * its level 1 requirement of 100 is lower than the other powers' 200.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HUDPowerupEel : HUDPowerup
{
    #region Inspector Variables

    public GameObject ParticleEffect;

    #endregion

    #region Variables

    /// <summary>
    /// Set for the whole coroutine so another press cannot start an overlapping run.
    /// </summary>
    bool inProgress;

    string[] myUnlockLevels = new string[]{"jewellers1", "jewellers2", "jewellers3"};
    int[] chargeLevels = new int[]{0, 100, 300, 500};
    #endregion


    #region Public Functions

    public override void SetStats(M3LevelStats stats)
    {
        if (DataCapture.enable_bonuses == false)
        {
            configure(stats, PlayerData.HUDBonusLevels.keEel, getPowerLevel(myUnlockLevels));
            m_RequiredCharge = chargeLevels[myBonusInfo.bonusLevel];
        }
        else
        {
            configure(stats, PlayerData.HUDBonusLevels.keEel, 2);
            m_RequiredCharge = chargeLevels[2];
            m_CurrentPowerLevel = 0;
            // Integer Random.Range excludes its max, so with 300 required the starting charge is 0
            // to 299 and the ring never starts full.
            myBonusInfo.chargeLevel = UnityEngine.Random.Range(0, m_RequiredCharge);
        }
    }
    #endregion

    #region Private Functions

    /// <summary>
    /// Turns the gems PickRandom returns into their grid positions for DestroySquare.
    /// </summary>
    List<Vector2> PickRandomGems(int count)
    {
        List<M3Gem> compGems = levelController.m_CurrentLevel.Gems.PickRandom(count);
        List<Vector2> retList = new List<Vector2>();

        foreach (M3Gem cGem in compGems)
        {
            retList.Add(cGem.GridPosition);
        }

        return retList;
    }

    IEnumerator runSequence()
    {
        inProgress = true;
        levelController.m_CurrentLevel.SetInputEnabled(false);
        GARNORENAudio.FX.PlayWithCooldown("pu_eel", 0.2f);

        // Both loops run bonusLevel*2 times: at level 3 that is six effects and six waves of five
        // gems, 0.5s apart, about three seconds in all.
        for (int i = 0; i < myBonusInfo.bonusLevel * 2; i++)
        {
            // Integer Random.Range excludes its max, so each offset runs from -1.0 to 0.9.
            Instantiate(ParticleEffect, new Vector3(UnityEngine.Random.Range(-10, 10) / 10.0f, UnityEngine.Random.Range(-10, 10) / 10.0f, 0), Quaternion.identity);
        }

        for (int i = 0; i < myBonusInfo.bonusLevel * 2; i++)
        {
            List<Vector2> targetCoords = PickRandomGems(5);

            foreach (Vector2 cTile in targetCoords)
            {
                levelController.m_CurrentLevel.Grid.DestroySquare((int)cTile.x, (int)cTile.y, 1);
            }

            yield return new WaitForSeconds(0.5f);
        }

        levelController.m_CurrentLevel.SetInputEnabled(true);
        // The charge is emptied only after the last wave, so the ring stays full during the run.
        usePower();

        inProgress = false;
    }

    #endregion

    #region MonoBehaviour Functions

    protected override void OnPress(bool isDown)
    {
        if (isDown == true && levelController.m_CurrentLevel.IsRunning())
        {
            if (!inProgress)
            {
                if (chargePerc == 1)
                {
                    StartCoroutine(runSequence());
                }
            }
        }
    }

    #endregion
}
