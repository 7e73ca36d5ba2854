using System.Collections.Generic;

/// <summary>
/// Maintains a list of board orientated gems, which can update position, check matching, e.t.c
/// </summary>
public class M3GemList {

	/// Cached GemMetrics object to prevent thrashing the GC. This is used from the GetMetrics()
	/// method.
	private GemMetrics currentMetrics;

	/// <summary>
	/// Default Constructor.
	/// </summary>
	public M3GemList() {
		m_Gems = new List<M3Gem>();
		currentMetrics = new GemMetrics();
	}
	
	public List<M3Gem> m_Gems {
		get;
		protected set;
	}

	/// <summary>
	/// Adds a gem to the list.
	/// </summary>
	/// <param name="nGem">The gem to add.</param>
	public void AddGem(M3Gem nGem) {
		m_Gems.Add(nGem);
	}

	/// <summary>
	/// Removes a gem from the list.
	/// </summary>
	/// <param name="nGem">N gem.</param>
	public void RemoveGem(M3Gem nGem) {
		m_Gems.Remove(nGem);
	}
	
	public void ClearGems() {
		m_Gems.Clear();
	}
	
	/// <summary>
	/// Performs mass deletion of the gem type provided.
	/// </summary>
	/// <param name="gemType">The type of gem to kill..</param>
	public void KillGemsOfType(int gemType) {
		foreach (M3Gem gem in m_Gems) {
			if (gem.GemID == gemType) {
				gem.Kill();
			}
		}
	}

	/// <summary>
	/// Updates the grid to match the gem position
	/// </summary>
	/// <param name="grid">The grid to update within.</param>
	void updateGrid(M3Grid grid) {
		foreach (M3Gem gem in m_Gems) {
			gem.PlaceOnGrid(grid);
		}
	}
	
	/// <summary>
	/// This returns up to count distinct gems that are alive, not falling and destroyable. After
	/// 100 tries the result may hold fewer gems.
	/// </summary>
	public List<M3Gem> PickRandom(int count) {
		var picked = new List<M3Gem>();
		
		// A request for more than half the gems returns an empty list, which keeps random retries
		// from running too long. With 40 gems, at most 20 can be picked.
		if (count > m_Gems.Count / 2) {
			UnityEngine.Debug.LogError("Picking more than half of the available gems as random");
			return picked;
		}
		
		var gemCount = m_Gems.Count;
		
		for (int i = 0; i < 100; i++) {
			var gem = m_Gems[UnityEngine.Random.Range(0, gemCount)];
			
			if (!gem.IsAlive || gem.IsFalling || !gem.m_MyBehaviour.canDestroy()) {
				continue;
			}
			
			if (! picked.Contains(gem)) {
				picked.Add(gem);
			}
			
			if (picked.Count == count) {
				break;
			}
		}
		return picked;
	}

	/// <summary>
	/// Remove dead gems from the list.
	/// </summary>
	void pruneGems() {
		// Dead gems are collected first and removed afterwards, because removing them while the
		// foreach runs would throw an exception.
		List<M3Gem> pruneGems = new List<M3Gem>();
		foreach (M3Gem gem in m_Gems) {
			if (gem.Status == M3Gem.eStatus.DEAD) {
				pruneGems.Add(gem);
			}
		}
		foreach (M3Gem gem in pruneGems) {
			m_Gems.Remove(gem);
		}
	}

	/// <summary>
	/// Updates the gems before refreshing the grid with new positions
	/// </summary>
	/// <param name="grid">The grid to update gems within.</param>
	public void PreUpdate(M3Grid grid) {
		// Pruning happens before the grid is rebuilt so that despawned gems never claim a cell.
		pruneGems();
		foreach (M3Gem gem in m_Gems) {
			gem.runUpdate = true;
		}
		grid.ClearGems();
		updateGrid(grid);
	}

