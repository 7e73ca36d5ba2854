// MetagameScreen (the cove): buildings, the shop bar that slides up from the bottom, the upgrade dialog, gold, parrot.
using UnityEngine;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        // Building kinds of NewBuildings.loadDefaults with their number of levels.
        static readonly (string kind, int levels)[] Kinds = { ("smithy", 3), ("alchemist", 3), ("gunpowderstore", 3), ("hardwarestore", 3),
            ("jewellers", 3), ("cannons", 3), ("ship", 3), ("mast", 3), ("shipyard", 3), ("witchdoctorhut", 3), ("gunsmith", 2), ("goldmine", 2) };

        static partial void Metagame()
        {
            Transform ui = Common.UI();
            var parrot = Common.Parrot(ui);
            var tutorials = Go<TutorialScripsSet>("Tutorials", ui);
            tutorials.TutorialDialog = parrot;
            // Find only looks for a child path named Curtains under ui. If none exists it returns
            // null, and the GetComponent call then throws a NullReferenceException.
            tutorials.SceneCurtains = ui.Find("Curtains").GetComponent<Curtains>();
            Go<BuyFirstItem>("BuyFirstItem", tutorials.transform);
            Go<UITexture>("Sea", ui).gameObject.AddComponent<ScrollTexture>();
            Label("Gold", ui).gameObject.AddComponent<GoldValueBinding>();

            var toMap = Button("MapButton", ui, null, null);
            toMap.gameObject.AddComponent<UIButtonScale>();
            // The ToScene component is added on this line and fetched back on the next one to set
            // its target.
            toMap.gameObject.AddComponent<ToScene>().CurrentScene = ScreenFlow.Scenes.MetaScene;
            toMap.GetComponent<ToScene>().TargetScene = ScreenFlow.Scenes.MapScene;
            Go<ScalarSetter>("MapButtonShadow", ui).target = toMap.gameObject;

            // One controller a kind; its levels are named as the buildings, each image takes the hover.
            var buildings = Go<BuildingManager>("Buildings", ui);
            // The controllers form a grid four columns wide. For example, k = 5 (cannons) gives x
            // −150 and y 50, and k = 11 (goldmine) gives x 350 and y −150.
            for (int k = 0; k < Kinds.Length; k++)
            {
                var c = Go<BuildingController>(Kinds[k].kind, buildings.transform, -400 + k % 4 * 250, 250 - k / 4 * 200);
                // Only the ship gets a rocking component.
                if (Kinds[k].kind == "ship") c.gameObject.AddComponent<ShipRock>();
                // The pearls array runs parallel to the levels array, one pearl per building
                // level.
                c.buildingLevels = new GameObject[Kinds[k].levels];
                c.buildingPearls = new UISprite[Kinds[k].levels];
                for (int i = 0; i < c.buildingLevels.Length; i++)
                {
                    // For example, smithy with i = 0 gives the name and sprite smithy1 and the
                    // glow sprite smithy1glow.
                    string name = Kinds[k].kind + (i + 1);
                    var view = Go<MapBuildingView>(name, c.transform);
                    view.m_BuildingImage = view.gameObject.AddComponent<UISprite>();
                    view.m_BuildingImage.spriteName = name;
                    // The hover area is a fixed 200 by 150, whatever the sprite's size.
                    view.gameObject.AddComponent<BoxCollider>().size = new Vector3(200, 150, 0);
                    view.m_BuildingGlow = Sprite("Glow", view.transform, name + "glow");
                    view.m_BuildingGlow.alpha = 0;
                    c.buildingLevels[i] = view.gameObject;
                    c.buildingPearls[i] = Sprite("Pearl" + (i + 1), c.transform, "pearl");
                }
                c.toolTip = Label("ToolTip", c.transform).gameObject;
                // Each tooltip label starts fully transparent.
                c.toolTip.GetComponent<UILabel>().alpha = 0;
                c.particles = Prefabs.Particles("Particles", c.transform);
            }

            // Parked right of the screen: DoShow moves it to the world origin, DoHide back to its local origin.
            var dialog = Go<UpgradeUIBoxManager>("UpgradeDialog", Go("UpgradeAnchor", ui, 2000).transform);
            Transform d = dialog.transform;
            // The blocker gets its own panel, and its collider sits on a Blocker child.
            dialog.backBlocker = Go<BackBlocker>("UpgradeBlocker", ui);
            dialog.backBlocker.gameObject.AddComponent<UIPanel>();
            dialog.backBlocker.Blocker = Go("Blocker", dialog.backBlocker.transform);
            dialog.backBlocker.Blocker.AddComponent<BoxCollider>();
            dialog.buildingManager = buildings;
            dialog.buildingTitle = Label("Title", d);
            dialog.buildingDescription = Label("Description", d);
            dialog.powerUpDescription = Label("PowerUpDescription", d);
            dialog.dependency = Label("Dependency", d);
            dialog.price = Label("Price", d);
            dialog.buildingImage = Sprite("BuildingImage", d);
            dialog.powerUp = Sprite("PowerUp", d);
            dialog.m_CanPurchaseButtons = Go("CanPurchase", d);
            // Each of the two groups holds its own buttons. Cancel and Close both call DoHide.
            Button("Buy", dialog.m_CanPurchaseButtons.transform, dialog, "AttemptPurchase");
            Button("Cancel", dialog.m_CanPurchaseButtons.transform, dialog, "DoHide");
            dialog.m_CannotPurchaseButtons = Go("CannotPurchase", d);
            Button("Close", dialog.m_CannotPurchaseButtons.transform, dialog, "DoHide");

            // The bar's local origin is its shown place; it starts (hidden) below it.
            var mover = Go<PurchaseBarMover>("PurchaseBar", Go("PurchaseBarRoot", ui, 0, -300).transform, 0, -200);
            // Move and open times are in seconds. The menu dialog and the building manager are the
            // ones built above.
            mover.Set("moveTime", 0.3f).Set("openTime", 3f).Set("menuDialog", dialog).Set("barManager", buildings.gameObject);
            var bar = Go<ShopItemBar>("ShopItemBar", mover.transform);
            var panel = Go<UIPanel>("ScrollPanel", bar.transform);
            // The grid's cell width equals the 900-wide clip region, so one shop item fills the
            // visible area and the centring scroller moves one item per step.
            panel.baseClipRegion = new Vector4(0, 0, 900, 100);
            bar.m_Scroller = Go<UICenterOnChild>("Scroller", panel.transform);
            bar.m_Scroller.gameObject.AddComponent<UIGrid>().cellWidth = 900;
            bar.m_BuildingPrefab = Prefabs.ShopItem;
            bar.m_LeftButton = Button("Left", bar.transform, bar, "OnScrollLeft");
            bar.m_RightButton = Button("Right", bar.transform, bar, "OnScrollRight");
            foreach (var arrow in new[] { bar.m_LeftButton, bar.m_RightButton })
                arrow.gameObject.AddComponent<SM_UI_PlaySound>().audioClip = new AudioClip { name = "UI_ButtonPress" };
            bar.m_ToolTip = Go<PurchaseBarTooltip>("ToolTip", bar.transform, 0, 100);
            // The tooltip label starts fully transparent.
            bar.m_ToolTip.gameObject.AddComponent<UILabel>().alpha = 0;
            bar.m_BuildingController = buildings;
            bar.m_UpgradeDialog = dialog;
        }
    }
}
