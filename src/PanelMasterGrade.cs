/*
 * Shows the master rank grade screen: point-range labels per grade, the player's points, a claim
 * button and a rule button. Init caches the child components and the grade config and fills the
 * range labels once; OnShow reads the daily point cap used by updateTodayPoint. setDrawBtnStatus
 * switches the claim button between a clickable normal look and a grayed one with one of two
 * captions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

public class PanelMasterGrade : BasePanel
{
    private Transform m_btnDraw;
    Text m_curPointTxt;
    Text m_nextPointTxt;
    private Transform m_pointSpaceText;//积分空间文字

    Transform m_pointNameText;
    Image m_mineGradeIconImg;
    Image m_mineGradeNaemImg;

    Image m_giftImg;
    private int gradeId = 0;
    private int point = 0;
    private bool isDraw = false;
    private GameObject m_btnRule;
    private int m_score;
    private ConfigMasterRankGrade m_configMasterRankGrade;

    private Text m_todayPointTxt;//今日积分



    public PanelMasterGrade()
    {
        SetPanelPrefabPath("UI/Master/PanelMasterGrade");
        AddPreLoadRes("UI/Master/PanelMasterGrade", EResType.UI);
        AddPreLoadRes("Atlas/Master", EResType.Atlas);
    }

    public override void Init()
    {
        m_btnDraw = m_tran.Find("leftInfoFrame/BtnDraw");
        m_curPointTxt = m_tran.Find("minePointFrame/curPointTxt").GetComponent<Text>();
        m_nextPointTxt = m_tran.Find("minePointFrame/nextPointTxt").GetComponent<Text>();
        m_pointSpaceText = m_tran.Find("gradeInfoFrame/PointTxt");
        m_pointNameText = m_tran.Find("gradeInfoFrame/TextList");
        m_todayPointTxt = m_tran.Find("minePointFrame/todayPointTxt").GetComponent<Text>();

        m_mineGradeIconImg = m_tran.Find("leftInfoFrame/iconImg").GetComponent<Image>();
        m_mineGradeNaemImg = m_tran.Find("leftInfoFrame/nameImg").GetComponent<Image>();
        m_giftImg = m_tran.Find("leftInfoFrame/gifBox").GetComponent<Image>();

        m_configMasterRankGrade = ConfigManager.GetConfig<ConfigMasterRankGrade>();

        m_btnRule = m_tran.Find("rulebutton").gameObject;
        initPointRankGrade();
    }

    /// <summary>
    /// isNormal true enables the Button component, uses the normal shader and captions Claim; false
    /// disables it, grays it and captions Can't claim when isNoGift is set, Claimed otherwise.
    /// isDraw is stored as the opposite of isNormal.
    /// </summary>
    public void setDrawBtnStatus(bool isNormal, bool isNoGift = false)
    {
        isDraw = !isNormal;
        m_btnDraw.GetComponent<Button>().enabled = isNormal;
        Text txt = m_btnDraw.FindChild("Text").GetComponent<Text>();
        if (isNormal)
        {
            Util.SetNormalShader(m_btnDraw);
            txt.text = "Claim";
        }
        else
        {
            Util.SetGrayShader(m_btnDraw);
            if (isNoGift)
            {
                txt.text = "Can't claim";
            }
            else
            {
                txt.text = "Claimed";
            }
        }
    }

    private void initPointRankGrade()
    {
        int startIndex = 0;
        ConfigMasterRankGradeLine cfgMRGLine = m_configMasterRankGrade.GetLine(1);
        startIndex = cfgMRGLine.Score + 1;
        // At most five slots are filled; a missing label, Text component or config line skips the
        // slot, and a missing line leaves the lower bound unchanged for the next slot.
        for (int i = 1; i <= 5; i++)//最多显示五个等级
        {
            Transform txTran = m_pointSpaceText.FindChild("pointTxt" + i);
            if (txTran != null)
            {
                Text txt = txTran.GetComponent<Text>();
                if (txt != null)
                {
                    cfgMRGLine = m_configMasterRankGrade.GetLine(i + 1);
                    if (cfgMRGLine != null)
                    {
                        txt.text = startIndex + "-" + cfgMRGLine.Score;
                        startIndex = cfgMRGLine.Score + 1;
                        Image img = m_pointNameText.FindChild("text" + i).GetComponent<Image>();
                        // The name image for each slot comes from the Common2 atlas by the grade
                        // line's Id.
                        img.SetSprite(ResourceManager.LoadSprite("Common2", "name" + cfgMRGLine.Id));
                    }
                }
            }
        }
    }

    public override void Update()
    {

    }

    public override void InitEvent()
    {
        UIEventListener.Get(m_btnDraw).onClick = OnClickBtnDraw;
        UIEventListener.Get(m_btnRule).onClick = onClickBtnRule;
    }

    private void onClickBtnRule(GameObject target, PointerEventData eventData)
    {
        UIManager.PopRulePanel("masterGrade");
    }
    private void OnClickBtnDraw(GameObject target, PointerEventData eventData)
    {

    }

    public override void OnShow()
    {
        m_score = ConfigMisc.GetInt("master_score_daily_max");
    }

    private void updateTodayPoint(int point)
    {
        // Formats as today's points over the cap read in OnShow, e.g. 30 with a cap of 100 gives
        // 30/100.
        m_todayPointTxt.text = point + "/" + m_score;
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
}
