using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives the renderers (particles, models) under a UI object a sorting order that follows the
/// UI's draw order, so they draw over what comes before them and under what comes after.
/// RebuildAll renumbers every active one after the UI tree changed; ForceOrder pins one.
/// </summary>
public class SortingOrderRenderer : MonoBehaviour
{
    private const int BASE_ORDER = 10;

    private static readonly List<SortingOrderRenderer> s_all = new List<SortingOrderRenderer>();

    /// <summary>
    /// int.MaxValue: the order follows the UI; any other value is used as it is.
    /// </summary>
    public int ForceOrder = int.MaxValue;

    void OnEnable()
    {
        if (!s_all.Contains(this))
        {
            s_all.Add(this);
        }
    }

    void OnDisable()
    {
        s_all.Remove(this);
    }

    public static void RebuildAll()
    {
        s_all.RemoveAll(item => item == null);
        s_all.Sort((a, b) => CompareDrawOrder(a.transform, b.transform));
        for (int i = 0; i < s_all.Count; i++)
        {
            s_all[i].SetOrder(s_all[i].ForceOrder != int.MaxValue ? s_all[i].ForceOrder : BASE_ORDER + i);
        }
    }

    private void SetOrder(int order)
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingOrder = order;
        }
    }

    /// <summary>
    /// UI draws in hierarchy order: parents before children, lower siblings first.
    /// </summary>
    private static int CompareDrawOrder(Transform a, Transform b)
    {
        List<int> pathA = SiblingPath(a);
        List<int> pathB = SiblingPath(b);
        for (int i = 0; i < pathA.Count && i < pathB.Count; i++)
        {
            if (pathA[i] != pathB[i])
            {
                return pathA[i].CompareTo(pathB[i]);
            }
        }
        return pathA.Count.CompareTo(pathB.Count);
    }

    private static List<int> SiblingPath(Transform tran)
    {
        List<int> path = new List<int>();
        for (Transform t = tran; t != null; t = t.parent)
        {
            path.Insert(0, t.GetSiblingIndex());
        }
        return path;
    }
}
