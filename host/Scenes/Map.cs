// MapScreen: eight map sections of ten level pins, the level cursor and label, the bar and the cove button.
using UnityEngine;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        static partial void Map()
        {
            Transform ui = Common.UI();
            Go<UITexture>("Sea", ui).gameObject.AddComponent<ScrollTexture>();
            // Pins sit two levels below "Map", where the cursor hears their SetCurrentPin.
            Transform map = Go("Map", ui).transform;
            var cursor = Go<SelectedLevelCursor>("SelectedLevelCursor", map);
            cursor.spinCW = Sprite("SpinCW", cursor.transform, "cursor_cw").transform;
            cursor.spinCCW = Sprite("SpinCCW", cursor.transform, "cursor_ccw").transform;
            // Integer division gives one section per ten levels. Any remainder of MAX_LEVEL above
            // a multiple of ten gets no pins.
            for (int g = 0; g < PlayerData.MAX_LEVEL / 10; g++)
            {
                var section = Go<MapSection>("Section" + g, map);
                section.gameObject.AddComponent<UISprite>().spriteName = "map_" + g;
                section.LevelGroup = g;
                section.Particles = Prefabs.Sparkle;
                // The pin root is made a child of map, not of the section. This puts each pin two
                // levels below map, beside the sections rather than inside them.
                section.PinsRoot = Go("Pins" + g, map);
                for (int i = 0; i < 10; i++)
                {
                    // For example, g = 2 and i = 3 give n = 23. The pin is named Pin24, its
                    // offsets are x −150 and y 140, and its tooltip reads "Level 24", while
                    // LevelNumber stays zero-based at 23.
                    int n = g * 10 + i;
                    var pin = Go<LevelPin>("Pin" + (n + 1), section.PinsRoot.transform, -450 + i * 100, 300 - g * 80);
                    pin.gameObject.AddComponent<UISprite>().spriteName = "pin";
                    pin.gameObject.AddComponent<BoxCollider>();
                    pin.LevelNumber = n;
                    pin.CurrentScene = ScreenFlow.Scenes.MapScene;
                    pin.TargetScene = ScreenFlow.Scenes.GameScene;
                    pin.ToolTip = Label("ToolTip", pin.transform, "Level " + (n + 1));
                }
                // Each ship sits at x 480 on the same row as its section's pins. It starts
                // inactive.
                section.ShipRoot = Go<ShipRock>("Ship" + g, map, 480, 300 - g * 80).gameObject;
                section.ShipRoot.AddComponent<UISprite>().spriteName = "ship";
                section.ShipRoot.SetActive(false);
            }

            var bar = Go<MapScreenBar>("MapScreenBar", ui, 0, -340);
            bar.relaxedModeToggle = Go<UIToggle>("RelaxedToggle", bar.transform, -200);
            bar.relaxedModeToggle.gameObject.AddComponent<BoxCollider>();
            bar.relaxedModeToggle.onChange.Add(new EventDelegate(bar, "onRelaxedToggled"));
            bar.scoreLabel = Label("ScoreLabel", bar.transform);
            Label("LevelLabel", bar.transform).gameObject.AddComponent<SelectedLevelLabel>();
            var back = Button("BackButton", bar.transform);
            back.gameObject.AddComponent<GlowWithTooltip>();
            // The glow starts fully transparent.
            Sprite("Glow", back.transform, "button_glow").alpha = 0;
            var toTitle = back.gameObject.AddComponent<ToScene>();
            toTitle.CurrentScene = ScreenFlow.Scenes.MapScene;
            toTitle.TargetScene = ScreenFlow.Scenes.TitleScene;

            // The button has no click target. Its scene change comes from the ToScene component
            // added below.
            var cove = Button("CoveButton", ui, null, null);
            cove.gameObject.AddComponent<UISprite>().spriteName = "cove";
            cove.gameObject.AddComponent<UIButtonScale>();
            cove.gameObject.AddComponent<ChildSpriteGlow>();
            Sprite("Glow", cove.transform, "cove_glow").alpha = 0;
            cove.gameObject.AddComponent<PiratesCoveButton>().ToolTip = Label("ToolTip", cove.transform, "Pirates Cove");
            var toCove = cove.gameObject.AddComponent<ToScene>();
            toCove.CurrentScene = ScreenFlow.Scenes.MapScene;
            toCove.TargetScene = ScreenFlow.Scenes.MetaScene;
        }
    }
}
