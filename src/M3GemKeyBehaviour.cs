/*
 * Key gems only swap vertically, never match, and survive Refresh. When one lands directly on a
 * chest gem, five coins fly out, each adding gold as it arrives, and both gems are killed.
 */
using PathologicalGames;
using UnityEngine;

public class M3GemKeyBehaviour : M3GemBehvaiour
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

	override public void onLanded(M3Gem gem, M3Grid grid) {
		// A landing at the bottom row gives a coordinate of -1, where there is no gem below.
		M3Gem below = grid.getGem((int) gem.GridPosition.x, (int) gem.GridPosition.y - 1);
		
		// This is an exact type check, so a subclass of M3GemChestBehaviour below would not count.
		if (below != null && below.m_MyBehaviour != null && below.m_MyBehaviour.GetType() == typeof(M3GemChestBehaviour)) {
			IngameParticleManager PM = GameObject.Find("ParticleManager").GetComponent<IngameParticleManager>();
			LevelController LC = GameObject.Find("LevelController").GetComponent<LevelController>();

			for (int i = 0; i < 5; i++) {
				// Integer Random.Range gives -10..9, so each offset is -0.5 to 0.45 in x and -0.8
				// to 0.15 in y, in the key's local space.
				Vector3 r = new Vector3(Random.Range(-10, 10) / 20f, Random.Range(-10, 10) / 20f - 0.3f, 0);
				var rgemPos = this.transform.TransformPoint(r);
				
				// Gold is added and the landing sound plays in the callback for each coin, not at
				// fire time.
				PM.FireCoin(rgemPos, () => {
										LC.m_CurrentStats.AddGold(GameCurrency.GoldCoinValue);
										GARNORENAudio.FX.PlayWithCooldown("INGAME_CoinCollectLand", 0.2f);
									}, 13.1f, 5f);
			}

			gem.Kill();
			below.Kill();
		}
	}

	override public bool onGoalComplete(M3Gem cGem, M3GemList gems, Match3.GemGenerator generator)
	{
		return false;
	}
}
