/*
 * Stores the board as a width-by-height array of cells, each holding an optional underlay, overlay
 * and gem, created when level objects are registered. Out-of-range coordinates and cells without
 * an underlay count as masked and are skipped by destroy, signal and match checks. Destroying a
 * square peels one layer per call (a lock, else a rock, else paint and the gem), and each removal
 * that succeeds is added to the shared level stats. Matching scans rows and columns for runs
 * through a pluggable match delegate. Move search tests each gem against the standard kernels, and
 * border sprites are built from the tile shape.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class M3Grid
{
	#region fields
    /// <summary>
    /// Shared level stats; Unlock, Unrock, Unpaint, DestroySquare and KillGem add to it only when
    /// something was actually removed.
    /// </summary>
    private M3LevelStats m_CurrentStats;
	/// <summary>
	/// Indexed [x, y]. A cell stays null until getOrCreate fills it, and a null cell reads as
	/// masked.
	/// </summary>
	private GridItem[,] m_Grid;

	public M3Grid(int width, int height, M3LevelStats _currentStats)
	{
		m_GridWidth  = width;
		m_GridHeight = height;
        m_CurrentStats = _currentStats;
		// Every cell starts null; SetUnderlay, SetOverlay and SetGem populate them.
		m_Grid       = new GridItem[m_GridWidth, m_GridHeight];
	}
	#endregion


	#region properties
	public int m_GridWidth { get; protected set; }
	public int m_GridHeight { get; protected set; }


	/// <summary>
	/// Bounds check behind getGrid, getOrCreate and IsFree, so lookups outside the board return
	/// null or false instead of throwing.
	/// </summary>
	private bool isValidCoord(int gridX, int gridY)
	{
		return	   gridX >= 0
				&& gridY >= 0
				&& gridX < m_GridWidth
				&& gridY < m_GridHeight;
	}

	/// <summary>
	/// Removes one layer per call. A cell with both a lock and a rock loses only the lock; the next
	/// call removes the rock, and only a third call reaches the paint and gem. With force, the
	/// canDestroy check is skipped, so the gem is destroyed regardless, and a coin also gets its
	/// click handler run first.
	/// </summary>
	public void DestroySquare(int x, int y, int level, bool force = false)
	{
		if (IsMasked(x, y)) return;

		//	Do this first to avoid messing things up.
		M3Gem gem = getGem(x, y);

		if (IsLocked(x, y))
		{
			Unlock(x, y);
		}
		else if (IsRocked(x, y))
		{
			Unrock(x, y);
		}
		else
		{
			// Unpaint is called level times, so level is the number of paint coats stripped; zero
			// or less strips none but still goes on to the gem.
			for (int i = 0; i < level; ++i)
			{
				Unpaint(x, y);
			}

			//	Early exit.
			if (gem == null) return;

			if (force)
			{
				//	Hack because coins need to be clickable even though they are otherwise uncleared by normal destroy.
				//	I didn't do this with the canDestroy() mask because I wanted the matching to function normally still.
				if (gem.m_MyBehaviour.GetType() == typeof(M3GemCoinBehaviour))
				{
					// The coin's onClick runs before the shared path below, so a forced coin gets
					// both onClick and onDestroyed.
					gem.m_MyBehaviour.onClick(gem, this);
				}
			}
			else
			{
				if (!gem.m_MyBehaviour.canDestroy()) return;
			}
           
			// Counted only for gems that reach this point, before onDestroyed and Kill run.
			m_CurrentStats.AddGem(1);

			gem.m_MyBehaviour.onDestroyed(gem, this);
			gem.Kill();
		}
	}

	/// <summary>
	/// A cell given only an overlay or a gem, with no underlay, is also masked.
	/// </summary>
	public bool IsMasked(int x, int y)
	{
		GridItem item = getGrid(x, y);
		return item == null || item.Underlay == null;
	}

	/// <summary>
	/// Checks lock, rock and gem presence only; masking and the gem's status are not considered.
	/// </summary>
	public bool IsSelectable(int x, int y)
	{
		return !(IsLocked(x, y) || IsRocked(x, y) || getGem(x, y) == null);
	}

	public bool IsLocked(int x, int y)
	{
		// No overlay, or coordinates off the board, means not locked.
		M3GridOverlay overlay = getOverlay(x, y);
		if (overlay != null)
		{
			return overlay.isLocked();
		}
		return false;
	}
	public bool IsRocked(int x, int y)
	{

		M3GridOverlay overlay = getOverlay(x, y);
		if (overlay != null)
		{
			return overlay.IsRocked();
		}
		return false;
	}
	public bool IsPainted(int x, int y)
	{
		M3GridUnderlay underlay = getUnderlay(x, y);
		if (underlay != null)
		{
			return underlay.IsPainted();
		}
		return false;
	}

	/// <summary>
	/// Stats and the sound fire only when the overlay reports it was locked, so repeated calls on a
	/// clear tile add nothing.
	/// </summary>
	public void Unlock(int x, int y)
	{
		M3GridOverlay overlay = getOverlay(x, y);
		if (overlay != null && overlay.Unlock())
		{
            m_CurrentStats.AddUnlock(1);
			GARNORENAudio.FX.PlayWithCooldown("lock", 0.2f);
		}
	}
	/// <summary>
	/// As with Unlock, stats and the sound need the overlay to report that a rock layer was
	/// actually there.
	/// </summary>
	public void Unrock(int x, int y)
	{
		M3GridOverlay overlay = getOverlay(x, y);
		if (overlay != null && overlay.Unrock())
        {
            m_CurrentStats.AddUnrock(1);
			GARNORENAudio.FX.PlayWithCooldown("box", 0.2f);
		}
	}
	/// <summary>
	/// Called once per paint coat by DestroySquare; stats count only coats the underlay reports as
	/// removed.
	/// </summary>
	public void Unpaint(int x, int y)
	{
		M3GridUnderlay underlay = getUnderlay(x, y);
		if (underlay != null && underlay.Unpaint())
        {
            m_CurrentStats.AddUnpaint(1);
			GARNORENAudio.FX.PlayWithCooldown("sand1", 0.2f);
		}
	}

	/// <summary>
	/// Works like the gem branch of DestroySquare but ignores locks, rocks and paint and never
	/// forces; masked cells, empty cells and gems whose behaviour refuses are left alone.
	/// </summary>
	public void KillGem(int x, int y)
	{
		if (IsMasked(x, y)) return;

		M3Gem gem = getGem(x, y);
		if (gem == null) return;

		if (!gem.m_MyBehaviour.canDestroy()) return;

        m_CurrentStats.AddGem(1);

		gem.m_MyBehaviour.onDestroyed(gem, this);
		gem.Kill();
	}

	/// <summary>
	/// A locked cell can still match here; only masking, a rock, an empty cell or the gem's own
	/// flag block it.
	/// </summary>
	public bool IsMatchable(int x, int y)
	{
		if (IsMasked(x, y)) return false;
		if (IsRocked(x, y)) return false;
		M3Gem gem = getGem(x, y);
		if (gem == null) return false;
		return gem.IsMatchable;
	}

	/// <summary>
	/// Free means on the board, unlocked, unmasked, unrocked, and either empty or holding a DEAD
	/// gem; M3GemSpawner only spawns into free cells.
	/// </summary>
	public bool IsFree(int x, int y)
	{
		if (!isValidCoord(x, y)) return false;
		//	Attempting to move through a locked tile fails.
		if (IsLocked(x, y)) return false;
		if (IsMasked(x, y)) return false;
		if (IsRocked(x, y)) return false;
		M3Gem gem = getGem(x, y);
		if (gem != null && gem.Status != M3Gem.eStatus.DEAD) return false;
		return true;
	}

	private M3GridOverlay getOverlay(int gridX, int gridY)
	{
		GridItem item = getGrid(gridX, gridY);
		if (item == null)
			return null;
		return item.Overlay;
	}
	private M3GridUnderlay getUnderlay(int gridX, int gridY)
	{
		GridItem item = getGrid(gridX, gridY);
		if (item == null)
			return null;
		return item.Underlay;
	}
	public M3Gem getGem(int gridX, int gridY)
	{
		GridItem item = getGrid(gridX, gridY);
		if (item == null)
			return null;
		return item.Gem;
	}
	private GridItem getGrid(int gridX, int gridY)
	{
		if (!isValidCoord(gridX, gridY)) return null;
		return m_Grid[gridX, gridY];
	}
	/// <summary>
	/// Callers must pass on-board coordinates, because the setters use the returned cell without a
	/// null check.
	/// </summary>
	private GridItem getOrCreate(int gridX, int gridY)
	{
		if (!isValidCoord(gridX, gridY)) return null;
		if (m_Grid[gridX, gridY] == null)
		{
			m_Grid[gridX, gridY] = new GridItem();
		}
		return m_Grid[gridX, gridY];
	}

	/// <summary>
	/// Sends to the overlay and underlay objects and all their children; receivers are optional and
	/// masked cells get nothing.
	/// </summary>
	public void SignalTile(int gridX, int gridY, string message, UnityEngine.Object obj)
	{
		if (IsMasked(gridX, gridY)) return;

		GridItem gi = getGrid(gridX, gridY);
		if (gi != null)
		{
			if (gi.Overlay != null)
				gi.Overlay.BroadcastMessage(message, obj, SendMessageOptions.DontRequireReceiver);
			if (gi.Underlay != null)
				gi.Underlay.BroadcastMessage(message, obj, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Unlike SignalTile this does not check masking, only that a gem is present.
	/// </summary>
	public void SignalGem(int gridX, int gridY, string message, UnityEngine.Object obj)
	{
		M3Gem gem = getGem(gridX, gridY);
		if (gem != null)
		{
			gem.BroadcastMessage(message, obj, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// The cell comes from the object's local position through LocalposToGrid, truncated to ints.
	/// An object without the component still creates the cell but leaves it without an underlay, so
	/// it stays masked.
	/// </summary>
	public void SetUnderlay(GameObject underLay)
	{
		Vector2 gridPos = M3GameLevel.LocalposToGrid(underLay.transform.localPosition);
		int x = (int)gridPos.x;
		int y = (int)gridPos.y;
		GridItem gi = getOrCreate(x, y);
		M3GridUnderlay ul = underLay.GetComponent<M3GridUnderlay>();
		if (ul != null)
		{
			gi.Underlay = ul;
		}
	}
	public void SetOverlay(GameObject overlay)
	{
		Vector2 gridPos = M3GameLevel.LocalposToGrid(overlay.transform.localPosition);
		int x = (int)gridPos.x;
		int y = (int)gridPos.y;
		GridItem gi = getOrCreate(x, y);
		M3GridOverlay ol = overlay.GetComponent<M3GridOverlay>();
		if (ol != null)
		{
			gi.Overlay = ol;
		}
	}
	/// <summary>
	/// Passing null empties the slot; the gem's own GridPosition is not changed here.
	/// </summary>
	public void SetGem(M3Gem gem, int gridX, int gridY)
	{
		GridItem gi = getOrCreate(gridX, gridY);
		gi.Gem = gem;
	}

	/// <summary>
	/// Drops gem references only; underlays and overlays stay, and the gems are not killed.
	/// </summary>
	public void ClearGems()
	{
		for (int x = 0; x < m_GridWidth; ++x)
		{
			for (int y = 0; y < m_GridHeight; ++y)
			{
				if (m_Grid[x, y] != null)
				{
					m_Grid[x, y].Gem = null;
				}
			}
		}
	}

	/// <summary>
	/// Comparison used by FindMatches, which also calls it with null gems for cells off the board,
	/// so it must return false for null.
	/// </summary>
	public delegate bool MatchDelegate(M3Grid grid, M3Gem gem1, M3Gem gem2);
	/// <summary>
	/// Compares GemID only, ignoring cell state and the gems' matchable flags.
	/// </summary>
	public static bool SimpleGemsMatch(M3Grid grid, M3Gem gem1, M3Gem gem2)
	{
		if (gem1 == null || gem2 == null)
			return false;
		if (gem1.GemID != gem2.GemID)
			return false;
		return true;
	} 
	/// <summary>
	/// Also requires both gems and both of their cells to be matchable, looked up through each
	/// gem's stored GridPosition.
	/// </summary>
	public static bool GemsMatch(M3Grid grid, M3Gem gem1, M3Gem gem2)
	{
		if (gem1 == null || gem2 == null)
			return false;
		if (gem1.GemID != gem2.GemID)
			return false;
		if ( ! gem1.IsMatchable)
			return false;
		if ( ! gem2.IsMatchable)
			return false;
		if (!grid.IsMatchable((int)gem1.GridPosition.x, (int)gem1.GridPosition.y))
			return false;
		if (!grid.IsMatchable((int)gem2.GridPosition.x, (int)gem2.GridPosition.y))
			return false;

		return true;
	}

	

	/// <summary>
	/// Each kernel gives a target offset that must be matchable and a set of offsets whose gems
	/// must all match cGem; the first kernel that holds returns true. A locked or rocked source
	/// cell never qualifies.
	/// </summary>
	bool satisfyList(M3Gem cGem, Match3StandardMatchKernels.PossibleMatch[] kernels)
	{
		int x = (int)cGem.GridPosition.x;
		int y = (int)cGem.GridPosition.y;
		int listLength = kernels.Length;
		if (IsLocked(x, y))
			return false;
		if (IsRocked(x, y))
			return false;
		for (int i = 0; i < listLength; ++i)
		{
			Match3StandardMatchKernels.PossibleMatch match = kernels[i];
			bool allMatch = true;
			// The target cell only has to be matchable; it is not compared with cGem.
			if (IsMatchable(x + (int)match.target.x, y + (int)match.target.y))
			{
				for (int j = 0, jend = match.matches.Length; j < jend; ++j)
				{
					M3Gem gem = getGem(x + (int)match.matches[j].x, y + (int)match.matches[j].y);
					if (!M3Grid.GemsMatch(this, cGem, gem))
					{
						allMatch = false;
					}
				}
				if (allMatch)
					return true;
			}
		}
		return false;
	}
    /// <summary>
    /// Sums paint levels rather than counting cells: two cells at level 2 and one at level 1 give
    /// 5.
    /// </summary>
    public int CountPainted()
    {
        int total = 0;
        for (int x = 0; x < m_GridWidth; ++x)
        {
            for (int y = 0; y < m_GridHeight; ++y)
            {
                GridItem item = getGrid(x, y);
                if (item != null && item.Underlay != null)
                {
                    total += item.Underlay.m_PaintLevel;
                }
            }
        }
        return total;
    }

	/// <summary>
	/// Returns each gem in the list that satisfies at least one standard kernel, in list order; an
	/// empty result means no kernel holds anywhere.
	/// </summary>
	public List<M3Gem> FindMoves(List<M3Gem> gems)
	{
		List<M3Gem> result = new List<M3Gem>();
		foreach(M3Gem cGem in gems)
		{
			if (satisfyList(cGem, Match3StandardMatchKernels.kernels))
			{
				result.Add(cGem);
			}
		}
		return result;
	}
	

	//======================

	public class MatchSet
	{
		/// <summary>
		/// Three buckets of runs: index 0 holds runs of 3, index 1 runs of 4, index 2 runs of 5 or
		/// longer.
		/// </summary>
		public List<List<M3Gem>>[] Matches;
		public MatchSet()
		{
			Matches = new List<List<M3Gem>>[3];
			for (int i = 0; i < 3; ++i)
			{
				Matches[i] = new List<List<M3Gem>>();
			}
		}

		public List<List<M3Gem>> match3s { get { return Matches[0]; } }
		public List<List<M3Gem>> match4s { get { return Matches[1]; } }
		public List<List<M3Gem>> match5s { get { return Matches[2]; } }

		public bool Contains(M3Gem cGem)
		{
			foreach (List<M3Gem> list in match5s)
			{
				if (list.Contains(cGem)) return true;
			}
			foreach (List<M3Gem> list in match4s)
			{
				if (list.Contains(cGem)) return true;
			}
			foreach (List<M3Gem> list in match3s)
			{
				if (list.Contains(cGem)) return true;
			}
			return false;

		}

		/// <summary>
		/// matchSize is the run length minus one, as FindMatches passes its count of matching
		/// neighbours: 2 selects match3s, 3 match4s, and 4 or more match5s.
		/// </summary>
		public List<List<M3Gem>> GetMatchList(int matchSize)
		{
			if (matchSize >= 4) return match5s;
			if (matchSize >= 3) return match4s;
			            return match3s;
		}
		
		/// <summary>
		/// Counts runs, not gems; a gem where a row run crosses a column run is part of two runs.
		/// </summary>
		public int GetMatchCount()
		{
			return match3s.Count + match4s.Count + match5s.Count;
		}
	}

	/// <summary>
	/// Scans every row, then every column. From each cell it counts how many following cells match
	/// the current gem and records the run if at least two do. Five equal gems at x=1 to 5 give a
	/// count of 4, one list in match5s, and the scan resumes at x=6.
	/// </summary>
	public MatchSet FindMatches(M3Grid.MatchDelegate matchFun)
	{
		MatchSet matches = new MatchSet();
		
		for (int gridY = 0; gridY < m_GridHeight; ++gridY)
		{
			for (int gridX = 0; gridX < m_GridWidth; ++gridX)
			{
				M3Gem curGem = this.getGem(gridX, gridY);
				M3Gem nextGem = this.getGem(gridX + 1, gridY);
				int matches3Count = 0;
				// Ends at the board edge, because getGem returns null there and both match
				// functions reject null.
				while (matchFun(this, curGem, nextGem))
				{
					++matches3Count;
					nextGem = this.getGem(gridX + 1 + matches3Count, gridY);
				}
				if (matches3Count >= 2)
				{
					List<M3Gem> matchList = new List<M3Gem>();
					for (int i = gridX; i <= gridX + matches3Count; ++i)
					{
						matchList.Add(this.getGem(i, gridY));
					}
					matches.GetMatchList(matches3Count).Add(matchList);
				}
				// Skipping past the run keeps a run of 4 from also being reported as a run of 3
				// starting at its second gem.
				gridX += matches3Count;
			}
		}
		for (int gridX = 0; gridX < m_GridWidth; ++gridX)
		{
			for (int gridY = 0; gridY < m_GridHeight; ++gridY)
			{
				M3Gem curGem = this.getGem(gridX, gridY);
				M3Gem nextGem = this.getGem(gridX, gridY + 1);
				int matches3Count = 0;
				while (matchFun(this, curGem, nextGem))
				{
					++matches3Count;
					nextGem = this.getGem(gridX, gridY + 1 + matches3Count);
				}
				if (matches3Count >= 2)
				{
					List<M3Gem> matchList = new List<M3Gem>();
					for (int i = gridY; i <= gridY + matches3Count; ++i)
					{
						matchList.Add(this.getGem(gridX, i));
					}
					matches.GetMatchList(matches3Count).Add(matchList);
				}
				gridY += matches3Count;
			}
		}
		return matches;
	}

	[Serializable]
	public class TileData
	{
		public int paintLevel;
		public int rockLevel;
		public bool locked;
		public bool masked;
	}


	/// <summary>
	/// Picks border piece names from which of the eight neighbours lack an underlay; null means no
	/// tile here or a fully surrounded one. A lone tile gets all four outer corners plus Right,
	/// Left, Top and Bottom.
	/// </summary>
	private List<String> getBorderType(int x, int y)
	{
		M3GridUnderlay top_left     = getUnderlay(x - 1, y + 1);
		M3GridUnderlay top          = getUnderlay(x,     y + 1);
		M3GridUnderlay top_right    = getUnderlay(x + 1, y + 1);

		M3GridUnderlay left         = getUnderlay(x - 1, y);
		M3GridUnderlay center       = getUnderlay(x,     y);
		M3GridUnderlay right        = getUnderlay(x + 1, y);

		M3GridUnderlay bottom_left  = getUnderlay(x - 1, y - 1);
		M3GridUnderlay bottom       = getUnderlay(x,     y - 1);
		M3GridUnderlay bottom_right = getUnderlay(x + 1, y - 1);

		//	Shortcut: exit if no tile in this spot.
		if (center == null) return null;

		//	Shortcut: Exit if no border needed
		if (    top_left != null
			&&  top != null
			&&  top_right != null
			&&  right != null
			&&  bottom_right != null
			&&  bottom != null
			&&  bottom_left != null
			&&  left != null)
		{
			return null;
		}

		List<String> contains = new List<String>();

		//	Corners, with two cardinals missing
		if (left == null && top_left == null && top == null)
			contains.Add("TL");
		if (left == null && bottom_left == null && bottom == null)
			contains.Add("BL");
		if (right == null && top_right == null && top == null)
			contains.Add("TR");
		if (right == null && bottom_right == null && bottom == null)
			contains.Add("BR");

		//	Inner corners of the cardinal ones above
		if (left != null && top_left == null && top != null)
			contains.Add("InnerBR");
		if (left != null && bottom_left == null && bottom != null)
			contains.Add("InnerTR");
		if (right != null && top_right == null && top != null)
			contains.Add("InnerBL");
		if (right != null && bottom_right == null && bottom != null)
			contains.Add("InnerTL");

		//	Sides
		if (right == null)
			contains.Add("Right");
		if (left == null)
			contains.Add("Left");
		if (top == null)
			contains.Add("Top");
		if (bottom == null)
			contains.Add("Bottom");

		return contains;
	}

	/// <summary>
	/// Each piece sits half a tile toward its named edge or corner at depth -0.1. Inner corners use
	/// depth -0.5 and point toward the missing diagonal, such as InnerBR toward top-left. Unknown
	/// names get (0, 0, -2).
	/// </summary>
	private Vector3 getBorderOffset(String type)
	{
		switch (type)
		{
		case "TL":
			return new Vector3(-M3GameLevel.kHalfTileSize.x,  M3GameLevel.kHalfTileSize.y, -0.1f);
		case "Top":
			return new Vector3(0,                             M3GameLevel.kHalfTileSize.y, -0.1f);
		case "TR":
			return new Vector3(M3GameLevel.kHalfTileSize.x,   M3GameLevel.kHalfTileSize.y, -0.1f);
		case "Left":
			return new Vector3(-M3GameLevel.kHalfTileSize.x,  0,                           -0.1f);
		case "Right":
			return new Vector3(M3GameLevel.kHalfTileSize.x,   0,                           -0.1f);
		case "BL":
			return new Vector3(-M3GameLevel.kHalfTileSize.x, -M3GameLevel.kHalfTileSize.y, -0.1f);
		case "Bottom":
			return new Vector3(0,                            -M3GameLevel.kHalfTileSize.y, -0.1f);
		case "BR":
			return new Vector3(M3GameLevel.kHalfTileSize.x,  -M3GameLevel.kHalfTileSize.y, -0.1f);
		case "InnerTL":
			return new Vector3(M3GameLevel.kHalfTileSize.x,  -M3GameLevel.kHalfTileSize.y, -0.5f);
		case "InnerTR":
			return new Vector3(-M3GameLevel.kHalfTileSize.x, -M3GameLevel.kHalfTileSize.y, -0.5f);
		case "InnerBL":
			return new Vector3(M3GameLevel.kHalfTileSize.x,   M3GameLevel.kHalfTileSize.y, -0.5f);
		case "InnerBR":
			return new Vector3(-M3GameLevel.kHalfTileSize.x,  M3GameLevel.kHalfTileSize.y, -0.5f);
		}
		return new Vector3(0, 0, -2.0f);
	}

	/// <summary>
	/// Creates one sprite per border piece of every tile, placed at the underlay's local position
	/// plus the piece offset and picked by sprite name, all under a new Border object at the
	/// origin.
	/// </summary>
	public Transform CreateBorder(tk2dSprite borderPrefab)
	{
		GameObject borderRootGO = new GameObject("Border");
		borderRootGO.transform.localPosition = Vector3.zero;

		for (int x = 0; x < m_GridWidth; ++x)
		{
			for (int y = 0; y < m_GridHeight; ++y)
			{
				M3GridUnderlay ul = getUnderlay(x, y);
				if (ul == null) continue;
				List<String> borderPieces = getBorderType(x, y);
				if (borderPieces == null) continue;
				foreach(String border in borderPieces)
				{
					tk2dSprite borderSprite = UnityEngine.Object.Instantiate(borderPrefab, Vector3.zero, Quaternion.identity) as tk2dSprite;
					borderSprite.transform.localPosition = ul.transform.localPosition + getBorderOffset(border);
					borderSprite.SetSprite(borderSprite.GetSpriteIdByName(border));
					// The parent is set after positioning; because the root sits at the origin,
					// the position set above is kept as the local one.
					borderSprite.transform.parent = borderRootGO.transform;
				}
			}
		}

		return borderRootGO.transform;
	}
	#endregion

	/// <summary>
	/// One board cell; any field may be null, and a null Underlay makes the cell masked.
	/// </summary>
	private class GridItem
	{
		public M3GridUnderlay Underlay;
		public M3GridOverlay Overlay;
		public M3Gem Gem;
	}
}
