/*
 * For the level numbered LevelNumber (8 by default), activates this object and shows the gem goal
 * with no icon name. START_SWAP hides it.
 */
using UnityEngine;

public class Level9 : BaseTutorial
{
    public int LevelNumber = 8;
    public override bool TutorialActivate(ParrotDialog dialog, M3GameLevel level = null)
    {
        if (level.LevelNumber != LevelNumber)
			return false;
        this.gameObject.SetActive(true);
        dialog.Show("Collect 50 of each gem to complete the level.");
        return true;
    }
    public void START_SWAP()
    {
        gameObject.SetActive(false);
    }
}
