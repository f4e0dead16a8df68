/*
 * Shows a hero list and, for a chosen hero, that hero's growth missions plus an award box with a
 * claim button. OnShow sends tos_player_hero_mission_activity and switches to the hero list.
 * UpdateHeroView fills that list when the "hero_mission_updated" event fires. Picking a hero owned
 * permanently hides heroObj, shows missionObj and fills the mission grid and award box. The award
 * box state lives in list_AwardMission, m_awardMissionIndex and awardMissionId: SetAwardBox resets
 * it, the arrow handlers move through it and the claim button sends it. Whether heroObj or
 * missionObj is active decides what UpdateHeroView and the back button do.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelHeroMission : BasePanel
{
    GameObject heroObj = null;
    private DataGrid m_heroGrid;
    private DataGrid m_heroMissionGrid;
    GameObject missionObj = null;

    GameObject m_leftAwardArrow = null;
    GameObject m_rightAwardArrow = null;


    Text m_text;
    Image m_boxImg;
    Button m_btnGet;
    GameObject m_alreadyGetImg;

    GameObject m_leftHeroArrow = null;
    GameObject m_rightHeroArrow = null;

    /// <summary>
    /// Hero picked in the list; the award box and UpdateHeroView read its heroId and
    /// heroMissionData.
    /// </summary>
    HeroMissionData m_selectHeroMissiondata;
    /// <summary>
    /// Position in list_AwardMission of the award shown in the box; the arrows move it and
    /// SetAwardBox resets it to 0.
    /// </summary>
    int m_awardMissionIndex = 0;
    /// <summary>
    /// Mission id of the award currently shown, set in SetHeroAciveNum and passed to
    /// getMissionReward when the claim button is clicked.
    /// </summary>
    int awardMissionId = 0;
    public PanelHeroMission()
    {
        SetPanelPrefabPath("heroMission");
        AddPreLoadRes("Atlas/Activity", EResType.Atlas);
        AddPreLoadRes("Atlas/Mission", EResType.Atlas);
    }
    private void Start()
    {

    }

    public override void Init()
    {
        heroObj = m_tran.Find("heroObj").gameObject;
        missionObj = m_tran.Find("missionObj").gameObject;


        m_leftAwardArrow = m_tran.Find("missionObj/left_arrow").gameObject;
        m_rightAwardArrow = m_tran.Find("missionObj/right_arrow").gameObject;

        m_leftHeroArrow = m_tran.Find("heroObj/left_arrow").gameObject;
        m_rightHeroArrow = m_tran.Find("heroObj/right_arrow").gameObject;

        m_text = m_tran.Find("missionObj/activeText").gameObject.GetComponent<Text>();
        m_boxImg = m_tran.Find("missionObj/imgBox").gameObject.GetComponent<Image>();
        m_btnGet = m_tran.Find("missionObj/btnGet").gameObject.GetComponent<Button>();
        m_alreadyGetImg = m_tran.Find("missionObj/btnAlreadyGet").gameObject;


        m_heroGrid = m_tran.Find("heroObj/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();//英雄列表
        m_heroGrid.SetItemRender(m_tran.Find("heroObj/heroItem"), typeof(ItemHeroMission));
        m_heroGrid.autoSelectFirst = false;
        m_heroGrid.useLoopItems = true;

        m_heroMissionGrid = m_tran.Find("missionObj/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();//英雄成长任务列表
        m_heroMissionGrid.SetItemRender(m_tran.Find("missionObj/HeroMissionItem"), typeof(HeroMissionItem));
        m_heroGrid.autoSelectFirst = false;
        m_heroGrid.useLoopItems = true;
      
    }

    /// <summary>
    /// Award missions of the selected hero, in ascending config ID order, holding only those that
    /// have a sync record.
    /// </summary>
    List<SyncMission> list_AwardMission = new List<SyncMission>();

    public override void InitEvent()
    {

        this.m_heroGrid.onItemSelected += OnHeroSelected;
        UGUIClickHandler.Get(m_tran.Find("btnback")).onPointerClick += OnBack;


        UGUIClickHandler.Get(m_leftAwardArrow).onPointerClick += OnLeftArrowClick;
        UGUIClickHandler.Get(m_rightAwardArrow).onPointerClick += OnRightArrowClick;


        UGUIClickHandler.Get(m_btnGet).onPointerClick += GetHeroAwardClick;



        AddEventListener("hero_mission_updated", UpdateHeroView);
    }
    private void GetHeroAwardClick(GameObject target, PointerEventData eventData)
    {
        졶.PlayerMissionData.getMissionReward(awardMissionId);
    }

    private void OnLeftArrowClick(GameObject target, PointerEventData eventData)
    {
        // Pre-decrement then clamp: index 0 becomes -1 and is put back to 0, so the first award
        // stays shown.
        m_awardMissionIndex = --m_awardMissionIndex >= 0 ? m_awardMissionIndex : 0;
        SetHeroAciveNum(list_AwardMission[m_awardMissionIndex]);
    }
    private void OnRightArrowClick(GameObject target, PointerEventData eventData)
    {
        // Pre-increment then clamp to the last index: with 3 awards, index 1 goes to 2 and stays 2
        // on further clicks.
        m_awardMissionIndex = ++m_awardMissionIndex >= list_AwardMission.Count - 1 ? list_AwardMission.Count - 1 : m_awardMissionIndex;

        SetHeroAciveNum(list_AwardMission[m_awardMissionIndex]);
    }


    private void UpdateHeroView()
    {

        // In the mission view, the selected hero's data is re-read; TryGetValue sets
        // heroMissionData to null when the dictionary has no entry for that hero.
        if (missionObj.activeSelf)
        {
            졶.PlayerMissionData.singleton.m_heroMissionDIC.TryGetValue(m_selectHeroMissiondata.heroId, out m_selectHeroMissiondata.heroMissionData);
            m_heroMissionGrid.Data = GetHeroMission(m_selectHeroMissiondata);
            SetAwardBox(m_selectHeroMissiondata);
        }
        else
        {
            ConfigHeroLine[] heroLines = ConfigManager.GetConfig<ConfigHero>().m_dataArr;
            // With no hero config lines, the hero grid keeps whatever data it had before.
            if (heroLines.Length == 0) { return; }

            HeroMissionData[] heroDatas = new HeroMissionData[heroLines.Length];
            for(int i  =0; i < heroLines.Length ; ++i)
            {
                // Heroes without a dictionary entry get null heroMissionData, which
                // SetHeroAciveNum shows as 0 activity.
                heroDatas[i] = new HeroMissionData
                {
                    heroId = heroLines[i].ID,
                    hero = heroLines[i],
                    heroMissionData = 졶.PlayerMissionData.singleton.m_heroMissionDIC.ContainsKey(heroLines[i].ID) ? 졶.PlayerMissionData.singleton.m_heroMissionDIC[heroLines[i].ID]:null,
                };
            }
            m_heroGrid.Data = heroDatas;
        }
    }


    private void OnHeroSelected(object renderData)
    {
        if (renderData == null)
        {
            return;
        }
        m_selectHeroMissiondata = (HeroMissionData)renderData;

        // Only a hero held forever opens its mission list; any other hero gets a tip and the view
        // stays on the hero list.
        p_item depot = ItemDataManager.GetItemHeroByID(m_selectHeroMissiondata.hero.ID);


        bool isUse = ItemDataManager.IsForever(depot);

        if (!isUse)
        {
            TipsManager.Instance.ShowTips("Permanently have a hero to unlock the target's Career");
            return;
        }

        ExtendFuncHelper.TrySetActive(heroObj, false);
        ExtendFuncHelper.TrySetActive(missionObj, true);


        m_heroMissionGrid.Data = GetHeroMission(m_selectHeroMissiondata);

        SetAwardBox(m_selectHeroMissiondata);
    }

    public void UpdateMissionView()
    {

    }

    private void SetAwardBox(HeroMissionData heroData)
    {
        bool isSetFirstArrow = false;
        // Cleared first so the arrows never index into a previously selected hero's awards.
        list_AwardMission.Clear();
        m_awardMissionIndex = 0;
       List<ConfigMissionLine> awards = 졶.PlayerMissionData.singleton.GetHeroMissionsAward(heroData.heroId);
        // Ascending by ID, e.g. awards 30, 10, 20 become 10, 20, 30.
        awards.Sort((ConfigMissionLine a, ConfigMissionLine b) => {return a.ID - b.ID; });
        foreach(ConfigMissionLine configMissionLine in awards)
        {
            SyncMission sm = 졶.PlayerMissionData.singleton.GetMission(configMissionLine.ID);
            if(sm != null)
            {
                // The first DONE award is shown, at the index it is about to take; e.g. with 10
                // GOTREWARD and 20 DONE, the index becomes 1.
                if(!isSetFirstArrow && sm.m_status == SyncMission.MISSION_STATE.DONE)
                {
                    isSetFirstArrow = true;
                    m_awardMissionIndex = list_AwardMission.Count;
                    SetHeroAciveNum(sm);
                }

                    list_AwardMission.Add(sm);
            }
        }

        // With no DONE award the first one is shown; with no awards at all the box keeps its
        // earlier text and button state.
        if(!isSetFirstArrow && list_AwardMission.Count > 0)
        {
            SetHeroAciveNum(list_AwardMission[0]);
        }
    }

    /// <summary>
    /// Shows the hero's current activity over this award's config count, e.g. "40/100", and sets
    /// the claim button from the award's status.
    /// </summary>
    private void SetHeroAciveNum(SyncMission sm)
    {
        awardMissionId = sm.m_iMissionId;
        // A hero with no server data shows 0 as current activity.
        m_text.text = string.Format("{0}/{1}", m_selectHeroMissiondata.heroMissionData != null ? (object)m_selectHeroMissiondata.heroMissionData.current_activity : 0, sm.m_configCount);
       
        // DONE: claim button shown, not grayed and clickable, with the claimed image hidden.
        if (sm.m_status == SyncMission.MISSION_STATE.DONE)
        {

            ExtendFuncHelper.TrySetActive(m_btnGet.gameObject, true);
            Util.SetGoGrayShader(m_btnGet.gameObject, false);
            m_btnGet.interactable = true;

            ExtendFuncHelper.TrySetActive(m_alreadyGetImg, false);
            return;
        }
        else if (sm.m_status == SyncMission.MISSION_STATE.GOTREWARD)
        {
            // GOTREWARD: the button is hidden and the claimed image takes its place.
            ExtendFuncHelper.TrySetActive(m_btnGet.gameObject, false);
            m_btnGet.interactable = true;
            Util.SetGoGrayShader(m_btnGet.gameObject, true);
            ExtendFuncHelper.TrySetActive(m_alreadyGetImg, true);
            return;
        }else
        {
            // Any other status: button shown but grayed, with the claimed image hidden.
            ExtendFuncHelper.TrySetActive(m_btnGet.gameObject, true);
            Util.SetGoGrayShader(m_btnGet.gameObject, true);
            ExtendFuncHelper.TrySetActive(m_alreadyGetImg, false);
        }

    }


    /// <summary>
    /// 根据英雄Id  从配表中收集 此英雄的 成长任务
    /// </summary>
    public ConfigMissionLine[] GetHeroMission(HeroMissionData heroData)
    {
        // Copies the hero's mission list, looked up by heroId, into the array the mission grid
        // takes as Data.
        List<ConfigMissionLine> missions = 졶.PlayerMissionData.singleton.GetHeroMissions(heroData.heroId);
        return missions.ToArray();
    }

    private void OnBack(GameObject target, PointerEventData eventData)
    {
        // From the mission view, back returns to the hero list; from the hero list it opens
        // PanelMain2.
        if (missionObj.activeSelf)
        {
            ShowHeroView();
        }
        else
        {
            UIManager.ShowPanel<PanelMain2>();
        }
    }

    public override void OnBack()
    {

    }



    public override void OnDestroy()
    {
        // Removes the "hero_mission_updated" handler added in InitEvent.
        GameDispatcher.RemoveEventListener("hero_mission_updated", UpdateHeroView);
    }

    public override void OnHide()
    {

    }


    public override void OnShow()
    {
        // The hero grid is not filled here; UpdateHeroView fills it when "hero_mission_updated"
        // fires.
        NetLayer.Send(new tos_player_hero_mission_activity());
        ShowHeroView();
    }

    public void ShowHeroView()
    {
        ExtendFuncHelper.TrySetActive(heroObj, true);
        ExtendFuncHelper.TrySetActive(missionObj, false);
    }


    public override void Update()
    {

    }

    private void Toc_player_hero_mission_activity(toc_player_hero_mission_activity data)
    {

    }

}
