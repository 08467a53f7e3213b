// Stand-in for NGUI's UIGrid: lays its children out in a row of cells, once on the frame after it is
// enabled (then it disables itself), or at once on Reposition.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    /// <summary>NGUI's default cell width: the children stand in one row, a cell apart.</summary>
    const float cellWidth = 200f;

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

    /// <summary>Puts each child at its cell: the first at (0, 0), the next ones to its right.</summary>
    public void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].localPosition = new Vector3(cellWidth * i, 0f, list[i].localPosition.z);
        }
    }
}
