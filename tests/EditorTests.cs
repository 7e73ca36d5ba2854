/*
 * Drives the level editor scene through Play commands: painting with brushes, erasing, panning,
 * hiding layers, loading, test play and export. Editor finds the M3EditorScript, and Level takes
 * the first child of LevelRoot as the level being edited. Mouse turns a cell into a screen
 * position through that level's transform and the main camera, so Paint hits the right cell even
 * after the level has been panned. Each test starts the host, loads the Editor scene and then acts
 * through these helpers.
 */
using System.Globalization;
using System.IO;
using Host;
using UnityEngine;
using Xunit;
using Layers = M3EditorScript.Layers;

public class EditorTests
{
    static M3EditorScript Editor() { return Play.Find<M3EditorScript>("Editor"); }
    static Transform Level() { return Commands.Find("LevelRoot").transform.GetChild(0); }

    // The pointer over cell (x, y) of the edited level.
    static string Mouse(int x, int y)
    {
        // Cells lie 0.66 local units apart. Cell (2, 3), for example, is local (1.32, 1.98, 0)
        // before it is moved into world space and projected to pixels.
        Vector3 p = Camera.main.WorldToScreenPoint(Level().TransformPoint(new Vector3(x * 0.66f, y * 0.66f, 0)));
        // InvariantCulture keeps a dot as the decimal separator whatever the machine's culture is.
        return string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", p.x, p.y);
    }

    static void Paint(int button, int x, int y)
    {
        // The button is held for two frames, and one more frame runs after release before the
        // caller inspects the level.
        Play.Do(Mouse(x, y), "button " + button + " down", "frames 2", "button " + button + " up", "frames 1");
    }

    [Fact]
    public void BrushPaintsItsLayerRightButtonErasesCtrlDragPansAndTogglesHide()
    {
        Play.Start(true);
        Play.Do("frames 5", "scene Editor", "frames 5", "key G");
        Assert.Equal("NewLevel(Clone)", Level().name);
        Play.Do("click EditMode/Brushes/BoardPainted1");
        // The same cell gets a board brush and then a gem brush. Both objects remain, because each
        // brush fills only its own layer.
        Paint(0, 2, 3);
        Play.Do("click EditMode/Brushes/GemNormal");
        Paint(0, 2, 3);
        Assert.Equal("BoardPainted1(Clone)", Editor().GetObject(Layers.Grid, 2, 3).name);
        Assert.Equal("GemNormal(Clone)", Editor().GetObject(Layers.Gem, 2, 3).name);
        // Button 1 is the right button. It removes the gem but keeps the tile, which leaves no
        // child under Gem and one under Grid.
        Paint(1, 2, 3);
        Play.Do("frames 1");
        Assert.Null(Editor().GetObject(Layers.Gem, 2, 3));
        Assert.Equal(0, Level().Find("Gem").childCount);
        Assert.Equal(1, Level().Find("Grid").childCount);

        Vector3 start = Level().position;
        // A drag with LeftControl held, from cell (0, 0) to cell (1, 2), pans the level by 0.66
        // and 1.32 units instead of painting. Grid still has only its one tile afterwards.
        Play.Do("key LeftControl down", Mouse(0, 0), "button 0 down", "frames 1", Mouse(1, 2), "frames 1", "button 0 up", "key LeftControl up", "frames 1");
        Assert.True((start + new Vector3(0.66f, 1.32f, 0) - Level().position).magnitude < 0.01f);
        Assert.Equal(1, Level().Find("Grid").childCount);

        Play.Do("click EditMode/Overlay", "click EditMode/Base", "click EditMode/Grid", "frames 1");
        Assert.False(Level().Find("Overlay").gameObject.activeSelf);
        Assert.False(Level().Find("Grid").gameObject.activeSelf);
        Assert.True(Level().GetComponent<M3GameLevel>().drawEditorGrid);

        // Loading replaces the edited level, so LevelRoot keeps a single child, and level_3 brings
        // a crate overlay at (3, 4).
        Play.Do("click EditMode/Load/level_3", "frames 1");
        Assert.Single(Commands.Find("LevelRoot").transform);
        Assert.Equal("OverlayCrate2(Clone)", Editor().GetObject(Layers.Overlay, 3, 4).name);
        Play.Do("click EditMode/Brushes/BoardPainted2");
        Paint(0, 0, 0);
        Assert.Equal("BoardPainted2(Clone)", Editor().GetObject(Layers.Grid, 0, 0).name);
        // A loaded 8x8 level has a tile in each cell, so Grid holds 64 children.
        Assert.Equal(64, Level().Find("Grid").childCount);
        // New keeps the level object named level_3(Clone) but resets cell (0, 0) to an empty tile,
        // undoing the stroke above.
        Play.Do("click EditMode/New", "frames 1");
        Assert.Equal("level_3(Clone)", Level().name);
        Assert.Equal("BoardEmptyTile(Clone)", Editor().GetObject(Layers.Grid, 0, 0).name);
    }

