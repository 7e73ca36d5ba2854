using UnityEngine;

namespace Match3
{
    /// <summary>
    /// Board for a GemSet: masks and locks come from the level's M3Grid, while the cells hold
    /// GemBaseBehaviour gems.
    /// </summary>
    public class Match3Grid
    {
        // In the gem set's units, as GemBaseBehaviour falls them (450 a second): sprite pixels.
        public static Vector2 kTileSize = new Vector2(66, 66);

        private M3Grid m_Grid;
        private GemBaseBehaviour[,] m_Gems;

        public Match3Grid(M3Grid grid)
        {
            m_Grid = grid;
            m_Gems = new GemBaseBehaviour[grid.m_GridWidth, grid.m_GridHeight];
        }

        public void SetGem(int x, int y, GemBaseBehaviour gem)
        {
            m_Gems[x, y] = gem;
        }

        public bool IsMasked(int x, int y)
        {
            return m_Grid.IsMasked(x, y);
        }

        public bool IsLocked(int x, int y)
        {
            return m_Grid.IsLocked(x, y);
        }

        /// <summary>
        /// As M3Grid.IsFree: on the board, uncovered, and empty or holding a dead gem. Off-board
        /// cells count as masked.
        /// </summary>
        public bool IsFree(int x, int y)
        {
            if (IsMasked(x, y) || IsLocked(x, y) || m_Grid.IsRocked(x, y)) return false;
            return m_Gems[x, y] == null || !m_Gems[x, y].IsAlive;
        }

        public void ClearGems()
        {
            System.Array.Clear(m_Gems, 0, m_Gems.Length);
        }
    }
}
