/*
 * Shows a newly obtained hero, hero skin or weapon skin and lets the player share a screenshot of
 * it. OnShow reads the ItemInfo passed as the first param and resets the layout. It fills the
 * name, career and share text, plays a purchase voice line, and points the shared FightRolePreview
 * or WeaponDisplay at the item. Update puts that preview back each frame if other code changes it.
 * Share buttons wait for the end of the frame, capture the screen area between two marker objects
 * to a JPG, and hand its path to the SDK. OnHide opens the next queued reward and dispatches a buy
 * event for the shown item.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using DG.Tweening;
using UnityEngine.EventSystems;
using Lanratix;


//皮肤/英雄&武器分享界面
public class PanelNewHeroSkinShare : BasePanel
{
    /// <summary>
    /// Parent of the OK and share buttons, hidden while the share layout is showing.
    /// </summary>
    GameObject m_btnObj;
    Button m_btnOk;
    Button m_btnShare;
    Image m_imgName;
    Image m_imgCareer;
    Image m_imgLogo;
    Image m_imgTitle;
    Image m_imgGetTitle;
    Text m_txtCareer;

    GameObject m_skinObj;
    Text m_txtSkinName;

    Text m_txtShareDesc;
    GameObject m_shareObj;
    //分享按钮
    GameObject m_shareBtn;
    GameObject m_shareFriendBtn;
    GameObject m_shareFriendLineBtn;
    GameObject m_shareBtnFB;
    GameObject m_shareCancleBtn;
    //二维码图片
    GameObject m_imgCode;

    /// <summary>
    /// Corners of the capture area in world space, read from marker objects in Init. They are
    /// static, so the most recent Init of any instance sets them for every instance.
    /// </summary>
    static Vector3 captureLeft;
    static Vector3 captureRight;

    RawImage modelImage;
    TweenPosition tweenPos;
    /// <summary>
    /// Set in OnShow from the item type. Update uses it to decide which preview to keep on screen.
    /// </summary>
    bool isWeapon;
    ConfigItemHeroSkinLine hSkin;
    ConfigItemWeaponSkinLine configItemWeaponSkin;
    ConfigWeaponModelLine configItemWeaponSkinModel;

    public PanelNewHeroSkinShare()
    {
        SetPanelPrefabPath("UI/Share/PanelNewHeroSkinShare");

        AddPreLoadRes("UI/Share/PanelNewHeroSkinShare", EResType.UI);
        AddPreLoadRes("Atlas/Share", EResType.Atlas);

        AddPreLoadRes("Materials/mat_tujian_weapon", EResType.Material);
        AddPreLoadRes("Materials/mat_tujian_weapon_crystal", EResType.Material);
    }

    public override void Init()
    {
        m_btnObj = m_tran.Find("btnObj").gameObject;
        m_imgCode = m_tran.Find("imgCode").gameObject;
        m_btnOk = m_tran.Find("btnObj/btnOk").GetComponent<Button>();
        m_btnShare = m_tran.Find("btnObj/btnShare").GetComponent<Button>();
        // The platform content value is lower-cased first, so "True" or "TRUE" also shows the
        // share button.
        var bShowShareFriend = ConfigManager.GetConfig<ConfigPlatformContent>().GetContent("ShowShareFriendButton").ToLower() == "true";
        ExtendFuncHelper.TrySetActive(m_btnShare.gameObject, bShowShareFriend);
        if (bShowShareFriend) {
            // With the share button visible, OK moves to x = -150 beside it; otherwise OK is
            // centred at x = 0. Its y is kept either way.
            m_btnOk.transform.localPosition = new Vector3(-150, m_btnOk.transform.localPosition.y, 0);

        } else {
            m_btnOk.transform.localPosition = new Vector3(0,  m_btnOk.transform.localPosition.y, 0);
        }
        m_imgName = m_tran.Find("imgName").GetComponent<Image>();
        m_imgCareer = m_tran.Find("imgCareer").GetComponent<Image>();
        m_imgGetTitle = m_tran.Find("getTitle").GetComponent<Image>();
        m_imgLogo = m_tran.Find("logo").GetComponent<Image>();
        m_imgTitle = m_tran.Find("share_title").GetComponent<Image>();
        m_txtCareer = m_tran.Find("txtCareer").GetComponent<Text>();

        m_txtSkinName = m_tran.Find("skinBg/skinName").GetComponent<Text>();
        m_skinObj = m_tran.Find("skinBg").gameObject;

        m_txtShareDesc = m_tran.Find("shareObj/share_desc").GetComponent<Text>();
        m_shareObj = m_tran.Find("shareObj").gameObject;
        m_shareBtn = m_tran.Find("shareObj/btnShare").gameObject;
        m_shareFriendBtn = m_tran.Find("shareObj/btnShare/friend_share").gameObject;
        m_shareFriendLineBtn = m_tran.Find("shareObj/btnShare/friend_line_share").gameObject;
        m_shareBtnFB = m_tran.Find("shareObj/btnShareFB").gameObject;
        m_shareCancleBtn = m_tran.Find("shareObj/btnCancle").gameObject;

        modelImage = m_tran.Find("model/roleImage").GetComponent<RawImage>();
        // Turning off blocksRaycasts lets clicks pass through the preview images to the UI beneath
        // them.
        modelImage.gameObject.AddComponent<CanvasGroup>().blocksRaycasts = false;
        modelImage.texture = FightRolePreview.Texture;
        modelImage.enabled = true;

        RawImage mWeaponModelImage = m_tran.Find("model/weaponImage").GetComponent<RawImage>();
        mWeaponModelImage.gameObject.AddComponent<CanvasGroup>().blocksRaycasts = false;
        mWeaponModelImage.texture = WeaponDisplay.GetTexture();
        mWeaponModelImage.enabled = true;

        // Position gives world coordinates; GetCaptureShotPath projects them to screen space
        // through the UI camera.
        captureLeft = m_tran.Find("bg/captureLeft").position;
        captureRight = m_tran.Find("bg/captureRight").position;
    }

    public override void InitEvent()
    {
        // OK closes the panel. The share button switches to the share layout, and cancel switches
        // back.
        UGUIClickHandler.Get(m_btnOk).onPointerClick += OnSureClick;
        UGUIClickHandler.Get(m_btnShare.gameObject).onPointerClick += OnShareClick;
        UGUIClickHandler.Get(m_shareCancleBtn.gameObject).onPointerClick += OnShareCancleClick;

        UGUIClickHandler.Get(m_shareFriendBtn.gameObject).onPointerClick += OnShareFriendClick;
        UGUIClickHandler.Get(m_shareFriendLineBtn.gameObject).onPointerClick += OnShareFriendLineClick;
        UGUIClickHandler.Get(m_shareBtnFB).onPointerClick += OnShareFBClick;
    }

    void OnSureClick(GameObject target, PointerEventData data)
    {
        HidePanel();
    }

    void OnShareFriendClick(GameObject target, PointerEventData data)
    {
        Logger.Log("shareToFriend---");
        // The capture runs in a coroutine on Driver.singleton so it can wait until the frame has
        // finished rendering before reading pixels.
        Driver.singleton.StartCoroutine(CaptureCoroutine(() =>
        {
            var path = GetCaptureShotPath();
            if (path == null)
            {
                return;
            }
            SdkManager.m_logFrom = 0;
            // On iOS the share goes straight to SdkManager.WeixinShare with type "1". Other
            // platforms pass "wechat_friends" through handleShareToWeixin, which first checks SDK
            // support.
            if (Driver.m_platform == EnumPlatform.ios)
            {
                SdkManager.WeixinShare("1", path);
            }
            else
            {
                handleShareToWeixin("wechat_friends", path, null);
            }
        }));
    }

    void OnShareFriendLineClick(GameObject target, PointerEventData data)
    {
        Logger.Log("shareToFriendLine---");
        Driver.singleton.StartCoroutine(CaptureCoroutine(() =>
        {
            var path = GetCaptureShotPath();
            if (path == null)
            {
                return;
            }
            SdkManager.m_logFrom = 0;
            if (Driver.m_platform == EnumPlatform.ios)
            {
                // Same flow as the friend share, but with type "2" on iOS and "wechat_moments" on
                // other platforms.
                SdkManager.WeixinShare("2", path);
            }
            else
            {
                handleShareToWeixin("wechat_moments", path, null);
            }
        }));
    }

    void OnShareFBClick(GameObject target, PointerEventData data)
    {
        SdkManager.appNSLog("OnShareFBClick---");
        Driver.singleton.StartCoroutine(CaptureCoroutine(() =>
        {
            var path = GetCaptureShotPath();
            if (path == null)
            {
                return;
            }
            SdkManager.m_logFrom = 0;
            // The FB share button is the one OnShow shows when SdkManager.IsOverSea is true.
            SdkManager.ShareToVkOrFB(path, "", "", "");
        }));
    }

    /// <summary>
    /// Hides the OK buttons and the get title, and shows the share buttons, logo, title and code
    /// image, so a capture taken from here shows the share layout. OnShareCancleClick reverses each
    /// of these toggles.
    /// </summary>
    void OnShareClick(GameObject target, PointerEventData data)
    {
        ExtendFuncHelper.TrySetActive(m_btnObj, false);
        ExtendFuncHelper.TrySetActive(m_imgGetTitle.gameObject, false);
        ExtendFuncHelper.TrySetActive(m_shareObj, true);
        ExtendFuncHelper.TrySetActive(m_imgLogo.gameObject, true);
        ExtendFuncHelper.TrySetActive(m_imgTitle.gameObject, true);
        ExtendFuncHelper.TrySetActive(m_imgCode, true);
    }

    void OnShareCancleClick(GameObject target, PointerEventData data)
    {
        ExtendFuncHelper.TrySetActive(m_btnObj, true);
        ExtendFuncHelper.TrySetActive(m_imgGetTitle.gameObject, true);
        ExtendFuncHelper.TrySetActive(m_shareObj, false);
        ExtendFuncHelper.TrySetActive(m_imgLogo.gameObject, false);
        ExtendFuncHelper.TrySetActive(m_imgTitle.gameObject, false);
        ExtendFuncHelper.TrySetActive(m_imgCode, false);
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }
    /// <summary>
    /// ReadPixels in DoGetCapture reads the current screen, so the action waits for
    /// WaitForEndOfFrame, when rendering of the frame is complete.
    /// </summary>
    IEnumerator CaptureCoroutine(Action action)
    {
        yield return new WaitForEndOfFrame();

        action();
    }


    /// <summary>
    /// Shows a tip and shares nothing when the SDK lacks the SHARE_FRIEND_NEW function. Otherwise
    /// it forwards the type and image path to WeixinShare.
    /// </summary>
    public static void handleShareToWeixin(string shareType, string imagePath, ConfigShareTipsLine config = null, float kda = 0f)
    {
        if (!SdkManager.IsSupportFunction("SHARE_FRIEND_NEW"))
        {
            UIManager.ShowTipPanel("Not supported in this version yet. You can save a screenshot to share!");
            return;
        }
        SdkManager.WeixinShare(shareType, imagePath);
    }

    /// <summary>
    /// WeaponDisplay is hidden before anything else, so the next panel starts from a clean model
    /// view.
    /// </summary>
    public override void OnHide()
    {
        WeaponDisplay.SetModelPanelShow(false);
        // If rewards are still queued, only the head item is peeked. Heroes, hero skins and weapon
        // skins are dequeued and passed to a new instance of this panel on the Chat layer. Any
        // other item opens the reward tips panel on the POP layer, which reads the queue itself.
        if (PanelRewardItemTipsWithEffect.ItemQueue.Count > 0)
        {
            var item = ItemDataManager.GetItem(PanelRewardItemTipsWithEffect.ItemQueue.Peek().ID);
            if (item is ConfigItemHeroLine || item is ConfigItemHeroSkinLine || item is ConfigItemWeaponSkinLine)
            {
                UIManager.PopPanel<PanelNewHeroSkinShare>(new object[] { PanelRewardItemTipsWithEffect.ItemQueue.Dequeue() }, true, null , false, LayerType.Chat, false);
            }
            else
            {
                UIManager.PopPanel<PanelRewardItemTipsWithEffect>(null, true, null, false, LayerType.POP, true);
                if (UIManager.IsOpen<PanelShop>())
                    FightRolePreview.ChangeFightPoint(new Vector3[] { new Vector3(999.21f, 1.56f, 7.05f), new Vector3(999.21f, 1.56f, 7.05f) });
            }
        }
        else if (UIManager.IsOpen<PanelShop>())
        {
            // With no queued rewards, the preview point is moved for whichever of the shop or main
            // panel is open. On the main panel the hero preview is also shown again, and
            // RandomHero picks a new model.
            FightRolePreview.ChangeFightPoint(new Vector3[] { new Vector3(999.21f, 1.56f, 7.05f), new Vector3(999.21f, 1.56f, 7.05f) });
        }
        else if (UIManager.IsOpen<PanelMain2>())
        {
            FightRolePreview.Visible = true;
            WeaponDisplay.SetModelPanelShow(false);
            //设置主界面3d模型为初始状态  重新洗牌
            UIManager.GetPanel<PanelModel>().RandomHero();
            FightRolePreview.ChangeFightPoint(new Vector3[] { new Vector3(999.25f, 1.72f, 4.36f), new Vector3(999.25f, 1.72f, 4.36f) });
        }

        // Tells listeners which kind of item was just obtained, using a separate event name for
        // weapon skins, hero skins and heroes.
        if (HasParams(1))
        {
            var item = ItemDataManager.GetItem((m_params[0] as ItemInfo).ID);
            if (item is ConfigItemWeaponSkinLine)
            {
                GameDispatcher.Dispatch<ConfigItemLine>("ui_weapon_buy_item", item);
            }
            else if (item is ConfigItemHeroSkinLine)
            {
                GameDispatcher.Dispatch<ConfigItemLine>("ui_skin_buy_item", item);
            }
            else if (item is ConfigItemHeroLine)
            {
                GameDispatcher.Dispatch<ConfigItemLine>("ui_hero_buy_item", item);
            }
        }
        // Fades out the voice line that OnShow may have started.
        SoundManager.Instance.FadeStopSpeechSound();
    }

    public override void OnShow()
    {
        // Without an ItemInfo param there is nothing to show, and the panel keeps its previous
        // content.
        if (!HasParams(1))
        {
            return;
        }
        // The get title starts at 1.5x scale and shrinks to 1x over 0.3 s with an InBack ease.
        m_imgGetTitle.transform.localScale = Vector3.one * 1.5f;
        m_imgGetTitle.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.InBack);

        ExtendFuncHelper.TrySetActive(m_skinObj, true);
        isWeapon = false;
        ExtendFuncHelper.TrySetActive(m_btnObj, true);
        ExtendFuncHelper.TrySetActive(m_imgGetTitle.gameObject, true);
        ExtendFuncHelper.TrySetActive(m_shareObj, false);
        // Overseas builds show only the FB share button; others show only the WeChat share
        // buttons.
        ExtendFuncHelper.TrySetActive(m_shareBtnFB, SdkManager.IsOverSea);
        ExtendFuncHelper.TrySetActive(m_shareBtn, !SdkManager.IsOverSea);
        ExtendFuncHelper.TrySetActive(m_imgLogo.gameObject, false);
        ExtendFuncHelper.TrySetActive(m_imgTitle.gameObject, false);
        ExtendFuncHelper.TrySetActive(m_imgCode, false);

        // hSkin and configItemWeaponSkin are cleared first, so nothing from a previously shown
        // item remains for Update to compare.
        var item = ItemDataManager.GetItem((m_params[0] as ItemInfo).ID);
        hSkin = null;
        ConfigHeroLine config = null;
        configItemWeaponSkin = null;
        if (item is ConfigItemHeroSkinLine)
        {
            // The number in the text is the count of hero skins owned, shown in yellow at size 35.
            // With 12 owned skins, for example, the number reads 12.
            m_txtShareDesc.text = string.Format("My No.{0} skin. Be my friend!", "<color=#ffff00><size=35>" + ItemDataManager.GetHasHeroSkinList().Length + "</size></color>");
            hSkin = item as ConfigItemHeroSkinLine;
            config = ConfigManager.GetConfig<ConfigHero>().GetLine(hSkin.HeroId);
            m_txtSkinName.text = item.DispName;

            if (hSkin.BuySoundFx.Length > 0)
            {
                // Random.Range with int bounds excludes the maximum, so the index runs from 0 to
                // Length - 1.
                SoundManager.Instance.PlaySpeechSound(hSkin.BuySoundFx[UnityEngine.Random.Range(0, hSkin.BuySoundFx.Length)]);
            }
            else
                Logger.Log("未配置音效: BuySoundFx");
        }
        else if (item is ConfigItemHeroLine)
        {
            ExtendFuncHelper.TrySetActive(m_skinObj, false);
            m_txtShareDesc.text = string.Format("My No.{0} hero. Be my friend!", "<color=#ffff00><size=35>" + ItemDataManager.GetHasHeroList().Length + "</size></color>");
            config = ConfigManager.GetConfig<ConfigHero>().GetLine((item as ConfigItemHeroLine).HeroId);
            // A plain hero has no skin of its own, so the hero's default skin supplies both the
            // preview and the voice line.
            hSkin = ConfigManager.GetConfig<ConfigItemHeroSkin>().GetLine(config.DefaultHeroSkin);

            if (hSkin.BuySoundFx.Length > 0)
            {
                SoundManager.Instance.PlaySpeechSound(hSkin.BuySoundFx[UnityEngine.Random.Range(0, hSkin.BuySoundFx.Length)]);
            }
            else
                Logger.Log("未配置音效: BuySoundFx");

        }
        else if (item is ConfigItemWeaponSkinLine)
        {
            isWeapon = true;
            m_txtShareDesc.text = string.Format("My No.{0} weapon. Be my friend!", "<color=#ffff00><size=35>" + ItemDataManager.GetHasWeaponSkinList().Length + "</size></color>");
            configItemWeaponSkin = item as ConfigItemWeaponSkinLine;
            config = ConfigManager.GetConfig<ConfigHero>().GetLine(configItemWeaponSkin.HeroID);
            // The hall weapon model is stored in a field because Update compares it with what
            // WeaponDisplay shows.
            configItemWeaponSkinModel = ConfigManager.GetConfig<ConfigWeaponModel>().GetLine(configItemWeaponSkin.WeaponModelHall);

            m_txtSkinName.text = item.DispName;
        }
        // The code below reads config, which each of the three branches sets from the item's hero
        // id. The career icon comes from the Common2 atlas by hero type, and the name image from
        // the Share atlas by hero id.
        ExtendFuncHelper.SetSprite(m_imgCareer, ResourceManager.LoadSprite("Common2", "heroTypeSmall_" + config.Type), "");
        m_imgCareer.SetNativeSize();
        ExtendFuncHelper.SetSprite(m_imgName, ResourceManager.LoadSprite("Share", config.ID.ToString()), "");
        m_imgName.SetNativeSize();
        m_txtCareer.text = config.TypeDes;
        if (isWeapon)
        {
            // For a weapon, WeaponDisplay shows the model and the hero preview is moved to another
            // point. For a hero or skin, the preview takes hSkin and WeaponDisplay is hidden.
            WeaponDisplay.UpdateMode(configItemWeaponSkinModel);
            WeaponDisplay.SetModelPanelShow(true);
            FightRolePreview.ChangeFightPoint(new Vector3[] { new Vector3(4399f, 0, 0) });

        }
        else
        {
            modelImage.texture = FightRolePreview.Texture;
            FightRolePreview.UpdateSkin(hSkin,null,false);
            FightRolePreview.ChangeFightPoint(new Vector3[] { new Vector3(999.35f, 1.5f, 7.5f) });
            FightRolePreview.Visible = true;
            WeaponDisplay.SetModelPanelShow(false);
        }
    }

    /// <summary>
    /// WeaponDisplay and FightRolePreview are shared with other panels. While this panel is open,
    /// each frame checks whether its own model is still the one shown and sets it again if not. It
    /// returns after one reset.
    /// </summary>
    public override void Update()
    {
        if (!IsOpen())
            return;

        if (isWeapon)
        {
            // The weapon case resets when the model panel is hidden or when it shows a model id
            // other than the item's hall model.
            if (!WeaponDisplay.IsModelPanelShow() || configItemWeaponSkinModel.ID != WeaponDisplay.GetConfig().ID)
            {
                WeaponDisplay.UpdateMode(ConfigManager.GetConfig<ConfigWeaponModel>().GetLine(configItemWeaponSkin.WeaponModelHall));
                WeaponDisplay.SetModelPanelShow(true);
                FightRolePreview.ChangeFightPoint(new Vector3[] { new Vector3(4399f, 0, 0) });

                return;
            }
        }
        else
        {
            // The hero case resets when the weapon panel is visible or when the preview's skin id
            // differs from hSkin.
            if (WeaponDisplay.IsModelPanelShow() || FightRolePreview.HeroSkin.ID != hSkin.ID)
            {
                FightRolePreview.UpdateSkin(hSkin,null,false);
                FightRolePreview.ChangeFightPoint(new Vector3[] { new Vector3(999.35f, 1.5f, 7.5f) });
                FightRolePreview.Visible = true;
                WeaponDisplay.SetModelPanelShow(false);
                return;
            }
        }
    }

    /// <summary>
    /// Projects both capture markers to screen points. captureLeft supplies the left x, and
    /// captureRight's y becomes the lower edge. For example, left at (100, 600) and right at (500,
    /// 200) give a rectangle at x 100, y 200, with width 400 and height 400.
    /// </summary>
    public string GetCaptureShotPath()
    {
        Vector2 left2DPos = RectTransformUtility.WorldToScreenPoint(UIManager.m_uiCamera, captureLeft);
        Vector2 right2DPos = RectTransformUtility.WorldToScreenPoint(UIManager.m_uiCamera, captureRight);
        string path = null;
        path = DoGetCapture(left2DPos.x, right2DPos.y, Mathf.Abs(right2DPos.x - left2DPos.x), Mathf.Abs(right2DPos.y - left2DPos.y));

        Debug.Log("path = " + path);
        return path;
    }

    /// <summary>
    /// Reads the given screen rectangle into an RGB24 texture and writes it as a quality-100 JPG to
    /// screenCapture.jpg under persistentDataPath. Each capture overwrites that file. It returns
    /// the path, or null when encoding gives no bytes.
    /// </summary>
    public static string DoGetCapture(float offsetx, float offsety, float width, float height)
    {
        Texture2D texture = new Texture2D((int)width, (int)height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(offsetx, offsety, width, height), 0, 0, false);
        // With scale 1 the target size equals the rounded capture size, so the Point resize keeps
        // the dimensions. For example, 400.4 by 300.6 becomes 400 by 301.
        float scale = 1f;
        int height1 = Mathf.RoundToInt((float)(height * scale));
        int width1 = Mathf.RoundToInt((float)(width * scale));
        TextureScale.Point(texture, width1, height1);
        byte[] bytes = texture.EncodeToJPG(100);
        if (bytes == null)
        {
            return null;
        }
        texture.Compress(false);
        // The bytes are already encoded, so compressing the texture does not change the file.
        string path = Application.persistentDataPath + "/screenCapture.jpg";
        System.IO.File.WriteAllBytes(path, bytes);
        return path;
    }


    /// <summary>
    /// Captures the screen like the other share handlers, then shows the no-function notice when
    /// either GetSaveCaptrue or GetShare is unsupported. It does nothing more when both are
    /// supported.
    /// </summary>
    void onShareMultiple(GameObject target, PointerEventData eventData)
    {
        Logger.Log("onShareMultiple---");
        Driver.singleton.StartCoroutine(CaptureCoroutine(() =>
        {
            var path = GetCaptureShotPath();
            if (path == null)
            {
                return;
            }
            SdkManager.m_logFrom = 0;
            if (!SdkManager.IsSupportFunction("GetSaveCaptrue") || !SdkManager.IsSupportFunction("GetShare"))
            {
                UIManager.ShowNoThisFunc();
            }
        }));
    }
}
