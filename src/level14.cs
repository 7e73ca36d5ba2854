/*
 * Activates this object and shows the undamaged-crate hint only when the level's number equals
 * LevelNumber, 13 by default; otherwise it returns false. START_SWAP deactivates it.
 */
using UnityEngine;

public class Level14 : BaseTutorial
{

    public int LevelNumber = 13;
	public override bool TutorialActivate(ParrotDialog dialog, M3GameLevel level = null)
    {
        if (level.LevelNumber != LevelNumber)
            return false;
        this.gameObject.SetActive(true);
		dialog.Show("Undamaged crates require you to make adjacent matches TWICE before they break.", "Crate2");
        return true;
    }
    public void START_SWAP()
    {
        gameObject.SetActive(false);
    }
}
