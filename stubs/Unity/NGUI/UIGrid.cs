// Stand-in for the NGUI toolkit (not NGUI): a grid lays its active children out in cells,
// left to right from its origin, starting a new row down after maxPerLine of them (0: one
// row); sorted, by name. Cell size and row length are the prefab's settings.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f, cellHeight = 200f;
    public int maxPerLine;
    public bool sorted;

    /// <summary>Set to lay the children out on the next frame.</summary>
    public bool repositionNow;

    public void Reposition()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
            if (transform.GetChild(i).gameObject.activeSelf) children.Add(transform.GetChild(i));
        if (sorted) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < children.Count; i++)
        {
            int column = maxPerLine > 0 ? i % maxPerLine : i, row = maxPerLine > 0 ? i / maxPerLine : 0;
            children[i].localPosition = new Vector3(column * cellWidth, -row * cellHeight, children[i].localPosition.z);
        }
    }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }
}
