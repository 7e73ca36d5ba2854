/*
 * Spawns gems, coins and bonus pieces from the "Gems" pool by a weighted random pick from lists
 * that OnLevelStart builds. Weight is expressed by repetition: each prefab appears as many times
 * as its GemChance, so a uniform index favours higher chances. OnLevelStart must run first, since
 * the Create methods read those lists and parent new objects under the pool root it sets.
 * RemoveFromAvailable can later drop a gem type from the draw.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;


namespace Match3
{
    public class GemGenerator : MonoBehaviour
    {
        /// <summary>
        /// One bonus list entry; a request for power level p accepts only entries whose unlockLevel
        /// is at least p.
        /// </summary>
        private struct bonusInfo
        {
            public GameObject bonusObject;
            public int unlockLevel;
        }

        public GameObject[] m_GemPrefabs;
        public GameObject[] m_BonusPrefabs;

        private List<bonusInfo> m_AvailableBonuses;
        private List<GameObject> m_AvailableGems;
        public GameObject m_CoinPrefab;
        private Transform m_PoolRoot;
        /// <summary>
        /// Coins left to hand out this level, set by OnLevelStart and reduced by one per
        /// CreateCoin.
        /// </summary>
        public int m_availableCoins { get; protected set; }
        private static int PEARL_CHANCE = 10;

        public M3Gem CreateCoin(M3LevelStats currentStats)
        {
            // Returns null when the allowance is used up or DataCapture.enable_cheat is set, so
            // callers must handle getting no coin.
            if ( m_availableCoins <= 0 || DataCapture.enable_cheat)
            {
                return null;
            }
            m_availableCoins--;
            // Spawns are placed at (0, 0, -100), Vector3.back times 100, then reparented under the
            // pool root.
            Transform newObj = PoolManager.Pools["Gems"].Spawn(m_CoinPrefab.transform, Vector3.back * 100, Quaternion.identity);
            M3Gem newGem = newObj.GetComponent<M3Gem>();
            newGem.transform.parent = m_PoolRoot.transform;
            newGem.GetComponent<Spin>().m_CurrentStats = currentStats;
            return newGem;
        }

        public M3Gem CreateGem()
        {
            Transform newObj = PoolManager.Pools["Gems"].Spawn(m_AvailableGems[UnityEngine.Random.Range(0, m_AvailableGems.Count)].transform, Vector3.back * 100, Quaternion.identity);
            M3Gem newGem = newObj.GetComponent<M3Gem>();
            newGem.transform.parent = m_PoolRoot.transform;
            return newGem;
        }


        public M3Gem CreateBonus(int powerLevel)
        {
            if (m_AvailableBonuses.Count == 0)
            {
                return null;
            }

            // A power level with no exact unlockLevel match falls back to 1, e.g. a request for 3
            // becomes 1, and then any entry with unlockLevel 1 or 2 can be drawn.
            bool found = false;
            foreach (bonusInfo powercheck in m_AvailableBonuses)
            {
                if (powercheck.unlockLevel == powerLevel)
                    found = true;
            }
            if (!found)
            {
                powerLevel = 1;
            }

            bonusInfo newBonus = new bonusInfo();
            newBonus.unlockLevel = -1;
            newBonus.bonusObject = null;
            // Picks until an entry unlocked at powerLevel or above comes up; the -1 starting value
            // forces at least one pick.
            while (newBonus.unlockLevel < powerLevel)
            {
                newBonus = m_AvailableBonuses[UnityEngine.Random.Range(0, m_AvailableBonuses.Count)];
            }

            Transform newObj = PoolManager.Pools["Gems"].Spawn(newBonus.bonusObject.transform, Vector3.back * 100, Quaternion.identity);
            M3Gem newGem = newObj.GetComponent<M3Gem>();
            newGem.transform.parent = m_PoolRoot.transform;
            return newGem;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="gemID"></param>
        public void RemoveFromAvailable(int gemID)
        {
            // Matches are gathered first because removing from m_AvailableGems while enumerating
            // it would throw; every weighted copy of the gem is removed, one Remove per copy.
            List<GameObject> itemsToRemove = new List<GameObject>();
            foreach (GameObject possibleBlock in m_AvailableGems)
            {
                M3Gem iGem = possibleBlock.GetComponent<M3Gem>();
                if (iGem != null && iGem.GemID == gemID)
                {
                    itemsToRemove.Add(possibleBlock);
                }
            }

            foreach (GameObject itemToRemove in itemsToRemove)
            {
                m_AvailableGems.Remove(itemToRemove);
            }
        }


        private void buildAvailableBonuses(NewBuildings playerBuildings)
        {
            m_AvailableBonuses = new List<bonusInfo>();

            foreach (GameObject drop in m_BonusPrefabs)
            {
                M3GemBombBehaviour bonusBehaviour = drop.GetComponent<M3GemBombBehaviour>();

                // Without building data, every bonus prefab enters once at unlock level 2.
                if (playerBuildings == null)
                {
                    m_AvailableBonuses.Add(new bonusInfo { bonusObject = drop, unlockLevel = 2});
                }
                else if (bonusBehaviour.LevelZero == string.Empty || playerBuildings.IsPurchased(playerBuildings.GetBuilding(bonusBehaviour.LevelZero)) || DataCapture.enable_bonuses )
                {
                    // A passing prefab adds entries GemChance times; e.g. chance 3 with LevelOne
                    // bought but not LevelTwo gives three Level2 entries at level 2 and three base
                    // entries at level 1, so level 2 requests always yield the upgrade while level
                    // 1 requests draw either at even odds.
                    int chance = drop.GetComponent<M3Gem>().GemChance;
                    for (int i = 0; i < chance; ++i)
                    {
                        // With LevelTwo bought, both power levels spawn the Level2 upgrade.
                        if (playerBuildings.IsPurchased(playerBuildings.GetBuilding(bonusBehaviour.LevelTwo)))
                        {
                            m_AvailableBonuses.Add(new bonusInfo { bonusObject = bonusBehaviour.Level2.gameObject, unlockLevel = 2 });
                            m_AvailableBonuses.Add(new bonusInfo { bonusObject = bonusBehaviour.Level2.gameObject, unlockLevel = 1 });

                        }
                        else if (DataCapture.enable_bonuses || playerBuildings.IsPurchased(playerBuildings.GetBuilding(bonusBehaviour.LevelOne)))
                        {
                            m_AvailableBonuses.Add(new bonusInfo { bonusObject = bonusBehaviour.Level2.gameObject, unlockLevel = 2 });
                            m_AvailableBonuses.Add(new bonusInfo { bonusObject = drop, unlockLevel = 1 });

                        }
                        else
                        {
                            m_AvailableBonuses.Add(new bonusInfo { bonusObject = drop, unlockLevel = 1 });
                        }
                    }
                }
            }
        }


        private void buildAvailableGems(M3GameLevel.LevelData _levelData)
        {
            m_AvailableGems = new List<GameObject>();
            // Pearls get a fixed weight of PEARL_CHANCE entries, e.g. 10 pearls beside gems of
            // chance 5 each. The editor's test play has no level data, so no pearls.
            if (_levelData != null && _levelData.pearl > 0)
            {
                var pearl = Resources.Load("Pearl") as GameObject;
                for (int i = 0; i < PEARL_CHANCE; ++i)
                {
	                m_AvailableGems.Add(pearl);
                }
            }
            foreach (GameObject block in m_GemPrefabs)
            {
                int chance = block.GetComponent<M3Gem>().GemChance;
                for (int i = 0; i < chance; ++i)
                {
                    m_AvailableGems.Add(block);
                }
            }
        }

        public void OnLevelStart(Transform poolRoot, int availableCoins, NewBuildings buildings, M3GameLevel.LevelData _levelData)
        {
            m_availableCoins = availableCoins;
            buildAvailableGems(_levelData);
            buildAvailableBonuses(buildings);
            // Reuses an object named "GemPool" already in the scene, creating one only when none
            // exists, and parents it under poolRoot when one is given.
            GameObject nObj = GameObject.Find("GemPool");
            nObj = nObj == null ? new GameObject("GemPool") : nObj;
            if (poolRoot != null)
            {
                nObj.transform.parent = poolRoot;
            }
            nObj.transform.localPosition = Vector3.zero;
            m_PoolRoot = nObj.transform;
        }
    }
}
