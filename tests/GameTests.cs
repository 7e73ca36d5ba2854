/*
 * Plays the match-three game scene through Play commands and checks level start, swaps, bonuses,
 * goals, timing, menus, powers and decorations. StartLevel sets the profile's level and timed mode
 * and buys any buildings before GameScene loads, then clicks through the story until play runs.
 * The other helpers act on LC.m_CurrentLevel: Id, Makes and FindSwap read the live grid to pick a
 * swap that does or does not make a run, and Place puts a new gem on a cell. Until steps single
 * frames until a condition holds, and fails the test if it never does.
 */
using System;
using System.Linq;
using Host;
using Match3;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Looked up on every access rather than cached, so it follows whichever LevelController the
    /// current scene holds.
    /// </summary>
    static LevelController LC { get { return Play.Find<LevelController>("LevelController"); } }
    static M3GameLevel Level { get { return LC.m_CurrentLevel; } }

    // The Default profile (or a new one) on the given level, through the story and the intro until play runs.
    public static M3GameLevel StartLevel(int level, bool timed = false, string user = "Default", params string[] buildings)
    {
        Play.Start(defaultUser: true);
        Play.Do("frames 2");
        var pm = Databases.instance.playerManager;
        // A name other than Default adds a new profile and switches to it before any setting is
        // made.
        if (user != "Default") { pm.AddNewUser(user); pm.SwitchToUser(user); }
        // The index is zero-based. StartLevel(0) plays the level that the end dialog shows as 1,
        // and StartLevel(16) plays level 17.
        pm.CurrentUser.SetCurrentLevel(level);
        pm.CurrentUser.IsTimed = timed;
        foreach (string b in buildings) Databases.instance.buildingsDatabase.PurchaseBuilding(Databases.instance.buildingsDatabase.GetBuilding(b));
        // All settings are made before GameScene loads, and 60 frames let the scene open at the
        // story.
        Play.Do("scene GameScene", "frames 60");
        while (Commands.Find("Story").activeSelf && Play.Text("Story/OK/Label") == "Next") Play.Do("click Story/OK");
        // OK pages the story while its button reads Next, and one last OK closes it. When no story
        // is showing, both steps are skipped.
        if (Commands.Find("Story").activeSelf) Play.Do("click Story/OK");
        // Up to 600 frames are allowed for the intro to finish before play runs.
        Until(() => Level.IsRunning(), 600);
        return Level;
    }

    public static void Until(Func<bool> done, int frames)
    {
        // The condition is checked before each frame, so a condition that already holds costs no
        // frames. If it still fails after the given number of frames, the final assert fails the
        // test.
        for (int i = 0; i < frames && !done(); i++) Play.Do("frames 1");
        Assert.True(done());
    }

    // Selects cell a, then presses on cell b.
    public static void Swap(int ax, int ay, int bx, int by, int frames = 60)
    {
        // Each cell is clicked in turn, with single frames between the steps. The trailing frames,
        // 60 by default, let the swap settle, and a caller can pass fewer to look at the board
        // mid-swap.
        Play.Do("cell " + ax + " " + ay, "frames 1", "button 0 down", "frames 1", "button 0 up", "frames 1",
            "cell " + bx + " " + by, "frames 1", "button 0 down", "frames 1", "button 0 up", "frames " + frames);
    }

    static void DoubleClick(int x, int y)
    {
        // Two press-and-release pairs on one cell, five frames apart.
        Play.Do("cell " + x + " " + y, "frames 1", "button 0 down", "frames 1", "button 0 up", "frames 5", "button 0 down", "frames 1", "button 0 up", "frames 1");
    }

    /// <summary>
    /// An empty cell gets a value unique to that cell, -1000 - 20x - y. For (2, 3) this is -1043,
    /// so two empty cells never count as the same id.
    /// </summary>
    static int Id(int x, int y) { M3Gem g = Level.Grid.getGem(x, y); return g == null ? -1000 - 20 * x - y : g.GemID; }

    // Whether the gem on (x, y) moved by t completes a run, by the board's own move kernels.
    static bool Makes(int x, int y, Vector2 t)
    {
        // A kernel applies when its target equals the move, and every offset it lists, measured
        // from (x, y), holds the same id as (x, y).
        return Match3StandardMatchKernels.kernels.Any(k => k.target == t && k.matches.All(m => Id(x + (int)m.x, y + (int)m.y) == Id(x, y)));
    }

    // A swap of two neighbours that makes a run (match) or not.
    static int[] FindSwap(bool match)
    {
        for (int i = 0; i < 128; i++)
        {
            // i runs over 128 values: x = i / 16, y = i / 2 % 8, and the low bit picks the right
            // neighbour when i is even or the one above when i is odd. For example, i = 37 gives
            // the pair (2, 2)-(2, 3), and i = 36 gives (2, 2)-(3, 2).
            int x = i / 16, y = i / 2 % 8, bx = x + 1 - i % 2, by = y + i % 2;
            var t = new Vector2(bx - x, by - y);
            // Pairs that run past column or row 7 are skipped. A pair counts as a match when
            // either gem, moved onto the other's cell, completes a run.
            if (bx < 8 && by < 8 && (Makes(x, y, t) || Makes(bx, by, -t)) == match) return new[] { x, y, bx, by };
        }
        // Returns null when no pair fits, and callers that index the result then throw.
        return null;
    }

    // Puts a new gem from prefab on the cell in place of the one there, as a match places a bonus.
    public static M3Gem Place(GameObject prefab, int x, int y)
    {
        // The new gem is spawned from the Gems pool and parented to the level before it is
        // activated on the level's grid and gem list.
        var gem = PoolManager.Pools["Gems"].Spawn(prefab.transform, Vector3.zero, Quaternion.identity).GetComponent<M3Gem>();
        gem.transform.parent = Level.transform;
        // The old gem is fetched before the new one is given the cell's position, so old still
        // names the gem being replaced. It is then killed, and 30 frames let the fade and removal
        // run.
        M3Gem old = Level.Grid.getGem(x, y);
        gem.Activate(Level.Grid, Level.Gems);
        gem.FadeIn();
        gem.GridPosition = new Vector2(x, y);
        old.Kill();
        Play.Do("frames 30");
        return gem;
    }

    [Fact]
    public void LevelStartsWithItsDataStoryGoalsAndTip()
    {
        Play.Start(defaultUser: true);
        Play.Do("frames 2");
        NewBuildings buildings = Databases.instance.buildingsDatabase;
        buildings.PurchaseBuilding(buildings.GetBuilding("jewellers1"));
        Play.Do("scene GameScene", "frames 60");
        Assert.Equal("Next", Play.Text("Story/OK/Label"));
        Assert.StartsWith("The crew of Harpie's Song", Play.Text("Story/Scroll/Text"));
        Assert.Equal("x 25", Play.Text("Goals/Goal0/Count"));
        Assert.Equal("Compass", Play.Find<UISprite>("Goals/Goal0/Image").spriteName);
        Assert.False(Commands.Find("Goals/Goal1/Count").activeInHierarchy);
        Assert.StartsWith("board level_5(Clone) 8x8", Play.Do("board"));
        Assert.False(Level.IsRunning());
        // The level is not yet running. AddScore(10) raises the score to 21, which is 11 more than
        // the amount added.
        Level.m_CurrentStats.AddScore(10);
        Assert.Equal(10 + 11, Level.m_CurrentStats.score);
        // Two OK clicks page through the story, and up to 600 frames are allowed for the Go!
        // toast.
        Play.Do("click Story/OK", "click Story/OK");
        Until(() => Toast("Go!"), 600);
        Assert.True(Level.IsRunning());
        Assert.Equal(Vector3.zero, Commands.Find("HUDBar").transform.localPosition);
        Play.Do("frames 30");
        Assert.StartsWith("Double click or swap a bonus", Play.Text("Parrot/Text"));
        Assert.True(Commands.Find("Tutorials/Level3").activeSelf);
        // One matching swap is enough to hide the Level3 tutorial.
        int[] s = FindSwap(true);
        Swap(s[0], s[1], s[2], s[3]);
        Assert.False(Commands.Find("Tutorials/Level3").activeSelf);
    }

    // Gem ids that leave no move: a colour repeats only five cells along a row or column.
    static void NoMoves()
    {
        // With id (x + 2y) % 5, each step along x changes the id by 1 and each step along y
        // changes it by 2. Equal ids in a line are therefore five cells apart: (0, 0) is 0, (1, 0)
        // is 1 and (5, 0) is 0 again.
        for (int x = 0; x < 8; x++) for (int y = 0; y < 8; y++) Level.Grid.getGem(x, y).GemID = (x + 2 * y) % 5;
    }

    /// <summary>
    /// True when any label under Toasts shows exactly this text.
    /// </summary>
    static bool Toast(string text) { return Commands.Find("Toasts").GetComponentsInChildren<UILabel>().Any(l => l.text == text); }

    [Fact]
    public void SwapsPopMatchesOrSwapBackAndTheBoardHintsRefreshesAndMakesBonuses()
    {
        StartLevel(2);
        Play.Do("cell 0 0", "frames 2");
        // Hovering cell (0, 0) gives the grid underlay highlight an alpha of 0.2.
        Assert.Equal(0.2f, Commands.Find("level_5(Clone)/Grid").GetComponentInChildren<M3GridUnderlay>().m_MyHighlight.color.a);
        int[] s = FindSwap(false);
        int a = Id(s[0], s[1]), b = Id(s[2], s[3]);
        // After 14 frames the two gems are seen exchanged. Thirty frames later they are back in
        // place with no score, because the swap made no run.
        Swap(s[0], s[1], s[2], s[3], 14);
        Assert.Equal(new[] { b, a }, new[] { Id(s[0], s[1]), Id(s[2], s[3]) });
        Play.Do("frames 30");
        Assert.Equal(new[] { a, b }, new[] { Id(s[0], s[1]), Id(s[2], s[3]) });
        Assert.Equal(0, Level.m_CurrentStats.score);

        // When the board has no move left, Refreshing Level shows within two frames, and moves
        // exist again two seconds later.
        NoMoves();
        Play.Do("frames 2");
        Assert.True(Toast("Refreshing Level"));
        Play.Do("wait 2");
        Assert.NotEmpty(Level.Grid.FindMoves(Level.Gems.m_Gems));

        s = FindSwap(true);
        // This time the swap is made by dragging from the first cell to the second, rather than by
        // two clicks.
        Play.Do("cell " + s[0] + " " + s[1], "frames 1", "button 0 down", "frames 2", "cell " + s[2] + " " + s[3], "frames 2", "button 0 up", "frames 60");
        Assert.True(Level.m_CurrentStats.match3Count + Level.m_CurrentStats.match4Count + Level.m_CurrentStats.match5Count > 0);
        Assert.True(Level.m_CurrentStats.score >= 50);
        Assert.Equal(Level.m_CurrentStats.score.ToString(), Play.Text("TopPanel/Score"));
        // After the 60 frames, no "- " entry remains in the board dump.
        Assert.DoesNotContain("- ", Play.Do("board"));

        // With the pointer parked at 0 0, no plain gem is scaled above 1.05 after 14 seconds, but
        // one is by 16 seconds. This places the idle hint between the two.
        Play.Do("mouse 0 0", "wait 14");
        Assert.DoesNotContain(Level.Gems.m_Gems, g => g.transform.localScale.x > 1.05f && !g.m_MyBehaviour.IsBonus());
        Play.Do("wait 2");
        Assert.Contains(Level.Gems.m_Gems, g => g.transform.localScale.x > 1.05f && !g.m_MyBehaviour.IsBonus());

        // a run of four leaves a bonus gem in its place
        int match4s = Level.m_CurrentStats.match4Count;
        NoMoves();
        // On the no-move layout, id 9 is put at (0, 0), (1, 0), (3, 0) and (2, 1). Swapping (2, 0)
        // with (2, 1) brings a 9 into the gap and completes a run of four along row 0.
        foreach (int[] c in new[] { new[] { 0, 0 }, new[] { 1, 0 }, new[] { 3, 0 }, new[] { 2, 1 } }) Level.Grid.getGem(c[0], c[1]).GemID = 9;
        Swap(2, 0, 2, 1);
        Assert.Equal(1, Level.m_CurrentStats.match4Count - match4s);
        // The bonus left by the run shows as B on the board line that starts with "0 ".
        Assert.Contains("B", Play.Do("board").Split('\n').First(r => r.StartsWith("0 ")));
    }

    [Fact]
    public void BombsCoinsKeyAndPearlsDoTheirWork()
    {
        StartLevel(2);
        var gen = Level.GetComponent<GemGenerator>();
        // Double-clicking the gem from m_BonusPrefabs[0] at (3, 3) kills it and adds 9 × 10 = 90
        // points.
        M3Gem bomb = Place(gen.m_BonusPrefabs[0], 3, 3);
        Assert.Contains(" B..", Play.Do("board"));
        int score = Level.m_CurrentStats.score;
        DoubleClick(3, 3);
        Assert.False(bomb.IsAlive);
        Assert.Equal(score + 9 * 10, Level.m_CurrentStats.score);

        Play.Do("frames 120");
        // The coin's Spin is handed the level's stats so that clicking the coin counts toward
        // Gold, which the top panel then shows as 75.
        Place(gen.m_CoinPrefab, 5, 5).GetComponent<Spin>().m_CurrentStats = Level.m_CurrentStats;
        Play.Do("cell 5 5", "frames 1", "button 0 down", "frames 1", "button 0 up", "frames 120");
        Assert.Equal("75", Play.Text("TopPanel/Gold"));

        // level 17 is level_4: a key above a chest in the first column; a musket clears the column between
        StartLevel(16);
        Assert.Contains("\n4  K..", Play.Do("board"));
        // The bonus from m_BonusPrefabs[5] is fired at (0, 2), after which Gold is 5 × 75 = 375
        // and no K is left on the board.
        Place(Level.GetComponent<GemGenerator>().m_BonusPrefabs[5], 0, 2);
        DoubleClick(0, 2);
        Play.Do("wait 3");
        Assert.Equal(5 * 75, Level.m_CurrentStats.Gold);
        Assert.DoesNotContain("K", Play.Do("board"));

        // with no chest under it the key falls to the bottom row and stays there
        StartLevel(16);
        // The gem at (0, 0) is removed first. The bonus fired at (0, 1) then leaves id 101 at the
        // bottom of the column.
        Level.Grid.getGem(0, 0).Kill();
        Play.Do("wait 1");
        Place(Level.GetComponent<GemGenerator>().m_BonusPrefabs[5], 0, 1);
        DoubleClick(0, 1);
        Play.Do("wait 3");
        Assert.Equal(101, Level.Grid.getGem(0, 0).GemID);

        // level 19 collects 6 pearls at the bottom
        StartLevel(18);
        Assert.Equal("x 6", Play.Text("Goals/Goal0/Count"));
        // The goal count is cut to 2. After DestroySquare at (4, 0), the pearl at (4, 1) counts
        // and the goal drops to 1, while the one at (6, 4) has not counted yet.
        Level.Goals[0].Count = 2;
        var pearl = (GameObject)Resources.Load("Pearl");
        Place(pearl, 4, 1);
        Place(pearl, 6, 4);
        Level.Grid.DestroySquare(4, 0, 1);
        Play.Do("wait 1");
        Assert.Equal("x 1", Play.Text("Goals/Goal0/Count"));
        Place(pearl, 2, 1);
        // A third pearl, cleared under at (2, 0), brings the goal to 0 and leaves no P on the
        // board.
        Level.Grid.DestroySquare(2, 0, 1);
        Play.Do("wait 1");
        Assert.Equal("x 0", Play.Text("Goals/Goal0/Count"));
        Assert.DoesNotContain("P", Play.Do("board"));
    }

    [Fact]
    public void MetGoalsEndTheLevelUnlockTheNextAndReturnToTheCove()
    {
        StartLevel(0, user: "Tess");
        // the G shortcut completes a level only in a debug build
        Play.Do("key G", "frames 2");
        Assert.False(Level.IsComplete);
        // A bomb is placed before the paint is cleared. Once the level completes, the bomb is no
        // longer alive.
        M3Gem bomb = Place(Level.GetComponent<GemGenerator>().m_BonusPrefabs[0], 0, 0);
        Assert.Equal(24, Level.Grid.CountPainted());
        // Level index 0 starts with 24 painted cells, and unpainting all 64 leaves none of them.
        for (int x = 0; x < 8; x++) for (int y = 0; y < 8; y++) Level.Grid.Unpaint(x, y);
        Until(() => Toast("Level Complete!"), 600);
        Assert.False(bomb.IsAlive);
        PlayerData saved = MapTests.Saved("Tess");
        // Completing level index 0 saves both the current and the highest level as 1 for Tess.
        Assert.Equal(new[] { 1, 1 }, new[] { saved.GetCurrentLevel(), saved.GetHighestLevel() });
        Until(() => Commands.Find("LevelEndDialog").activeSelf, 600);
        Play.Do("wait 3");
        Assert.Equal("1", Play.Text("LevelEndDialog/Level"));
        // The score is padded to six digits, so 2150 would show as 002150. The Time row is hidden
        // in this level, which was started untimed.
        Assert.Equal(Level.m_CurrentStats.score.ToString("000000"), Play.Text("LevelEndDialog/Score"));
        Assert.False(Commands.Find("LevelEndDialog/Time").activeSelf);
        Assert.Contains("scene MetagameScreen", Play.Do("click LevelEndDialog/OK", "frames 120"));
    }

    [Fact]
    public void DebugBuildShortcutsScoreAndCompleteTheLevel()
    {
        StartLevel(0);
        // The debug flag is on for this test only. The finally block turns it off so that other
        // tests see a non-debug build.
        Debug.debugBuild = true;
        try
        {
            int score = Level.m_CurrentStats.score;
            Play.Do("key J", "frames 2");
            // 1000 points, doubled by the starting score multiplier
            Assert.Equal(score + 2000, Level.m_CurrentStats.score);
            Play.Do("key G", "frames 2");
            Assert.True(Level.IsComplete);
            Until(() => Toast("Level Complete!"), 600);
            Until(() => Commands.Find("LevelEndDialog").activeSelf, 600);
        }
        finally { Debug.debugBuild = false; }
    }

    [Fact]
    public void TimedLevelCountsDownAndTheTimeoutRestartsRelaxed()
    {
        StartLevel(2, timed: true);
        Assert.Equal("3:00", Play.Text("TopPanel/Time"));
        // Two seconds are left. One second later the clock reads 0:01 and the bar is about half
        // full. Two seconds after that, the timeout dialog is up and the game is paused at
        // timeScale 0.
        LC.m_CurrentStats.SetLevelTime(2);
        Play.Do("wait 1");
        Assert.Equal("0:01", Play.Text("TopPanel/Time"));
        Assert.InRange(Play.Find<UISprite>("TopPanel/TimeBar").fillAmount, 0.4f, 0.6f);
        Play.Do("wait 2");
        Assert.True(Commands.Find("TimeoutDialog").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Relaxed reloads the game scene, saves IsTimed as false and hides the time display.
        Assert.Contains("scene GameScene", Play.Do("click TimeoutDialog/Relaxed", "frames 120"));
        Assert.False(MapTests.Saved("Default").IsTimed);
        Assert.False(Commands.Find("TopPanel/Time").activeSelf);
    }

    [Fact]
    public void MenuPausesResumesSavesSettingsAndExitsToTheMap()
    {
        StartLevel(2);
        Play.Do("click MenuButton", "frames 60");
        // While the menu is open it sits at the origin and time stands still. It stays at the
        // origin after returning from Settings, and Resume brings timeScale back to 1.
        Assert.Equal(Vector3.zero, Commands.Find("MenuDialog").transform.localPosition);
        Assert.Equal(0f, Time.timeScale);
        // A music volume of 0.25 set in the settings dialog is applied to SoundManager and written
        // to settings.ini.
        Play.Do("click MenuDialog/Settings", "frames 60", "set SettingsDialog/Music 0.25", "click SettingsDialog/OK", "frames 60");
        Assert.Equal(0.25f, SoundManager.GetVolumeMusic());
        Assert.Contains("0.25", System.IO.File.ReadAllText(Play.DataDir + "/settings.ini"));
        Assert.Equal(Vector3.zero, Commands.Find("MenuDialog").transform.localPosition);
        Play.Do("click MenuDialog/Resume", "frames 60");
        Assert.Equal(1f, Time.timeScale);
        Play.Do("click MenuButton", "frames 60");
        Assert.Contains("scene MapScreen", Play.Do("click MenuDialog/Exit", "frames 120"));
    }

    [Fact]
    public void FullSpadeArmsHighlightsAndClearsSandAndRightClickCancels()
    {
        StartLevel(0, buildings: "hardwarestore1");
        Assert.Equal("1", Play.Text("Spade/Level"));
        PlayerData.HUDBonusInfo spade = LC.m_CurrentStats.GetHUDPowers()[0];
        // A charge of 200 on the first HUD power switches the Spade ring to powerRingActive.
        spade.chargeLevel = 200;
        Play.Do("frames 2");
        Assert.Equal("powerRingActive", Play.Find<UISprite>("Spade").spriteName);
        // Arming the spade and hovering (1, 2) shows the spade cursor. It also tints underlay
        // child y * 8 + x = 17, the underlay of that cell, green at half alpha.
        Play.Do("click Spade", "cell 1 2", "frames 20");
        Assert.True(Commands.Find("Spade/Cursor").activeSelf);
        Assert.Contains("\n2  ", Play.Do("board"));
        Assert.Equal(new Color(0, 1, 0, 0.5f), Commands.Find("level_1(Clone)/Grid").transform.GetChild(2 * 8 + 1).GetComponent<M3GridUnderlay>().m_MyGrey.color);
        // A right click disarms the spade without spending its charge or clearing any sand.
        Play.Do("button 1 down", "frames 2", "button 1 up", "frames 2");
        Assert.False(Commands.Find("Spade/Cursor").activeSelf);
        Assert.Equal(200, spade.chargeLevel);
        Assert.True(Level.Grid.IsPainted(1, 2));
        // A left click fires: (1, 2) is cleared, (2, 2) stays painted, and the charge drops to 0.
        Play.Do("click Spade", "frames 2", "button 0 down", "frames 2", "button 0 up", "frames 2");
        Assert.False(Level.Grid.IsPainted(1, 2));
        Assert.True(Level.Grid.IsPainted(2, 2));
        Assert.Equal(0, spade.chargeLevel);
    }

    [Fact]
    public void DecorationsMove()
    {
        StartLevel(2);
        M3Gem bomb = Place(Level.GetComponent<GemGenerator>().m_BonusPrefabs[0], 3, 3);
        Play.Do("cell 0 0", "frames 10");
        // Hovering (0, 0) scales that gem to exactly 1.2, while the bomb placed at (3, 3) is
        // scaled above 1.1.
        Assert.Equal(1.2f, Level.Grid.getGem(0, 0).transform.localScale.x);
        Assert.True(bomb.transform.localScale.x > 1.1f);
        Transform arrow = Commands.Find("Tutorials/Level3/Arrow").transform, target = Commands.Find("Tutorials/Level3/Target").transform;
        Vector3 at = arrow.localPosition;
        Quaternion turn = target.localRotation;
        Transform glow1 = Commands.Find("CursorSel(Clone)/Glow1").transform, glow2 = Commands.Find("CursorSel(Clone)/Glow2").transform;
        float[] glows = { glow1.localRotation.eulerAngles.z, glow2.localRotation.eulerAngles.z };
        Play.Do("frames 10");
        // Over 10 frames the two glows turn in opposite directions, each by 10/6 ≈ 1.67 degrees,
        // checked to two decimals. Adding 360 before taking % 360 keeps the difference positive
        // when the angle wraps past 0.
        Assert.Equal(10f / 6, (glow1.localRotation.eulerAngles.z - glows[0] + 360) % 360, 2);
        Assert.Equal(10f / 6, (glows[1] - glow2.localRotation.eulerAngles.z + 360) % 360, 2);
        Assert.NotEqual(at, arrow.localPosition);
        Assert.NotEqual(turn, target.localRotation);
        // The background scales by the larger of width/1024 and height/768. At 1920x1080, for
        // example, that is 1.875.
        Assert.Equal(Mathf.Max(Screen.width / 1024f, Screen.height / 768f), Commands.Find("Background").transform.localScale.x);
    }

    [Fact]
    public void GemSetGemsFallIntoFreeCellsAndTheDeadArePruned()
    {
        StartLevel(2);
        // A GemSet is driven by hand against a Match3Grid built from the level's grid, holding two
        // bare gems that start at (2, 5) and (2, 6).
        var grid = new Match3Grid(Level.Grid);
        var set = new GemSet();
        var gems = new GemBaseBehaviour[2];
        for (int i = 0; i < 2; i++)
        {
            var go = new GameObject("SetGem" + i);
            go.AddComponent<GemBaseView>().gemPiece = go.AddComponent<tk2dSprite>();
            gems[i] = go.AddComponent<GemBaseBehaviour>();
            set.AddGem(gems[i]);
            gems[i].GridPosition = new Vector2(2, 5 + i);
        }
        // Over 90 frames of 1/60 s, each gem's local y stays within one 66-unit cell below its
        // grid row. The two gems end in rows 0 and 1 of column 2.
        for (int f = 0; f < 90; f++)
        {
            set.PreUpdate(grid); set.Update(1 / 60f, grid);
            foreach (var g in gems)
                Assert.InRange(g.transform.localPosition.y, (g.GridPosition.y - 1) * 66, g.GridPosition.y * 66);
        }
        Assert.Equal(new[] { new Vector2(2, 0), new Vector2(2, 1) }, gems.Select(g => g.GridPosition));
        // A killed gem is deactivated within 30 frames, and the gem left behind keeps row 0.
        gems[0].Kill();
        for (int f = 0; f < 30; f++) { set.PreUpdate(grid); set.Update(1 / 60f, grid); }
        Assert.False(gems[0].gameObject.activeSelf);
        Assert.Equal(new Vector2(2, 0), gems[1].GridPosition);
    }
}