    [Fact]
    public void TestPlayRunsACopyWithSandCounterAndTimeScaleAndStopRestoresTheLevel()
    {
        Play.Start(true);
        // Play hides both the edited level and the EditMode panel and runs a separate object named
        // Test level. With level_2 loaded, the sand counter starts at 52.
        Play.Do("frames 5", "scene Editor", "frames 5", "click EditMode/Load/level_2", "frames 1", "click EditMode/Play", "wait 4");
        var test = Play.Find<M3GameLevel>("Test level");
        Assert.True(test.IsRunning());
        Assert.False(Level().gameObject.activeSelf);
        Assert.Equal("52", Play.Find<tk2dTextMesh>("PlayMode/Sand").text);
        Assert.False(Commands.Find("EditMode").activeSelf);

        // A swap that matches three with a sand cell among them lowers the counter.
        Swap(test.Grid);
        Play.Do("wait 2");
        // The counter tracks the grid's painted count, and the swap has cleared at least one
        // painted cell.
        Assert.Equal(test.Grid.CountPainted().ToString(), Play.Find<tk2dTextMesh>("PlayMode/Sand").text);
        Assert.True(test.Grid.CountPainted() < 52);

        // The TimeScale control writes Time.timeScale directly. Refresh then changes the board
        // dump.
        Play.Do("set PlayMode/TimeScale 0.5");
        Assert.Equal(0.5f, Time.timeScale);
        string before = Play.Do("board");
        Play.Do("click PlayMode/Refresh", "wait 2");
        Assert.NotEqual(before, Play.Do("board"));

        // Stop destroys the test level, so Unity's overloaded == reports the old reference as
        // null. It also brings back the edited level with all 64 tiles and the EditMode panel.
        Play.Do("click PlayMode/Stop", "frames 1");
        Assert.True(test == null);
        Assert.True(Level().gameObject.activeInHierarchy);
        Assert.Equal("level_2(Clone)", Level().name);
        Assert.Equal(64, Level().Find("Grid").childCount);
        Assert.True(Commands.Find("EditMode").activeSelf);
        Assert.False(Commands.Find("PlayMode").activeSelf);
    }

