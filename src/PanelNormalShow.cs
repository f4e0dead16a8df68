/*
 * Shows a title and a picture from the ActivityFrame atlas, optionally with a button that saves a
 * screenshot of the picture. Show opens it on the chat layer: two string parameters (title, sprite
 * name) hide the button, and three add the button text. Init stores the picture's corner markers
 * in static positions. The button waits for the end of the frame, captures the screen area between
 * the markers and hands the file path to the SDK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelNormalShow : BasePanel
{
	protected Image close;
	protected Image AdvertPic;
	protected Image m_btnImg;
	protected Text title;
	protected Text m_btnTxt;
	protected GameObject m_btn;
	/// <summary>
	/// World positions of the capture corner markers, read once in Init and turned into screen
	/// points when capturing.
	/// </summary>
	protected static Vector3 captureLeft;
	protected static Vector3 captureRight;

	public PanelNormalShow()
	{
		SetPanelPrefabPath("UI/Event/PanelNormalShow");
		AddPreLoadRes("UI/Event/PanelNormalShow", EResType.UI);
		AddPreLoadRes("Atlas/ActivityFrame", EResType.Atlas);
	}
	public override void Init()
	{
		close = find("bg/close").GetComponent<Image>();
		AdvertPic = find("bg/AdvertPic").GetComponent<Image>();
		m_btnImg = find("bg/btn").GetComponent<Image>();
		m_btnTxt = find("bg/btn/Text").GetComponent<Text>();
		m_btn = find("bg/btn").gameObject;
		title = find("bg/titleBg/txt").GetComponent<Text>();
		ExtendFuncHelper.TrySetActive(m_btn, true);
		captureLeft = find("bg/AdvertPic/captureLeft").position;
		captureRight = find("bg/AdvertPic/captureRight").position;
	}

	public override void InitEvent()
	{
		UIEventListener.Get(m_btn).onClick = OnSaveBtnClick;
		UIEventListener.Get(close).onClick = OnCloseBtnClick;
	}
	public override void OnShow ()
	{
		// Parameter counts other than 2 or 3 leave the panel unchanged.
		if (m_params == null || m_params.Length == 0)
			return;
		if (m_params.Length == 2)
		{
			var title = m_params[0] as string;
			var bg = m_params[1] as string;
			ExtendFuncHelper.TrySetActive(m_btn, false);
			
			this.title.text = title;
			ExtendFuncHelper.SetSprite(AdvertPic, ResourceManager.LoadSprite("ActivityFrame", bg));
		}
		else if(m_params.Length == 3)
		{
			var title = m_params[0] as string;
			var bg = m_params[1] as string;
			var btnStr = m_params[2] as string;
			ExtendFuncHelper.TrySetActive(m_btn, true);

			this.title.text = title;
			ExtendFuncHelper.SetSprite(AdvertPic, ResourceManager.LoadSprite("ActivityFrame", bg));
			this.m_btnTxt.text = btnStr;
		}
	}

	public override void OnBack()
	{	
	}
	
	public override void OnDestroy ()
	{	
	}
	
	public override void OnHide()
	{
	}
	
	public override void Update()
	{		
	}

	void OnCloseBtnClick (GameObject target, PointerEventData eventData)
	{
		HidePanel();
	}

	public static void Show(object[] param)
	{
		UIManager.PopPanel<PanelNormalShow>(param, true, null, false, LayerType.Chat);
	}

	void OnSaveBtnClick(GameObject target, PointerEventData eventData)
	{
		Logger.Log("saveToAlbum---");
		// The capture runs after WaitForEndOfFrame so the frame is fully rendered before the
		// screen is read.
		Driver.singleton.StartCoroutine(CaptureCoroutine(()=>{
			string imgPath = GetCaptureShotPath ();
			if(imgPath == null)return;
			// iOS saves directly; other platforms first check that the SDK supports SaveToAlbum
			// and show a tip if it does not.
			if (Driver.m_platform == EnumPlatform.ios)
			{
				SdkManager.SaveCapture(imgPath);
				return;
			}
			handleSaveToAlbum(imgPath);
		}));

	}

	void handleSaveToAlbum(string imgPath)
	{
		if(!SdkManager.IsSupportFunction("SaveToAlbum"))
		{
			TipsManager.Instance.showTips("Version not supported, you can save it then scan it.");
			return;
		}
		SdkManager.SaveCapture(imgPath);
	}
	
	IEnumerator CaptureCoroutine(System.Action  action)
	{
		yield return new WaitForEndOfFrame();
		action();
	}

	string GetCaptureShotPath()
	{
		Vector2 left = RectTransformUtility.WorldToScreenPoint(UIManager.m_uiCamera, captureLeft);
		Vector2 right = RectTransformUtility.WorldToScreenPoint(UIManager.m_uiCamera, captureRight);
		string path = null;
		// The rectangle starts at the left marker's x and the right marker's y, with absolute
		// differences as size. For example, left (100,400) and right (500,200) give x 100, y 200,
		// width 400, height 200.
		path = PanelNewHeroSkinShare.DoGetCapture(left.x, right.y, Mathf.Abs(right.x-left.x), Mathf.Abs(right.y-left.y));
		Debug.Log("path = " + path);
		return path;
	}
}
