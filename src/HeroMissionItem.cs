/*
 * Renders one mission row whose config line lists four sub-mission IDs in Params[0..3], and lets
 * the player claim the rewards of finished sub-missions. Awake looks up the child widgets once and
 * hooks the two buttons. OnSetData then fills the description, the progress bar, the icon and the
 * four award slots from each sub-mission's status. While doing so it rebuilds mListMissionId with
 * the IDs that are DONE. OnClickBtnGet relies on that list, so a row must have had data set before
 * its claim button does anything.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MissionDataManager = global::졶.PlayerMissionData;

public class HeroMissionItem : ItemRender
{
    private Image m_imgIcon;    //任务图标
    private Text m_missionDesc;
    private Button m_btnGo;     //去看看按钮
    private Button m_btnGet;    //領取按钮
    private Image m_btnAlreadyGet;   //已经领取
    private Slider m_sliderProgress;    //进度条
    /// <summary>
    /// One entry per sub-mission; index i always matches Params[i], so the prefab must hold
    /// count0..count3 and award0..award3.
    /// </summary>
    private GameObject[] m_countObj;    //进度文本
    private GameObject[] m_awardObj;    //奖励
    /// <summary>
    /// Set in OnSetData; GetProgress reads it, so it must be assigned before GetProgress is called.
    /// </summary>
    private ConfigMissionLine _data;


    public override void Awake()
    {
        m_imgIcon = transform.Find("icon/imgIcon").gameObject.GetComponent<Image>();
        m_missionDesc = transform.Find("missioindesc").gameObject.GetComponent<Text>();
        m_btnGo = transform.Find("btnGo").gameObject.GetComponent<Button>();
        m_btnGet = transform.Find("btnGet").gameObject.GetComponent<Button>();
        m_btnAlreadyGet = transform.Find("btnAlreadyGet").gameObject.GetComponent<Image>();
        m_sliderProgress = transform.Find("Slider").gameObject.GetComponent<Slider>();

        // The size of 4 is fixed and matches the loops in OnSetData and GetProgress, which read
        // Params[0] to Params[3].
        m_countObj = new GameObject[4];
        m_awardObj = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            m_countObj[i] = transform.Find("countObj/count" + i).gameObject;
            m_awardObj[i] = transform.Find("awardObj/award" + i).gameObject;
        }

        // Handlers are added only here, so each button gets exactly one subscription for the life
        // of the row.
        UGUIClickHandler.Get(m_btnGet).onPointerClick += OnClickBtnGet;
        UGUIClickHandler.Get(m_btnGo).onPointerClick += OnClickBtnGo;
    }

    #region 按钮函数

    void OnClickBtnGet(GameObject go, PointerEventData evtData)
    {
        // Claims one reward per DONE ID collected by the last OnSetData; the list is rebuilt only
        // there, not in this handler.
        for (int i = 0; i < mListMissionId.Count; i++)
        {
            MissionDataManager.getMissionReward(mListMissionId[i]);
        }
        // If no sub-mission was DONE the list is empty, nothing is claimed and no request is sent.
        if (mListMissionId.Count > 0)
        {
            NetClient.Send(new tos_player_hero_mission_activity());
        }
    }
    void OnClickBtnGo(GameObject go, PointerEventData evtData)
    {
    }

    #endregion


    protected override void OnSetData(object data)
    {
        // Cleared first so the list holds only the DONE IDs of the data being set now.
        mListMissionId.Clear();
        // A data object that is not a ConfigMissionLine becomes null here and the next line
        // throws.
        _data = (data as ConfigMissionLine);
        m_missionDesc.text = _data.Desc;
        // Called after _data is assigned because GetProgress reads _data.Params.
        m_sliderProgress.value = GetProgress();
        ExtendFuncHelper.SetSprite(m_imgIcon, ResourceManager.LoadIcon(MissionDataManager.singleton.GetMissionIcon(_data.ID)));
        m_imgIcon.SetNativeSize();
        // bGotAll turns true as soon as any sub-mission is claimable; bAllDone stays true only if
        // every sub-mission is DONE or GOTREWARD.
        bool bGotAll = false;
        bool bAllDone = true;
        for (int i = 0; i < 4; i++)
        {
            // int.Parse throws if a Params entry is not a number.
            ConfigMissionLine missionData = MissionDataManager.singleton.GetMissionCfg(int.Parse(_data.Params[i]));
            SyncMission sm = MissionDataManager.singleton.GetMission(int.Parse(_data.Params[i]));
            //countObj
            m_countObj[i].GetComponent<Text>().text = missionData.Desc;
            //awardObj
            if (sm.m_status == SyncMission.MISSION_STATE.DONE)
            {
                //领取
                ExtendFuncHelper.TrySetActive(m_awardObj[i].transform.Find("imgDone").gameObject, false);
                // DONE branch: the reward amount stays visible and the done mark is hidden.
                ExtendFuncHelper.TrySetActive(m_awardObj[i].transform.Find("imgIcon").gameObject, true);
                ExtendFuncHelper.TrySetActive(m_awardObj[i].transform.Find("Text").gameObject, true);
                m_awardObj[i].transform.Find("Text").gameObject.GetComponent<Text>().text = missionData.ActivityAdd.ToString();
                ExtendFuncHelper.SetSprite(m_awardObj[i].transform.Find("imgfinish").gameObject.GetComponent<Image>(), ResourceManager.LoadSprite("Mission", "icon_yellow_circle"));
                bGotAll = true;
                // Queued for OnClickBtnGet to claim.
                mListMissionId.Add(int.Parse(_data.Params[i]));
            }
            else if (sm.m_status == SyncMission.MISSION_STATE.GOTREWARD)
            {
                //已经领取
                ExtendFuncHelper.TrySetActive(m_awardObj[i].transform.Find("imgDone").gameObject, true);
                // GOTREWARD branch: only the done mark shows, with the yellow circle.
                ExtendFuncHelper.TrySetActive(m_awardObj[i].transform.Find("imgIcon").gameObject, false);
                ExtendFuncHelper.TrySetActive(m_awardObj[i].transform.Find("Text").gameObject, false);
                ExtendFuncHelper.SetSprite(m_awardObj[i].transform.Find("imgfinish").gameObject.GetComponent<Image>(), ResourceManager.LoadSprite("Mission", "icon_yellow_circle"));
            }
            else
            {
                // Any status other than DONE or GOTREWARD counts as unfinished and gets the white
                // circle.
                bAllDone = false;
                //等级不足
                ExtendFuncHelper.SetSprite(m_awardObj[i].transform.Find("imgfinish").gameObject.GetComponent<Image>(), ResourceManager.LoadSprite("Mission", "icon_white_circle"));
                ExtendFuncHelper.TrySetActive(m_awardObj[i].transform.Find("imgDone").gameObject, false);
                ExtendFuncHelper.TrySetActive(m_awardObj[i].transform.Find("imgIcon").gameObject, true);
                ExtendFuncHelper.TrySetActive(m_awardObj[i].transform.Find("Text").gameObject, true);
                m_awardObj[i].transform.Find("Text").gameObject.GetComponent<Text>().text = missionData.ActivityAdd.ToString();
            }
        }
        // A claimable sub-mission always shows the claim button, even if others are unfinished.
        // Reaching the middle case means none is DONE but all are finished, so all four are
        // GOTREWARD and only the claimed mark shows.
        if (bGotAll)
        {
            ExtendFuncHelper.TrySetActive(m_btnGet.gameObject, true);
            ExtendFuncHelper.TrySetActive(m_btnGo.gameObject, false);
            m_btnAlreadyGet.enabled = false;
        }
        else if(bAllDone)
        {
            ExtendFuncHelper.TrySetActive(m_btnGet.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_btnGo.gameObject, false);
            m_btnAlreadyGet.enabled = true;
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_btnGet.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_btnGo.gameObject, true);
            m_btnAlreadyGet.enabled = false;
        }

    }

    /// <summary>
    /// Each of the four sub-missions is worth 0.25. Finished ones (DONE or GOTREWARD) add a full
    /// quarter and remember their target Count in precount. The first DOING or CLOSE one adds a
    /// partial quarter measured from that previous Count, and the loop stops there. Other statuses
    /// add nothing and the loop moves on.
    /// </summary>
    float GetProgress()
    {
        float progress = 0;
        int precount = 0;
        for (int i = 0; i < 4; i++)
        {
            ConfigMissionLine missionData = MissionDataManager.singleton.GetMissionCfg(int.Parse(_data.Params[i]));
            SyncMission sm = MissionDataManager.singleton.GetMission(int.Parse(_data.Params[i]));
            if (sm.m_status == SyncMission.MISSION_STATE.DONE || sm.m_status == SyncMission.MISSION_STATE.GOTREWARD)
            {
                progress = progress + 0.25f;
                precount = missionData.Count;
            }
            else if (sm.m_status == SyncMission.MISSION_STATE.DOING || sm.m_status == SyncMission.MISSION_STATE.CLOSE)
            {
                // Example: sub-mission 0 is finished with Count 10, and sub-mission 1 is DOING
                // with Count 20 and m_doneCount 15. That gives 0.25 + 0.25 * (15 - 10) / (20 - 10)
                // = 0.375.
                progress = progress + 0.25f * ((float)(sm.m_doneCount - precount) / (float)(missionData.Count - precount));
                // Sub-missions after the first one in progress add nothing to the bar.
                break;
            }
        }
        return progress;
    }

    /// <summary>
    /// Written by OnSetData, read by OnClickBtnGet.
    /// </summary>
    List<int> mListMissionId = new List<int>();
}
