// Stand-in for NGUI (Tasharen's UI kit): UIGrid and UITable, which lay out their active children when repositioned.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom
    }

    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public Comparison<Transform> onCustomSort;

    // Cell i goes to column i % maxPerLine and row i / maxPerLine; no limit is one row.
    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform)
            if (t.gameObject.activeSelf)
                list.Add(t);
        if (sorting == Sorting.Alphabetic)
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Horizontal)
            list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical)
            list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        else if (onCustomSort != null)
            list.Sort(onCustomSort);
        for (int i = 0; i < list.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int cell = maxPerLine > 0 ? i % maxPerLine : i;
            list[i].localPosition = new Vector3(cellWidth * cell, -cellHeight * line, list[i].localPosition.z);
        }
    }
}

public class UITable : MonoBehaviour
{
    // One column of the active children, each as tall as its widget.
    public void Reposition()
    {
        float y = 0f;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf)
                continue;
            t.localPosition = new Vector3(0f, y, t.localPosition.z);
            UIWidget w = t.GetComponentInChildren<UIWidget>();
            y -= w == null ? 0f : w.height;
        }
    }
}
