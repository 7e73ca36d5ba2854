/*
 * Lists the grid offset patterns of a move that is one step from a three-in-a-row. Each kernel
 * names a target cell next to the origin and two cells that would line up with the origin's piece
 * once it moves to the target. The table holds sixteen kernels: L-shaped pairs beside each
 * neighbour, pairs that flank the target, and straight runs two and three cells out. Code that
 * reads the table compares the actual pieces.
 */
using UnityEngine;

public class Match3StandardMatchKernels
{
    public class PossibleMatch
    {
        public PossibleMatch(Vector2 _target, Vector2[] _matches)
        {
            target = _target;
            matches = _matches;
        }
        public Vector2 target;
        public Vector2[] matches;
    }

    /// <summary>
    /// Example: target (+1,0) with matches (+1,1) and (+1,2) means moving the origin piece right
    /// would complete a vertical line at x+1, from y to y+2.
    /// </summary>
    public static PossibleMatch[] kernels = {
        new PossibleMatch(
        new Vector2(-1, 0),
        new Vector2[] { new Vector2(-1, 1), new Vector2(-1, 2) }),
        new PossibleMatch(
        new Vector2(+1, 0),
        new Vector2[] { new Vector2(+1, 1), new Vector2(+1, 2) }),
        new PossibleMatch(
        new Vector2(+1, 0),
        new Vector2[] { new Vector2(+1, -1), new Vector2(+1, -2) }),
        new PossibleMatch(
        new Vector2(-1, 0),
        new Vector2[] { new Vector2(-1, -1), new Vector2(-1, -2) }),


        new PossibleMatch(
        new Vector2(0, 1),
        new Vector2[] { new Vector2(-1, 1), new Vector2(-2, 1) }),
        new PossibleMatch(
        new Vector2(0, +1),
        new Vector2[] { new Vector2(+1, +1), new Vector2(+2, 1) }),
        new PossibleMatch(
        new Vector2(0, -1),
        new Vector2[] { new Vector2(+1, -1), new Vector2(+2, -1) }),
        new PossibleMatch(
        new Vector2(0, -1),
        new Vector2[] { new Vector2(-1, -1), new Vector2(-2, -1) }),

        new PossibleMatch(
        new Vector2(-1, 0),
        new Vector2[] { new Vector2(-1, -1), new Vector2(-1, +1) }),
        new PossibleMatch(
        new Vector2(+1, 0),
        new Vector2[] { new Vector2(+1, -1), new Vector2(+1, +1) }),
        new PossibleMatch(
        new Vector2(0, 1),
        new Vector2[] { new Vector2(-1, +1), new Vector2(+1, +1) }),
        new PossibleMatch(
        new Vector2(0, -1),
        new Vector2[] { new Vector2(-1, -1), new Vector2(+1, -1) }),

        new PossibleMatch(
        new Vector2(0, 1),
        new Vector2[] { new Vector2(0, 2), new Vector2(0, 3) }),
        new PossibleMatch(
        new Vector2(0, -1),
        new Vector2[] { new Vector2(0, -2), new Vector2(0, -3) }),

        new PossibleMatch(
        new Vector2(-1, 0),
        new Vector2[] { new Vector2(-2, 0), new Vector2(-3, 0) }),
        new PossibleMatch(
        new Vector2(+1, 0),
        new Vector2[] { new Vector2(2, 0), new Vector2(3, 0) })

    };

}