    // Drags a gem onto a painted neighbour where it makes a row or column of three.
    static void Swap(M3Grid grid)
    {
        // The four neighbour offsets: right, left, up and down.
        int[,] d = { { 1, 0 }, { -1, 0 }, { 0, 1 }, { 0, -1 } };
        // Scans every gem on the 8x8 board and each of its four neighbours, and takes the first
        // painted neighbour where the moved gem would line up three of its id.
        for (int x = 0; x < 8; x++)
            for (int y = 0; y < 8; y++)
                for (int k = 0; k < 4; k++)
                {
                    int tx = x + d[k, 0], ty = y + d[k, 1];
                    if (tx < 0 || ty < 0 || tx > 7 || ty > 7 || !grid.IsPainted(tx, ty)) continue;
                    int id = grid.getGem(x, y).GemID;
                    // The moving gem's own cell is excluded, because after the move it no longer
                    // holds that id. Cells outside 0..7 never count.
                    System.Func<int, int, bool> same = (i, j) => i >= 0 && j >= 0 && i < 8 && j < 8 && !(i == x && j == y) && grid.getGem(i, j).GemID == id;
                    // The six patterns are two matching cells beyond the target on one side, in
                    // either direction of a row or column, or one on each side of it. For example,
                    // a gem at (2, 3) that moves right to (3, 3) matches when (4, 3) and (5, 3)
                    // hold its id.
                    if ((same(tx - 1, ty) && same(tx - 2, ty)) || (same(tx + 1, ty) && same(tx + 2, ty)) || (same(tx - 1, ty) && same(tx + 1, ty)) ||
                        (same(tx, ty - 1) && same(tx, ty - 2)) || (same(tx, ty + 1) && same(tx, ty + 2)) || (same(tx, ty - 1) && same(tx, ty + 1)))
                    {
                        // The button is pressed on the gem's cell, moved to the target while still
                        // held, and released there, so the swap is made by dragging.
                        Play.Do("cell " + x + " " + y, "button 0 down", "frames 2", "cell " + tx + " " + ty, "frames 2", "button 0 up");
                        return;
                    }
                }
        Assert.Fail("no sand move");
    }

    [Fact]
    public void ExportWritesTheCurrentLevelAndAllLoaderLevels()
    {
        Play.Start();
        // the grid spans every painted row, the top one too
        Play.Do("frames 5", "scene Editor", "frames 5", "click EditMode/Brushes/BoardPainted1");
        Paint(0, 2, 3);
        Paint(0, 2, 4);
        Play.Do("click EditMode/Export");
        string[] lines = File.ReadAllLines(Path.Combine(Play.DataDir, "NewLevel(Clone).txt"));
        // Cells (2, 3) and (2, 4) export as gridSize 1 2, followed by two grid rows after the
        // header.
        Assert.Equal(new[] { "gridSize 1 2", "2 ", "2 " }, new[] { lines[0], lines[Find(lines, "grid") + 1], lines[Find(lines, "grid") + 2] });

        Play.Do("click EditMode/Load/level_4", "frames 2", "click EditMode/Export");
        lines = File.ReadAllLines(Path.Combine(Play.DataDir, "level_4(Clone).txt"));
        // The first ten lines of an exported level hold its size, position, time, two goals, the
        // available gem ids and then the grid header.
        Assert.Equal(new[] { "gridSize 8 8", "levelPos -2.31 -2.31", "levelTime 900", "goals 2", "0 10", "1 10", "", "availableGems 5 0 1 2 3 4", "", "grid" }, lines[0..10]);
        Assert.Equal("1 1 2 3 3 2 1 1 ", lines[14]);
        Assert.Equal("101 -2 -2 -2 -2 -2 -2 -2 ", lines[Find(lines, "gems") + 4]);
        Assert.Equal("102 -2 -2 -2 -2 -2 -2 -2 ", lines[Find(lines, "gems") + 8]);
        Assert.Equal("0 3 0 0 0 0 3 0 ", lines[Find(lines, "overlay") + 2]);
        // Exactly eight rows follow the overlay header, one for each row of the 8x8 level.
        Assert.Equal(8, lines.Length - Find(lines, "overlay") - 1);

        Play.Do("click EditMode/ExportAll");
        // ExportAll writes level_1 to level_5 under their plain names, without (Clone), and leaves
        // level_5 loaded in the editor.
        for (int i = 1; i <= 5; i++) Assert.True(File.Exists(Path.Combine(Play.DataDir, "level_" + i + ".txt")));
        lines = File.ReadAllLines(Path.Combine(Play.DataDir, "level_3.txt"));
        Assert.Equal("levelPos -2.31 -2.31", lines[1]);
        Assert.Equal("0 1 0 2 2 0 1 0 ", lines[Find(lines, "overlay") + 4]);
        Assert.Equal("level_5(Clone)", Level().name);
    }

    /// <summary>
    /// When the line is absent this returns -1, so an offset such as Find + 1 would then read from
    /// the file's first line.
    /// </summary>
    static int Find(string[] lines, string line) { return System.Array.IndexOf(lines, line); }
}
