/*
 * Checks the match-3 board rules against boards built from text. Each test lays tiles, sand,
 * crates, locks and gems from prefabs loaded out of level resources, runs one grid or stats
 * operation, and compares the result with a string or an array. Board sets the shared Stats field
 * to the stats of the grid it builds, so score checks read whichever board was made last. The
 * tests cover run finding, move finding, layered destruction and its scoring, blast shapes, score
 * and power charge, the level timer, and which bonus gems the buildings bought put on offer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Match3;
using PathologicalGames;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BoardRulesTests
{
    // A tile or overlay brush by name, as the level layouts were painted with.
    static GameObject Brush(string name)
    {
        // Searches every TileCreator in level_3 and level_4, inactive ones included, for the first
        // prefab with this name; First throws if neither level has one.
        return new[] { "level_3", "level_4" }.SelectMany(l => ((GameObject)Resources.Load("Levels/" + l)).GetComponentsInChildren<TileCreator>(true))
            .First(t => t.myPrefab.name == name).myPrefab;
    }

    static GameObject Make(GameObject prefab, int x, int y)
    {
        var go = (GameObject)Object.Instantiate(prefab);
        // A cell's world position is its grid index times the tile size, so the grid can map the
        // object back to the same cell.
        go.transform.localPosition = new Vector3(x * M3GameLevel.kTileSize.x, y * M3GameLevel.kTileSize.y, 0);
        return go;
    }

    // A board from rows, top first; two characters a cell: the gem (a digit is its GemID, - none) and
    // the cell (. tile, s/S sand, c/C crate, L lock, blank off the board).
    static M3LevelStats Stats;

    static M3Grid Board(params string[] rows)
    {
        Play.Start();
        var gems = ((GameObject)Resources.Load("Levels/level_5")).GetComponent<GemGenerator>().m_GemPrefabs;
        var grid = new M3Grid(10, 10, Stats = new M3LevelStats());
        for (int r = 0; r < rows.Length; r++)
            for (int x = 0; x < rows[r].Length / 2; x++)
            {
                // The first row is the top, so the last row lands on y = 0; for example, with five
                // rows, r = 0 gives y = 4.
                int y = rows.Length - 1 - r;
                char g = rows[r][2 * x], c = rows[r][2 * x + 1];
                // Only a blank cell character skips the underlay, which leaves the cell off the
                // board; '.', c, C and L all get a plain tile under them.
                if (c != ' ') grid.SetUnderlay(Make(Brush(c == 's' ? "BoardPainted1" : c == 'S' ? "BoardPainted2" : "BoardEmptyTile"), x, y));
                if ("cCL".IndexOf(c) >= 0) grid.SetOverlay(Make(Brush(c == 'c' ? "OverlayCrate1" : c == 'C' ? "OverlayCrate2" : "OverlayLock"), x, y));
                // A '-' leaves the cell on the board with no gem.
                if (g == '-') continue;
                // Digits 5 to 9 reuse prefabs 0 to 4, but GemID keeps the full digit; for example,
                // '7' uses prefab 2 with GemID 7.
                var gem = Make(gems[(g - '0') % 5], x, y).GetComponent<M3Gem>();
                gem.GemID = g - '0';
                gem.SetGridPosition(x, y);
                gem.m_ActionStatus = M3Gem.eActionStatus.IDLE;
                grid.SetGem(gem, x, y);
            }
        return grid;
    }

    static string Runs(List<List<M3Gem>> runs)
    {
        // Each run prints as its cells' (x,y) pairs run together, in the order the list holds
        // them, and runs are separated by spaces.
        return string.Join(" ", runs.Select(run => string.Join("", run.Select(g => "(" + g.GridPosition.x + "," + g.GridPosition.y + ")"))));
    }

    [Fact]
    public void FindMatchesSortsRunsOfThreeFourAndFiveInRowsAndColumns()
    {
        M3Grid grid = Board(
            "3.3.3.3.3.1.2.",
            "4.1.2.4.1.2.0.",
            "4.2.1.4.2.1.0.",
            "4.0.0.0.0.2.0.",
            "1.2.1.2.1.2.1.");
        M3Grid.MatchSet m = grid.FindMatches(M3Grid.GemsMatch);
        // The top row gives x 0 to 4 at y = 4. Row y = 1 holds four 0s at x 1 to 4, which the 2 at
        // x = 5 stops. Columns 0 and 6 each hold three equal gems at y 1 to 3.
        Assert.Equal("(0,4)(1,4)(2,4)(3,4)(4,4)", Runs(m.match5s));
        Assert.Equal("(1,1)(2,1)(3,1)(4,1)", Runs(m.match4s));
        Assert.Equal("(0,1)(0,2)(0,3) (6,1)(6,2)(6,3)", Runs(m.match3s));

        // a lock keeps a gem in a run, a crate or a gap off the board breaks it
        grid = Board(
            "0.0L0.3.",
            "1.1c1.5.",
            "2.2.- 2.");
        // The top row counts its locked middle gem. The 1s at y = 1 are split by the crate at
        // (1,1), and the 2s at y = 0 are split by the blank at (2,0).
        m = grid.FindMatches(M3Grid.GemsMatch);
        Assert.Equal("(0,2)(1,2)(2,2)", Runs(m.match3s));
        Assert.Equal(1, m.GetMatchCount());
    }

    [Fact]
    public void FindMovesFindsGemsOneSwapFromARun()
    {
        M3Grid grid = Board(
            "5.6.7.8.",
            "0.9.0.0.",
            "1.2.3.4.");
        List<M3Gem> gems = Enumerable.Range(0, 12).Select(i => grid.getGem(i % 4, i / 4)).ToList();
        // Moving the 0 at (0,1) one cell right makes 0 0 0 at x 1 to 3. Only that gem is reported,
        // not the 9 it trades places with.
        Assert.Equal(new[] { grid.getGem(0, 1) }, grid.FindMoves(gems));

        grid = Board(
            "5.6.7.8.",
            "0L9.0.0.",
            "1.2.3.4.");
        // With the same layout and a lock on (0,1), no move is found.
        Assert.Empty(grid.FindMoves(Enumerable.Range(0, 12).Select(i => grid.getGem(i % 4, i / 4)).ToList()));

        grid = Board(
            "5.0.7.",
            "6.0.8.",
            "0.9.1.",
            "2.3.4.");
        // Here the swap completes a column: moving the 0 at (0,1) onto (1,1) puts three 0s at x =
        // 1, y 1 to 3.
        Assert.Equal(new[] { grid.getGem(0, 1) }, grid.FindMoves(Enumerable.Range(0, 12).Select(i => grid.getGem(i % 3, i / 3)).ToList()));
    }

    [Fact]
    public void DestroySquarePeelsLockThenCrateThenPaintAndSkipsCellsOffTheBoard()
    {
        // Top row: gem 0 under a lock at (0,1), and gem 1 on two sand layers at (1,1). Bottom row:
        // gem 2 off the board at (0,0), and gem 3 on a tile at (1,0).
        M3Grid grid = Board("0L1S", "2 3.");
        var cover = Object.FindObjectsOfType(typeof(M3GridOverlay)).Cast<M3GridOverlay>().Single();
        // The lock is the board's only overlay; setting its rock level gives the same cell a crate
        // under the lock, which the first blast leaves in place.
        cover.m_RockLevel = 1;
        M3Gem gem = grid.getGem(0, 1), offBoard = grid.getGem(0, 0);

        // each layer taken off scores once (30, 30 and 10 a sand layer, doubled by the multiplier)
        grid.DestroySquare(0, 1, 1);
        Assert.Equal(new[] { false, true, true }, new[] { grid.IsLocked(0, 1), grid.IsRocked(0, 1), gem.IsAlive });
        Assert.Equal(60, Stats.score);
        grid.DestroySquare(0, 1, 1);
        Assert.Equal(new[] { false, false, true }, new[] { grid.IsLocked(0, 1), grid.IsRocked(0, 1), gem.IsAlive });
        Assert.Equal(120, Stats.score);
        grid.DestroySquare(0, 1, 1);
        Assert.False(gem.IsAlive);

        // the level is the number of sand layers taken off at once
        int score = Stats.score;
        // Level 1 peels one of the two sand layers from (1,1), so that cell still counts as
        // painted.
        grid.DestroySquare(1, 1, 1);
        Assert.Equal(1, grid.CountPainted());
        Assert.Equal(score + 20 + 10, Stats.score); // a sand layer and the gem
        // Level 2 takes off the remaining layer, so no painted cell is left.
        grid.DestroySquare(1, 1, 2);
        Assert.Equal(0, grid.CountPainted());

        grid.DestroySquare(0, 0, 1);
        // (0,0) has no underlay, so the blast leaves its gem untouched.
        Assert.True(offBoard.IsAlive);
    }

    // The cells a blast takes out on a 7x7 board, top row first.
    static string Blast(Action<M3Grid> blast, string bomb = null)
    {
        // A 7x7 board of gem 0s. The optional bonus prefab replaces the gem at (4,3), just right
        // of the blast centre (3,3).
        M3Grid grid = Board(Enumerable.Repeat("0.0.0.0.0.0.0.", 7).ToArray());
        if (bomb != null)
        {
            M3Gem old = grid.getGem(4, 3);
            var gem = Make(((GameObject)Resources.Load("Levels/level_5")).GetComponent<GemGenerator>().m_BonusPrefabs.First(b => b.name == bomb), 4, 3).GetComponent<M3Gem>();
            gem.SetGridPosition(4, 3);
            grid.SetGem(gem, 4, 3);
        }
        blast(grid);
        // Each row, top first, prints '.' for a live gem and 'x' for a destroyed one; rows are
        // separated by '/'.
        return string.Join("/", Enumerable.Range(0, 7).Select(r => string.Concat(Enumerable.Range(0, 7).Select(x => grid.getGem(x, 6 - r).IsAlive ? '.' : 'x'))));
    }

    [Fact]
    public void BombShapesByRadius()
    {
        // Radius 1 is a 3x3 square, and radius 2 is a 5x5 square without its corners. A cross
        // reaches the given number of cells out along its row and column. A diagonal blast takes
        // the centre and its four corners. A horizontal blast of radius r takes 2r - 1 rows, and a
        // vertical one of radius 1 takes the centre column.
        Assert.Equal("......./......./..xxx../..xxx../..xxx../......./.......", Blast(g => M3GemBombBehaviour.destroyRadius(3, 3, g, 1)));
        Assert.Equal("......./..xxx../.xxxxx./.xxxxx./.xxxxx./..xxx../.......", Blast(g => M3GemBombBehaviour.destroyRadius(3, 3, g, 2)));
        Assert.Equal("......./......./...x.../..xxx../...x.../......./.......", Blast(g => M3GemBombBehaviour.destroyCross(3, 3, g, 1)));
        Assert.Equal("......./...x.../...x.../.xxxxx./...x.../...x.../.......", Blast(g => M3GemBombBehaviour.destroyCross(3, 3, g, 2)));
        Assert.Equal("...x.../...x.../...x.../xxxxxxx/...x.../...x.../...x...", Blast(g => M3GemBombBehaviour.destroyCross(3, 3, g, 3)));
        Assert.Equal("......./......./..x.x../...x.../..x.x../......./.......", Blast(g => M3GemBombBehaviour.destroyDiag(3, 3, g, 1)));
        Assert.Equal("......./......./......./xxxxxxx/......./......./.......", Blast(g => M3GemBombBehaviour.destroyHoriz(3, 3, g, 1)));
        Assert.Equal("......./......./xxxxxxx/xxxxxxx/xxxxxxx/......./.......", Blast(g => M3GemBombBehaviour.destroyHoriz(3, 3, g, 2)));
        Assert.Equal("...x.../...x.../...x.../...x.../...x.../...x.../...x...", Blast(g => M3GemBombBehaviour.destroyVert(3, 3, g, 1)));
        // a bomb caught in a blast goes off too
        Assert.Equal("......./......./...xxx./..xxxx./...xxx./......./.......", Blast(g => M3GemBombBehaviour.destroyCross(3, 3, g, 1), "Bomb"));
    }

    [Fact]
    public void StatsScoreWithTheMultiplierAndChargeUnlockedPowers()
    {
        var s = new M3LevelStats();
        s.AddMatch3(1);
        Assert.Equal(20, s.score);
        s.AddMatch4(1);
        s.AddMatch5(1);
        s.AddGem(1);
        s.AddUnrock(1);
        s.AddUnlock(1);
        s.AddUnpaint(1);
        // Totals 270, the sum of the seven Add calls.
        Assert.Equal(20 + 40 + 60 + 10 + 60 + 60 + 20, s.score);
        s.AddMultiplier(0.5f);
        s.AddScore(10);
        // After AddMultiplier(0.5), AddScore(10) adds 25, which matches a multiplier raised from 2
        // to 2.5.
        Assert.Equal(270 + 25, s.score);

        s = new M3LevelStats();
        s.GetHUDPowers()[1].bonusLevel = 1;
        s.AddMatch4(2);
        // Only power 1, whose bonusLevel was set, takes charge from the match of four.
        Assert.Equal(new[] { 0, 8 + 4, 0, 0 }, s.GetHUDPowers().Select(p => p.chargeLevel));

        // a chain repays its matches by its weight over 100
        s.StartChain();
        s.AddMatch3(10);
        s.AddMatch5(10);
        s.EndChain();
        // match4Count is the 2 from AddMatch4(2) earlier on this same stats object. Each of the
        // chain's ten-counts ends at 12.
        Assert.Equal(new[] { 12, 2, 12 }, new[] { s.match3Count, s.match4Count, s.match5Count });
    }

    [Fact]
    public void TimerCountsDownToOneTimeoutAndMinusOneIsUntimed()
    {
        var s = new M3LevelStats();
        int timeouts = 0;
        s.onTimeout += () => timeouts++;
        s.SetLevelTime(10);
        s.ElapseLevelTime(4);
        // After 4 of 10 units, 6 remain and the fraction is 6 / 10.
        Assert.Equal(new object[] { 6, 0.6f, true }, new object[] { s.LevelTime, s.LevelTimeFrac, s.IsTimed });
        s.ElapseLevelTime(7);
        s.ElapseLevelTime(1);
        // Going 1 past zero clamps at 0 and fires onTimeout once; the further unit does not fire
        // it again.
        Assert.Equal(new object[] { 0, false, 1 }, new object[] { s.LevelTime, s.IsTimed, timeouts });
        s.SetLevelTime(-1);
        s.ElapseLevelTime(1);
        // A limit of -1 is untimed: elapsing time neither fires a timeout nor changes the 0
        // reading.
        Assert.Equal(new object[] { 0, false, 1 }, new object[] { s.LevelTime, s.IsTimed, timeouts });
    }

    [Fact]
    public void BonusesOnOfferFollowTheBuildingsBought()
    {
        Play.Start();
        // The Gems pool must exist before the level is instantiated, because CreateBonus spawns
        // into it and the loop despawns back to it.
        PoolManager.Pools.Create("Gems");
        var gen = ((GameObject)Object.Instantiate(Resources.Load("Levels/level_5"))).GetComponent<GemGenerator>();
        var buildings = new NewBuildings(new PlayerData("Bo"));
        buildings.loadDefaults();
        Func<NewBuildings, int, string> offered = (b, power) =>
        {
            gen.OnLevelStart(null, 0, b, null);
            var ids = new SortedSet<int>();
            // 300 draws are taken so that every bonus on offer all but surely shows up at least
            // once in the sorted set of GemIDs.
            for (int i = 0; i < 300; i++)
            {
                M3Gem bonus = gen.CreateBonus(power);
                ids.Add(bonus.GemID);
                PoolManager.Pools["Gems"].Despawn(bonus.transform);
            }
            return string.Join(",", ids);
        };
        Assert.Equal("10", offered(buildings, 1));
        buildings.GetBuilding("smithy1").status = buildingData.Status.kePurchased;
        Assert.Equal("10,11", offered(buildings, 1));
        // a power level that nothing is unlocked at falls back to 1
        Assert.Equal("10,11", offered(buildings, 2));
        buildings.GetBuilding("smithy2").status = buildingData.Status.kePurchased;
        Assert.Equal("10,11,21", offered(buildings, 1));
        // a match of five gets only the bonuses unlocked at its level
        Assert.Equal("21", offered(buildings, 2));
        buildings.GetBuilding("smithy3").status = buildingData.Status.kePurchased;
        // Once smithy3 is bought, 11 no longer comes up at power 1.
        Assert.Equal("10,21", offered(buildings, 1));
        // With no buildings, all of 10 to 15 are offered.
        Assert.Equal("10,11,12,13,14,15", offered(null, 1));
    }
}
