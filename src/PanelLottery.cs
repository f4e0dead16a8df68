/*
 * Runs a two-tab lottery screen with a 14-slot prize wheel and five point-exchange boxes. Init
 * builds the config lookups and finds the widgets. OnShow picks a tab, and the tab and draw
 * buttons send tos_player_new_lottery, where time 0 only refreshes and 1 or 5 requests draws. The
 * reply handler stores the reply in lotteryInfo and refreshes luck, points and boxes. When draws
 * were made it starts the spin, which Update advances frame by frame. Draw and tab clicks are
 * ignored while turning is true; turnEndDeal clears it, restores the buttons and opens the reward
 * panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelLottery : BasePanel
{

	private List<GameObject> m_btnTabList;
	/// <summary>
	/// One prize view per tab, in tab order; selectSprizeView shows only the one whose position
	/// matches the zero-based tab index.
	/// </summary>
	private List<GameObject> m_sprizeArray;
	/// <summary>
	/// The 14 wheel slots; a slot's position here is the slot number used by the spin arithmetic,
	/// so showSprizeItemList and the turn counters both assume exactly 14.
	/// </summary>
	private List<ItemLottery> itemLotteryList;
	private Text m_resetTime;
	private GameObject m_btnRule;
	/// <summary>
	/// Boxes box0 to box4; onClickAwardBoxHandler reads the digit after "box" as an index into the
	/// current type's exchange list.
	/// </summary>
	private List<GameObject> m_awardBox;

	private GameObject m_btnCashOne;
	private GameObject m_btnCashFive;
	private Image m_imgCashLuckStar;
	private Text m_txtCashLuckNum;
	private Text m_txtCashOneCostNum;
	private Text m_txtCashFiveCostNum;
	
	private GameObject m_btnDiamondOne;
	private GameObject m_btnDiamondFive;
	private Image m_imgDiamondLuckStar;
	private Text m_txtDiamondLuckNum;
	private Text m_txtDiamondOneCostNum;
	private Text m_txtDiamondFiveCostNum;
	
	private Text m_txtPoint;
	/// <summary>
	/// Starts at -1 so the first selectBtnTabByIndex call always switches the view.
	/// </summary>
	private int m_curBtnTabIndex = -1;
    
	/// <summary>
	/// Latest lottery reply from the server; null until the first reply arrives, which the
	/// award-box code checks.
	/// </summary>
	private toc_player_new_lottery lotteryInfo;
	/// <summary>
	/// Prize lines keyed by lottery type, which equals the tab number counted from 1.
	/// </summary>
	private Dictionary<int, List<ConfigLotteryLine>> m_sprizeListDic;
	/// <summary>
	/// Exchange entries keyed by lottery type, each list kept in config order.
	/// </summary>
	private Dictionary<int, List<TDLotteryExchange>> m_awardListDic;
	
	private ConfigLottery m_newLotteryCfg;

	private bool turning = false;
	/// <summary>
	/// Countdown to the next flash step while flashing is above zero; reset to 0.05 when a flash
	/// starts.
	/// </summary>
	private float flashingRate = 0.1f;
	/// <summary>
	/// Slot the wheel must stop on next, taken from the front of the matches found in
	/// showItemTurning.
	/// </summary>
	private int turnIndex = -1;
	private int turnSpace = 2;
	/// <summary>
	/// Steps taken in the current spin; the phase limits 42 and 56 in Update and both stop checks
	/// are counted in these steps.
	/// </summary>
	private int turnCount = 0;
	/// <summary>
	/// Number of stops after the first, so the spin ends 14 * indexCount steps after the first stop
	/// lap.
	/// </summary>
	private int indexCount = 0;
	private List<int> turnIndexList = new List<int>();
	private float lottery1_luck_max;
	private float lottery2_luck_max;

	/// <summary>
	/// Seconds until the next spin step; it starts at 0, so the first spin steps on its first
	/// Update.
	/// </summary>
	private float turnRate = 0;
	/// <summary>
	/// Slot that is currently flashing.
	/// </summary>
	private int lastTurnIndex = 0;
	private int runCount = 0;

	/// <summary>
	/// Flash toggles still to run; while above zero the spin is paused.
	/// </summary>
	private int flashing = 0;
	/// <summary>
	/// Seconds until the points clear, counted down in Update.
	/// </summary>
	private float restTime = 0;
	/// <summary>
	/// Full-screen input blocker, created lazily by AddMask and reused.
	/// </summary>
	private GameObject m_maskImg;

	private bool turnSlow1 = false;
	private bool turnSlow2 = false;
	private ItemLottery[] turnItems;
	private int turnClick = 0;

	public PanelLottery()
	{
		SetPanelPrefabPath("UI/Lottery/PanelLottery");
		AddPreLoadRes("Atlas/Lottery", EResType.Atlas);
		AddPreLoadRes("Atlas/Mission", EResType.Atlas);
		AddPreLoadRes("UI/Lottery/PanelLottery", EResType.UI);
		AddPreLoadRes("UI/Common/PanelGetItem", EResType.UI);
	}

	public override void Init()
	{

        initSprizeDic();
        ConfigMisc config = ConfigManager.GetConfig<ConfigMisc>();
        // The int maxima are stored as floats so the fill division in Toc_player_new_lottery is
        // not integer division.
        lottery1_luck_max = config.GetLine("lottery1_luck_max").ValueInt;
        lottery2_luck_max = config.GetLine("lottery2_luck_max").ValueInt;
        m_btnTabList = new List<GameObject>();
        m_sprizeArray = new List<GameObject>();
        itemLotteryList = new List<ItemLottery>(14);
        m_awardBox = new List<GameObject>();

        // Tabs and prize views are numbered from 1 in the hierarchy but stored from index 0.
        for (int i = 1; i <= 2; ++i)
		{
			m_btnTabList.Add(m_tran.Find("frame/TabBtn/Grid_tab/BtnTab_" + i).gameObject);
			m_sprizeArray.Add(m_tran.Find("frame/FrameGrid/TopSprize/Sprize_" + i).gameObject);
		}
		for (int i = 0; i < 14; ++i)
		{
			// ItemSprize0 to ItemSprize13 each get an ItemLottery, so list index equals slot
			// number.
			itemLotteryList.Add(m_tran.Find("frame/FrameGrid/ItemLottery/ItemSprize" + i).gameObject.AddComponent<ItemLottery>());
		}
		for (int i = 0; i < 5; i++)
		{
			m_awardBox.Add(m_tran.Find("frame/awardObj/boxObj/box" + i).gameObject);
		}
		m_resetTime = m_tran.transform.Find("frame/TabBtn/time").GetComponent<Text>();
		m_btnRule = m_tran.transform.Find("frame/TabBtn/ruleBtn").gameObject;

		m_btnCashOne = m_tran.transform.Find("frame/FrameGrid/TopSprize/Sprize_1/BtnBuyOne").gameObject;
		m_txtCashOneCostNum = m_tran.transform.Find("frame/FrameGrid/TopSprize/Sprize_1/BtnBuyOne/TxtCost").GetComponent<Text>();
		m_txtCashOneCostNum.text = ConfigManager.GetConfig<ConfigLotteryCost>().GetLine(1).Cost.ToString();
		m_btnCashFive = m_tran.transform.Find("frame/FrameGrid/TopSprize/Sprize_1/BtnBuyFive").gameObject;
		m_txtCashFiveCostNum = m_tran.transform.Find("frame/FrameGrid/TopSprize/Sprize_1/BtnBuyFive/TxtCost").GetComponent<Text>();
		m_txtCashFiveCostNum.text = ConfigManager.GetConfig<ConfigLotteryCost>().GetLine(2).Cost .ToString();
		m_imgCashLuckStar = m_tran.transform.Find("frame/FrameGrid/TopSprize/Sprize_1/starBg/starFull").GetComponent<Image>();
		m_txtCashLuckNum = m_tran.transform.Find("frame/FrameGrid/TopSprize/Sprize_1/luck_cnt").GetComponent<Text>();
		
		m_btnDiamondOne = m_tran.transform.Find("frame/FrameGrid/TopSprize/Sprize_2/BtnBuyOne").gameObject;
		m_txtDiamondOneCostNum = m_tran.transform.Find("frame/FrameGrid/TopSprize/Sprize_2/BtnBuyOne/TxtCost").GetComponent<Text>();
		m_txtDiamondOneCostNum.text = ConfigManager.GetConfig<ConfigLotteryCost>().GetLine(3).Cost.ToString();
		m_btnDiamondFive = m_tran.transform.Find("frame/FrameGrid/TopSprize/Sprize_2/BtnBuyFive").gameObject;
		m_txtDiamondFiveCostNum = m_tran.transform.Find("frame/FrameGrid/TopSprize/Sprize_2/BtnBuyFive/TxtCost").GetComponent<Text>();
		m_txtDiamondFiveCostNum.text = ConfigManager.GetConfig<ConfigLotteryCost>().GetLine(4).Cost.ToString();
		m_imgDiamondLuckStar = m_tran.transform.Find("frame/FrameGrid/TopSprize/Sprize_2/starBg/starFull").GetComponent<Image>();
		m_txtDiamondLuckNum = m_tran.transform.Find("frame/FrameGrid/TopSprize/Sprize_2/luck_cnt").GetComponent<Text>();

		m_txtPoint = m_tran.transform.Find("frame/awardObj/num").GetComponent<Text>();
    }

	/// <summary>
	/// All tabs share one handler and all boxes share another; each handler tells its source apart
	/// by the clicked object's name.
	/// </summary>
	public override void InitEvent()
	{
        for (int i = 0; i < m_btnTabList.Count; i++)
		{
			UGUIClickHandler.Get(m_btnTabList[i]).onPointerClick += onClickBtnTabHandler;
        }

        for (int i = 0; i < m_awardBox.Count; i++)
        {
            UGUIClickHandler.Get(m_awardBox[i]).onPointerClick += onClickAwardBoxHandler;
        }

        UGUIClickHandler.Get(m_btnRule).onPointerClick += OnClickBtnRule;

		UGUIClickHandler.Get(m_btnCashOne).onPointerClick += onClickBtnCashOneHandler;
		UGUIClickHandler.Get(m_btnCashFive).onPointerClick += onClickBtnCashFiveHandler;
		UGUIClickHandler.Get(m_btnDiamondOne).onPointerClick += onClickBtnDiamondOneHandler;
		UGUIClickHandler.Get(m_btnDiamondFive).onPointerClick += onClickBtnDiamondFiveHandler;
	}
	private void onClickBtnCashOneHandler(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (turning) return;

		ConfigLotteryCostLine config = ConfigManager.GetConfig<ConfigLotteryCost>().GetLine(1);

		PanelConfirm.Open(config.Cost, () => {
			sendLotteryMsg(1, 1);
		}, config.MoneyType);

	}

	private void onClickBtnCashFiveHandler(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (turning) return;

		ConfigLotteryCostLine config = ConfigManager.GetConfig<ConfigLotteryCost>().GetLine(2);
		PanelConfirm.Open(config.Cost, () =>
		{
			sendLotteryMsg(1, 5);
		}, config.MoneyType);
	}
	private void onClickBtnDiamondOneHandler(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (turning) return;

		ConfigLotteryCostLine config = ConfigManager.GetConfig<ConfigLotteryCost>().GetLine(3);
		PanelConfirm.Open(config.Cost, () =>
		{
			sendLotteryMsg(2, 1);
		}, config.MoneyType);

	}

	private void onClickBtnDiamondFiveHandler(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (turning) return;

		ConfigLotteryCostLine config = ConfigManager.GetConfig<ConfigLotteryCost>().GetLine(4);
		PanelConfirm.Open(config.Cost, () =>
		{
			sendLotteryMsg(2, 5);
		}, config.MoneyType);
	}
    private void OnClickBtnRule(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
     UIManager.PopRulePanel("LotteryNew1");
    }

    private void onClickAwardBoxHandler(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (lotteryInfo == null)
        {
            return;
        }
        // For "box2", Substring(3, 1) gives "2", so the third exchange entry of the current type
        // is used.
        int index = int.Parse(target.name.Substring(3, 1));
        var nextEx = GetNextLotteryExchange(lotteryInfo.lottery_type, index);

        if(Array.IndexOf(lotteryInfo.reward_id, nextEx.Id) != -1)
        {
            return;
        }

        // An entry already claimed does nothing. Enough points sends the exchange request.
        // Otherwise the additional panel opens with type, points and entry, to show how many more
        // draws are needed.
        if (lotteryInfo.point >= nextEx.ExchangePoints && Array.IndexOf(lotteryInfo.reward_id, nextEx.Id) == -1)
        {
            NetLayer.Send(new tos_player_exchange_points() { id = nextEx.Id });
            return;
        }

        UIManager.PopPanel<PanelLotteryAdditional>(new object[] { lotteryInfo.lottery_type, lotteryInfo.point, nextEx }, true);

    }

    /// <summary>
    /// Looks up by position in the type's list, not by entry Id; a missing type or an index past
    /// the list throws.
    /// </summary>
    private TDLotteryExchange GetNextLotteryExchange(int type,int id)
    {
        return m_awardListDic[type][id];
    }
    
    /// <summary>
    /// For "BtnTab_2" the split gives 2, which is sent as the lottery type with time 0 to fetch
    /// state, then tab index 1 is selected. The request goes out even when the tab is already
    /// selected, which refreshes the data.
    /// </summary>
    private void onClickBtnTabHandler(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (turning) return;

        target.GetComponent<UnityEngine.UI.Toggle>().isOn = true;

        int index = int.Parse(target.name.Split('_')[1]);
        sendLotteryMsg(index);

        selectBtnTabByIndex(index-1);
    }

	private void selectBtnTabByIndex(int index = 0)
	{
		if (m_curBtnTabIndex == index) return;

		m_curBtnTabIndex = index;
		selectSprizeView(index);
	}

	private void selectSprizeView(int index)
	{
		// 选项卡视图
		for (int i = 0, length = m_sprizeArray.Count; i < length; ++i)
		{
			ExtendFuncHelper.TrySetActive(m_sprizeArray[i], i == index);
		}
		showSprizeItemList(index);
	}

	/// <summary>
	/// Shows SelectView and hides Coin for a selected tab, the reverse otherwise; it stops at the
	/// first missing child, so Coin is untouched when SelectView is absent.
	/// </summary>
	private void setBtnTabSelect(GameObject target, bool isSelect = false)
	{
		if (null == target) return;

		Transform transform = target.transform.Find("SelectView");
		if (null == transform) return;
		ExtendFuncHelper.TrySetActive(transform.gameObject, isSelect);

		transform = target.transform.Find("Coin");
		if (null == transform) return;
		ExtendFuncHelper.TrySetActive(transform.gameObject, !isSelect);
	}

	/// <summary>
	/// Tab index 0 reads type 1. With fewer than 14 lines the slots keep their previous data, and
	/// lines past the 14th are not shown.
	/// </summary>
	private void showSprizeItemList(int index)
	{
		List<ConfigLotteryLine> list = m_sprizeListDic[index + 1];
		if (list.Count < 14) return;
		for (int i = 0; i < itemLotteryList.Count; ++i)
		{
			itemLotteryList[i].SetData(list[i]);
		}
	}

    

	/// <summary>
	/// Groups prize lines by Type and exchange entries by LotteryType, keeping config order in each
	/// list. When the prize config has no data it returns before either group is built, leaving
	/// both dictionaries empty.
	/// </summary>
	private void initSprizeDic()
	{
		m_sprizeListDic = new Dictionary<int, List<ConfigLotteryLine>>();
        m_awardListDic = new Dictionary<int, List<TDLotteryExchange>>();
        m_newLotteryCfg = ConfigManager.GetConfig<ConfigLottery>();
		if (null == m_newLotteryCfg.m_dataArr) return;

		foreach (ConfigLotteryLine cfg in m_newLotteryCfg.m_dataArr)
		{
			if (m_sprizeListDic.ContainsKey(cfg.Type)) m_sprizeListDic[cfg.Type].Add(cfg);
			else m_sprizeListDic.Add(cfg.Type, new List<ConfigLotteryLine> { cfg });
		}

        TDLotteryExchange[] exchangeCfgArr = ConfigManager.GetConfig<ConfigLotteryExchange>().m_dataArr;

        foreach (TDLotteryExchange cfg in exchangeCfgArr)
        {
            if (m_awardListDic.ContainsKey(cfg.LotteryType)) m_awardListDic[cfg.LotteryType].Add(cfg);
            else m_awardListDic.Add(cfg.LotteryType, new List<TDLotteryExchange> { cfg });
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
       if(HasParams(1))
        {
            // m_params[0] is a zero-based index into the tab list, so 1 opens the second tab; the
            // handler gets null event data, which it does not read.
            onClickBtnTabHandler(m_btnTabList[int.Parse(m_params[0].ToString())], null);
        }
        else
        {
            onClickBtnTabHandler(m_btnTabList[0], null);
        }

 
	}

	public override void Update()
	{
		// Shows whole seconds, truncated, and stops updating once restTime reaches zero, leaving
		// the last text.
		if (restTime > 0)
		{
			m_resetTime.text = TimeUtil.FormatTime((int)restTime);
			restTime -= Time.deltaTime;
		}

		if (turning)
		{
			// A flash pauses the spin. Every 0.05 s flashing drops by one: odd values unlight the
			// stopped slot and even values light it, so six steps end with it lit. The slot before
			// it is cleared on each step.
			if (flashing > 0)
			{
				flashingRate -= Time.deltaTime;
				if (flashingRate < 0)
				{
					flashingRate = 0.05f;
					flashing--;
					if (flashing % 2 == 0)
					{
						turnItems[lastTurnIndex].OnSelect(true);
					}
					else
					{

						turnItems[lastTurnIndex].OnSelect(false);
					}
					turnItems[(lastTurnIndex - 1) < 0 ? 13 : (lastTurnIndex - 1)].OnSelect(false);
				}
			}
			else
			{
				turnRate -= Time.deltaTime;
				// First phase: 42 steps at 0.03 s, three full laps. Step n lights slot (n-1) % 14
				// and clears the slot before it, wrapping from 0 to 13.
				if (turnRate < 0 && turnCount < 42)
				{
					turnRate = 0.03f;
					turnCount++;
					if (turning)
					{
						int turnItemIndex = (turnCount - 1) % 14;
						int turnItemIndex1 = (turnItemIndex - 1) < 0 ? 13 : (turnItemIndex - 1);
						turnItems[turnItemIndex].OnSelect(true);
						turnItems[turnItemIndex1].OnSelect(false);
					}
				}
				else if (turnRate < 0 && turnCount < 42 + 14)
				{
					// Second phase: one more lap at the same speed, steps 43 to 56.
					turnRate = 0.03f;
					turnCount++;
					runCount++;
					if (turning)
					{
						int turnItemIndex = (turnCount - 1) % 14;
						int turnItemIndex1 = turnItemIndex - 1 < 0 ? 13 : turnItemIndex - 1;
						turnItems[turnItemIndex].OnSelect(true);
						turnItems[turnItemIndex1].OnSelect(false);
					}
				}
				else if (turnRate < 0)
				{
					// Third phase runs at 0.04 s per step and holds every stop.
					turnRate = 0.04f;
					runCount++;

					// Checked before stepping. With five draws indexCount is 4, so the first stop
					// comes when turnCount equals 56 + turnIndex, the step that lights turnIndex.
					// Each later stop comes one lap, 14 steps, after the one before. For turnIndex
					// 5, at turnCount 61 slot 5 starts flashing and the next match becomes the
					// target.
					if (turnIndexList.Count > 0 && turnCount == 42 + 14 + 14 * (4 - turnIndexList.Count) + turnIndex)
					{
						lastTurnIndex = turnIndex;
						runCount = 0;
						turnIndex = turnIndexList[0];
						turnIndexList.RemoveAt(0);
						flashing = 6;
						flashingRate = 0.05f;
					}

					turnCount++;

					if (turning)
					{
						int turnItemIndex = (turnCount - 1) % 14;
						int turnItemIndex1 = turnItemIndex - 1 < 0 ? 13 : turnItemIndex - 1;
						turnItems[turnItemIndex].OnSelect(true);
						turnItems[turnItemIndex1].OnSelect(false);

					}

					// Ends right after the step that lights the final target. For one draw
					// indexCount is 0, so with turnIndex 5 the spin ends when turnCount reaches 62
					// (56 + 5 + 1), with slot 5 lit. For five draws the end comes four laps after
					// the first stop.
					if (turnCount == 42 + 14 + 14 * indexCount + turnIndex + 1)
					{
						turnEndDeal();
					}
				}

			}
		}
	}


	/// <summary>
	/// time defaults to 0, which the reply handler treats as no draw, so tab clicks only fetch
	/// state.
	/// </summary>
	private void sendLotteryMsg(int type, int time=0)
	{
		NetLayer.Send(new tos_player_new_lottery() { lottery_type = type, time = time});
		
	}

	/// <summary>
	/// Box i shows the threshold of the type's i-th exchange entry. A claimed entry gets the open
	/// sprite, an unclaimed one with enough points the openable sprite, and the rest the locked
	/// sprite; the list must not exceed the five boxes.
	/// </summary>
	private void UpdateAwardBox()
    {
        if(lotteryInfo == null)
        {
            return;
        }

        List<TDLotteryExchange> list = m_awardListDic[lotteryInfo.lottery_type];
        for (int i = 0; i < list.Count; i++)
        {
            Image img = m_awardBox[i].GetComponent<Image>();
            List<int> list1 = new List<int>(lotteryInfo.reward_id);

            m_awardBox[i].transform.Find("Text").GetComponent<Text>().text = list[i].ExchangePoints.ToString();
            if (lotteryInfo.point >= list[i].ExchangePoints)
            {
                if (list1.Contains(list[i].Id))
                {
                    ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Mission", "box_open"), "");
                }
                else
                {
                    ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Mission", "box_can_open"), "");
                }

            }
            else
            {
                ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Mission", "box_lock"), "");
            }

        }
    }


	private void Toc_player_lottery_points_clear_time(toc_player_lottery_points_clear_time data)
    {
		// Server seconds until points clear; Update counts this down.
		restTime = data.clear_seconds;
    }

    private void Toc_player_new_lottery(toc_player_new_lottery data)
	{
		// Every reply, refresh or draw, also requests that type's points clear time.
		NetLayer.Send(new tos_player_lottery_points_clear_time() { lottery_type = data.lottery_type });

		lotteryInfo = data;

		if (data.lottery_type == 1)
		{
			m_txtCashLuckNum.text = data.current_lottery_times.ToString();
			// Fill is draws over the configured maximum, so 30 of 100 gives 0.3.
			m_imgCashLuckStar.fillAmount = data.current_lottery_times / lottery1_luck_max;
		}
		else
		{
			m_txtDiamondLuckNum.text = data.current_lottery_times.ToString();
			m_imgDiamondLuckStar.fillAmount = data.current_lottery_times / lottery2_luck_max;
		}
		m_txtPoint.text = data.point.ToString();

        // time above zero means draws happened, so the spin starts. The award boxes are refreshed
        // either way, before the spin ends.
        if(data.time > 0)
        {
            OnUpdateLotteryResult(data);
        }

        UpdateAwardBox();
    }

	/// <summary>
	/// Shows or hides the draw buttons of both tabs together.
	/// </summary>
	private void VisibleLotteryBtn(bool isVisible)
    {
		ExtendFuncHelper.TrySetActive(m_btnCashOne, isVisible);
		ExtendFuncHelper.TrySetActive(m_btnCashFive, isVisible);
		ExtendFuncHelper.TrySetActive(m_btnDiamondOne, isVisible);
		ExtendFuncHelper.TrySetActive(m_btnDiamondFive, isVisible);

    }

	/// <summary>
	/// Blocks input and hides the draw buttons before starting the spin; turnEndDeal undoes both.
	/// </summary>
	private void OnUpdateLotteryResult(toc_player_new_lottery data)
	{
        AddMask();
		VisibleLotteryBtn(false);
		showItemTurning();
	}


	/// <summary>
	/// Creates once a near-transparent full-screen Image on the Chat layer that catches clicks over
	/// the panel. Each call then activates it and schedules DelMask with a timeout of 30.
	/// </summary>
	private void AddMask()
	{
		if(m_maskImg == null)
        {
			m_maskImg = new GameObject("maskImg");
			RectTransform rect = m_maskImg.AddComponent<RectTransform>();
			Image img = m_maskImg.AddComponent<Image>();
			img.color = new Color(1, 1, 1, 0.01f);

			ExtendFuncHelper.SetUILocation(rect, UIManager.GetLayer(LayerType.Chat), 0, 0);
			rect.anchorMin = new Vector2(0, 0);
			rect.anchorMax = new Vector2(1, 1);
			rect.sizeDelta = new Vector2(0, 0);
			m_maskImg.AddComponent<SortingOrderRenderer>();
			SortingOrderRenderer.RebuildAll();
		}
		ExtendFuncHelper.TrySetActive(m_maskImg, true);
		TimerManager.SetTimeOut(30, DelMask);
	}

	/// <summary>
	/// Only hides the mask, keeping it for reuse; DestroyMask removes it.
	/// </summary>
	private void DelMask()
    {
		if (m_maskImg != null && m_maskImg.activeInHierarchy)
        {
			ExtendFuncHelper.TrySetActive(m_maskImg, false);
		}
    }
	private void DestroyMask()
	{
		MonoBehaviour.Destroy(m_maskImg);
		m_maskImg = null;
	}



	/// <summary>
	/// Each slot is checked against every returned item, so a slot is added once per match and the
	/// list follows slot order, not draw order. The first match becomes turnIndex and indexCount
	/// counts the stops that follow. Setting turning and resetting turnCount last hands control to
	/// Update.
	/// </summary>
	private void showItemTurning()
	{
		AddMask();

		turnIndexList.Clear();

		turnItems = itemLotteryList.ToArray();
		for (int i = 0, length = turnItems.Length; i < length; ++i)
		{
			foreach (var item in lotteryInfo.items)
			{
				if (turnItems[i].isFitItemId(item.ID, item.cnt))
				{
					turnIndexList.Add(i);
				}
			}
		}
		turnIndex = turnIndexList[0];
		turnIndexList.RemoveAt(0);
		indexCount = turnIndexList.Count;
		turnSlow1 = false;
		turnSlow2 = false;
		turnSpace = 3;
		turnClick = 0;

		turning = true;
		turnCount = 0;
	}
	private void turnEndDeal()
	{
		DelMask();
		turnIndex = -1;
		// Clearing turning re-enables the draw and tab handlers.
		turning = false;
		turnItems = null;
		ShowLotteryResult(lotteryInfo);
		VisibleLotteryBtn(true);
	}

	private void ShowLotteryResult(toc_player_new_lottery data)
    {
        UIManager.PopPanel<PanelLotterShowReward>(new object[] { lotteryInfo.lottery_type, lotteryInfo.time, lotteryInfo.items }, true, this);
    }

    private void Toc_player_exchange_points(toc_player_exchange_points data)
    {
        List<CDItemData> array = new List<CDItemData>();

        for (int i = 0, length = data.item_list.Length; i < length; ++i)
        {
            p_item_info_toc itemInfo = data.item_list[i];
            CDItemData item = new CDItemData(itemInfo.item_id);
            item.sdata.item_cnt = itemInfo.item_cnt;
            item.extend = itemInfo.item_id;

            // Items unknown to ItemDataManager are left out of the display list; the panel also
            // gets the manager's record of recently added items.
            var t = ItemDataManager.GetItem(itemInfo.item_id);
            if (t != null)
            {
                array.Add(item);
            }
        }

        UIManager.PopPanel<PanelGetItemSimple>(new object[] { array.ToArray(), null, null, -1, ItemDataManager.item_added_temp_record.value.ToArray(), 0, 1 }, true, this);
    }

}
