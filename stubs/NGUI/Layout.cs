// Stand-in for the NGUI add-on: scroll view, grid, centring, NGUITools and BetterList.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
}

// Lays out its active children in cells, in child order.
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    // Cells per row (or column); 0 puts them all on one line.
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public void AddChild(Transform t)
    {
        t.parent = transform;
        Reposition();
    }

    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            int along = maxPerLine > 0 ? i % maxPerLine : i;
            int across = maxPerLine > 0 ? i / maxPerLine : 0;
            float x = arrangement == Arrangement.Horizontal ? along * cellWidth : across * cellWidth;
            float y = arrangement == Arrangement.Horizontal ? -across * cellHeight : -along * cellHeight;
            t.localPosition = new Vector3(x, y, t.localPosition.z);
            i++;
        }
    }
}

// Moves the panel above so the target sits in the middle of its clip region (at once, no spring).
public class UICenterOnChild : MonoBehaviour
{
    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null || target == null) return;
        Transform pt = panel.transform;
        Vector3 centre = new Vector3(panel.baseClipRegion.x + panel.clipOffset.x, panel.baseClipRegion.y + panel.clipOffset.y, 0f);
        Vector3 local = pt.InverseTransformPoint(target.position);
        Vector3 world = target.position - pt.TransformPoint(new Vector3(centre.x, centre.y, local.z));
        // The content moves, the clip region stays where it is on screen.
        pt.position = pt.position - world;
        panel.clipOffset = new Vector2(local.x - panel.baseClipRegion.x, local.y - panel.baseClipRegion.y);
    }
}

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }
}

// foreach runs over a snapshot, so items may be removed while iterating.
public class BetterList<T> : IEnumerable<T>
{
    readonly List<T> mList = new List<T>();

    public void Add(T item) { mList.Add(item); }
    public bool Remove(T item) { return mList.Remove(item); }

    public IEnumerator<T> GetEnumerator() { return ((IEnumerable<T>)mList.ToArray()).GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}
