/*
 * For the level numbered LevelNumber (16 by default), turns this object on and shows the lock hint
 * with the Padlock icon, returning true. START_SWAP turns it off.
 */
using UnityEngine;

public class Level17 : BaseTutorial
{

    public int LevelNumber = 16;
    public override bool TutorialActivate(ParrotDialog dialog, M3GameLevel level = null)
    {
        if (level.LevelNumber != LevelNumber)
            return false;
        this.gameObject.SetActive(true);
		dialog.Show("You need to match the gem beneath a lock to free it. \n Bonuses can also destroy locks.", "Padlock");
        return true;
    }
    public void START_SWAP()
    {
        gameObject.SetActive(false);
    }
}
