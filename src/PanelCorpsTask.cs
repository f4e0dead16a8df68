/*
 * Shows the corps mission board. The header holds the last star player, and a DataGrid shows
 * mission rows drawn by CorpsMissionRender. Below are an activeness bar with reward checkpoints
 * and a countdown to the next refresh. _data is the shared state: OnShow takes it from the team
 * manager or requests it, the Toc_ handlers replace it, and OnHide clears it, which also halts
 * Update. Checkpoint objects are named after their reward ID, so the click handler can parse the
 * ID back and request that reward.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

class PanelCorpsTask : BasePanel
{
    public Image item_img;
    public Text name_txt;
    public Text time_txt;
    public DataGrid task_list;
    public RectTransform active_pb;

    static float[] posXs = { 122, 251, 418, 606, 796 };

    /// <summary>
    /// Holds the claim effects on reached but unclaimed checkpoints. OnUpdateActiveness destroys
    /// them all before rebuilding, so repeated refreshes do not stack effects.
    /// </summary>
    Queue<UIEffect> _checkpoint_effects = new Queue<UIEffect>();

    private toc_corps_mission_data _data;

    private int _refresh_timestamp;

    /// <summary>
    /// Real time of the last Update tick. 0 makes the next frame tick at once, and -1 pauses
    /// ticking until OnUpdateTaskData resets it.
    /// </summary>
    private float _last_time;

    public PanelCorpsTask()
    {
        SetPanelPrefabPath("UI/Corps/PanelCorpsTask");

        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("UI/Corps/PanelCorpsTask", EResType.UI);
    }

    public override void Init()
    {
        item_img = m_tran.Find("frame/item_img").GetComponent<Image>();
        name_txt = m_tran.Find("frame/name_txt").GetComponent<Text>();
        time_txt = m_tran.Find("frame/time_txt").GetComponent<Text>();

        task_list = m_tran.Find("frame/task_list/content").gameObject.AddComponent<DataGrid>();
        task_list.autoSelectFirst = false;
        task_list.SetItemRender(m_tran.Find("frame/task_list/Render").gameObject, typeof(CorpsMissionRender));

        active_pb = m_tran.Find("frame/active_pb") as RectTransform;
    }

    public override void InitEvent()
    {
        var temp = UGUIClickHandler.Get(m_tran.Find("frame/close_btn"));
        temp.onPointerClick += (target, evt) => { HidePanel(); };
        UGUIClickHandler.Get(m_tran.Find("frame/back")).onPointerClick += (target, eventdata) => { UIManager.ShowPanel<PanelCorps>(); };
    }

    public override void OnShow()
    {
        // Without cached data it sends a query and leaves the view untouched.
        // Toc_corps_mission_data later fills it in through OnUpdateTaskData.
        _data = Singleton<졶.CorpsTeamManager>.Instance.missionData;
        if (_data == null)
        {
            Singleton<졶.CorpsTeamManager>.Instance.SendQueryCorpsMission();
            return;
        }
        OnUpdateTaskData();
    }

    private void OnUpdateTaskData(toc_corps_mission_data data = null)
    {
        // The deadline is 1440 minutes, or 24 hours, after the time that GetTodayTime(0, 0, 0)
        // returns.
        _refresh_timestamp = TimeUtil.GetTimeStamp(TimeUtil.GetTodayTime(0, 0, 0).AddMinutes(1440));
        _last_time = 0;


        // With no argument the cached _data is redrawn, so _data must already be set.
        if (data != null) _data = data;
        // A positive icon shows the big role icon, and otherwise the "no" sprite from Common2. The
        // image stays visible in both cases.
        if (_data.last_star.icon > 0)
        {
            item_img.gameObject.TrySetActive(true);
            item_img.SetSprite(ResourceManager.LoadRoleIconBig(_data.last_star.icon));
            item_img.SetNativeSize();
        }
        else
        {
            item_img.gameObject.TrySetActive(true);
            item_img.SetSprite(ResourceManager.LoadSprite("Common2", "no"));
            item_img.SetNativeSize();
        }

        name_txt.text = _data.last_star.name;

        task_list.Data = _data.mission_list;

        OnUpdateActiveness();
    }

    private void OnUpdateActiveness()
    {
        if (_data == null)
            return;


        var size = active_pb.sizeDelta;
        // The starting x is the bar's left edge relative to its pivot, so width 800 with pivot 0.5
        // gives -400.
        Vector3 pos = new Vector3(-size.x * active_pb.pivot.x, 0);

        active_pb.Find("value_txt").gameObject.TrySetActive(false);
        // Activeness is read as a percentage of the bar, so 130 fills it completely.
        active_pb.Find("value").GetComponent<Image>().fillAmount = Mathf.Min(_data.activeness / 100f, 1);

        var checkpoints = active_pb.Find("checkpoints");
        pos.y = 0;
        TDCorpsActivenessReward[] datas = ConfigManager.GetConfig<ConfigCorpsActivenessReward>().m_dataArr;
        Transform goItem = null;
        while(_checkpoint_effects.Count > 0)
        {
            _checkpoint_effects.Dequeue().Destroy();
        }
        for(int i=0;i<datas.Length;i++)
        {
            var info = datas[i];
            // Existing children are reused by index. Only newly cloned Render copies get the click
            // handler here.
            if (i < checkpoints.childCount)
                goItem = checkpoints.GetChild(i);
            else
            {
                goItem = UIHelper.Instantiate(active_pb.Find("Render").gameObject).transform;
                UGUIClickHandler.Get(goItem).onPointerClick += OnCheckPointClick;
                goItem.SetParent(checkpoints);
                goItem.localScale = Vector3.one;
            }
            goItem.gameObject.TrySetActive(true);
            // The icon shown is the first item of the checkpoint's reward list.
            var titem = ItemDataManager.GetItem(ConfigManager.GetConfig<ConfigReward>().GetLine(info.Reward).ItemList[0].ID);

            goItem.Find("name").GetComponent<Text>().text = info.Name;
            goItem.name = "checkpoint_" + info.ID;
            // Checkpoint x is the left edge plus width * Activeness / 100. For example, -400 + 800
            // * 40 / 100 = -80.
            goItem.localPosition = pos + new Vector3(size.x * info.Activeness / 100, 0);
            goItem.Find("Text").GetComponent<Text>().text = info.Activeness + "Activity";


            var goImg = goItem.Find("item_img/Image").GetComponent<Image>();
            goImg.SetSprite(ResourceManager.LoadIcon(titem.Icon), titem.SubType);
            goImg.SetNativeSize();
            // Gems are drawn at 0.3 scale, and the two diamond subtypes are also tilted -10
            // degrees on z. Other items are drawn at half scale.
            if (titem.Type == EItemType.GEM)
            {
                goImg.transform.localScale = Vector3.one * 0.3f;
                goImg.transform.eulerAngles = titem.SubType == EItemType.GEM_ACC_DIAMOND || titem.SubType == EItemType.GEM_EXP_DIAMOND ? new Vector3(0, 0, -10) : Vector3.zero;
            }
            else
            {
                goImg.transform.localScale = Vector3.one / 2;
                goImg.transform.eulerAngles = Vector3.zero;
            }


            Image imgColor = goItem.GetComponent<Image>();
            // Black is the default tint, and only claimed checkpoints turn white below.
            imgColor.color = Color.black;

            var go_status = goItem.Find("status_img");
            go_status.gameObject.TrySetActive(false);

            // Reached checkpoints show the checkmark. An ID missing from rewarded_list is
            // claimable and gets the effect; otherwise the status image shows and the tint turns
            // white. A null rewarded_list counts as nothing claimed.
            if (_data.activeness >= info.Activeness)
            {
                goItem.Find("Checkmark").gameObject.TrySetActive(true);
                bool e = true;
                for (int k = 0; _data.rewarded_list != null && k < _data.rewarded_list.Length; k++)
                {
                    if (_data.rewarded_list[k] == info.ID)
                        e = false;
                }
                if (e)
                    _checkpoint_effects.Enqueue(UIEffect.ShowEffect(goItem.Find("item_img"), "UI_zhanduirenwulingqu", false));
                else
                {
                    go_status.gameObject.TrySetActive(true);
                    imgColor.color = Color.white;
                }
            }
            else
            {
                goItem.Find("Checkmark").gameObject.TrySetActive(false);
            }

            // titem is declared inside the loop body, so each tooltip captures its own
            // checkpoint's item.
            MiniTipsManager.@get(goItem.gameObject).miniTipsDataFunc = delegate
            {
                return new MiniTipsData() { name = titem.DispName, dec = titem.Desc };
            };
        }

        // Hides the children beyond the config count. For example, 7 children and 5 lines hide
        // index 6 and then index 5.
        var goCount = checkpoints.childCount - datas.Length;
        while (goCount-- > 0)
        {
            checkpoints.GetChild(datas.Length + goCount).gameObject.TrySetActive(false);
        }
    }

    private void OnCheckPointClick(GameObject target, PointerEventData eventData)
    {
        if (_data == null)
            return;
        // Relies on the "checkpoint_" + ID name set in OnUpdateActiveness.
        var conf = ConfigManager.GetConfig<ConfigCorpsActivenessReward>().GetLine(int.Parse(target.name.Substring(target.name.LastIndexOf("_") + 1)));
        // Requests the reward only if the bar has reached it and its ID is not in rewarded_list. A
        // match returns at once.
        if (conf != null && _data.activeness >= conf.Activeness)
        {
            var got = true;
            if (_data.rewarded_list != null)
            {
                foreach (var i in _data.rewarded_list)
                {
                    if (i == conf.ID)
                    {
                        got = false;
                        return;
                    }
                }
            }
            if (got)
                Singleton<졶.CorpsTeamManager>.Instance.ReqCorpsActivenessReward(conf.ID);
        }
    }

    public override void OnHide()
    {
        // With _data null, Update, the checkpoint click and OnUpdateActiveness all return early
        // until the next show.
        _data = null;
    }

    public override void OnBack()
    {
        UIManager.ShowPanel<PanelCorps>();
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
        // Ticks at most once per second of real time, and not at all while paused at -1 or without
        // data.
        if (_data == null || _last_time == -1 || Time.realtimeSinceStartup < (_last_time + 1))
            return;
        _last_time = Time.realtimeSinceStartup;
        var left = _refresh_timestamp - TimeUtil.GetNowTimeStamp();
        // The query fires once when left lies in (-10, 0]. Setting _last_time to -1 then stops
        // ticks until new data resets it.
        if(left <= 0 && left > -10)
        {
            _last_time = -1;
            Singleton<졶.CorpsTeamManager>.Instance.SendQueryCorpsMission();
        }
        time_txt.text = "refresh quest:" + TimeUtil.FormatTime(left, 3, false);
    }

    void Toc_corps_mission_data(toc_corps_mission_data data)
    {
        OnUpdateTaskData(data);
    }

    void Toc_corps_notify_mission(toc_corps_notify_mission data)
    {
        // A mission with status 2 triggers a full re-query instead of a local refresh.
        if(data.mission.status == 2)
        {
            Singleton<졶.CorpsTeamManager>.Instance.SendQueryCorpsMission();
            return;
        }
        // Otherwise only the list and the bar are redrawn from the manager's cached data. The
        // header and deadline keep their values.
        if(Singleton<졶.CorpsTeamManager>.Instance.missionData!=null)
        {
            _data = Singleton<졶.CorpsTeamManager>.Instance.missionData;
            task_list.Data = _data.mission_list;
            OnUpdateActiveness();
        }
        
    }

    void Toc_corps_get_activeness_reward(toc_corps_get_activeness_reward data)
    {
        if (Singleton<졶.CorpsTeamManager>.Instance.missionData == null)
            return;
        TDCorpsActivenessReward activeness_info = ConfigManager.GetConfig<ConfigCorpsActivenessReward>().GetLine(data.reward_id);
        if (activeness_info != null)
        {
            var rewardID = activeness_info.Reward;
            var reward = ConfigManager.GetConfig<ConfigReward>().GetLine(rewardID);
            // Shows the items of the reward config line behind the claimed checkpoint.
            PanelRewardItemTipsWithEffect.DoShow(reward.ItemList);
        }

        // The bar is rebuilt from the manager's current data, which moves the claimed checkpoint
        // out of the effect state.
        _data = Singleton<졶.CorpsTeamManager>.Instance.missionData;
        OnUpdateActiveness();
        TipsManager.Instance.ShowTips("Successfully claimed", default(Vector4), default(Vector2), 3, 1f);
    }

}
