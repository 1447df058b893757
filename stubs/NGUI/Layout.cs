// Stand-in for NGUI (Tasharen's UI kit): UIGrid and UITable, which lay out their active children when repositioned.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public Comparison<Transform> onCustomSort;

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform)
            if (!hideInactive || t.gameObject.activeSelf)
                list.Add(t);
        if (sorting == Sorting.Alphabetic)
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Horizontal)
            list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical)
            list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        else if (onCustomSort != null)
            list.Sort(onCustomSort);
        return list;
    }

    // Cell i goes to column i % maxPerLine and row i / maxPerLine (swapped for a vertical grid); no limit is one line.
    public void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int cell = maxPerLine > 0 ? i % maxPerLine : i;
            Vector3 p = list[i].localPosition;
            if (arrangement == Arrangement.Horizontal)
                list[i].localPosition = new Vector3(cellWidth * cell, -cellHeight * line, p.z);
            else
                list[i].localPosition = new Vector3(cellWidth * line, -cellHeight * cell, p.z);
        }
    }
}

public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;

    // Rows of `columns` active children (one column when 0), each cell as large as the child's widget.
    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform)
            if (!hideInactive || t.gameObject.activeSelf)
                list.Add(t);
        int perRow = columns > 0 ? columns : 1;
        float y = 0f;
        for (int row = 0; row * perRow < list.Count; row++)
        {
            float x = 0f, rowHeight = 0f;
            foreach (Transform t in list.Skip(row * perRow).Take(perRow))
            {
                UIWidget w = t.GetComponentInChildren<UIWidget>();
                float cw = w == null ? 0f : w.width, ch = w == null ? 0f : w.height;
                t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
                x += cw + padding.x * 2f;
                rowHeight = Mathf.Max(rowHeight, ch);
            }
            y -= rowHeight + padding.y * 2f;
        }
    }
}
