/*
 * Lists hero training entries from the ConfigHeroTrain config, each with a hero name, an icon, a
 * reward preview and a claim button driven by that entry's mission status. OnShow hands the whole
 * config array to the grid, and ItemTrain fills each row from the hero, item, mission and reward
 * configs. Clicking a row starts its guide chapter, and clicking the claim button requests the
 * mission reward. The mission-reward reply shows the reward popup outside battle and redraws the
 * grid, so rows pick up the new status. Rows also write into two static tip widgets that Init
 * captures.
 */
using UnityEngine;
using UnityEngine.UI;
public class PanelHeroTrain : BasePanel
{

    public PanelHeroTrain()
	{
		SetPanelPrefabPath("UI/Guide/PanelHeroTrain");
        AddPreLoadRes("UI/Guide/PanelHeroTrain", EResType.UI);
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
    }
  
    DataGrid m_trainGrid;
    /// <summary>
    /// Static so ItemTrain rows can reach the tip widgets without a panel reference. They stay null
    /// until Init runs, and the rows check for that before writing.
    /// </summary>
    public static Image m_rewardTipIcon = null;
    public static Text m_rewardTipNum = null;
    public override void Init()
    {
        m_rewardTipIcon = m_tran.Find("Tip/Reward").GetComponent<Image>();
         m_rewardTipNum = m_tran.Find("Tip/Reward/Text").GetComponent<Text>();

        m_trainGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_trainGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/ItemTrain").gameObject, typeof(ItemTrain));
        m_trainGrid.autoSelectFirst = false;

    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("close").gameObject).onPointerClick += (_go, _lpcd) =>
        {
            HidePanel();
        };

    }

    void OnTrainClick(object itemrender)
    {
        if (itemrender == null)
        {
            return;
        }
        var item = itemrender as ConfigHeroTrainLine;
        string gameRule = item.GameRule;
        if (!string.IsNullOrEmpty(item.ChapterName))
        {
            GuideManager.StartChapterName(item.ChapterName);
        }
    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
    }

    public override void OnShow()
    {
        m_trainGrid.Data = ConfigManager.GetConfig<ConfigHeroTrain>().m_dataArr;
    }

    public override void Update()
    {
    }

    //server tos/toc
    void Toc_player_get_mission_reward(toc_player_get_mission_reward data)
    {
        var missionid = data.mission_id;
        // Maps the mission to its reward id through the mission data, then to the reward line. A
        // missing line skips the popup, but the grid still refreshes.
        var rewardlist = ConfigManager.GetConfig<ConfigReward>().GetLine(졶.PlayerMissionData.singleton.GetMissionRewardId(missionid));
        if (rewardlist != null)
        {
            if (!UIManager.IsBattle())
            {
            PanelRewardItemTipsWithEffect.DoShow(rewardlist.ItemList, false, LayerType.POP);
            }
        }
        // Redraws the rows so each OnSetData reads the mission's updated status and switches its
        // button state.
        m_trainGrid.UpdateView();
    }
    /// <summary>
    /// One grid row per ConfigHeroTrainLine. msdata keeps the row's mission so the claim button can
    /// act on it later.
    /// </summary>
    class ItemTrain : ItemRender
    {
        ConfigHeroTrainLine m_config;
        Text m_titlename;
        Image m_iconbg;
        Image m_rewardIcon;
        Text m_rewardNum;
        GameObject m_Get;
        Text m_btnText;
        bool canGetGift = false;
        GameObject m_hasgetTips;
        SyncMission msdata;
        public override void Awake()
        {
            m_titlename = m_tran.Find("trainName").GetComponent<Text>();
            m_iconbg = m_tran.Find("icon").GetComponent<Image>();
            m_rewardIcon = m_tran.Find("Reward").GetComponent<Image>();
            m_rewardNum = m_tran.Find("Reward/Text").GetComponent<Text>();
            m_Get = m_tran.Find("Get").gameObject;
            m_btnText = m_tran.Find("Get/Text").GetComponent<Text>();
            m_hasgetTips = m_tran.Find("hasget").gameObject;
            // The claim click uses whatever mission the last OnSetData stored, so a row reused for
            // other data claims the new entry's mission.
            UGUIClickHandler.Get(m_Get.gameObject).onPointerClick += (go, eventData) =>
            {
                GetReward(msdata);
            };
            UGUIClickHandler.Get(this.transform).onPointerClick += (go, eventData) =>
            {
                EnterTrain();
            };
        }

        /// <summary>
        /// The hero, item-hero and mission-state lookups must find an entry for each training line,
        /// because their results are used directly. Only the mission and reward lines have a
        /// fallback.
        /// </summary>
        protected override void OnSetData(object data)
        {
            m_config = data as ConfigHeroTrainLine;
            ConfigHeroLine herocfg = ConfigManager.GetConfig<ConfigHero>().GetLine(m_config.HeroID);
            m_titlename.text = herocfg.DispName;
            ConfigItemHeroLine iteminfo = ConfigManager.GetConfig<ConfigItemHero>().GetCfgByHeroId(herocfg.ID);
            ExtendFuncHelper.SetSprite(m_iconbg, ResourceManager.LoadSprite("Icon", iteminfo.BigIcon));
            
            var misson = ConfigManager.GetConfig<ConfigMission>().GetLine(m_config.MissionId);
            if (misson != null)
            {
                ConfigRewardLine conlist= ConfigManager.GetConfig<ConfigReward>().GetLine(misson.RewardId);

                if (conlist != null)
                {
                    // Only the first item of the reward list is shown, so a reward line needs at
                    // least one item.
                    m_rewardNum.text = conlist.ItemList[0].cnt.ToString();
                   
                    // Every row writes the shared tip, so once the grid is filled the tip shows
                    // whichever row set it last.
                    if (PanelHeroTrain.m_rewardTipNum != null)
                    {
                        PanelHeroTrain.m_rewardTipNum.text = conlist.ItemList[0].cnt.ToString();
                    }
                   
                    
                    // Only these two item IDs pick a sprite. Any other ID keeps whatever sprite
                    // the icon already had.
                    if (conlist.ItemList[0].ID == 5002)
                    {
                        ExtendFuncHelper.SetSprite(m_rewardIcon, ResourceManager.LoadSprite("Common2", "gold"));
                        if (PanelHeroTrain.m_rewardTipIcon != null)
                        {
                            ExtendFuncHelper.SetSprite(PanelHeroTrain.m_rewardTipIcon, ResourceManager.LoadSprite("Common2", "gold"));
                        }
                       
                    }
                    else if (conlist.ItemList[0].ID == 5003)
                    {
                        
                        ExtendFuncHelper.SetSprite(m_rewardIcon, ResourceManager.LoadSprite("Common2", "diamond"));
                        if (PanelHeroTrain.m_rewardTipIcon != null)
                        {
                            ExtendFuncHelper.SetSprite(PanelHeroTrain.m_rewardTipIcon, ResourceManager.LoadSprite("Common2", "diamond"));
                        }
                    }
                    ExtendFuncHelper.TrySetActive(m_rewardIcon.gameObject, true);
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(m_rewardIcon.gameObject, false);
                }
                var sysmission= 졶.PlayerMissionData.singleton.GetMission(misson.ID);
                msdata = sysmission;
                // Accepted and in-progress missions show the reward preview and hide both the
                // claim button and the claimed marker.
                if (sysmission.m_status == SyncMission.MISSION_STATE.ACCEPT || sysmission.m_status == SyncMission.MISSION_STATE.DOING)
                {
                    ExtendFuncHelper.TrySetActive(m_rewardIcon.gameObject, true);
                    ExtendFuncHelper.TrySetActive(m_Get,false);
                    ExtendFuncHelper.TrySetActive(m_hasgetTips, false);
                    ExtendFuncHelper.TrySetActive(m_rewardIcon.gameObject, true);
                    ExtendFuncHelper.TrySetActive(m_rewardNum.gameObject, true);
                }
                else if (sysmission.m_status == SyncMission.MISSION_STATE.DONE)
                { 
                    ExtendFuncHelper.TrySetActive(m_Get, true);
                    ExtendFuncHelper.TrySetActive(m_rewardIcon.gameObject, false);
                    ExtendFuncHelper.TrySetActive(m_rewardNum.gameObject, false);
                    m_btnText.text = "Claim";
                    Util.SetNormalShader(m_Get.GetComponent<Image>());
                    ExtendFuncHelper.TrySetActive(m_hasgetTips, false);
                }
                else if(sysmission.m_status== SyncMission.MISSION_STATE.GOTREWARD)
                {
                    // After claiming, the button and the preview are hidden and the claimed marker
                    // is shown.
                    ExtendFuncHelper.TrySetActive(m_Get, false);
                    m_btnText.text = "Claimed";
                    Util.SetGoGrayShader(m_Get, true);
                    ExtendFuncHelper.TrySetActive(m_rewardIcon.gameObject, false);
                    ExtendFuncHelper.TrySetActive(m_rewardNum.gameObject, false);
                    ExtendFuncHelper.TrySetActive(m_hasgetTips, true);
                }
            }
            else
            {
                // Without a mission line the claim button is hidden, and the other widgets keep
                // their previous state.
                ExtendFuncHelper.TrySetActive(m_Get, false);
            }
        }
        void GetReward(SyncMission mission)
        {
            
            if (mission==null)
            {
                return;
            }

            // Only a finished mission is sent for its reward. Any other status ignores the click.
            if (mission.m_status == SyncMission.MISSION_STATE.DONE)
            {
                졶.PlayerMissionData.getMissionReward(mission.m_iMissionId);
            }
        }
        void EnterTrain()
        {
            if (m_config == null)
            {
                return;
            }
            string gameRule = m_config.GameRule;
            // Rows without a chapter name do nothing when clicked.
            if (!string.IsNullOrEmpty(m_config.ChapterName))
            {
                GuideManager.StartChapterName(m_config.ChapterName);
            }
        }

    }

}
