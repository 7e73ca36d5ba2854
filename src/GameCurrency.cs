/*
 * Holds per-level coin amounts and turns their running total into a coin value.
 */
using UnityEngine;

public class GameCurrency
{
	public static int GoldCoinValue = 75;

	public static int[] levelCoins = new int[]{
		0,	0,	0, // 0-2
		25,	25,	25,	30, 35, // 3-7
		40, 45, 50, 55, 60, // 8-12
		65, // 13
		0,  // 14
		55, 60, 65, // 15-17
		0,  // 18
		55, 50, 55, 60, 65, // 19-23
		0,  // 24
		55, 60, 65, // 25-27
		0,  // 28
		55, 50, 55, 60, 65, // 29-33
		0,  // 34
		55, 60, 65, // 35-37
		0,  // 38
		55, 50, 55, 60, 65, // 39-43
		0,  // 44
		55, 60, 65, // 45-47
		0,  // 48
		55, 50, 55, 60, 65, // 49-53
		0,  // 54
		55, 60, 65, // 55-57
		0,  // 58
		55, 50, 55, 60, 65, // 59-63
		0,  // 64
		55, 60, 65, // 65-67
		0,  // 68
		55, 50, 55, 60, 65, // 69-73
		0,  // 74
		55, 60, 65, // 75-77
		0,  // 78
		55, // 79
		};

	public static int coinsByEndOfLevel(int levelID)
	{
		int retVal = 0;
		for(int i=0;i<levelID && i<levelCoins.Length;++i)
		{
			retVal += levelCoins[i];
		}

		// Sums the entries before levelID, then scales by GoldCoinValue; e.g. levelID 5 sums
		// 0+0+0+25+25=50, giving 3750. A levelID at or past the table's end, or a negative one,
		// yields 0.
		return levelID < levelCoins.Length ? retVal*GoldCoinValue : 0;
	}

}
