/*
 * Fades a full-panel mask Image in and out by tweening its alpha with DOTween, and hides itself
 * when the ui_show_raise event fires.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class PanelBlack : BasePanel 
{
	private Image m_mask;
	public PanelBlack()
	{
		m_isCreateRayCaster = false;
		SetPanelPrefabPath("UI/Common/PanelBlack");
		AddPreLoadRes("UI/Common/PanelBlack", EResType.UI,0);
	}
	

	public override void Init()
	{
		m_mask = m_tran.Find("mask").GetComponent<Image>();
	}

	public override void InitEvent()
	{
		AddEventListener("ui_show_raise",HidePanel);
	}
		
	public override void OnShow()
	{

	}
		
	public override void OnHide()
	{

	}
		
	public override void OnBack()
	{
	}
		
	public override void OnDestroy()
	{

	}
		
	public override void Update()
	{

	}
		

	/// <summary>
	/// Tweens alpha from its current value to 1, writing the whole color back each step because
	/// Color is a struct copy. Does nothing until Init has found the mask.
	/// </summary>
	public void PlayForward(float time, TweenCallback action = null)
	{
		if (m_mask == null) return;
		var image = m_mask;
		var c = image.color;
		float alpha = c.a;
		DOTween.To(() => alpha, x => { alpha = x; c.a = alpha; image.color = c; }, 1, time).OnComplete(action);
	}

	public void PlayReverse(float time, TweenCallback action = null)
	{
        if (m_mask == null) return;
        var image = m_mask;
		var c = image.color;
		float alpha = c.a;
		DOTween.To(() => alpha, x => { alpha = x; c.a = alpha; image.color = c; }, 0, time).OnComplete(action);
	}

	/// <summary>
	/// Fades in over 0.1 s, then out over 0.6 s, then hides the panel.
	/// </summary>
	public void Flash()
	{
		PlayForward(0.1f, ()=>
			{
				PlayReverse(0.6f, HidePanel);
			});
	}
}
