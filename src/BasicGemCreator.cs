using UnityEngine;
using Match3;

public class BasicGemCreator : MonoBehaviour {

    M3Gem nGem;

    void onPreGenerateLevel(GameObject levelObject)
    {
        GetComponent<MeshRenderer>().enabled = false;
        GemGenerator gemGen = levelObject.GetComponent<GemGenerator>();
        M3GameLevel map = levelObject.GetComponent<M3GameLevel>();

		Vector2 p = M3GameLevel.LocalposToGrid( transform.localPosition );
        int timeOutCounter = 0;
		// Keeps drawing while no gem is placed or the placed gem is found in a match; a rejected
		// gem is deactivated before the next draw.
		while (nGem == null || map.Grid.FindMatches(M3Grid.SimpleGemsMatch).Contains(nGem))
		{
			if (nGem != null)
			{
				nGem.Deactivate();
			}

			nGem = gemGen.CreateGem();
			// A gem whose behaviour declines to spawn at start is dropped and does not count
			// toward the limit.
			if (!nGem.m_MyBehaviour.SpawnOnStart())
			{
				nGem = null;
			}
			else
			{
				nGem.SetGridPosition( (int)p.x, (int)p.y );
				nGem.Activate(map.Grid, map.Gems);

				timeOutCounter++;
				// The 21st placed gem is kept even if it matches, which ends the retries.
				if (timeOutCounter > 20)
				{
					Debug.LogWarning("Had to spawn a gem which already matches");
					break;
				}
			}
		}

    }

    void onGenerateLevel(GameObject levelObject)
    {
        nGem.transform.parent = transform.parent;
        nGem.transform.position = transform.position;
    }
    void onPostGenerateLevel(GameObject levelObject)
    {

        Destroy(gameObject);
    }
}
