using UnityEngine;

/// <summary>
/// Sits on a tile (an underlay or an overlay) painted into a level and registers it with the
/// level's grid before any gem is placed.
/// </summary>
public class TileCreator : MonoBehaviour
{
    // The editor brush this tile was painted from.
    public GameObject myPrefab;

    void onPrePreGenerateLevel(GameObject levelObject)
    {
        M3Grid grid = levelObject.GetComponent<M3GameLevel>().Grid;

        // Each setter takes only its own component, so the tile lands in the right slot.
        grid.SetUnderlay(gameObject);
        grid.SetOverlay(gameObject);
    }
}
