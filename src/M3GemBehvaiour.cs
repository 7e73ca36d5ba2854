/*
 * Default rule set that M3Gem picks up in Awake and asks about matching, clicks, landing and
 * refresh; each hook here returns a plain default or does nothing, and the gem subclasses override
 * only what differs.
 */
using PathologicalGames;
using UnityEngine;

public class M3GemBehvaiour : MonoBehaviour
{
	virtual public bool canSwap(Vector2 dir)
	{
		return true;
	}

	virtual public bool canMatch()
	{
		return true;
	}
	virtual public bool canDestroy()
	{
		return true;
	}

	virtual public void onDestroyed(M3Gem gem, M3Grid grid)
	{
			
	}
	
	virtual public bool completeMatch(M3Gem gem, M3Grid grid)
	{
		return false;
	}

	virtual public void onDoubleClick(M3Gem gem, M3Grid grid)
	{
			
	}

	virtual public bool onClick(M3Gem gem, M3Grid grid)
	{
		return true;
	}

	virtual public bool IsBonus()
	{
		return false;
	}

	virtual public bool SpawnOnStart()
	{
		return true;
	}

	/// <summary>
	/// Returning true lets M3GemList.Refresh replace this gem with a newly generated one.
	/// </summary>
	virtual public bool ShouldRefresh()
	{
		return true;
	}

	virtual public void onLanded(M3Gem gem, M3Grid grid)
	{
			
	}

	virtual public bool onGoalComplete(M3Gem cGem, M3GemList gems, Match3.GemGenerator generator)
	{
		return false;
	}
}
