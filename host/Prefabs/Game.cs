// The game scene's prefabs: gems, bonuses, coin, key, chest, pearl, tiles, overlays, markers, border,
// cursors, particles and the level layouts Levels/level_1..level_5.
using UnityEngine;
using Match3;
using static Host.Build;

namespace Host
{
    static partial class Prefabs
    {
        /// <summary>
        /// The atlas names every sprite that the Tk calls below use together with GameAtlas.
        /// </summary>
        public static tk2dSpriteCollectionData GameAtlas;
        public static GameObject[] Gems, Bonuses, Tiles, Overlays, Levels;
        public static GameObject Coin, Key, Chest, Pearl, GemMarker, SpawnerMarker, EelStrike;
        public static tk2dSprite Border;
        public static CursorBehaviour Cursor, CursorSel;
        public static ParticleSystem Gemmatch, SingleCoin, MultiPartCoin, CoinTrail, Sparks;

        /// <summary>
        /// The order fixes the gem ids 0 to 4, and Gems[0] and Gems[1] are the collect goals of
        /// every level.
        /// </summary>
        static readonly string[] gemNames = { "Compass", "Cutlass", "Skull", "Rum", "Ruby" };

        static partial void Game()
        {
            GameAtlas = new tk2dSpriteCollectionData("Blue", "Sand1", "Sand2", "Grey", "Crate1", "Crate2", "Padlock",
                "Compass", "Cutlass", "Skull", "Rum", "Ruby", "Bomb", "Cross", "Diag", "Powder", "Voodoo", "Musket", "Coin", "Key", "Chest", "Pearl",
                "TL", "TR", "BL", "BR", "Top", "Bottom", "Left", "Right", "InnerTL", "InnerTR", "InnerBL", "InnerBR",
                "Cursor", "CursorSel", "Marker", "bg_0", "bg_1", "bg_2", "bg_3");
            Gemmatch = Particles("Gemmatch");
            SingleCoin = Particles("SingleCoin");
            Particles("Trail", SingleCoin.transform);
            // global:: is needed because inside Prefabs the name Coin means the static field, not
            // the component type.
            SingleCoin.gameObject.AddComponent<global::Coin>();
            MultiPartCoin = Particles("MultiPartCoin");
            CoinTrail = Particles("CoinTrail");
            Sparks = Particles("Sparks");
            EelStrike = Particles("EelStrike").gameObject;
            var bolt = Go<LineRenderer>("Bolt", EelStrike.transform, 0, 2);
            bolt.gameObject.AddComponent<LightningTarget>().m_SegCount = 6;

            Gems = new GameObject[gemNames.Length];
            for (int i = 0; i < Gems.Length; i++)
            {
                // Each ordinary gem's id is its index, and each gets chance 10.
                Gems[i] = Gem<M3GemBehvaiour>(gemNames[i], i, 10).gameObject;
                Gems[i].AddComponent<M3GemViewNormal>();
            }
            // Each row holds a bonus name followed by the names given to LevelZero, LevelOne and
            // LevelTwo; an empty string leaves that level's name empty.
            string[][] bonuses = {
                new[] { "Bomb", "", "", "" }, new[] { "Cross", "smithy1", "smithy2", "smithy3" },
                new[] { "Diag", "alchemist1", "alchemist2", "alchemist3" }, new[] { "Powder", "gunpowderstore1", "gunpowderstore2", "gunpowderstore3" },
                new[] { "Voodoo", "witchdoctorhut1", "witchdoctorhut2", "witchdoctorhut3" }, new[] { "Musket", "gunsmith1", "gunsmith2", "" } };
            Bonuses = new GameObject[bonuses.Length];
            for (int i = 0; i < bonuses.Length; i++)
            {
                // Bonus i gets id 10 + i at power 1 and its level-2 copy gets 20 + i at power 2,
                // so Cross is 11 and Cross2 is 21.
                var bomb = Bonus(bonuses[i][0], 10 + i, 1);
                bomb.LevelZero = bonuses[i][1];
                bomb.LevelOne = bonuses[i][2];
                bomb.LevelTwo = bonuses[i][3];
                bomb.Level2 = Bonus(bonuses[i][0] + "2", 20 + i, 2);
                Bonuses[i] = bomb.gameObject;
            }
            Coin = Gem<M3GemCoinBehaviour>("Coin", 50, 1).gameObject;
            Coin.AddComponent<Spin>();
            Key = Gem<M3GemKeyBehaviour>("Key", 101, 1).gameObject;
            Chest = Gem<M3GemChestBehaviour>("Chest", 102, 1).gameObject;
            Pearl = Gem<M3GemPearlBehaviour>("Pearl", 100, 10).gameObject;
            // Pearl and the levels are registered under names so scripts can load them.
            Engine.RegisterPrefab("Pearl", Pearl);

            // The tile's index equals its paint level, which Level relies on when it picks
            // Tiles[1] for s and Tiles[2] for S.
            Tiles = new[] { Tile("BoardEmptyTile", 0, "Blue"), Tile("BoardPainted1", 1, "Sand1"), Tile("BoardPainted2", 2, "Sand2") };
            // The order matches "cCL".IndexOf in Level: c gives Crate1, C gives Crate2, and L
            // gives the lock.
            Overlays = new[] { Overlay("OverlayCrate1", 1, 0, "Crate1"), Overlay("OverlayCrate2", 2, 0, "Crate2"), Overlay("OverlayLock", 0, 1, "Padlock") };
            GemMarker = Tk("GemNormal", null, GameAtlas, "Marker").gameObject;
            GemMarker.AddComponent<MeshRenderer>();
            GemMarker.AddComponent<BasicGemCreator>();
            SpawnerMarker = Tk("GemSpawner", null, GameAtlas, "Marker").gameObject;
            SpawnerMarker.AddComponent<MeshRenderer>();
            SpawnerMarker.AddComponent<SpawnerCreator>();
            Border = Tk("Border", null, GameAtlas, "Top");
            Cursor = Tk("Cursor", null, GameAtlas, "Cursor").gameObject.AddComponent<CursorBehaviour>();
            CursorSel = Tk("CursorSel", null, GameAtlas, "CursorSel").gameObject.AddComponent<CursorBehaviour>();
            // Two glows that take the cursor's colour and spin opposite ways.
            CursorSel.gameObject.AddComponent<DualGlowSpin>().Items = new[] { Tk("Glow1", CursorSel.transform, GameAtlas, "CursorSel"), Tk("Glow2", CursorSel.transform, GameAtlas, "CursorSel") };

            // level_5 has plain tiles only; the editor copies it as the blank NewLevel.
            Levels = new[] {
                Level("level_1", "........", "........", ".ssssss.", ".ssssss.", ".ssssss.", ".ssssss.", "........", "........"),
                Level("level_2", "........", ".ssssss.", ".sSSSSs.", ".sSSSSs.", ".sSSSSs.", ".sSSSSs.", ".ssssss.", "........"),
                Level("level_3", "........", "........", "........", ".c.CC.c.", ".c.CC.c.", "........", "........", "........"),
                Level("level_4", "........", ".L....L.", "..ssss..", "KLsSSsL.", ".LsSSsL.", "..ssss..", ".L....L.", "H......."),
                Level("level_5", "........", "........", "........", "........", "........", "........", "........", "........") };
        }

