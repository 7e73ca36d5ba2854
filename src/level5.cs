/*
 * Activates this object and shows the gem-and-sand goal only for the level whose number equals
 * LevelNumber, 4 by default. START_SWAP hides it again.
 */
using UnityEngine;

public class Level5 : BaseTutorial
{

    public int LevelNumber = 4;
    public override bool TutorialActivate(ParrotDialog dialog, M3GameLevel level = null)
    {
        if (level.LevelNumber != LevelNumber)
			return false;
        this.gameObject.SetActive(true);
		dialog.Show("Collect 65 of these gems and clear all of the sand to complete the level.", "Compass");
        return true;
    }
    public void START_SWAP()
    {
        gameObject.SetActive(false);
    }
}
