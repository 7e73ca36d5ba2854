/*
 * When the level's number equals LevelNumber (6 by default), shows the stoney-sand hint and
 * activates this object. START_SWAP deactivates it.
 */
using UnityEngine;

public class Level7 : BaseTutorial
{

    public int LevelNumber = 6;
    public override bool TutorialActivate(ParrotDialog dialog, M3GameLevel level = null)
    {
		if(level.LevelNumber != LevelNumber)
			return false;
        this.gameObject.SetActive(true);
		dialog.Show("Match twice over stoney sand to remove it from the level.", "Sand2");
        return true;
    }
    public void START_SWAP()
    {
        gameObject.SetActive(false);
    }
}
