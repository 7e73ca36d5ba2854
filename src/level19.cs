/*
 * Shows the pearl hint and activates this object when the level's number matches LevelNumber,
 * which defaults to 18. Other levels get false. START_SWAP hides it.
 */
using UnityEngine;

public class Level19 : BaseTutorial
{

    public int LevelNumber = 18;
    public override bool TutorialActivate(ParrotDialog dialog, M3GameLevel level = null)
    {
        if (level.LevelNumber != LevelNumber)
            return false;
        this.gameObject.SetActive(true);
		dialog.Show("Pearls are collected by dropping them to the bottom of the level.", "Pearl");
        return true;
    }
    public void START_SWAP()
    {
        gameObject.SetActive(false);
    }
}
