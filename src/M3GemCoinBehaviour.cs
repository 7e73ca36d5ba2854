/*
 * Coin gems cannot match, are skipped by PickRandom, and stay through Refresh; completing a match
 * or clicking plays the Spin collect effect and the coin sound.
 */
using PathologicalGames;
using UnityEngine;

public class M3GemCoinBehaviour : M3GemBehvaiour
{

	override public bool canMatch()
	{
		return false;
	}
	
	override public bool canDestroy()
	{
		return false;
	}
	
	override public void onDoubleClick(M3Gem gem, M3Grid grid)
	{
		
	}
	
	override public bool ShouldRefresh() {
		return false;
	}

	override public bool completeMatch(M3Gem gem, M3Grid grid) {

		gem.GetComponent<Spin>().onCollect();
		GARNORENAudio.FX.PlayWithCooldown("INGAME_CoinCollect", 0.2f);
		return true;
	}

	override public bool onClick(M3Gem gem, M3Grid grid) {
		gem.GetComponent<Spin>().onCollect();
		GARNORENAudio.FX.PlayWithCooldown("INGAME_CoinCollect", 0.2f);
		// Unlike completeMatch, which reports true, the click result sent back through
		// M3Gem.doClick is false.
		return false;
	}

	public override bool IsBonus() {
		return true;
	}
}
