/*
 * Bomb gems clear cells around themselves when a match completes, when double-clicked, or when
 * onDestroyed is called. The inspector flags pick one or more patterns: diagonal, cross, square,
 * row and column. Each pattern is a static helper that passes cells to M3Grid.DestroySquare, using
 * powerRadius as strength. The bomb's own gem is killed before any pattern runs, and an optional
 * particle and sound follow.
 */
using PathologicalGames;
using Match3;
using UnityEngine;

public class M3GemBombBehaviour : M3GemBehvaiour
{
	public M3GemBombBehaviour Level2 = null;
	public string LevelZero;
	public string LevelOne;
	public string LevelTwo;
	
	public bool willDestroyRadius = false;
	public bool willDestroyCross = false;
	public bool willDestroyDiag = false;
	public bool willDestroyHoriz = false;
	public bool willDestroyVert = false;
	public bool inFrontOfGems = false;
	public ParticleSystem particleEffect;
	public int powerRadius = 1;
	public string activateSound = string.Empty;

	/// <summary>
	/// The particle sits 0.2 units in front of the gems (negative z) when inFrontOfGems is set,
	/// otherwise 0.2 behind.
	/// </summary>
	Vector3 gemOffset {
		get {
			return Vector3.forward * (inFrontOfGems ? -0.2f : 0.2f);
		}
	}

	override public bool IsBonus()
	{
		return true;
	}

	/// <summary>
	/// Returning false stops M3GemList.Refresh from swapping the bomb for a freshly generated gem.
	/// </summary>
	override public bool ShouldRefresh()
	{
		return false;
	}
	
	// Bomb functionality on activation
	static public void destroyRadius(int gridX, int gridY, M3Grid grid, int radius)
	{
		// The centre gets the full radius and every ring uses strength 1. Radius 0 adds the four
		// orthogonal neighbours, radius 1 adds the diagonals for a 3x3 block, and radius 2 adds
		// the twelve outer cells that make a 5x5 block without its corners.
		grid.DestroySquare(gridX, gridY, radius);

		if (radius >= 0) {
			grid.DestroySquare(gridX - 1, gridY, 1);
			grid.DestroySquare(gridX, gridY - 1, 1);
			grid.DestroySquare(gridX, gridY + 1, 1);
			grid.DestroySquare(gridX + 1, gridY, 1);
		}
		if (radius >= 1) {
			grid.DestroySquare(gridX - 1, gridY - 1, 1);
			grid.DestroySquare(gridX - 1, gridY + 1, 1);
			grid.DestroySquare(gridX + 1, gridY - 1, 1);
			grid.DestroySquare(gridX + 1, gridY + 1, 1);
		}
		
		if (radius >= 2) {
			grid.DestroySquare(gridX - 2, gridY - 1, 1);
			grid.DestroySquare(gridX - 2, gridY, 1);
			grid.DestroySquare(gridX - 2, gridY + 1, 1);
			
			grid.DestroySquare(gridX - 1, gridY - 2, 1);
			grid.DestroySquare(gridX, gridY - 2, 1);
			grid.DestroySquare(gridX + 1, gridY - 2, 1);
			
			grid.DestroySquare(gridX - 1, gridY + 2, 1);
			grid.DestroySquare(gridX, gridY + 2, 1);
			grid.DestroySquare(gridX + 1, gridY + 2, 1);
			
			grid.DestroySquare(gridX + 2, gridY - 1, 1);
			grid.DestroySquare(gridX + 2, gridY, 1);
			grid.DestroySquare(gridX + 2, gridY + 1, 1);
		}

	}

	static public void destroyVert(int gridX, int gridY, M3Grid grid, int radius)
	{
		// With radius 0 or 1, cRadius is 1 and 1/2 is 0 in integer division, so only column gridX
		// is swept. From radius 2, cRadius is 2, which sweeps gridX-1 to gridX+1. gridY is not
		// used.
		int cRadius = 1;
		if (radius >= 2) {
			cRadius = 2;
		}
		
		for (int iX = gridX - cRadius/2; iX <= gridX + cRadius/2; iX++) {
			for (int iY = 0; iY <= grid.m_GridHeight; iY++) {
				grid.DestroySquare(iX, iY, 1);
			}
		}
	}

	static public void destroyHoriz(int gridX, int gridY, M3Grid grid, int radius)
	{
		// Same width rule as destroyVert, applied to rows: one row below radius 2 and three rows
		// from 2 up. gridX is unused.
		int cRadius = 1;
		if (radius >= 2) {
			cRadius = 2;
		}
		
		for (int iY = gridY - cRadius/2; iY <= gridY + cRadius/2; iY++) {
			for (int iX = 0; iX <= grid.m_GridWidth; iX++) {
				grid.DestroySquare(iX, iY, 1);
			}
			
		}
	}

