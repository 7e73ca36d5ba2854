/*
 * Tutorial for the level numbered LevelNumber (3 by default): it activates this object and shows
 * the coin hint, returning true. START_SWAP deactivates the object.
 */
using UnityEngine;

public class Level4 : BaseTutorial
{

    public int LevelNumber = 3;
    public override bool TutorialActivate(ParrotDialog dialog, M3GameLevel level = null)
    {
        if (level.LevelNumber != LevelNumber)
            return false;
        this.gameObject.SetActive(true);
		dialog.Show("Click a gold coin to collect it, use gold coins to buy stuff in your cove.", "Coin");
        return true;
    }
    public void START_SWAP()
    {
        gameObject.SetActive(false);
    }
}
