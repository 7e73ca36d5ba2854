/*
 * Chest gems never match, are skipped by M3GemList.PickRandom, stay in place through Refresh, and
 * can only be swapped along a column, where dir.x is zero; a key gem landing on one is handled in
 * M3GemKeyBehaviour.
 */
using PathologicalGames;
using UnityEngine;

public class M3GemChestBehaviour : M3GemBehvaiour
{
	override public bool canSwap(Vector2 dir)
	{
		return dir.x == 0;
	}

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
	}

	override public bool onGoalComplete(M3Gem cGem, M3GemList gems, Match3.GemGenerator generator)
	{
		return false;
	}
}
