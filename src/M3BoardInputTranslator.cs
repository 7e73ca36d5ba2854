using UnityEngine;
using System;
using System.Collections.Generic;

// Turns the pointer over the level into board actions: hover, click, double click, select and
// swap for play, and the aim of a HUD power while one is armed.
public class M3BoardInputTranslator {

    private const float keDOUBLE_CLICK_TIME = 0.5f;

    // Tells a HUD power which cells it can act on
    public delegate bool HUDPowerPredicate(M3Grid grid, int x, int y);

    Vector2 m_Origin;
    Vector2 m_TileSize;
    bool m_WasHeldDown = false;
    bool m_IsDragging = false;
    M3Gem m_LastClickGem = null;
    float m_LastClickTime = 0.0f;
    // The highlight message last sent to each board cell while aiming
    Dictionary<Vector2, string> m_Highlights = new Dictionary<Vector2, string>();

    public M3BoardInputTranslator(Vector2 origin, Vector2 tileSize)
    {
        m_Origin = origin;
        m_TileSize = tileSize;
    }

    // Same rounding as M3GameLevel.LocalposToGrid, relative to the origin
    Vector2 toGrid(Vector2 levelPos)
    {
        return new Vector2((int)((levelPos.x - m_Origin.x) / m_TileSize.x + 0.5f), (int)((levelPos.y - m_Origin.y) / m_TileSize.y + 0.5f));
    }

    static bool isNeighbour(M3Gem gem1, M3Gem gem2)
    {
        return gem1 != null && (gem1.GridPosition - gem2.GridPosition).sqrMagnitude == 1.0f;
    }

    public void Update(float deltaT, Vector2 levelPos, bool isHeldDown, M3GameGridController controller)
    {
        M3Grid grid = controller.Grid;
        Vector2 gridPos = toGrid(levelPos);
        int x = (int)gridPos.x;
        int y = (int)gridPos.y;

        grid.SignalGem(x, y, "onMouseOver", null);
        grid.SignalTile(x, y, "onMouseOver", null);
        controller.Hovered = grid.getGem(x, y);

        M3Gem gem = grid.IsSelectable(x, y) ? grid.getGem(x, y) : null;
        if (isHeldDown && !m_WasHeldDown && gem != null) {
            if (gem == m_LastClickGem && Time.time - m_LastClickTime < keDOUBLE_CLICK_TIME) {
                gem.doDoubleClick(grid);
                m_LastClickGem = null;
            } else {
                m_LastClickGem = gem;
                m_LastClickTime = Time.time;
                // A click the gem keeps for itself (a coin collecting) ends here
                if (gem.doClick(grid)) {
                    if (isNeighbour(controller.Selected, gem)) {
                        controller.Swap(controller.Selected, gem);
                    } else {
                        controller.Selected = gem;
                        m_IsDragging = true;
                    }
                }
            }
        } else if (isHeldDown && m_IsDragging && gem != null && isNeighbour(controller.Selected, gem)) {
            // Dragged from the selected gem onto a neighbour
            controller.Swap(controller.Selected, gem);
        }

        if (!isHeldDown)
            m_IsDragging = false;
        m_WasHeldDown = isHeldDown;
    }

    // Arms the HUD power aim; the press that armed it has to end before a press counts.
    public void ActivateCursor()
    {
        m_WasHeldDown = true;
    }

    // Highlights the cells in radius of the pointer by the predicate, and returns true once the
    // power was applied by a press or cancelled by the right button.
    public bool UpdateCursor(float deltaT, Vector2 levelPos, bool isHeldDown, bool rightButton, M3Grid grid, Action<M3Grid, int, int, List<Vector2>> callback, HUDPowerPredicate pred, int radius)
    {
        Vector2 gridPos = toGrid(levelPos);
        int cx = (int)gridPos.x;
        int cy = (int)gridPos.y;
        bool isPressed = isHeldDown && !m_WasHeldDown;
        m_WasHeldDown = isHeldDown;

        List<Vector2> validCells = new List<Vector2>();
        for (int x = 0; x < grid.m_GridWidth; ++x) {
            for (int y = 0; y < grid.m_GridHeight; ++y) {
                if (grid.IsMasked(x, y))
                    continue;
                string highlight = "ActivateOutsideHighlight";
                if (Mathf.Abs(x - cx) <= radius && Mathf.Abs(y - cy) <= radius) {
                    highlight = "ActivateInvalidHighlight";
                    if (pred(grid, x, y)) {
                        highlight = "ActivateHighlight";
                        validCells.Add(new Vector2(x, y));
                    }
                }
                // Only changes are sent, since each one starts a colour tween on the cell
                string lastHighlight;
                if (!m_Highlights.TryGetValue(new Vector2(x, y), out lastHighlight) || lastHighlight != highlight) {
                    m_Highlights[new Vector2(x, y)] = highlight;
                    grid.SignalTile(x, y, highlight, null);
                }
            }
        }

        if (rightButton) {
            callback(grid, cx, cy, null);
            return true;
        }
        if (isPressed && !grid.IsMasked(cx, cy) && validCells.Count > 0) {
            callback(grid, cx, cy, validCells);
            return true;
        }
        return false;
    }

    public void ClearCursor(M3Grid grid)
    {
        foreach (Vector2 cell in m_Highlights.Keys)
            grid.SignalTile((int)cell.x, (int)cell.y, "DeactivateHighlight", null);
        m_Highlights.Clear();
    }
}
