/*
 * Holds a group of gems under one new root GameObject and steps them against a Match3Grid. Each
 * step calls PreUpdate before Update. PreUpdate drops gems that report not alive, clears the grid
 * and has every remaining gem place itself on it, so that GemUpdate in Update sees a grid holding
 * only live gems.
 */
using UnityEngine;


namespace Match3
{
    /// <summary>
    /// Gems grouped into a series of movement-sniced manageble units.
    /// </summary>
    public class GemSet
    {
        private BetterList<GemBaseBehaviour> m_Gems;
        private GameObject m_GemRoot;


        public GemSet()
        {
            m_Gems = new BetterList<GemBaseBehaviour>();
            m_GemRoot = new GameObject();
        }

        public GameObject GemRoot
        {
            get { return m_GemRoot; }
        }

        public void AddGem(GemBaseBehaviour nGem)
        {
            // Parenting comes before Init, so Init runs with the gem already inside the group's
            // hierarchy.
            nGem.transform.parent = m_GemRoot.transform;
            m_Gems.Add(nGem);
            nGem.Init();
        }

        private void updateGrid(Match3Grid grid)
        {
            foreach (GemBaseBehaviour gem in m_Gems)
            {
                gem.PlaceOnGrid(grid);
            }
        }

        private void pruneGems()
        {
            foreach (GemBaseBehaviour gem in m_Gems)
            {
                if (!gem.IsAlive)
                {
                    m_Gems.Remove(gem);
                }
            }
        }

        /// <summary>
        /// Lock in the game board...
        /// </summary>
        public void PreUpdate(Match3Grid grid)
        {
            pruneGems();
            grid.ClearGems();
            updateGrid(grid);
        }

        public void Update(float deltaT, Match3Grid grid)
        {
            // Now generate a new game state
            foreach (GemBaseBehaviour gem in m_Gems)
            {
                gem.GemUpdate(deltaT, grid);
            }
        }
    }
}
