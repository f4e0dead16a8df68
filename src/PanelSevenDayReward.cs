/*
 * Seven-day sign-in reward panel. It shows SevenDayRewardCache's day list in a DataGrid and
 * scrolls to the first day that can be claimed. Two handlers take sign-in messages: they rebuild
 * the shared cache, refresh the grid if the panel exists, and set the "SevenDayReward" bubble. The
 * claim handler also shows the rewarded items. Static fields (instance, firstOpen,
 * m_isSecondDayGift) outlive the panel so those handlers and other code can read them. Closing the
 * panel the first time may chain into PanelEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelSevenDayReward : BasePanel
{
	/// <summary>
	/// Set in the constructor and cleared in OnDestroy. The sign-in handler uses it to reach the
	/// grid without a panel lookup.
	/// </summary>
	public static PanelSevenDayReward instance;

    public static ConfigSevenDaySignin config;

    private GameObject m_item0;
    private Scrollbar m_scrollBar;
	private GameObject m_btnClose;
	private GameObject m_grid;
    public DataGrid dateGrid;

	/// <summary>
	/// True until the first close, which is the only close that may open PanelEvent.
	/// </summary>
	public static bool firstOpen = true;
	public static bool m_needClose = false;

	/// <summary>
	/// Set when a claimed reward contains the item checked in Toc_player_sign_in. Nothing in this
	/// panel clears it.
	/// </summary>
	public static bool m_isSecondDayGift = false;

    public PanelSevenDayReward()
	{
		SetPanelPrefabPath("UI/Activity/PanelSevenDayReward");
		
		AddPreLoadRes("UI/Activity/PanelSevenDayReward", EResType.UI);
		AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);

        instance = this;
	}
	
	public override void Init()
    {
        var cache = SevenDayRewardCache.instance;

        m_item0 = transform.Find("content/frame/itemlist/content/item").gameObject;
        m_item0.TrySetActive(false);

        m_grid = transform.Find("content/frame/itemlist/content").gameObject;
		m_btnClose = transform.Find ("close").gameObject;

        dateGrid = m_grid.gameObject.AddComponent<DataGrid>();
        dateGrid.SetItemRender(m_item0, typeof(SevenDayRewardRender));
        dateGrid.autoSelectFirst = false;
        dateGrid.useClickEvent = false;
        dateGrid.useLoopItems = false;
		
        // Filled from whatever the cache holds right now. If no sign-in data has arrived yet, the
        // list is empty.
        dateGrid.Data = cache.list.ToArray();

        // GetUnGainedIndex may return -1 here and is passed on as is. The signin-data handler
        // instead falls back to 0.
        int unGainedIndex = SevenDayRewardCache.instance.GetUnGainedIndex();

        dateGrid.ResetScrollPosition(unGainedIndex, false);



        config = ConfigManager.GetConfig<ConfigSevenDaySignin>();

    }

    public override void InitEvent()
    {

        UGUIClickHandler.Get(m_btnClose, "WeakChoose").AddClick(OnBtnCloseClick);

        MiniTipsManager.get(transform.Find("content/left/UpIcon").gameObject).miniTipsDataFunc = go=>
        {
            // The tooltip is built on demand from the item table. A missing item yields null, so
            // no tooltip is shown.
            var item = ItemDataManager.GetItem(1012);
            if (item == null) return null;

            return new MiniTipsData()
            {
                name=item.DispName,
                dec=item.Desc
            };

        };

        MiniTipsManager.get(transform.Find("content/left/DownIcon").gameObject).miniTipsDataFunc = go =>
        {
            var item = ItemDataManager.GetItem(1013);
            if (item == null) return null;

            return new MiniTipsData()
            {
                name = item.DispName,
                dec = item.Desc
            };

        };
    }

    void OnBtnCloseClick(GameObject target,PointerEventData eventData)
    {
        // Closing goes through OnHide, so the first-open follow-up below also runs on a button
        // close.
        OnHide();
    }

	public override void OnBack()
	{
	}

	public override void OnDestroy()
	{
        instance = null;
    }

	public override void OnHide()
    {
        HidePanel();
        if(firstOpen)
        {
            firstOpen = false;
            // PanelEvent is popped only when a guide chapter name is set. On ios it also needs
            // activity_open from the server.
            if(GlobalConfig.clientValue.guideChapterName != "")
            {
				if(Driver.m_platform == EnumPlatform.ios)
				{
					if(GlobalConfig.serverValue.activity_open)
					{
						UIManager.PopPanel<PanelEvent>(null,true);
					}
				}else{
					UIManager.PopPanel<PanelEvent>(null,true);
				}
            }
        }
	}

	public override void Update()
	{
	}

    public override void OnShow()
    {
        // Re-reads the cache on every show, so claims made while hidden appear when it opens
        // again.
        this.dateGrid.Data = SevenDayRewardCache.instance.list.ToArray();

        int unGainedIndex = SevenDayRewardCache.instance.GetUnGainedIndex();
        this.dateGrid.ResetScrollPosition(unGainedIndex, false);
    }

    /// <summary>
    /// Static, so it works when the panel was never created. signTimes is set before Update, and
    /// GetUnGainedIndex reads both.
    /// </summary>
    static void Toc_player_signin_data(toc_player_signin_data data)
    {
        var panel = UIManager.GetPanel<PanelSevenDayReward>();

        SevenDayRewardCache.instance.signTimes = data.day_signin.signined_times;
        SevenDayRewardCache.instance.Update(data);

        int unGainedIndex = SevenDayRewardCache.instance.GetUnGainedIndex();

        if (panel != null && panel.dateGrid != null)
        {
            panel.dateGrid.Data = SevenDayRewardCache.instance.list.ToArray();

            // With nothing claimable the grid scrolls back to the first day.
            if(unGainedIndex != -1)
            {
                panel.dateGrid.ResetScrollPosition(unGainedIndex, false);
            }
            else
            {
                panel.dateGrid.ResetScrollPosition(0, false);
            }
        }

        // The red dot is on exactly when some day is in the UnGained state.
        GameCore.BubbleManager.SetBubble("SevenDayReward", unGainedIndex != -1);
    }

    private void Toc_player_sign_in(toc_player_sign_in data)
    {
        // Only type 3 is handled here; any other sign-in type is ignored by this panel.
        if (data.type != 3) return;
        GameCore.BubbleManager.SetBubble("SevenDayReward", false);
        // The claim reply carries only the day sign-in block, so it is wrapped in a signin-data
        // message to reuse the same rebuild. The bubble is cleared just before.
        SevenDayRewardCache.instance.Update(new toc_player_signin_data()
        {
            day_signin=data.data
        });
        if (instance != null && instance.dateGrid != null)
        {
            instance.dateGrid.Data = SevenDayRewardCache.instance.list.ToArray();
        }

        // The config row is picked by the updated signined_times count, and its Reward id selects
        // the reward items to show.
        var line = ConfigManager.GetConfig<ConfigSevenDaySignin>().GetLine(data.data.signined_times);

        var items = ConfigManager.GetConfig<ConfigReward>().GetLine(line.Reward).ItemList;
        for (int i = 0; i < items.Length; i++)
        {
            ConfigItemLine item = ItemDataManager.GetItem(items[i].ID);
            // The second-day flag depends on the reward list, not the day number. It is set if any
            // rewarded item has this ID.
            if (item.ID == 1016)
            {
                m_isSecondDayGift = true;
            }
        }

        PanelRewardItemTipsWithEffect.DoShow(items, false, LayerType.POP);
    }
}
