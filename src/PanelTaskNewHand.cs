/*
 * Shows the newcomer task panel: a grid of side tasks, plus one featured rank task whose first
 * reward is previewed either as a spinning weapon model or as a static image. OnShow calls
 * UpdateView, which reads the newcomer mission ids and moves the rank-type mission into levelTask.
 * The other missions are sorted by Index and given to the DataGrid, whose ItemTaskNewHand rows
 * each render one mission. Buttons on the panel and on the rows either claim a reward through
 * PlayerMissionData or open the mission's GoSystem panel. The reward handler shows the reward
 * popup, then runs UpdateView again so the buttons follow the new mission status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Panel shell; the widget references below are found in Init and filled by UpdateView.
/// </summary>
public class PanelTaskNewHand : BasePanel
{
    GameObject m_itemGO;
    DataGrid m_dataGrid;
    Text m_textDec;
    GameObject m_btnGet;
    GameObject m_btnGo;
    GameObject m_btnClose;
    /// <summary>
    /// RawImage host for the weapon render texture. It is also the object whose begin and end drag
    /// events toggle m_userDraging.
    /// </summary>
    GameObject m_goRenderTexture = null;
    Image m_imgEquip;
    int weaponId;
    /// <summary>
    /// The rank mission picked by UpdateView, or null when none is listed. The Get and Go handlers
    /// read its ID and GoSystem.
    /// </summary>
    ConfigMissionLine levelTask;
    Text m_weaponName;
    /// <summary>
    /// First reward item of levelTask, which backs the WeaponFrame mini tip. It is only assigned
    /// when a reward line with items is found.
    /// </summary>
    ConfigItemLine m_itemCfg;
    GameObject m_weaponDrag;
    RawImage m_weaponModel;
    /// <summary>
    /// True between begin and end drag on the render texture, so Update pauses the automatic spin
    /// while the user holds the model.
    /// </summary>
    bool m_userDraging = false;
    float m_rotationCenter = 3000.12f;
    int m_rotateDir = 1;

	public PanelTaskNewHand()
	{
        // The prefab path is registered here and also preloaded, together with the material used
        // for the weapon preview.
        SetPanelPrefabPath("UI/TaskNewHand/PanelTaskNewHand");

        AddPreLoadRes("UI/TaskNewHand/PanelTaskNewHand",                       EResType.UI);
        AddPreLoadRes("Materials/mat_tujian_weapon",                       EResType.Material);
	}

    public override void Init()
    {
        m_itemGO = m_tran.Find("ListFrame/Content/ItemTask").gameObject;
        // The DataGrid is added at runtime. m_itemGO is the row template, and every row it creates
        // gets an ItemTaskNewHand renderer.
        m_dataGrid = m_tran.Find("ListFrame/Content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_itemGO, typeof(ItemTaskNewHand));
        m_textDec = m_tran.Find("WeaponFrame/TaskDec").GetComponent<Text>();
        m_btnGet = m_tran.Find("WeaponFrame/btn_get").gameObject;
        m_btnGo = m_tran.Find("WeaponFrame/btn_go").gameObject;
        m_btnClose = m_tran.Find("bg/close").gameObject;

        m_weaponDrag = m_tran.Find("WeaponFrame/weaponDrag").gameObject;
        m_weaponDrag.AddComponent<SortingOrderRenderer>();
        m_goRenderTexture = m_tran.Find("WeaponFrame/weaponImage").gameObject;
        m_imgEquip = m_tran.Find("WeaponFrame/imgEquip").GetComponent<Image>();
        m_weaponName = m_tran.Find("WeaponFrame/weaponName").GetComponent<Text>();
        m_weaponModel = m_goRenderTexture.GetComponent<RawImage>();
        m_weaponModel.enabled = true;
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_btnGet).onPointerClick += onClickBtnGetHandler;
        UGUIClickHandler.Get(m_btnGo).onPointerClick += onClickBtnGoHandler;
        UGUIClickHandler.Get(m_btnClose).onPointerClick += onClickBtnCloseHandler;
        // Rotation comes from drags on weaponDrag, while the pause flag below is driven by drags
        // on weaponImage.
        UGUIDragHandler.Get(m_weaponDrag).onDrag += OnDrag;

        UGUIDragHandler.Get(m_goRenderTexture).onBeginDrag += (param0, param1) =>
        {
            m_userDraging = true;
        };

        UGUIDragHandler.Get(m_goRenderTexture).onEndDrag += (param0, param1) =>
        {
            m_userDraging = false;
        };

        // The tip covers the whole WeaponFrame. Returning null while m_itemCfg is unset means no
        // tip data before a reward item is known.
        MiniTipsManager.get(m_tran.Find("WeaponFrame").gameObject).miniTipsDataFunc = (go) =>
        {
            if (m_itemCfg == null)
            {
                return null;
            }
            return new MiniTipsData()
            {
                name = m_itemCfg.DispName,
                dec = m_itemCfg.Desc
            };
        };
    }

    /// <summary>
    /// Claims the rank reward only when the live mission status is DONE; any other status shows a
    /// tip instead. Nothing is refreshed here, because UpdateView runs again in
    /// Toc_player_get_mission_reward.
    /// </summary>
    void onClickBtnGetHandler(GameObject target, PointerEventData eventData)
    {
        SyncMission syncmission = global::졶.PlayerMissionData.singleton.GetMission(levelTask.ID);
        if (syncmission == null)
        {
            return;
        }
        if (syncmission.m_status == SyncMission.MISSION_STATE.DONE)
        {
            global::졶.PlayerMissionData.getMissionReward(levelTask.ID);
        }
        else
        {
            TipsManager.Instance.ShowTips("Please upgrade your rank first", new Vector4(0, 0, 0, 0), new Vector2(0, 0), 3, 1f);
        }
    }

    void onClickBtnGoHandler(GameObject target, PointerEventData eventData)
    {
        // Navigates first and hides this panel afterwards.
        UIManager.GotoPanel(levelTask.GoSystem);
        HidePanel();
    }

    void onClickBtnCloseHandler(GameObject target, PointerEventData eventData)
    {
        HidePanel();
    }

    private void OnDrag(GameObject target, PointerEventData eventData)
    {
        // The horizontal pointer delta in pixels is passed straight through as the rotation
        // amount.
        WeaponDisplay.OnModelRotate(eventData.delta.x);
    }

    public override void OnShow()
    {
        UpdateView();
    }

    /// <summary>
    /// Rebuilds the whole view from current mission data, so calling it again after a status change
    /// is enough to resync the grid, the preview and the buttons.
    /// </summary>
    public void UpdateView()
    {
        List<ConfigMissionLine> list = new List<ConfigMissionLine>();
        List<int> allNewHandMission = global::졶.PlayerMissionData.singleton.GetNewHandMissionList();
        int count = allNewHandMission.Count;
        // Reset so that when no rank mission is listed, the weapon frame block below is skipped.
        levelTask = null;

        for (int i = 0; i < count; i++ )
        {
            ConfigMissionLine line = ConfigManager.GetConfig<ConfigMission>().GetLine(allNewHandMission[i]);
            // Ids with no config line are dropped silently.
            if (line != null)
            {
                if (line.Type == (int)global::졶.PlayerMissionData.MissionType.NEWHAND_LEVEL)
                {
                    // If several missions have the rank type, the last one in the list wins.
                    levelTask = line;
                }
                else
                {
                    list.Add(line);
                }
            }
        }

        // Ascending by Index, so Index values 3, 1, 2 come out as 1, 2, 3. List.Sort is unstable,
        // so rows with equal Index have no fixed order.
        list.Sort((a, b) =>
        {
            if (a.Index > b.Index)
            {
                return 1;
            }
            else if (a.Index == b.Index)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        });

        m_dataGrid.Data = list.ToArray();

        if (levelTask != null)
        {
            m_textDec.text = levelTask.Desc;

            ConfigRewardLine rewardLine = ConfigManager.GetConfig<ConfigReward>().GetLine(levelTask.RewardId);
            // Only the first entry of the reward list drives the preview.
            if (rewardLine != null && rewardLine.ItemList != null && rewardLine.ItemList.Length>0)
            {
                ConfigItemLine cfgLine = ItemDataManager.GetItem(rewardLine.ItemList[0].ID);
                m_itemCfg = cfgLine;
                if (cfgLine.Type == GameDefine.GameConst.ITEM_TYPE_WEAPON_SKIN)
                {
                    m_weaponModel.texture = WeaponDisplay.GetTexture();
                    m_weaponModel.SetNativeSize();
                    // Clears the displayed model first. A model from ConfigWeaponModel, chosen by
                    // WeaponModelHall, is set only for sniper and back-gun skin subtypes.
                    WeaponDisplay.UpdateMode(null);

                    ConfigItemWeaponSkinLine weaponSkinLine = ConfigManager.GetConfig<ConfigItemWeaponSkin>().GetLine(rewardLine.ItemList[0].ID);
                    if (weaponSkinLine.SubType == GameDefine.GameConst.TYPE_GUN_SNIPER || weaponSkinLine.SubType == GameDefine.GameConst.TYPE_GUN_BACK)
                    {
                        WeaponDisplay.UpdateMode(ConfigManager.GetConfig<ConfigWeaponModel>().GetLine(weaponSkinLine.WeaponModelHall));
                    }
                    
                    m_weaponName.text = rewardLine.RewardName;
                    ExtendFuncHelper.TrySetActive(m_goRenderTexture, true);
                    ExtendFuncHelper.TrySetActive(m_imgEquip.gameObject, false);
                }
                else
                {
                    // Rewards that are not weapon skins show the imgEquip image and hide the
                    // render texture.
                    m_weaponName.text = rewardLine.RewardName;
                    ExtendFuncHelper.TrySetActive(m_goRenderTexture, false);
                    ExtendFuncHelper.TrySetActive(m_imgEquip.gameObject, true);
                }
            }

            // Everything below sets the button state. Missing missions return early and keep the
            // buttons as they were, and rewarded missions hide both buttons.
            SyncMission mission = global::졶.PlayerMissionData.singleton.GetMission(levelTask.ID);
            if (mission == null)
            {
                return;
            }

            if (mission.m_status == SyncMission.MISSION_STATE.GOTREWARD)
            {
                ExtendFuncHelper.TrySetActive(m_btnGet, false);
                ExtendFuncHelper.TrySetActive(m_btnGo, false);
                return;
            }

            // Clears any gray left from an earlier call, since only the ACCEPT or DOING case
            // without a GoSystem grays the button again.
            Util.SetGoGrayShader(m_btnGet, false);

            if (mission.m_status == SyncMission.MISSION_STATE.ACCEPT || mission.m_status == SyncMission.MISSION_STATE.DOING)
            {
                // With no target system to open, a grayed Get button is shown. Clicking it gives
                // the rank tip, because the status is not DONE.
                if (levelTask.GoSystem == "" || levelTask.GoSystem == null)
                {
                    Util.SetGoGrayShader(m_btnGet, true);
                    ExtendFuncHelper.TrySetActive(m_btnGet, true);
                    ExtendFuncHelper.TrySetActive(m_btnGo, false);
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(m_btnGet, false);
                    ExtendFuncHelper.TrySetActive(m_btnGo, true);
                }
            }
            else if (mission.m_status == SyncMission.MISSION_STATE.DONE)
            {
                ExtendFuncHelper.TrySetActive(m_btnGet, true);
                ExtendFuncHelper.TrySetActive(m_btnGo, false);
            }
            else
            {
                // Statuses other than ACCEPT, DOING, DONE and GOTREWARD hide both buttons.
                ExtendFuncHelper.TrySetActive(m_btnGet, false);
                ExtendFuncHelper.TrySetActive(m_btnGo, false);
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
        // Auto spin runs only while the panel is open and no drag is active.
        if (!m_userDraging && IsOpen())
        {
            // Rotates by minus 25 units per second. At 60 fps, deltaTime is about 0.0167, so each
            // frame turns about -0.42.
            WeaponDisplay.OnModelRotate(-Time.deltaTime*25);
        }
    }

    //领取新手任务奖励
    void Toc_player_get_mission_reward(toc_player_get_mission_reward data)
    {
        // Handles the reward response for any mission. Missions whose config line exists but is
        // neither newcomer type are ignored, while missions with no config line still pass
        // through.
        ConfigMissionLine missionline = ConfigManager.GetConfig<ConfigMission>().GetLine(data.mission_id);
        if (missionline != null && missionline.Type != (int)global::졶.PlayerMissionData.MissionType.NEWHAND_OTHER && missionline.Type != (int)global::졶.PlayerMissionData.MissionType.NEWHAND_LEVEL)
        {
            return;
        }

        int missionID = data.mission_id;
        // The reward id comes from PlayerMissionData for the mission, not from the config line
        // looked up above.
        ConfigRewardLine rewardline = ConfigManager.GetConfig<ConfigReward>().GetLine(global::졶.PlayerMissionData.singleton.GetMissionRewardId(missionID));
        if (rewardline != null)
        {
            PanelRewardItemTipsWithEffect.DoShow(rewardline.ItemList, false, LayerType.POP);
        }

        // Refreshes the grid and buttons so the claimed mission shows its new status.
        UpdateView();
    }


    /// <summary>
    /// Grid row for one side mission. It shows the description, an icon, up to two reward items and
    /// a status-dependent button.
    /// </summary>
    public class ItemTaskNewHand : ItemRender
    {
        Text m_textDec;
        GameObject m_btnGet;
        GameObject m_btnGo;
        GameObject m_goItem;
        ConfigMissionLine m_cfgData;
        Image m_icon;
        GameObject m_imgGot;
        /// <summary>
        /// Item configs behind the mini tips of the item1 and item2 slots; null means no tip.
        /// </summary>
        ConfigItemLine m_itemCfg1;
        ConfigItemLine m_itemCfg2;

        public override void Awake()
        {
            m_textDec = transform.Find("TextDec").GetComponent<Text>();
            m_btnGet = transform.Find("btn_get").gameObject;
            m_btnGo = transform.Find("btn_go").gameObject;
            m_goItem = transform.Find("item_list").gameObject;
            m_icon = transform.Find("Icon").GetComponent<Image>();
            m_imgGot = transform.Find("ImgGot").gameObject;

            UGUIClickHandler.Get(m_btnGet).onPointerClick += onClickBtnGetHandler;
            UGUIClickHandler.Get(m_btnGo).onPointerClick += onClickBtnGoHandler;

            MiniTipsManager.get(m_goItem.transform.FindChild("item1").gameObject).miniTipsDataFunc = (go) =>
            {
                if (m_itemCfg1 == null)
                {
                    return null;
                }
                return new MiniTipsData()
                {
                    name = m_itemCfg1.DispName,
                    dec = m_itemCfg1.Desc
                };
            };

            MiniTipsManager.get(m_goItem.transform.FindChild("item2").gameObject).miniTipsDataFunc = (go) =>
            {
                if (m_itemCfg2 == null)
                {
                    return null;
                }
                return new MiniTipsData()
                {
                    name = m_itemCfg2.DispName,
                    dec = m_itemCfg2.Desc
                };
            };
        }

        void onClickBtnGetHandler(GameObject target, PointerEventData eventData)
        {
            // No status check here, because this button is only made visible when the mission is
            // DONE.
            global::졶.PlayerMissionData.getMissionReward(m_cfgData.ID);
        }

        void onClickBtnGoHandler(GameObject target, PointerEventData eventData)
        {
            PanelTaskNewHand panel = UIManager.GetPanel<PanelTaskNewHand>();
            // Unlike the panel's own Go button, this hides the panel before navigating.
            panel.HidePanel();
            UIManager.GotoPanel(m_cfgData.GoSystem);
        }

        protected override void OnSetData(object data)
        {
            m_cfgData = data as ConfigMissionLine;
            if (m_cfgData != null)
            {
                // Names the row object after the mission id.
                transform.name = m_cfgData.ID.ToString();
            }
            if (m_cfgData == null) return;

            SyncMission mission = global::졶.PlayerMissionData.singleton.GetMission(m_cfgData.ID);
            // Without a live mission, the row returns before any widget is updated.
            if (mission == null)
            {
                return;
            }

            m_textDec.text = m_cfgData.Desc;
            ExtendFuncHelper.SetSprite(m_icon, ResourceManager.LoadIcon(m_cfgData.Icon), "");
            m_icon.SetNativeSize();
            ConfigRewardLine rewardLine = ConfigManager.GetConfig<ConfigReward>().GetLine(m_cfgData.RewardId);

            if (rewardLine != null && rewardLine.ItemList != null && rewardLine.ItemList.Length > 0)
            {
                ConfigItemLine cfgLine = ItemDataManager.GetItem(rewardLine.ItemList[0].ID);

                // When the first reward is a weapon skin, the item list is left untouched.
                if (cfgLine.Type != GameDefine.GameConst.ITEM_TYPE_WEAPON_SKIN)
                {
                    ExtendFuncHelper.TrySetActive(m_goItem, true);
                    int count = rewardLine.ItemList.Length;
                    for (int i = 0; i < count; i++)
                    {
                        // Caps display at two slots; with three reward items, only item1 and item2
                        // are filled.
                        if (i > 1) //最多显示2个
                        {
                            break;
                        }

                        // Builds child paths such as item1/icon and item1/num from the one-based
                        // slot number.
                        string path1 = string.Format("item{0}/icon", (i + 1).ToString());
                        string path2 = string.Format("item{0}/num", (i + 1).ToString());

                        cfgLine = ItemDataManager.GetItem(rewardLine.ItemList[i].ID);
                        if (i == 0)
                        {
                            m_itemCfg1 = cfgLine;
                        }
                        else
                        {
                            m_itemCfg2 = cfgLine;
                        }

                        Image icon = m_goItem.transform.FindChild(path1).GetComponent<Image>();
                        // Passes the item's SubType when its config is found, otherwise an empty
                        // string.
                        ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadIcon(rewardLine.ItemList[i].ID), cfgLine != null ? cfgLine.SubType : "");
                        icon.SetNativeSize();
                        // Native size is applied first, then scaled down to 60 percent.
                        icon.rectTransform.localScale = new Vector3(0.6f, 0.6f, 1);
                        // A count of 5 displays as X5.
                        m_goItem.transform.FindChild(path2).GetComponent<Text>().text = "X" + rewardLine.ItemList[i].cnt;
                    }

                    // item2 is shown only when the reward has at least two items.
                    if (count >= 2)
                    {
                        ExtendFuncHelper.TrySetActive(m_goItem.transform.FindChild("item2").gameObject, true);
                    }
                    else
                    {
                        ExtendFuncHelper.TrySetActive(m_goItem.transform.FindChild("item2").gameObject, false);
                    }
                }
            }

            // The received marker is hidden by default and shown only in the final fallthrough
            // branch, which covers statuses such as GOTREWARD.
            ExtendFuncHelper.TrySetActive(m_imgGot, false);
            if (mission.m_status == SyncMission.MISSION_STATE.ACCEPT || mission.m_status == SyncMission.MISSION_STATE.DOING)
            {
                ExtendFuncHelper.TrySetActive(m_btnGet, false);
                ExtendFuncHelper.TrySetActive(m_btnGo, true);
            }
            else if (mission.m_status == SyncMission.MISSION_STATE.DONE)
            {
                ExtendFuncHelper.TrySetActive(m_btnGet, true);
                ExtendFuncHelper.TrySetActive(m_btnGo, false);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(m_btnGet, false);
                ExtendFuncHelper.TrySetActive(m_btnGo, false);
                ExtendFuncHelper.TrySetActive(m_imgGot, true);
            }
        }
    }
}
