/*
 * Holds a parent panel's sub-panels, at most one per exact runtime type. ShowView<T> hides every
 * other view, records the match as current and asks the parent to show it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ViewGroup
{
    #region 属性
    private BasePanel parent;
    private readonly List<BasePanel> views;
    private BasePanel curView;
    public BasePanel CurView
    {
        get { return curView; }
    }
    #endregion

    public ViewGroup(BasePanel parent)
    {
        this.parent = parent;
        this.views = new List<BasePanel>();
    }

    /// <summary>
    /// Duplicates are found by exact runtime type. A duplicate is not added and the method returns
    /// false. A null view throws on GetType.
    /// </summary>
    public bool AddView(BasePanel view)
    {
        bool has = false;
        for (int i = 0; i < views.Count; i++)
        {
            if (views[i].GetType() == view.GetType())
            {
                has = true;
                break;
            }
        }
        if (!has)
            views.Add(view);
        return !has;
    }

    /// <summary>
    /// Only the exact type T matches, so a subclass does not. If no view matches, all views are
    /// hidden, CurView is unchanged and the method returns null.
    /// </summary>
    public BasePanel ShowView<T>(object[] _params = null, bool reShow = false) where T : BasePanel
    {
        BasePanel target = null;
        Type modelType = typeof(T);
        for (int i = 0; i < views.Count; i++)
        {
            if (views[i].GetType() != modelType)
            {
                views[i].HidePanel();
            }
            else
            {
                target = views[i];
            }
        }
        if (target != null)
        {
            curView = target;
            this.parent.ShowView(target, _params, reShow);
        }
        return target;
    }
}
