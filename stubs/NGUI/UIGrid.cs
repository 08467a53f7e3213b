// Stand-in for NGUI's UIGrid: lays its children out in cells, once on the frame after it is enabled
// (then it disables itself), or at once on Reposition.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    /// <summary>Horizontal fills a row before starting the next one below it; Vertical fills columns.</summary>
    public Arrangement arrangement = Arrangement.Horizontal;

    /// <summary>Cells a row (or column) holds before the next one starts; 0 means no limit.</summary>
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// <summary>True: inactive children take no cell and are left out of GetChildList.</summary>
    public bool hideInactive;

    /// <summary>True lays the grid out on the next frame.</summary>
    public bool repositionNow
    {
        set
        {
            if (value)
            {
                enabled = true;
            }
        }
    }

    void Update()
    {
        Reposition();
        enabled = false;
    }

    /// <summary>The children in order, without the inactive ones when hideInactive is set.</summary>
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf)
            {
                list.Add(child);
            }
        }
        return list;
    }

    /// <summary>The index-th entry of GetChildList, or null past its end.</summary>
    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    /// <summary>Puts each child at its cell: the first at (0, 0), right along x and down along -y.</summary>
    public virtual void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int cell = maxPerLine > 0 ? i % maxPerLine : i;
            float z = list[i].localPosition.z;
            list[i].localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * cell, -cellHeight * line, z)
                : new Vector3(cellWidth * line, -cellHeight * cell, z);
        }
    }
}
