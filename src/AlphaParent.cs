/*
 * Fades a whole UI subtree as one: Awake collects each CanvasRenderer under this object a single
 * time, and SetAlpha writes one clamped alpha to all of them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 父节点控制alpha
/// </summary>
public class AlphaParent : MonoBehaviour
{
    bool _init = false;
    List<CanvasRenderer> _renderers;
    void Awake()
    {
        if (!_init)
        {
            _renderers = new List<CanvasRenderer>();
            // The stack walk visits the root first; children are pushed in index order, so the
            // last child of each node is popped and descended into first.
            var s = new Stack<Transform>();
            s.Push(transform);
            //深度优先也代表顺序
            while (s.Count > 0)
            {
                var t = s.Pop();
                var r = t.GetComponent<CanvasRenderer>();
                if (null != r)
                {
                    _renderers.Add(r);
                }
                for (int i = 0; i < t.childCount; i++)
                    s.Push(t.GetChild(i));
            }
            _init = true;
        }
    }

    public void SetAlpha(float alpha)
    {
        // Runs the collection early when SetAlpha is called before Awake has run.
        if (!_init) Awake();
        alpha = Mathf.Clamp01(alpha);
        for (int i = 0; i < _renderers.Count; i++)
        {
            _renderers[i].SetAlpha(alpha);
        }
    }
}
