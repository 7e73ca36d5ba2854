// The level editor scene: the editor with its brush, the level root it edits, the loader's level list,
// a level controller for test play, the edit-mode and play-mode panels, and the particle manager.
using UnityEngine;
using PathologicalGames;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        static partial void Editor()
        {
            var cam = MainCamera();
            Transform ui = Common.UI();
            Common.Toasts(ui);
            Go<SpawnPool>("Particles").prefabList.Add(Prefabs.Gemmatch.transform);
            var lc = Go<LevelController>("LevelController");
            lc.Dialog = Common.Parrot(ui);
            lc.Tutorials = new BaseTutorial[0];
            Go("LevelRoot");
            var loader = Go<GameLevelLoader>("LevelLoader");
            loader.isEditorScreen = true;
            loader.m_LevelController = lc;
            loader.Levels = Prefabs.Levels;

            // The editor takes the pointer over the whole board (its collider), so Unity sends it OnMouseOver.
            var ed = Go<M3EditorScript>("Editor");
            ed.gameObject.AddComponent<M3EditorBrush>();
            ed.gameObject.AddComponent<BoxCollider>();
            var export = ed.gameObject.AddComponent<HGE_LevelExport>();
            Engine.MouseOver = ed.gameObject;
            ed.m_LevelController = lc;
            ed.m_GridPixelSize = new Vector2(66, 66);
            ed.m_MyCam = cam.GetComponent<tk2dCamera>();
            ed.prefabNewLevel = Prefabs.NewLevel;

            Transform edit = (ed.EditorUIRootEditMode = Go("EditMode", ui)).transform;
            Transform brushes = Go("Brushes", edit).transform, load = Go("Load", edit).transform;
            foreach (GameObject brush in Prefabs.Brushes)
            {
                var b = Button(brush.name, brushes).gameObject.AddComponent<M3EditorSetBrush>();
                b.editor = ed;
                b.brush = brush;
            }
            Button("Grid", edit, ed, "ToggleGrid");
            Button("Base", edit, ed, "ToggleBase");
            Button("Gems", edit, ed, "ToggleGem");
            Button("Overlay", edit, ed, "ToggleOverlay");
            Button("New", edit, ed, "NewLevel");
            Button("Play", edit, ed, "StartPlay");
            // Each load button hands its M3EditorLoadLevel.newLevel to the editor (an NGUI action parameter).
            foreach (GameObject level in Prefabs.Levels)
            {
                var b = Button(level.name, load, ed, "LoadLevelFromPrefab");
                var pick = b.gameObject.AddComponent<M3EditorLoadLevel>();
                pick.newLevel = level;
                b.onClick[0].parameters = new[] { new EventDelegate.Parameter(pick, "newLevel") };
            }
            Button("Export", edit, export, "ExportCurrentLevel").onClick[0].parameters = new[] { new EventDelegate.Parameter(""), new EventDelegate.Parameter("") };
            Button("ExportAll", edit, export, "ExportAllLevels");

            Transform play = (ed.EditorUIRootPlayMode = Go("PlayMode", ui)).transform;
            Button("Stop", play, ed, "StopReset");
            Button("Refresh", play, ed, "RefreshLevel");
            ed.m_Scrollbar = Go<tk2dUIScrollbar>("TimeScale", play);
            ed.m_Scrollbar.scrollTarget = ed.gameObject;
            ed.m_Scrollbar.scrollMethodName = "ScrolChanged";
            ed.goalLabels = new[] { Go<tk2dTextMesh>("Goal1", play), Go<tk2dTextMesh>("Goal2", play) };
            ed.sandCtr = Go<tk2dTextMesh>("Sand", play);
            // As in the game scene: the particle manager (test play's coins fly to a gold spot) and Tutorials (told of swaps).
            ParticleManager(ui, cam, Go("Gold", play, 450, 330).transform);
            Go("Tutorials");
            ui.localScale = Vector3.one * (2f / 768); // as in the game scene, so the coins fly the UI camera's distances
            play.gameObject.SetActive(false);
        }
    }
}