        static M3Gem Gem<T>(string name, int id, int chance, string sprite = null) where T : M3GemBehvaiour
        {
            // The sprite defaults to the prefab's own name.
            var gem = Tk(name, null, GameAtlas, sprite ?? name).gameObject.AddComponent<M3Gem>();
            gem.GemID = id;
            gem.GemChance = chance;
            gem.gameObject.AddComponent<T>();
            return gem;
        }

        // Bonus shapes by name; the level 2 copy hits harder.
        static M3GemBombBehaviour Bonus(string name, int id, int power)
        {
            // Trimming a trailing '2' lets the level-2 copy reuse the base sprite, such as "Cross"
            // for "Cross2".
            var gem = Gem<M3GemBombBehaviour>(name, id, 1, name.TrimEnd('2'));
            gem.gameObject.AddComponent<M3GemViewBonus>();
            var bomb = gem.GetComponent<M3GemBombBehaviour>();
            bomb.powerRadius = power;
            bomb.activateSound = "bomb";
            // StartsWith lets the "2" copies take the same flags; Bomb and Powder both clear a
            // radius, and Bonuses[0], the plain Bomb, has no upgrade names.
            bomb.willDestroyRadius = name.StartsWith("Bomb") || name.StartsWith("Powder");
            bomb.willDestroyCross = name.StartsWith("Cross");
            bomb.willDestroyDiag = name.StartsWith("Diag");
            bomb.willDestroyHoriz = name.StartsWith("Voodoo");
            bomb.willDestroyVert = name.StartsWith("Musket");
            return bomb;
        }

