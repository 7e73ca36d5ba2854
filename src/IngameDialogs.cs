/*
 * Holds scene references to the four in-game dialogs so other code can reach them.
 */
using UnityEngine;
using GARNOREN;

public class IngameDialogs : MonoBehaviour {

	public IngameMenuDialog MainDialog = null;
	public IngameLevelEndDialog LevelEndDialog = null;
	public IngameTimeoutDialog TimeOutDialog = null;
	public IngameSettingsDialog SettingsDialog = null;
}
