using UnityEngine;

/// <summary>
/// What the grid controller needs of a board piece to swap it; M3Gem and
/// Match3.GemBaseBehaviour both provide it.
/// </summary>
public interface IGemBehaviour
{
    Vector2 GridPosition { get; set; }
    bool IsAlive { get; }
    bool Swapable { get; }
    void SetSwapPosition(float progress, Vector2 dir);
}
