/*
 * Holds static flags for data capture, cheats and bonuses, and entry points for submitting level
 * stats and player data.
 */
using UnityEngine;

public static class DataCapture
{
	public static bool enabled;
    public static bool enable_cheat;
    public static bool enable_bonuses;
    public static bool SaveAccessable; //Currently not used
    static string StatsObjectname = "LevelStats_v6";
    
	public static void SubmitScores(M3LevelStats levelStats)
	{
	}
	
	public static void SubmitPlayerData(PlayerData player)
	{
	}

}
