/*
 * Runs the chip lottery screen. Init reads four costs and the free interval from
 * ConfigRuneLotteryCost and labels the price icons, and OnShow asks the server for lottery info.
 * The info reply fills the guarantee counters and the free-draw countdown, which Update then ticks
 * down each frame. Buy buttons send a lottery request, and diamond draws go through a confirm
 * dialog first. The draw reply plays an effect, then shows the won items.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelRuneLottery : BasePanel
{
    private Text m_timesForLowRune;

    private Text m_timesForHighRune;

    private Text m_timeForFreeTimes;

    private Text rune_lottery_spend1;
    private Text rune_lottery_spend2;
    private Text rune_lottery_spend3;
    private Text rune_lottery_spend4;
    private GameObject btnGlodOneTimes;

    private GameObject btnGlodFiveTimes;

    private GameObject btnCashOneTimes;

    private GameObject btnCashFiveTimes;

    private int rune_lottery_1;
    private int rune_lottery_2;
    private int rune_lottery_3;
    private int rune_lottery_4;
    /// <summary>
    /// Seconds left until the next free diamond draw; at or below zero the single diamond draw
    /// costs nothing.
    /// </summary>
    private float nextFreeTime;
    private float freeTimeCount;
    private int _timer;

    public PanelRuneLottery()
    {
        SetPanelPrefabPath("UI/Rune/PanelRuneLottery");
        AddPreLoadRes("UI/Rune/PanelRuneLottery", EResType.UI);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        AddPreLoadRes("Atlas/Rune", EResType.Atlas);
        AddPreLoadRes("Effect/UI4_choujiang_mingwen", EResType.UIEffect);
    }

    public override void Init()
    {
        rune_lottery_1 = ConfigManager.GetConfig<ConfigRuneLotteryCost>().GetLine(1).Cost;
        rune_lottery_2 = ConfigManager.GetConfig<ConfigRuneLotteryCost>().GetLine(2).Cost;
        rune_lottery_3 = ConfigManager.GetConfig<ConfigRuneLotteryCost>().GetLine(3).Cost;
        rune_lottery_4 = ConfigManager.GetConfig<ConfigRuneLotteryCost>().GetLine(4).Cost;
        freeTimeCount = ConfigManager.GetConfig<ConfigRuneLotteryCost>().GetLine(3).FreeInterval;

        m_timesForLowRune = m_tran.Find("TimesForLowRune").GetComponent<Text>();
        m_timesForHighRune = m_tran.Find("TimesForHighRune").GetComponent<Text>();
        m_timeForFreeTimes = m_tran.Find("TimeForFree").GetComponent<Text>();

        m_tran.Find("iconForOne/Text").GetComponent<Text>().text = rune_lottery_1.ToString();
        m_tran.Find("iconForFive/Text").GetComponent<Text>().text = rune_lottery_2.ToString();
        m_tran.Find("icon3/Text").GetComponent<Text>().text = rune_lottery_3.ToString();
        m_tran.Find("icon4/Text").GetComponent<Text>().text = rune_lottery_4.ToString();

        btnGlodOneTimes = m_tran.Find("btnGlodOneTimes").gameObject;

        btnGlodFiveTimes = m_tran.Find("btnGlodFiveTimes").gameObject;

        btnCashOneTimes = m_tran.Find("btnCashOneTimes").gameObject;

        btnCashFiveTimes = m_tran.Find("btnCashFiveTimes").gameObject;
    }

    public override void InitEvent()
    {
        // With no parameter the back button returns to PanelRune; with "mall" as the first
        // parameter it reopens PanelMall on its current tab.
        m_tran.Find("btnback").gameObject.Click(delegate
        {
            if (!HasParams(1))
            {
                UIManager.ShowPanel<PanelRune>();
                return;
            }
            if (m_params[0] == "mall")
            {
                UIManager.ShowPanel<PanelMall>(new object[] { PanelMall.nowtab });
            }
        });
        btnGlodOneTimes.Click(BuyRune);
        btnGlodFiveTimes.Click(BuyRune);
        btnCashOneTimes.Click(BuyRune);
        btnCashFiveTimes.Click(BuyRune);
        AddEventListener("ui_bubble_change", UpdateBubble);
    }

    private void UpdateBubble()
    {
        GameCore.BubbleManager.ShowBubble("RuneLotteryForFree", btnCashOneTimes.transform);
    }

    private void BuyRune(GameObject target, PointerEventData data)
    {
        int id = 0;
        // Request ids follow the button names: 1 and 2 are the gold single and five draws, and 3
        // and 4 the diamond ones, matching the cost lines read in Init. Any other name leaves id
        // 0, which takes the direct-send branch.
        switch (target.name)
        {
            case "btnGlodOneTimes":
                id = 1;
                break;
            case "btnGlodFiveTimes":
                id = 2;
                break;
            case "btnCashOneTimes":
                id = 3;
                break;
            case "btnCashFiveTimes":
                id = 4;
                break;
        }
        if (id == 3 || id == 4)
        {
            int money = 0;
            if (id == 3)
            {
                // While the countdown is at or below zero, the confirm dialog offers the single
                // diamond draw at a price of 0.
                money = nextFreeTime <= 0 ? 0 : rune_lottery_3;
            }
            else
            {
                money = rune_lottery_4;
            }
            // Diamond draws are sent only after confirmation; the closure captures id so the
            // request matches the clicked button.
            PanelConfirm.Open(money, delegate
            {
                NetClient.Send(new tos_player_rune_lottery { id = id });
            }, EnumMoneyType.DIAMOND);
        }
        else
        {
            NetClient.Send(new tos_player_rune_lottery { id = id });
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
        NetClient.Send(new tos_player_rune_lottery_info());
    }

    public override void Update()
    {
        // Counts down only while time remains, showing whole seconds before subtracting the frame
        // delta. Once the countdown reaches zero the text stays as last written.
        if (nextFreeTime > 0)
        {
            m_timeForFreeTimes.text = TimeUtil.FormatTime((int)nextFreeTime, 3, false);
            nextFreeTime -= Time.deltaTime;
        }
    }

    private void Toc_player_rune_lottery_info(toc_player_rune_lottery_info toc)
    {
        // Both guarantees count down from five purchases: with coin_time 2 the text reads 3 more
        // times.
        m_timesForLowRune.text = string.Format("Continue to buy {0} times and have a 100% chance to get Lv.2-3 chips", (5 - toc.coin_time));
        m_timesForHighRune.text = string.Format("Continue to buy {0} times and have a 100% chance to get Lv.4-5 chips", (5 - toc.diamond_time));
        // Remaining seconds = last free draw timestamp + interval hours × 3600 − now. For example,
        // a 24-hour interval and a free draw 80000 s ago leave 86400 − 80000 = 6400 s.
        nextFreeTime = (toc.diamond_free_time + freeTimeCount * 3600) - TimeUtil.GetNowTimeStamp();
        // When the free draw is available the bubble is turned on, the button reads "Free" and the
        // timer shows zero. Otherwise the bubble is cleared and the paid label returns.
        if (nextFreeTime <= 0)
        {
            GameCore.BubbleManager.SetBubble("RuneLotteryForFree", true, true);
            btnCashOneTimes.transform.Find("Text").GetComponent<Text>().text = "Free";
            m_timeForFreeTimes.text = "00:00:00";
        }
        else
        {
            GameCore.BubbleManager.SetBubble("RuneLotteryForFree", false, true);
            btnCashOneTimes.transform.Find("Text").GetComponent<Text>().text = "Buy once";
        }
    }

    private void VisibleBtn(bool isVisible)
    {
        ExtendFuncHelper.TrySetActive(btnCashFiveTimes.gameObject, isVisible);
        ExtendFuncHelper.TrySetActive(btnCashOneTimes.gameObject, isVisible);
        ExtendFuncHelper.TrySetActive(btnGlodFiveTimes.gameObject, isVisible);
        ExtendFuncHelper.TrySetActive(btnGlodOneTimes.gameObject, isVisible);
    }

    private void Toc_player_rune_lottery(toc_player_rune_lottery data)
    {
        // The buttons stay hidden, and so unclickable, for the whole effect and reappear in its
        // callback. The info request goes out at once, so counters and free state refresh while
        // the effect plays.
        VisibleBtn(false);
        NetClient.Send(new tos_player_rune_lottery_info());
        List<CDItemData> temp = new List<CDItemData>();
        m_tran.Find("box").GetComponent<Image>().enabled = false;
        // Builds one display entry per won item with its count. Items missing from ItemDataManager
        // are skipped, and the rest are renamed to show the rune's RareType as a level.
        for (int i = 0, len = data.items.Length; i < len; i++)
        {
            var item = data.items[i];
            var cd = new CDItemData(item.ID);
            cd.sdata.item_cnt = item.cnt;
            cd.extend = item.ID;
            var confi = ItemDataManager.GetItem(item.ID);
            if (confi == null)
                continue;
            cd.overrideName = string.Format("{0}(Lv.{1})", confi.DispName, (confi as ConfigItemRuneLine).RareType);
            temp.Add(cd);
        }
        SoundManager.Instance.PlayUISound("background/system/rune1");
        // The box image is hidden during the 3.8 s effect. The callback restores it, plays the
        // second sound, shows the buttons and pops PanelGetItemSimple with the collected items and
        // ItemDataManager's temporary added-item record.
        UIEffect.ShowEffect(m_tran.Find("box"), "UI4_choujiang_mingwen", 3.8f, delegate (object obj)
        {
            SoundManager.Instance.PlayUISound("background/system/rune2");
            m_tran.Find("box").GetComponent<Image>().enabled = true;
            VisibleBtn(true);
            UIManager.PopPanel<PanelGetItemSimple>(new object[] { temp.ToArray(), null, null, -1, ItemDataManager.item_added_temp_record.value.ToArray(), 0, 1 }, true, this, false, LayerType.POP, true, 0.5f);
        }, null);
    }
}