	/// <summary>
	/// Gets the metrics.
	/// </summary>
	/// <description>
	/// Returns key metric data about the currently compiled gems of this list.
	/// </description>
	/// <returns>The metrics for the gems currently alive in the list.</returns>
	public GemMetrics GetMetrics() {
		// The same object is returned every time, so callers must read it right away and not keep
		// it.
		currentMetrics.allStable = true;
		currentMetrics.bonusCount = 0;
		foreach (M3Gem gem in m_Gems) {
			if (!gem.IsAlive || gem.m_ActionStatus != M3Gem.eActionStatus.IDLE) {
				currentMetrics.allStable = false;
			}
			if (gem.IsAlive && gem.m_MyBehaviour != null && gem.m_MyBehaviour.IsBonus()) {
				currentMetrics.bonusCount += 1;
			}
		}

		return currentMetrics;
	}

	/// <summary>
	/// Given the current grid data, refresh the gems to represent those grid positions.
	/// </summary>
	/// <description>
	/// Will delete duplicate gem spaces (due to map data parsing error), and spawn in new gems
	/// to match blank spaces in the grid (cascade after swap).
	/// </description>
	/// <param name="grid">The grid data to refresh against.</param>
	/// <param name="gemGen">The parent gem generator.</param>
	public void Refresh(M3Grid grid, Match3.GemGenerator gemGen) {
		// This rebuilds the gem list. Gems that are dead get deactivated, gems that are locked,
		// rocked or not refreshable stay as they are, and every other gem is replaced by a new one
		// in the same cell.
		grid.ClearGems();
		var newGems = new List<M3Gem>();
		foreach (M3Gem gem in m_Gems) {

			if (!gem.IsAlive) {
				// cleanup
				gem.Deactivate();
			} else if (!gem.m_MyBehaviour.ShouldRefresh() || grid.IsLocked((int)gem.GridPosition.x, (int)gem.GridPosition.y) || grid.IsRocked((int)gem.GridPosition.x, (int)gem.GridPosition.y)) {
				newGems.Add(gem);
			} else {
				M3Gem newGem = null;
				var gridPos = gem.GridPosition;
				
				var loops = 0;
				// New gems are made again until none of them forms a match. The loop stops after
				// 21 tries and keeps the last gem even if it matches.
				while (newGem == null || grid.FindMatches(new M3Grid.MatchDelegate(M3Grid.SimpleGemsMatch)).Contains(newGem)) {
					if (newGem != null) {
						newGem.Deactivate();
					}
					newGem = gemGen.CreateGem();
					newGem.SetGridPosition((int)gridPos.x, (int)gridPos.y);
					// The list is null here because newGems goes into m_Gems after the loop, which
					// avoids adding gems twice.
					newGem.Activate(grid, null);
					loops = loops + 1;
					if (loops > 20) {
						UnityEngine.Debug.LogWarning("Had to spawn a gem which already matches");
						break;
					}
				}
				
				newGem.FadeIn(0, 1);
				newGems.Add(newGem);
				
				gem.Deactivate();
			}
		}
		m_Gems.Clear();
		m_Gems.AddRange(newGems);
	}

	/// <summary>
	/// End the level, starting transition sequence.
	/// </summary>
	public void EndLevelSequence() {
		foreach (M3Gem gem in m_Gems) {
			gem.EndLevelSequence();
		}
	}

	/// <summary>
	/// DEprecioated. UI Effects which update based on this list
	/// </summary>
	/// <description>
	/// This code originally controlled the path visualisation. Now it just updates the 
	/// gems. This update shouldn't be rendering. It was in charge of randomising the position of
	/// selector line verts, now in <see cref="M3InputController"/>.
	/// </description>
	/// <param name="deltaT"></param>
	/// <param name="grid"></param>
	public void Update(float deltaT, M3Grid grid) {
		
	}

	/// <summary>
	/// A very small class containing 2 properties.
	/// </summary>
	public class GemMetrics {
		public bool allStable;
		public int bonusCount;
	}
}
