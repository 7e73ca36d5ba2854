using UnityEngine;
using System.Collections.Generic;
using Match3;

// Runs the player's moves on the grid: swaps two neighbouring gems, swaps them back when the move
// made no match, and keeps the hover and selection cursors on their gems.
public class M3GameGridController {

    private const float keSWAP_TIME = 0.2f;

    class SwapData
    {
        public M3Gem gem1, gem2;
        public float time;
        public bool isSwapBack;
    }

    M3Grid m_Grid;
    CursorBehaviour m_Cursor;
    CursorBehaviour m_CursorSel;
    List<SwapData> m_Swaps = new List<SwapData>();

    public M3Grid Grid { get { return m_Grid; } }
    public M3Gem Selected { get; set; }
    // Set by the input every frame, like the gems' onMouseOver; cleared after each Update.
    public M3Gem Hovered { get; set; }

    public M3GameGridController(M3Grid grid, CursorBehaviour cursor, CursorBehaviour cursorSel)
    {
        m_Grid = grid;
        m_Cursor = cursor;
        m_CursorSel = cursorSel;
    }

    // Starts swapping two neighbouring gems, if both may move that way. Either way the selection
    // is dropped.
    public void Swap(M3Gem gem1, M3Gem gem2)
    {
        Selected = null;
        Vector2 dir = gem2.GridPosition - gem1.GridPosition;
        if (gem1.Swapable && gem2.Swapable && gem1.m_MyBehaviour.canSwap(dir) && gem2.m_MyBehaviour.canSwap(-dir)) {
            startSwap(gem1, gem2, false);
            // The level's tutorial tip hides once the player swaps, as it does for a coin (Spin)
            GameObject tutorials = GameObject.Find("Tutorials");
            if (tutorials != null)
                tutorials.BroadcastMessage("START_SWAP", SendMessageOptions.DontRequireReceiver);
        }
    }

    void startSwap(M3Gem gem1, M3Gem gem2, bool isSwapBack)
    {
        gem1.m_ActionStatus = gem2.m_ActionStatus = M3Gem.eActionStatus.SWAPPING;
        m_Swaps.Add(new SwapData() { gem1 = gem1, gem2 = gem2, isSwapBack = isSwapBack });
    }

    // Called after the gems are placed on the grid and before the level looks for matches, so a
    // finished swap is on the grid when the level removes its match.
    public void Update(float deltaT)
    {
        foreach (SwapData swap in m_Swaps.ToArray()) {
            swap.time += deltaT;
            Vector2 dir = swap.gem2.GridPosition - swap.gem1.GridPosition;
            float progress = Mathf.Min(swap.time / keSWAP_TIME, 1.0f);
            swap.gem1.SetSwapPosition(progress, dir);
            swap.gem2.SetSwapPosition(progress, -dir);
            if (progress < 1.0f)
                continue;

            // The gems now sit on each other's cell: make that their grid position
            m_Swaps.Remove(swap);
            swap.gem1.SetSwapPosition(0, dir);
            swap.gem2.SetSwapPosition(0, dir);
            swap.gem1.GridPosition += dir;
            swap.gem2.GridPosition -= dir;
            swap.gem1.m_ActionStatus = swap.gem2.m_ActionStatus = M3Gem.eActionStatus.IDLE;
            swap.gem1.PlaceOnGrid(m_Grid);
            swap.gem2.PlaceOnGrid(m_Grid);
            if (swap.isSwapBack)
                continue;

            // A bonus gem goes off when swapped; any other move has to make a match or it is undone
            bool fired = false;
            foreach (M3Gem gem in new M3Gem[] { swap.gem1, swap.gem2 }) {
                if (gem.m_MyBehaviour.IsBonus() && gem.IsAlive) {
                    gem.doCompleteMatch(m_Grid);
                    fired = true;
                }
            }
            if (!fired) {
                M3Grid.MatchSet matches = m_Grid.FindMatches(M3Grid.GemsMatch);
                if (!matches.Contains(swap.gem1) && !matches.Contains(swap.gem2))
                    startSwap(swap.gem1, swap.gem2, true);
            }
        }

        if (Selected != null && !Selected.IsAlive)
            Selected = null;
        placeCursor(m_Cursor, Hovered);
        placeCursor(m_CursorSel, Selected);
        Hovered = null;
    }

    void placeCursor(CursorBehaviour cursor, M3Gem gem)
    {
        if (gem != null)
            cursor.Show(gem.transform.position);
        else
            cursor.Hide();
    }
}
