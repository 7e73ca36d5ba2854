/*
 * Fills free spawn cells with new gems: for each registered spawn point the grid reports as free,
 * it creates a coin or else a normal gem, activates it, fades it in and places it one row above
 * that point.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Match3;

public class M3GemSpawner {

	private M3Grid m_Grid;
	private Match3.GemGenerator m_Generator;
	private List<Vector2> m_SpawnerPoints;

	public M3GemSpawner(M3Grid grid, Match3.GemGenerator generator)
	{
		m_Grid = grid;
		m_Generator = generator;
		m_SpawnerPoints = new List<Vector2>();
	}

	public void AddSpawnerPoint(Vector2 nPoint)
	{
		m_SpawnerPoints.Add(nPoint);
	}

	public void SpawnNewGems(M3GemList gems, M3LevelStats currentStats, bool spawnSpecial)
	{
		foreach(Vector2 spawnPoint in m_SpawnerPoints) {
			int targetCoinRate = Mathf.Max(85, 95 - m_Generator.m_availableCoins);
			// A coin needs both rolls and spawnSpecial: the first passes on 96 to 99 (4 in 100),
			// the second beats targetCoinRate, which is never below 85. With 0 available coins the
			// rate is 95 (4 in 100); with 10 or more it is 85 (14 in 100).
			bool spawnCoin = UnityEngine.Random.Range(0,100) > 95 && UnityEngine.Random.Range(0,100) > targetCoinRate && spawnSpecial;

			if (m_Grid.IsFree((int) spawnPoint.x, (int) spawnPoint.y)) {
				
				M3Gem newGem = null;
				if (spawnCoin) {
					newGem = m_Generator.CreateCoin(currentStats);
				}

				// CreateCoin may return null, and then a normal gem is created instead.
				if (newGem == null) {
					newGem = m_Generator.CreateGem();
				}
				
				newGem.Activate (m_Grid, gems);
				newGem.FadeIn();
				newGem.GridPosition = new Vector2((int) spawnPoint.x, (int) spawnPoint.y + 1);
			}
		}
	}
}
