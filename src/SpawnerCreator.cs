/*
 * Turns a placed marker into a spawner point of the generated level: it hides its mesh before
 * generation, registers the point during generation, and destroys itself afterwards.
 */
using UnityEngine;

public class SpawnerCreator : MonoBehaviour
{
    private void onPreGenerateLevel(GameObject levelObject)
    {
        GetComponent<MeshRenderer>().enabled = false;
    }

    private void onGenerateLevel(GameObject levelObject)
    {
        M3GameLevel gameLevel = levelObject.GetComponent<M3GameLevel>();

        var gridPos = M3GameLevel.LocalposToGrid(transform.localPosition);

        // The point is one grid row below the marker's own cell, with both coordinates truncated
        // to integers.
        gameLevel.Spawner.AddSpawnerPoint(new Vector2((int)gridPos.x, (int)gridPos.y - 1));
    }

    private void onPostGenerateLevel(GameObject levelObject)
    {
        Object.Destroy(this.gameObject);
    }
}
