/*
 * Lets the player share a screenshot of the praise panel through SdkManager.ShareToVkOrFB. Init
 * reads two marker objects as capture corners. A share click waits for the end of the frame and
 * captures that area to a JPG using PanelNewHeroSkinShare.DoGetCapture. OnShow acts only when
 * SdkManager.isHk is set: it swaps the code image and stores the first param as a string.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class PanelPraiseShare : BasePanel
{
    Button m_btnShare;
    Button m_btnCancel;
    Image m_erweima;

    /// <summary>
    /// Static like the corners in PanelNewHeroSkinShare, so the last Init sets them for every
    /// instance.
    /// </summary>
    static Vector3 captureLeft;
    static Vector3 captureRight;

    string m_imagePath;
    Image m_bg;

    public PanelPraiseShare()
    {
        SetPanelPrefabPath("UI/Share/PanelPraiseShare");

        AddPreLoadRes("UI/Share/PanelPraiseShare", EResType.UI);
        AddPreLoadRes("Atlas/Share", EResType.Atlas);
    }

    public override void Init()
    {
        m_btnShare = m_tran.Find("shareObj/btnShare").GetComponent<Button>();
        m_btnCancel = m_tran.Find("shareObj/btnCancel").GetComponent<Button>();
        m_erweima = m_tran.Find("imgCode").GetComponent<Image>();
        captureLeft = m_tran.Find("bg/captureLeft").position;
        captureRight = m_tran.Find("bg/captureRight").position;
        m_bg = m_tran.Find("bg").GetComponent<Image>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_btnShare.gameObject).onPointerClick += OnShareClick;
        UGUIClickHandler.Get(m_btnCancel.gameObject).onPointerClick += OnCancelClick;
    }

    void OnShareClick(GameObject target, PointerEventData data)
    {
        // Waiting for the end of the frame lets the whole frame render before the screen is read.
        Driver.singleton.StartCoroutine(CaptureCoroutine(() =>
        {
            var path = GetCaptureShotPath();
            if (path == null)
            {
                return;
            }
            SdkManager.ShareToVkOrFB(path, "", "", "");
        }));
    }

    void OnCancelClick(GameObject target, PointerEventData data)
    {
        // Besides hiding the panel, the cancel button calls OnHide directly.
        HidePanel();
        OnHide();
    }

    IEnumerator CaptureCoroutine(Action action)
    {
        yield return new WaitForEndOfFrame();

        action();
    }

    public string GetCaptureShotPath()
    {
        Vector2 left2DPos = RectTransformUtility.WorldToScreenPoint(UIManager.m_uiCamera, captureLeft);
        Vector2 right2DPos = RectTransformUtility.WorldToScreenPoint(UIManager.m_uiCamera, captureRight);
        string path = null;
        // Reuses the capture code of PanelNewHeroSkinShare: captureLeft gives the left x and
        // captureRight the lower y of the rectangle.
        path = PanelNewHeroSkinShare.DoGetCapture(left2DPos.x, right2DPos.y, Mathf.Abs(right2DPos.x - left2DPos.x), Mathf.Abs(right2DPos.y - left2DPos.y));

        Debug.Log("path = " + path);
        return path;
    }


    public override void OnShow()
    {
        // Other regions keep the code image from the prefab and leave m_imagePath unchanged.
        if (SdkManager.isHk)
        {
            ExtendFuncHelper.SetSprite(m_erweima, ResourceManager.LoadSprite("Share", "erweima_hk"), "");

            if (HasParams(1))
            {
                // The as cast leaves m_imagePath null when the param is not a string.
                m_imagePath = m_params[0] as string;
            }
        }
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
}
