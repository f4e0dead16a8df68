/*
 * Drives the recharge shop screen. Init finds the UI parts and builds two DataGrids, InitEvent
 * wires the buttons, and OnShow fills the goods list from ConfigRecharge, draws the VIP progress
 * area and sends a VIP data request. Picking a good either pays at once through SdkManager.Pay or,
 * when the item's data is a list of TDRecharge rows, opens a confirm view whose mode list lets the
 * player choose one row before paying. The m_isInDown flag, set from the VIP data reply, decides
 * which of UpdateVip's two drawing branches runs. Init must run before InitEvent and OnShow, since
 * both use the transforms it stores.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal class PanelRecharge : BasePanel
{    
    private DataGrid _good_list;
    Transform _recharge_confirm_view;
    Text _recharge_name_txt;
    Text _recharge_cost_txt;
    DataGrid _recharge_mode_list;
    /// <summary>
    /// Created in OnShow only while null and destroyed and cleared in OnHide, so each reopening of
    /// the panel brings the effect back.
    /// </summary>
    private UIEffect _effect_player = null;
    /// <summary>
    /// Level that UpdateVip works out from the player's vounch_cost; both of its branches set it
    /// before use.
    /// </summary>
    private int viplvl;
    
    private Transform m_rule;//规则
    private Transform m_btnVip;
    private Transform m_btnVipIOSGuide;
    private Text vipdescTxt;
    private Image vipdescImg;
    private Text vipdescTxt2 ;
    private Image vipbar;
    private Image vipNum;
    /// <summary>
    /// Copied from vip_level_down_state in Toc_player_vip_data; while true, UpdateVip draws an
    /// empty bar instead of progress toward the next level.
    /// </summary>
    private bool m_isInDown = false;
    public PanelRecharge()
    {
        // Registers the prefab plus the atlases and prefabs it needs so they load before Init;
        // ItemBuyRender is listed because Init loads it by path for the mode list.
        SetPanelPrefabPath("UI/Member/PanelRecharge");

        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("Atlas/Member", EResType.Atlas);

        AddPreLoadRes("UI/Member/PanelRecharge", EResType.UI);

        AddPreLoadRes("UI/Package/ItemBuyRender", EResType.UI);
    }

    public override void Init()
    {
        _good_list = m_tran.Find("recharge_view/good_list/content").gameObject.AddComponent<DataGrid>();
        _good_list.autoSelectFirst = false;
        _good_list.SetItemRender(m_tran.Find("recharge_view/good_list/Render").gameObject, typeof(ItemRechargeRender));
        // Picking a good goes to OnRechargeConfirmHandler, which either pays or opens the confirm
        // view.
        _good_list.onItemSelected = OnRechargeConfirmHandler;


        _recharge_confirm_view = m_tran.Find("recharge_confirm_view");
        // ShowRechargeConfirmView calls SortingOrderRenderer.RebuildAll after activating this
        // view.
        _recharge_confirm_view.gameObject.AddComponent<SortingOrderRenderer>();
        _recharge_name_txt = _recharge_confirm_view.Find("frame/txtName").GetComponent<Text>();
        _recharge_cost_txt = _recharge_confirm_view.Find("frame/txtMoney").GetComponent<Text>();
        _recharge_mode_list = _recharge_confirm_view.Find("frame/group").gameObject.AddComponent<DataGrid>();
        _recharge_mode_list.SetItemRender(ResourceManager.LoadUIRef("UI/Package/ItemBuyRender"), typeof(ItemBuyRender));
        _recharge_mode_list.onItemSelected = OnRechargeModeSelected;
        vipdescTxt = m_tran.Find("vipdes/Text").GetComponent<Text>(); 
        vipdescTxt2 = m_tran.Find("vipdes/Text2").GetComponent<Text>();
        vipdescImg = m_tran.Find("vipdes/icon").GetComponent<Image>();
        vipbar = m_tran.Find("vip/vipbar").GetComponent<Image>();
        vipNum = m_tran.Find("vip/viplvl").GetComponent<Image>();
        m_rule = m_tran.Find("rule");
        m_btnVip = m_tran.Find("vipBtn");
        m_btnVipIOSGuide = m_tran.Find("vipIOSGuide");
    }

    /// <summary>
    /// Redraws the VIP texts, bar and level sprite. In the normal branch the bar shows progress
    /// inside the current level: at level 2 with thresholds 100 and 300 and vounch_cost 150, fill
    /// is (150-100)/(300-100) = 0.25 and the text asks for 300-150 = 150 more to become VIP 3. At
    /// level 0 there is no lower threshold, so fill is vounch_cost over the level 1 threshold.
    /// </summary>
    private void UpdateVip()
    {
        if (!m_isInDown)
        {
             viplvl = ConfigManager.GetConfig<ConfigVip>().GetNowLevel(GameCenter.playerMod.vounch_cost);
             // At GetMaxId there is no next config line to read, so the max case shows a full bar,
             // hides the icon and clears the second text.
             if (viplvl < ConfigManager.GetConfig<ConfigVip>().GetMaxId())
             {
                 int l = ConfigManager.GetConfig<ConfigVip>().GetLine(viplvl + 1).VounchCost - GameCenter.playerMod.vounch_cost;
                 vipdescTxt.text = ("Spend more");
                 vipdescImg.gameObject.TrySetActive(true);
                 vipdescTxt2.text = string.Format("<color=yellow>{0}</color> become <color=yellow>VIP {1}</color>", l, viplvl + 1);
                 if (viplvl > 0)
                 {
                     vipbar.fillAmount = (float)(GameCenter.playerMod.vounch_cost - ConfigManager.GetConfig<ConfigVip>().GetLine(viplvl).VounchCost) / (ConfigManager.GetConfig<ConfigVip>().GetLine(viplvl + 1).VounchCost - ConfigManager.GetConfig<ConfigVip>().GetLine(viplvl).VounchCost);
                 }
                 else
                 {
                     vipbar.fillAmount = (float)GameCenter.playerMod.vounch_cost / ConfigManager.GetConfig<ConfigVip>().GetLine(viplvl + 1).VounchCost;
                 }
             }
             else
             {
                 vipdescImg.gameObject.TrySetActive(false);
                 vipdescTxt2.text = ("");
                 vipdescTxt.text = ("Congratulations, you have reach the highest VIP level");
                 vipbar.fillAmount = 1;
             }
             vipNum.SetSprite(ResourceManager.LoadSprite("Common2", "vip_" + viplvl.ToString()));
        }
        else
        {
            // While m_isInDown is set, the bar stays at zero and the level sprite comes from
            // playerMod.vip_level rather than from the level computed from vounch_cost.
            viplvl = ConfigManager.GetConfig<ConfigVip>().GetNowLevel(GameCenter.playerMod.vounch_cost);
            if (viplvl < ConfigManager.GetConfig<ConfigVip>().GetMaxId())
            {
                int l = 1;
                vipdescTxt.text = ("Spend more");
                vipdescImg.gameObject.TrySetActive(true);
                vipdescTxt2.text = string.Format("<color=yellow>{0}</color> become <color=yellow>VIP {1}</color>", l, viplvl);
                if (viplvl > 0)
                {
                    vipbar.fillAmount = 0;
                }
                else
                {
                    vipbar.fillAmount = 0;
                }
            }
            else
            {
                vipdescImg.gameObject.TrySetActive(false);
                vipdescTxt2.text = ("");
                vipdescTxt.text = ("Congratulations, you have reach the highest VIP level");
                vipbar.fillAmount = 1;
            }
            vipNum.SetSprite(ResourceManager.LoadSprite("Common2", "vip_" + GameCenter.playerMod.vip_level.ToString()));
        }
    }
    /// <summary>
    /// The VIP and iOS guide buttons each pop their own panel and then hide this one; the rule
    /// button shows the vip_tips entry with each backslash-n pair turned into a real line break,
    /// and does nothing when that entry is missing.
    /// </summary>
    public override void InitEvent()
    {
        _recharge_confirm_view.Find("frame/btnClose").Get().onClick += (target, eventData) =>
        {
            _recharge_confirm_view.gameObject.TrySetActive(false);
        };
        _recharge_confirm_view.Find("frame/btnBuy").Get().onClick += OnRechargeModeConfirm;

        m_tran.Find("btnback").Get().onClick += (target, eventData) => { HidePanel(); };

        m_tran.Find("vipBtn").Get().onClick += (target, eventData) =>
        {
            UIManager.PopPanel<PanelVip>(null);
            HidePanel();
        };
        m_tran.Find("vipIOSGuide").Get().onClick += (target, eventData) =>
        {
            UIManager.PopPanel<PanelIOSRechargeGuide>(null);
            HidePanel();
        };
        m_tran.Find("rule").Get().onClick += (target, eventData) =>
        {
            ConfigRuleIntro config = ConfigManager.GetConfig<ConfigRuleIntro>();
            var line = config.GetLine("vip_tips");
            if (line != null)
            {
                UIManager.ShowTipMulTextPanel(line.Content.Replace("\\n", "\n"), line.Title, 610f, 440f);
            }
        };
    }
    /// <summary>
    /// Updates the confirm header to the picked mode's name and price; when the id has no
    /// ConfigRecharge row the previous header stays.
    /// </summary>
    void OnRechargeModeSelected(object renderData)
    {
        RechargeRenderData data = renderData as RechargeRenderData;
        var rechargeRow = ConfigManager.GetConfig<ConfigRecharge>().GetLine(data.id);
        if (rechargeRow != null)
        {
            _recharge_name_txt.text = rechargeRow.Name;
            _recharge_cost_txt.text = "$" + rechargeRow.PlatformCost;
        }
    }
    /// <summary>
    /// Hides the confirm view, looks up the row for the selected mode and sends it through
    /// OnRechargeConfirmHandler, so a confirmed mode is paid by the same path as a direct pick.
    /// </summary>
    void OnRechargeModeConfirm(GameObject target, PointerEventData eventData)
    {
        _recharge_confirm_view.gameObject.TrySetActive(false);
        RechargeRenderData data = _recharge_mode_list.SelectedData<RechargeRenderData>();
        var rechargeRow = ConfigManager.GetConfig<ConfigRecharge>().GetLine(data.id);
        if (rechargeRow != null)
        {
            OnRechargeConfirmHandler(rechargeRow);
        }
    }

    /// <summary>
    /// Shared entry for goods list picks and confirmed modes: a List&lt;TDRecharge&gt; opens the
    /// confirm view, a single TDRecharge is paid, and any other value returns without action.
    /// </summary>
    void OnRechargeConfirmHandler(object renderData)
    {
        if (renderData is List<TDRecharge>)
        {
            ShowRechargeConfirmView((renderData as List<TDRecharge>));
        }
        else
        {
          TDRecharge trd = (renderData as TDRecharge);
          if (trd == null) return;
          // With m_fnpidraw equal to 83 the row's Vounch is passed as Pay's second argument; every
          // other value passes 1.
          if (SdkManager.m_fnpidraw == 83)
          {
              SdkManager.Pay((int)trd.ID, trd.Vounch);
          }
          else
          {
              SdkManager.Pay((int)trd.ID, 1);
          }

        }
    }
    /// <summary>
    /// Shows the mode picker for the given rows, or hides it for null or an empty list. The header
    /// starts on the first row until OnRechargeModeSelected changes it. Each row becomes a
    /// RechargeRenderData with num 1 and free taken from Guarantee, keeping the ID so later
    /// handlers can look the row up again.
    /// </summary>
    void ShowRechargeConfirmView(List<TDRecharge> data)
    {
        if (data == null || data.Count == 0)
        {
            _recharge_confirm_view.gameObject.TrySetActive(false);
            return;
        }
        _recharge_confirm_view.gameObject.TrySetActive(true);
        SortingOrderRenderer.RebuildAll();
        _recharge_name_txt.text = data[0].Name;
        _recharge_cost_txt.text = "$" + data[0].PlatformCost;
        RechargeRenderData[] _list = new RechargeRenderData[data.Count];
        for (int i = 0; i < _list.Length; i++)
        {
            _list[i] = new RechargeRenderData();
            _list[i].id = data[i].ID;
            _list[i].num = 1;
            _list[i].free = data[i].Guarantee;
        }
        _recharge_mode_list.Data = _list;
    }

    /// <summary>
    /// Button placement follows Driver.m_platform, while OnUpdateListData filters on
    /// SdkManager.IsSDKIOS instead. UpdateVip first draws with whatever m_isInDown already holds;
    /// Toc_player_vip_data redraws with the received state.
    /// </summary>
    public override void OnShow()
    {
        if(Driver.m_platform == EnumPlatform.ios)
        {
            m_rule.localPosition = new Vector3(110f, 171f,0);
            m_btnVip.localPosition = new Vector3(200f, 171f,0);
            m_btnVipIOSGuide.gameObject.TrySetActive(true);
        }
        else
        {
            m_rule.localPosition = new Vector3(241f, 171f,0);
            m_btnVip.localPosition = new Vector3(343f, 171f,0);
            m_btnVipIOSGuide.gameObject.TrySetActive(false);
        }

        _recharge_confirm_view.gameObject.TrySetActive(false);
        OnUpdateListData();

        if (_effect_player == null)
        {
            _effect_player = UIEffect.ShowEffect(m_tran, "UI_chongzhi", new Vector2(-287, -2));
        }

        UpdateVip();
        NetClient.Send(new tos_player_vip_data());
    }

    /// <summary>
    /// On the first entry after a VIP level drop it sends tos_player_vip_in_recharge_interface and
    /// pops PanelVipDown, then stores the drop state and redraws the VIP area.
    /// </summary>
    void Toc_player_vip_data(toc_player_vip_data data)
    {
        if (data.vip_level_down_first_in_recharge)
        {
            NetClient.Send(new tos_player_vip_in_recharge_interface());
            UIManager.PopPanel<PanelVipDown>(null,true);
        }
        m_isInDown = data.vip_level_down_state;
        UpdateVip();
    }

    /// <summary>
    /// Destroying the effect here lets OnShow create a new one the next time the panel opens.
    /// </summary>
    public override void OnHide()
    {
        _recharge_confirm_view.gameObject.TrySetActive(false);
        if (_effect_player != null)
        {
            _effect_player.Destroy();
            _effect_player = null;
        }
    }

    public override void OnBack()
    {

    }

    /// <summary>
    /// Rebuilds the goods list, in config order, from every ConfigRecharge row that has Sell set
    /// and whose DisplayInIOS flag (under the iOS SDK) or Display flag (otherwise) is true. A null
    /// m_dataArr gives an empty list.
    /// </summary>
    void OnUpdateListData()
    {
        List<object> sortList = new List<object>();
        var rechargeConf = ConfigManager.GetConfig<ConfigRecharge>().m_dataArr;
        if (rechargeConf != null)
        {
            foreach (var config in rechargeConf)
            {
                if (!config.Sell)
                {
                    continue;
                }

				if(SdkManager.IsSDKIOS)
				{
					if (config.DisplayInIOS)
					{
						sortList.Add(config);
					}
				}else
				{
					if (config.Display)
					{
						sortList.Add(config);
					}
				}
            }
        }
        _good_list.Data = sortList.ToArray();
    }
    

    public override void OnDestroy()
    {

    }

    public override void Update()
    {

    }

    /// <summary>
    /// Refreshes the goods list, and on iOS passes a stored SdkManager.payCallback string to
    /// SdkPaySuccess when one is present.
    /// </summary>
    void Toc_player_recharge_info(toc_player_recharge_info data)
    {
        OnUpdateListData();
        SdkManager.appNSLog("SdkManager.payCallback:" + SdkManager.payCallback);
        if (Driver.m_platform == EnumPlatform.ios)
        {
            SdkManager.appNSLog("Toc_player_recharge_welfare_list:SdkManager.payCallback" + SdkManager.payCallback);
            if (SdkManager.payCallback != null)
            {
                 string jsonParam = SdkManager.payCallback;
                SdkManager.SdkPaySuccess(jsonParam);
            }
        }
    }
}