	static public void destroyCross(int gridX, int gridY, M3Grid grid, int radius)
	{
		// Arm length is 1 below radius 2, 2 at radius 2, and 10 from radius 3 up.
		int cRadius = 1;
		if (radius >= 2) {
			cRadius = 2;
		}
		if (radius >= 3) {
			//lolz, destroy all.
			cRadius = 10;
		}

		// The loops skip the centre so it is hit only once, at full radius. At (4,4) with radius
		// 2, cells (2..6,4) and (4,2..6) are hit apart from the centre, eight cells in all.
		grid.DestroySquare(gridX, gridY, radius);
		for (int iX = gridX - cRadius; iX <= gridX + cRadius; iX++) {
			if (iX == gridX) {
				continue;
			}
			grid.DestroySquare(iX, gridY, 1);
		}
		
		for (int iY = gridY - cRadius; iY <= gridY + cRadius; iY++) {
			if (iY == gridY) {
				continue;
			}
			grid.DestroySquare(gridX, iY, 1);
		}

	}

	static public void destroyDiag(int gridX, int gridY, M3Grid grid, int radius)
	{
		int cRadius = 1;
		if (radius >= 2) {
			cRadius = 2;
		}
		if (radius >= 3) {
			//lolz, destroy all.
			cRadius = 10;
		}
		grid.DestroySquare(gridX, gridY, radius);
		
		// iYU starts cRadius above and steps down one per column, and iYD starts below and steps
		// up, tracing both diagonals. With cRadius 1 at (3,3), the hits are (2,4), (2,2), (4,2)
		// and (4,4).
		int iYU = gridY + cRadius;
		int iYD = gridY - cRadius;
		
		for (int iX = gridX - cRadius; iX <= gridX + cRadius; iX++) {
			// The counters still step on the centre column so the later columns stay on the
			// diagonal.
			if (iX == gridX) {
				iYU--;
				iYD++;
				continue;
			}
			grid.DestroySquare(iX, iYU, 1);
			grid.DestroySquare(iX, iYD, 1);
			
			iYU--;
			iYD++;
		}
	}

	/// <summary>
	/// Kills the bomb, runs each enabled pattern in a fixed order, and returns true so
	/// M3Gem.doCompleteMatch reports the match as handled.
	/// </summary>
	override public bool completeMatch(M3Gem gem, M3Grid grid)
	{
		int gridX = (int)gem.GridPosition.x;
		int gridY = (int)gem.GridPosition.y;
		int cRadius = powerRadius;
		gem.Kill();

		if (willDestroyDiag) {
			destroyDiag(gridX, gridY, grid, cRadius);
		}
		if (willDestroyCross) {
			destroyCross(gridX, gridY, grid, cRadius);
		}
		if (willDestroyRadius) {
			destroyRadius(gridX, gridY, grid, cRadius);
		}
		if (willDestroyHoriz) {
			destroyHoriz(gridX, gridY, grid, cRadius);
		}
		if (willDestroyVert) {
			destroyVert(gridX, gridY, grid, cRadius);
		}

		if (particleEffect != null) {
			Instantiate(particleEffect, gem.transform.position + gemOffset, Quaternion.identity);
		}

		// An empty activateSound plays nothing.
		if (activateSound != string.Empty) {
			GARNORENAudio.FX.PlayWithCooldown(activateSound, 0.2f);
		}
		return true;
	}

	/// <summary>
	/// Unlike completeMatch, this returns early once the gem is not alive, so a second call after
	/// Kill does nothing.
	/// </summary>
	private void doExplode(M3Gem gem, M3Grid grid)
	{
		int gridX = (int)gem.GridPosition.x;
		int gridY = (int)gem.GridPosition.y;
		
		if (! gem.IsAlive) {
			return;
		}
		
		int cRadius = powerRadius;
		
		gem.Kill();
		
		if (willDestroyDiag) {
			destroyDiag(gridX, gridY, grid, cRadius);
		}
		if (willDestroyCross) {
			destroyCross(gridX, gridY, grid, cRadius);
		}
		if (willDestroyRadius) {
			destroyRadius(gridX, gridY, grid, cRadius);
		}
		if (willDestroyHoriz) {
			destroyHoriz(gridX, gridY, grid, cRadius);
		}
		if (willDestroyVert) {
			destroyVert(gridX, gridY, grid, cRadius);
		}
		
		if (particleEffect != null) {
			Instantiate(particleEffect, gem.transform.position + gemOffset, Quaternion.identity);
		}
		
		if (activateSound != string.Empty) {
			GARNORENAudio.FX.PlayWithCooldown(activateSound, 0.2f);
		}
	}

	override public void onDoubleClick(M3Gem gem, M3Grid grid)
	{
		doExplode(gem, grid);
	}

	override public void onDestroyed(M3Gem gem, M3Grid grid)
	{
		doExplode(gem, grid);
	}
}
