using UnityEngine;

public class Level3 : BaseTutorial
{

    public int LevelNumber=2;
    /// <summary>
    /// Shows the bonus hint only when level.LevelNumber is LevelNumber; otherwise returns false and stays
    /// inactive.
    /// </summary>
    public override bool TutorialActivate(ParrotDialog dialog, M3GameLevel level = null)
    {
		if (level.LevelNumber != LevelNumber)
			return false;
        this.gameObject.SetActive(true);
		dialog.Show("Double click or swap a bonus to active it! \n Make a match of 4 or more to create Bomb boosters.", "Bomb");
        return true;
    }
    public void START_SWAP()
    {
        gameObject.SetActive(false);
    }
}