        static GameObject Tile(string name, int paint, string sprite)
        {
            var tile = Tk(name, null, GameAtlas, sprite).gameObject.AddComponent<M3GridUnderlay>();
            tile.m_PaintLevel = paint;
            tile.m_MySprite = tile.GetComponent<tk2dSprite>();
            tile.m_MyHighlight = Tk("Highlight", tile.transform, GameAtlas, sprite);
            tile.m_MyHighlight.color = new Color(1, 1, 1, 0);
            tile.m_MyGrey = Tk("Grey", tile.transform, GameAtlas, "Grey");
            tile.gameObject.AddComponent<M3GridCursorHighlight>();
            tile.gameObject.AddComponent<TileCreator>();
            return tile.gameObject;
        }

        static GameObject Overlay(string name, int rock, int lockLevel, string sprite)
        {
            var overlay = Go<M3GridOverlay>(name);
            overlay.m_RockLevel = rock;
            overlay.m_LockLevel = lockLevel;
            overlay.BaseSprite = Tk("Base", overlay.transform, GameAtlas, sprite);
            overlay.HighlightSprite = Tk("Highlight", overlay.transform, GameAtlas, sprite);
            overlay.gameObject.AddComponent<TileCreator>();
            return overlay.gameObject;
        }

        // An 8x8 board from rows top (y = 7) to bottom: . tile, s/S sand, c/C crate, L lock, K key, H chest;
        // spawners above the top row.
        static GameObject Level(string name, params string[] rows)
        {
            var level = Go<M3GameLevel>(name);
            var gen = level.gameObject.AddComponent<GemGenerator>();
            gen.m_GemPrefabs = Gems;
            gen.m_BonusPrefabs = Bonuses;
            gen.m_CoinPrefab = Coin;
            level.m_BorderPrefab = Border;
            level.m_CursorPrefab = Cursor;
            level.m_CursorSelPrefab = CursorSel;
            level.transform.localPosition = level.storedPosition = new Vector3(-2.31f, -2.31f, 0);
            level.Goals = new[] {
                new M3GameLevel.GoalData { Type = M3GameLevel.GoalData.GoalType.Collect, Target = Gems[0].GetComponent<M3Gem>(), Count = 10 },
                new M3GameLevel.GoalData { Type = M3GameLevel.GoalData.GoalType.Collect, Target = Gems[1].GetComponent<M3Gem>(), Count = 10 } };
            Transform grid = Go("Grid", level.transform).transform, gems = Go("Gem", level.transform).transform, over = Go("Overlay", level.transform).transform;
            for (int y = 0; y < 8; y++)
                for (int x = 0; x < 8; x++)
                {
                    // rows[0] is the top row, so y reads rows[7 - y]; the 'H' at the start of
                    // level_4's last row lands at (0, 0).
                    char c = rows[7 - y][x];
                    // Every cell gets a tile; any character other than s or S, including c, L, K
                    // and H, gets the empty tile.
                    Put(grid, Tiles[c == 's' ? 1 : c == 'S' ? 2 : 0], x, y, 0);
                    // Overlays go at z = -2 and gem-layer objects at z = -1, in front of the tiles
                    // at z = 0.
                    int o = "cCL".IndexOf(c);
                    if (o >= 0) Put(over, Overlays[o], x, y, -2);
                    // Each cell without a key or chest gets a gem marker, so every cell holds
                    // exactly one gem-layer object.
                    Put(gems, c == 'K' ? Key : c == 'H' ? Chest : GemMarker, x, y, -1);
                }
            // One spawner per column sits at y = 8, just above the top row.
            for (int x = 0; x < 8; x++) Put(gems, SpawnerMarker, x, 8, -1);
            Engine.RegisterPrefab("Levels/" + name, level.gameObject);
            return level.gameObject;
        }

        static void Put(Transform layer, GameObject prefab, int x, int y, float z)
        {
            var go = (GameObject)Object.Instantiate(prefab);
            // Setting the parent before localPosition means the position is taken as relative to
            // the layer.
            go.transform.parent = layer;
            go.transform.localPosition = new Vector3(x * M3GameLevel.kTileSize.x, y * M3GameLevel.kTileSize.y, z);
            var tile = go.GetComponent<TileCreator>();
            // Only tiles and overlays carry TileCreator; each placed copy records the prefab it
            // came from.
            if (tile != null) tile.myPrefab = prefab;
        }
    }
}
