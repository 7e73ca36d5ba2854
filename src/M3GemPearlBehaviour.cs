/*
 * Pearl gems do not match, are skipped by PickRandom, survive Refresh, and return false from
 * SpawnOnStart; a pearl is killed when it lands above a masked cell.
 */
using PathologicalGames;
using UnityEngine;

public class M3GemPearlBehaviour : M3GemBehvaiour
{
	override public bool canMatch()
	{
		return false;
	}
	
	override public bool canDestroy()
	{
		return false;
	}
	
	override public bool completeMatch(M3Gem gem, M3Grid grid)
	{
		return false;
	}
	
	override public void onDoubleClick(M3Gem gem, M3Grid grid)
	{
		
	}
	
	override public bool ShouldRefresh() {
		return false;
	}
	
	override public void onLanded(M3Gem gem, M3Grid grid)
	{
		if ( grid.IsMasked((int)gem.GridPosition.x, (int)gem.GridPosition.y - 1)) {
			GARNORENAudio.FX.PlayWithCooldown("pearl", 0.2f);
			gem.Kill();
		}
	}

	override public bool SpawnOnStart()
	{
		return false;
	}

	/// <summary>
	/// Kills every gem in the list with this pearl's GemID and stops the generator offering that
	/// ID.
	/// </summary>
	override public bool onGoalComplete(M3Gem cGem, M3GemList gems, Match3.GemGenerator generator)
	{
		gems.KillGemsOfType(cGem.GemID);
		generator.RemoveFromAvailable(cGem.GemID);
		return false;
	}
}
