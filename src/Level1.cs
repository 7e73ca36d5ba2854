/*
 * Tutorial step tied to one level: when the given level's number equals LevelNumber, it shows this
 * object and a sand-collecting hint with the Sand1 image; START_SWAP hides the object again.
 */
using UnityEngine;

public class Level1 : BaseTutorial {

    public int LevelNumber;

	public override bool TutorialActivate(ParrotDialog dialog, M3GameLevel level = null) 
    {
        if (level == null || level.LevelNumber != LevelNumber)
			
			return false;

		gameObject.SetActive(true);
		dialog.Show("Collect sand to complete the level", "Sand1", null, true);

        return true;
	}
    public void START_SWAP()
    {
        gameObject.SetActive(false);
    }
}
