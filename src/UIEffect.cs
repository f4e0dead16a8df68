/*
 * Shows a UI particle prefab on or beside a UI element and returns a handle that can hide, replay
 * or destroy it. Each ShowEffect overload fills in defaults and calls the full overload. That
 * overload returns the handle at once and attaches the instance only when ResourceManager's load
 * callback runs. Hide or Destroy called before the load finishes takes effect then: a destroyed
 * handle discards the prefab, and a hidden one starts inactive. A positive live time destroys the
 * effect through a timeout, calling the completion callback first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;

public enum UIEffectShowType
{
    Parent = 0,
    SiblingBefore,//前一级
    SiblingAfter,//后一级
}

public class UIEffect
{
	/// <summary>
	/// Set by Destroy; the load callback checks it, so an effect destroyed before loading never
	/// appears.
	/// </summary>
	private bool m_isDestroy = false;
	public bool isDestroy
	{
		get { return m_isDestroy; }
	}

	private bool m_bHide = false;
	/// <summary>
	/// Timer handle for the live-time timeout; 0 when none has been set.
	/// </summary>
	private int m_liveTimeID = 0;

	private bool m_useOriginalOffset = false;
	private float m_liveTime = 0;
	private Vector3 m_localOffsetPos = Vector3.zero;
	private Transform m_targetTransform = null;
	private UIEffectShowType m_showType = UIEffectShowType.Parent;

	private object m_completeParam = null;
	private Action<object> m_completeCallBack = null;
	public GameObject m_goEffect;
	public string m_effectName;
	private object m_onLoadedParam = null;
	private Action<GameObject, object> m_onLoadedCallBack = null;
	/// <summary>
	/// int.MaxValue means no forced sorting order; any other value is copied to the effect's
	/// SortingOrderRenderer.
	/// </summary>
	public int ForceOrder = int.MaxValue;

	public static UIEffect ShowEffect(Transform parent, string name, bool useOriginalOffset = false)
	{
		return ShowEffect(parent, UIEffectShowType.Parent, name, 0f, useOriginalOffset, Vector3.zero);
	}
	
	public static UIEffect ShowEffect(Transform parent, string name, Vector3 offset)
	{
		return ShowEffect(parent, UIEffectShowType.Parent, name, 0f, false, offset);
	}
	
	public static UIEffect ShowEffect(Transform parent, string name, float liveTime, bool useOriginalOffset = false, bool rebuildLayer = true)
	{
		return ShowEffect(parent, UIEffectShowType.Parent, name, liveTime, useOriginalOffset, Vector3.zero, rebuildLayer);
	}
	
	public static UIEffect ShowEffect(Transform parent, string name, float liveTime, Vector3 offset, bool rebuildLayer = true)
	{
		return ShowEffect(parent, UIEffectShowType.Parent, name, liveTime, false, offset, rebuildLayer);
	}
	
	public static UIEffect ShowEffectAfter(Transform target, string name, bool useOriginalOffset = false)
	{
		return ShowEffect(target, UIEffectShowType.SiblingAfter, name, 0f, useOriginalOffset, Vector3.zero);
	}
	
	public static UIEffect ShowEffectAfter(Transform target, string name, Vector3 offset)
	{
		return ShowEffect(target, UIEffectShowType.SiblingAfter, name, 0f, false, offset);
	}
	
	public static UIEffect ShowEffectBefore(Transform target, string name, bool useOriginalOffset = false)
	{
		return ShowEffect(target, UIEffectShowType.SiblingBefore, name, 0f, useOriginalOffset, Vector3.zero);
	}
	
	public static UIEffect ShowEffectBefore(Transform target, string name, Vector3 offset)
	{
		return ShowEffect(target, UIEffectShowType.SiblingBefore, name, 0f, false, offset);
	}
	
	public static UIEffect ShowEffect(Transform target, string name, float liveTime, Action<object> m_completeCallBack, object m_completeParam)
	{
		return ShowEffect(target, UIEffectShowType.Parent, name, liveTime, false, Vector3.zero, true, m_completeCallBack, m_completeParam);
	}

	/// <summary>
	/// 特效加载完成回调
	/// </summary>
	public static UIEffect ShowEffect(Transform target, string name, float liveTime, Action<GameObject, object> m_onLoadedCallBack, object m_onLoadedParam = null)
	{
		return ShowEffect(target, UIEffectShowType.Parent, name, liveTime, false, Vector3.zero, true, onLoadedCallBack: m_onLoadedCallBack, onLoadedParam: m_onLoadedParam);
	}
	
	/// <summary>
	/// An empty name returns a handle that never loads anything. A liveTime of 0 or less keeps the
	/// effect until Hide or Destroy is called.
	/// </summary>
	public static UIEffect ShowEffect(Transform target, UIEffectShowType showType, string name, float liveTime, bool useOriginalOffset, Vector3 offset, bool rebuildLayer = true, Action<object> completeCallBack = null, object completeParam = null, int forceOrder = int.MaxValue, Action<GameObject, object> onLoadedCallBack = null, object onLoadedParam = null)
	{
		UIEffect effect = new UIEffect();
		effect.m_liveTime = liveTime;
		effect.m_useOriginalOffset = useOriginalOffset;
		effect.m_localOffsetPos = offset;
		effect.m_showType = showType;
		effect.m_targetTransform = target;
		effect.m_completeCallBack = completeCallBack;
		effect.m_completeParam = completeParam;
		effect.m_effectName = name;
		effect.ForceOrder = forceOrder;
		effect.m_onLoadedCallBack = onLoadedCallBack;
		effect.m_onLoadedParam = onLoadedParam;

		if (!string.IsNullOrEmpty(name))
		{
            ResourceManager.LoadUIEffect("Effect/" + name, (prefab) => {
                // The load can finish after the handle was destroyed or the target removed; in
                // either case nothing is created.
                if (effect.m_isDestroy || prefab == null || target == null)
                    return;

                effect.m_goEffect = UnityEngine.Object.Instantiate(prefab);
                if (effect.m_goEffect == null)
					return;
                
                if(effect.m_bHide)
                    (effect.m_goEffect).TrySetActive(false);
				
                (effect.m_goEffect).ApplyLayer(GameLogic.GameLayers.UIEffect, null, null, true);
				
                Transform effectTransform = effect.m_goEffect.transform;
                //先放到根节点，保证局部坐标为0
                effectTransform.SetParent(UIManager.m_rootCanvas, false);
                
                if (effect.m_showType == UIEffectShowType.Parent)
				{
					effectTransform.SetParent(target);
				}
				else if (effect.m_showType == UIEffectShowType.SiblingBefore)
				{
					// SiblingBefore places the effect right after the target in sibling order: a
					// target at index 3 puts the effect at 4.
					effectTransform.SetParent(target.parent);
					effectTransform.SetSiblingIndex(target.GetSiblingIndex()+1);
					target.gameObject.AddMissingComponent<SortingOrderRenderer>();
				}
				else if (effect.m_showType == UIEffectShowType.SiblingAfter)
				{
					effectTransform.SetParent(target.parent);
					// SiblingAfter takes the target's own index and pushes the target one later: a
					// target at 3 leaves the effect at 3 and the target at 4.
					effectTransform.SetSiblingIndex(target.GetSiblingIndex());
					target.gameObject.AddMissingComponent<SortingOrderRenderer>();
				}
				
                if (effect.m_useOriginalOffset == false)
                {
                    effectTransform.localPosition = effect.m_localOffsetPos;
                }
			
                SortingOrderRenderer rendererOrder = effect.m_goEffect.AddComponent<SortingOrderRenderer>();
                if (effect.ForceOrder != int.MaxValue)
                {
                    rendererOrder.ForceOrder = effect.ForceOrder;
                }

                // Rebuilds every sorting order so the new renderer takes its place among existing
                // ones.
                SortingOrderRenderer.RebuildAll();

				// Switching the object off and on restarts it; it stays inactive if Hide was
				// called while it was loading.
				effect.m_goEffect.SetActive(false);
                effect.m_goEffect.SetActive(!effect.m_bHide);
				
                if(effect.m_onLoadedCallBack != null)
                    effect.m_onLoadedCallBack(effect.m_goEffect, effect.m_onLoadedParam);

                // The timeout calls the completion callback before destroying the effect.
                if (effect.m_liveTime > 0)
                {
                    effect.m_liveTimeID = TimerManager.SetTimeOut(effect.m_liveTime, (o) =>
                    {
                        if (effect.m_completeCallBack != null)
                            effect.m_completeCallBack(effect.m_completeParam);

                        ((UIEffect)o).Destroy();
                        ((UIEffect)o).m_liveTimeID = 0;
                    }, effect, false);
                }
            }, false);

		}
		return effect;
	}

	/// <summary>
	/// Destroy at once
	/// <note>bad performance, it's better to use "Hide()"</note>
	/// </summary>
	public void Destroy()
	{
		// The flag is set first so that a load still pending discards its prefab.
		m_isDestroy = true;
		if (m_liveTimeID > 0)
		{
			TimerManager.RemoveTimeOut(m_liveTimeID);
		}
		if (m_goEffect)
		{
			UnityEngine.Object.Destroy(m_goEffect);
		}
	}

	/// <summary>
	/// Hide effect, play it when it's need using "Play()"
	/// note: it's better performance than use "Destroy()"
	/// </summary>
	public void Hide()
	{
		// The flag also covers an effect that is still loading. The pending live-time timeout is
		// cancelled, and Play does not start it again.
		m_bHide = true;
		if (m_liveTimeID > 0)
		{
			TimerManager.RemoveTimeOut(m_liveTimeID);
		}
		if (m_goEffect)
		{
			(m_goEffect).TrySetActive(false);
		}
	}
	
	/// <summary>
	/// Play hidden effect...
	/// </summary>
	public void Play(bool reCalcDepth = false)
	{
		// Switching the object off and on restarts its playback; reCalcDepth also rebuilds all
		// sorting orders.
		m_bHide = false;
		if (m_goEffect)
		{
			(m_goEffect).TrySetActive(false);
			(m_goEffect).TrySetActive(true);
		}
		if(reCalcDepth)
			SortingOrderRenderer.RebuildAll();
	}
}
