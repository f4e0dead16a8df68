/*
 * Gold variant of the resource-guide panel: PanelGetRune's grid filled with type 1 guide rows,
 * plus a weekly gold progress readout and a tip button that shows the gold rule text.
 */
using System;
using 졶;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class PanelGetGold:PanelGetRune
{
    private Slider Slider;
    private Text txt_getNum;
    private Image tipBtn;
    public PanelGetGold()
    {
        SetPanelPrefabPath("getGold");
    }

    public override void Init()
    {
        // base.Init creates grid, which OnShow fills.
        base.Init();
        Slider = m_tran.Find("info/Slider").GetComponent<Slider>();
        txt_getNum = m_tran.Find("info/txt_getNum").GetComponent<Text>();
        tipBtn = m_tran.Find("info/tipBtn").GetComponent<Image>();
    }

    public override void InitEvent()
    {
        젒.Get(tipBtn.gameObject).졶(new 젒.ep(tipBtnClick));
    }

    void tipBtnClick(GameObject target,PointerEventData eventData)
    {
        ConfigRuleIntro config = ConfigManager.GetConfig<ConfigRuleIntro>();
        ConfigRuleIntroLine line = config.GetLine("resource_guide_get_gold");
        if (line != null)
        {
            // Content holds line breaks as a backslash followed by n; Replace turns them into real
            // newlines. A missing rule line shows nothing.
            UIManager.ShowTipMulTextPanel(line.Content.Replace("\\n", "\n"), line.Title, 610, 440);
        }
    }


    public override void OnShow()
    {
        grid.Data = ConfigManager.GetConfig<ConfigResourceGuide>().GetArrByType("1").ToArray();
        // Cap example: a misc maximum of 1000 plus a WeekCoinAdd of 200 gives 1200, so 300
        // received shows 300/1200 and a slider value of 0.25.
        int limit = ConfigMisc.GetInt("week_added_coin_max") + ConfigManager.GetConfig<ConfigCreditLimit>().GetLimitLine(젟.젮졎).WeekCoinAdd;
        txt_getNum.text = string.Format("Gold received from battles this week: <color=#ffff00>{0}/{1}</color>", 젟.젮종.week_added_coin, limit);
        Slider.value = (float)젟.젮종.week_added_coin / limit;
    }
   

}
