// The editor's prefabs: the brushes (tiles, overlays, gem and spawner markers, key, chest) with the layer
// each paints into, and the blank level that a new level starts from.
using UnityEngine;

namespace Host
{
    static partial class Prefabs
    {
        public static GameObject[] Brushes;
        public static GameObject NewLevel;

        static partial void Editor()
        {
            Brushes = new[] { Tiles[0], Tiles[1], Tiles[2], Overlays[0], Overlays[1], Overlays[2], GemMarker, SpawnerMarker, Key, Chest };
            for (int i = 0; i < Brushes.Length; i++)
                Brushes[i].AddComponent<EditorLayerDef>().myLayer = i < 3 ? M3EditorScript.Layers.Grid : i < 6 ? M3EditorScript.Layers.Overlay : M3EditorScript.Layers.Gem;
            NewLevel = (GameObject)Object.Instantiate(Levels[4]);
            NewLevel.name = "NewLevel";
            foreach (Transform layer in NewLevel.transform)
                for (int i = layer.childCount - 1; i >= 0; i--) Object.DestroyImmediate(layer.GetChild(i).gameObject);
        }
    }
}
