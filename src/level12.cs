/*
 * Tutorial that, for the level whose number equals LevelNumber (11 by default), activates this
 * object and shows the wooden-crate hint. START_SWAP hides it again.
 */
using UnityEngine;

public class Level12 : BaseTutorial
{

    public int LevelNumber = 11;
    public override bool TutorialActivate(ParrotDialog dialog, M3GameLevel level = null)
    {
        if (level.LevelNumber != LevelNumber)
            return false;
        this.gameObject.SetActive(true);
		dialog.Show("To break wooden crates, make a match adjacent to them.", "Crate1");
        return true;
    }
    public void START_SWAP()
    {
        gameObject.SetActive(false);
    }
}
