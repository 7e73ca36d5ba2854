// GameScene: the level loader and controller, the HUD (top panel, goals, powers, menu), the in-game
// dialogs, the story, the tutorials and the particle pool. The level itself comes from Levels/<name>.
using UnityEngine;
using PathologicalGames;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>
        /// Builds the scene in an order that later objects rely on: the goal slots exist before the
        /// loader, and the story is built after it. The UI root is scaled only at the very end,
        /// after every child has been placed under it.
        /// </summary>
        static partial void Game()
        {
            Camera cam = MainCamera();
            // The background starts on sprite bg_0, which is the first entry of the loader's
            // Backgrounds table below. The sprite is also handed to the loader as bgSprite.
            var bg = Tk("Background", null, Prefabs.GameAtlas, "bg_0");
            bg.transform.localPosition = new Vector3(0, 0, 10);
            var scale = bg.gameObject.AddComponent<AutoLayerScale>();
            // The 1024 by 768 virtual size matches the 768-pixel height used for the UI scale at
            // the end of this method.
            scale.VirtualWidth = 1024;
            scale.VirtualHeight = 768;
            // The editor scene registers the same gem-match prefab in its Particles pool.
            Go<SpawnPool>("Particles").prefabList.Add(Prefabs.Gemmatch.transform);

            Transform ui = Common.UI();
            Common.Toasts(ui);
            ParrotDialog parrot = Common.Parrot(ui);
            var uic = Go<IngameUIController>("IngameUI", ui);
            uic.HUDBar = Go("HUDBar", uic.transform);
            Transform hud = uic.HUDBar.transform;
            var top = uic.TopPanel = Go<UIIngameTopPanel>("TopPanel", hud, 0, 340);
            top.ScoreLabel = Label("Score", top.transform, "0");
            top.GoldLabel = Label("Gold", top.transform, "0");
            top.TimeLabel = Label("Time", top.transform);
            top.TimeBar = Sprite("TimeBar", top.transform, "timebar");
            // Button targets are tied to handler names given as strings, such as showMenu.
            // Renaming a handler method therefore breaks the click without any compile error.
            Button("MenuButton", hud, uic, "showMenu");
            // GoalUI slots start before the loader: their labels are looked up in Start.
            var goals = Go<GoalsManager>("Goals", hud, -400, 250);
            // Two goal slots are created, offset 150 apart inside Goals: Goal0 at x 0 and Goal1 at
            // x 150.
            for (int i = 0; i < 2; i++)
            {
                var goal = Go<GoalUI>("Goal" + i, goals.transform, 150 * i);
                goal.goalImage = Sprite("Image", goal.transform);
                Label("Count", goal.transform);
                goal.onCompleteParticles = Prefabs.Sparks;
            }
            var bar = uic.powerBar = Go<PowerBar>("PowerBar", hud, -400, -300);
            // The eel is built ahead of the array only so its ParticleEffect can be set. Its index
            // 2 still matches its place in m_PowerUps, so the bar order and x offsets agree: Spade
            // 0, Crowbar 100, Eel 200, Cannon 300.
            var eel = Power<HUDPowerupEel>("Eel", bar, 2);
            eel.ParticleEffect = Prefabs.EelStrike;
            bar.m_PowerUps = new HUDPowerup[] { Power<HUDPowerupSpade>("Spade", bar, 0), Power<HUDPowerupCrowbar>("Crowbar", bar, 1), eel, Power<HUDPowerCannon>("Cannon", bar, 3) };

            var dialogs = uic.DialogRoot = Go<IngameDialogs>("Dialogs", uic.transform);
            var menu = dialogs.MainDialog = Go<IngameMenuDialog>("MenuDialog", dialogs.transform);
            Button("Resume", menu.transform, menu, "onResume");
            Button("Settings", menu.transform, menu, "onSettings");
            Button("Exit", menu.transform, menu, "onExit");
            var settings = dialogs.SettingsDialog = Go<IngameSettingsDialog>("SettingsDialog", dialogs.transform);
            // One pass per setting. For example, "music" gives the slider name Music, the handler
            // MusicChanged and the key musicSlider; "sound" gives Sound, SoundChanged and
            // soundSlider.
            foreach (string s in new[] { "music", "sound" })
            {
                var slider = Go<UISlider>(s == "music" ? "Music" : "Sound", settings.transform);
                slider.onChange.Add(new EventDelegate(settings, s == "music" ? "MusicChanged" : "SoundChanged"));
                settings.Set(s + "Slider", slider);
            }
            Button("OK", settings.transform, settings, "OnOK");
            var timeout = dialogs.TimeOutDialog = Go<IngameTimeoutDialog>("TimeoutDialog", dialogs.transform);
            Button("Skip", timeout.transform, timeout, "onSkip");
            Button("Relaxed", timeout.transform, timeout, "onRestartRelaxed");
            Button("Timed", timeout.transform, timeout, "onRestartTimed");
            var end = dialogs.LevelEndDialog = Go<IngameLevelEndDialog>("LevelEndDialog", dialogs.transform);
            end.TimeTakenLabel = Label("TimeCaption", end.transform, "Time");
            end.LevelNumber = Label("Level", end.transform);
            end.Score = Label("Score", end.transform);
            end.TimeTaken = Label("Time", end.transform);
            end.Gold = Label("Gold", end.transform);
            end.Match3s = Label("Match3s", end.transform);
            end.Match4s = Label("Match4s", end.transform);
            end.Match5s = Label("Match5s", end.transform);
            end.TextVFX = Prefabs.Sparks;
            end.Parrot = parrot;
            Button("OK", end.transform, end, "OnOK");
            // This line must run after all four dialogs exist so that each of them starts
            // inactive. It only reaches the direct children of Dialogs.
            foreach (Transform d in dialogs.transform) d.gameObject.SetActive(false);

            var tutorials = Go("Tutorials").transform;
            // The controller and the UI controller point at each other, and both hold the same
            // parrot dialog.
            var lc = uic.LevelController = Go<LevelController>("LevelController");
            lc.m_UIController = uic;
            lc.Dialog = parrot;
            // Each tip is created inactive by Tip, so none shows until it is switched on.
            lc.Tutorials = new BaseTutorial[] { Tip<Level1>(tutorials), Tip<Level3>(tutorials), Tip<Level4>(tutorials), Tip<Level5>(tutorials),
                Tip<Level7>(tutorials), Tip<Level9>(tutorials), Tip<Level12>(tutorials), Tip<Level14>(tutorials), Tip<Level17>(tutorials), Tip<Level19>(tutorials) };
            // Coins fly to the top panel's gold label. The editor passes its own Gold spot
            // instead.
            ParticleManager(ui, cam, top.GoldLabel.transform);

            var loader = Go<GameLevelLoader>("LevelLoader");
            loader.m_LevelController = lc;
            loader.Levels = Prefabs.Levels;
            // The first level prefab is the default.
            loader.DefaultLevel = Prefabs.Levels[0];
            loader.bgSprite = bg;
            loader.Backgrounds = new GameLevelLoader.LevelBackground[4];
            // Each entry starts 20 levels after the previous one. For example, i = 2 gives
            // firstLevel 40 with "bg_2", so the firstLevel values are 0, 20, 40 and 60.
            for (int i = 0; i < 4; i++) loader.Backgrounds[i] = new GameLevelLoader.LevelBackground { firstLevel = 20 * i, background = "bg_" + i };

            // The story starts after the loader: it reports completion from its Start.
            var story = uic.storyTime = Go<StoryTeller>("Story", ui);
            story.gameObject.AddComponent<UISprite>().spriteName = "scroll";
            story.scroller = Go<UIScrollView>("Scroll", story.transform);
            // The clip region is 640 by 380 around the centre. The 600-wide text leaves 20 on each
            // side, and ResizeHeight lets the label grow taller than the clip so the scroll view
            // has something to scroll.
            story.scroller.gameObject.AddComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 640, 380);
            story.currentText = Label("Text", story.scroller.transform);
            story.currentText.overflowMethod = UILabel.Overflow.ResizeHeight;
            story.currentText.width = 600;
            // The story's button label is the label placed inside its own OK button.
            story.buttonLabel = Label("Label", Button("OK", story.transform, story, "OnOK").transform);
            // As NGUI's UIRoot: a pixel is 2/768 of a unit, so coins fly the UI camera's distances.
            ui.localScale = Vector3.one * (2f / 768);
        }

        // The coins that fly from the board to the gold label.
        static void ParticleManager(Transform ui, Camera cam, Transform gold)
        {
            // Both the game scene and the editor use this.
            var pm = Go<IngameParticleManager>("ParticleManager");
            // GetComponentInChildren also searches ui itself and returns the first Camera it
            // finds. This is the UI camera, while tk2dCamera below is the scene's main camera.
            pm.NGUICamera = ui.GetComponentInChildren<Camera>();
            pm.tk2dCamera = cam;
            pm.targetGoldLabel = gold;
            pm.SingleCoin = Prefabs.SingleCoin;
            pm.MultiPartCoin = Prefabs.MultiPartCoin;
            pm.CoinTrail = Prefabs.CoinTrail;
        }

        /// <summary>
        /// The index sets the x offset, 100 per slot. The name also selects the sprites: "Eel"
        /// gives powerEel and cursorEel.
        /// </summary>
        static T Power<T>(string name, PowerBar bar, int i) where T : HUDPowerup
        {
            var power = Go<T>(name, bar.transform, 100 * i);
            power.gameObject.AddComponent<UISprite>().spriteName = "powerRingEmpty";
            power.gameObject.AddComponent<UIButtonScale>();
            power.gameObject.AddComponent<BoxCollider>();
            power.levelLabel = Label("Level", power.transform);
            power.filledBackSprite = Sprite("FilledBack", power.transform, "powerFillBack");
            power.filledSprite = Sprite("Filled", power.transform, "powerFill");
            power.unfilledSprite = Sprite("Unfilled", power.transform, "power" + name);
            power.OnFillParticles = Prefabs.Particles("FillParticles", power.transform);
            power.cursorSprite = Sprite("Cursor", power.transform, "cursor" + name);
            // The cursor sprite starts hidden.
            power.cursorSprite.gameObject.SetActive(false);
            return power;
        }

        // A level's tip, hidden until its level starts, with an arrow and a target ring.
        static T Tip<T>(Transform tutorials) where T : BaseTutorial
        {
            // Each tip is named after its class, for example "Level3", under the shared Tutorials
            // object.
            var tip = Go<T>(typeof(T).Name, tutorials);
            Tk("Arrow", tip.transform, Prefabs.GameAtlas, "Cursor").gameObject.AddComponent<TutorialArrow>();
            Tk("Target", tip.transform, Prefabs.GameAtlas, "CursorSel").gameObject.AddComponent<TutorialTarget>();
            tip.gameObject.SetActive(false);
            return tip;
        }
    }
}
