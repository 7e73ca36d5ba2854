// The running level's board for the `board` and `cell` commands.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Static helpers over the M3GameLevel found among Engine.Live() objects; Point and Print each
    /// call Level() again rather than keeping the level between calls.
    /// </summary>
    static class Board
    {
        // The level being played (a running one first), or null.
        public static M3GameLevel Level()
        {
            // Keeps the first level that has a grid, so a level that is not running is returned
            // only when no running level with a grid exists; levels with no Grid are skipped
            // entirely.
            M3GameLevel found = null;
            foreach (GameObject go in Engine.Live())
            {
                var level = go.GetComponent<M3GameLevel>();
                if (level == null || level.Grid == null) continue;
                if (level.IsRunning()) return level;
                if (found == null) found = level;
            }
            return found;
        }

        // The pointer over the cell's centre on screen.
        public static void Point(int x, int y)
        {
            // Cell (x, y) sits at x*kTileSize.x, y*kTileSize.y in the level's local space, the
            // same layout Prefabs.Put uses; TransformPoint moves it to world space and the main
            // camera maps that to screen pixels for the simulated mouse.
            Vector3 world = Level().transform.TransformPoint(new Vector3(x * M3GameLevel.kTileSize.x, y * M3GameLevel.kTileSize.y, 0));
            Engine.SetMouse(Camera.main.WorldToScreenPoint(world));
        }

        // Rows from the top; each cell: gem (id 0-9, B bonus, $ coin, K key, H chest, P pearl, - none),
        // sand (s, S or .), cover (L lock, c/C crate or .); a masked cell is blank.
        public static void Print()
        {
            M3GameLevel level = Level();
            if (level == null) { GameHost.Out.WriteLine("board: no level"); return; }
            M3Grid grid = level.Grid;
            // Sand level and cover are keyed by the grid cell that LocalposToGrid gives for each
            // child's local position; a later child on the same cell overwrites an earlier one.
            var paint = new Dictionary<Vector2, int>();
            var cover = new Dictionary<Vector2, char>();
            foreach (M3GridUnderlay u in level.GetComponentsInChildren<M3GridUnderlay>()) paint[M3GameLevel.LocalposToGrid(u.transform.localPosition)] = u.m_PaintLevel;
            foreach (M3GridOverlay o in level.GetComponentsInChildren<M3GridOverlay>())
                cover[M3GameLevel.LocalposToGrid(o.transform.localPosition)] = o.m_LockLevel > 0 ? 'L' : o.m_RockLevel > 1 ? 'C' : o.m_RockLevel > 0 ? 'c' : '.';
            // The printed size is the bounding box of unmasked cells counted from the origin: if
            // the highest unmasked cell is at x = 6, y = 7, then w = 7 and h = 8, and masked cells
            // inside that box still print blank.
            int w = 0, h = 0;
            for (int x = 0; x < grid.m_GridWidth; x++)
                for (int y = 0; y < grid.m_GridHeight; y++)
                    if (!grid.IsMasked(x, y)) { w = Mathf.Max(w, x + 1); h = Mathf.Max(h, y + 1); }
            GameHost.Out.WriteLine("board " + level.name + " " + w + "x" + h + " score=" + level.m_CurrentStats.score + " painted=" + grid.CountPainted());
            var line = new StringBuilder("  ");
            // Each header column takes four characters, a space plus a three-character cell, so
            // each digit sits over its gem letter while y stays below 10 and the row label is two
            // characters wide.
            for (int x = 0; x < w; x++) line.Append(" " + x + "  ");
            GameHost.Out.WriteLine(line.ToString().TrimEnd());
            // Rows run from y = h - 1 down to 0, so the top of the board prints first.
            for (int y = h - 1; y >= 0; y--)
            {
                line = new StringBuilder(y + " ");
                for (int x = 0; x < w; x++) line.Append(" " + Cell(grid, x, y, paint, cover));
                GameHost.Out.WriteLine(line.ToString().TrimEnd());
            }
        }

        static string Cell(M3Grid grid, int x, int y, Dictionary<Vector2, int> paint, Dictionary<Vector2, char> cover)
        {
            // A masked cell still takes three characters, so the columns to its right stay
            // aligned.
            if (grid.IsMasked(x, y)) return "   ";
            M3Gem gem = grid.getGem(x, y);
            int p;
            char c;
            // A cell with no underlay leaves p at 0 and prints '.'; paint levels above 2 are
            // clamped to 'S'.
            paint.TryGetValue(new Vector2(x, y), out p);
            return "" + (gem == null || !gem.IsAlive ? '-' : Gem(gem)) + ".sS"[Mathf.Min(p, 2)] + (cover.TryGetValue(new Vector2(x, y), out c) ? c : '.');
        }

        static char Gem(M3Gem gem)
        {
            // The behaviour type is checked before the id, so a special gem shows its letter
            // whatever its GemID; other gems print their id as one digit, and ids of 10 or more
            // show '?'.
            M3GemBehvaiour b = gem.m_MyBehaviour;
            if (b is M3GemBombBehaviour) return 'B';
            if (b is M3GemCoinBehaviour) return '$';
            if (b is M3GemKeyBehaviour) return 'K';
            if (b is M3GemChestBehaviour) return 'H';
            if (b is M3GemPearlBehaviour) return 'P';
            return gem.GemID < 10 ? (char)('0' + gem.GemID) : '?';
        }
    }
}
