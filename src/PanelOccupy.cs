/*
 * Drives an in-battle HUD for objective modes. It shows a capture bar for a single control point,
 * or, when the rule model is AD, a row of up to two attack or defence targets plus an optional
 * cart, with a countdown, objective text and a ranked competition strip. Init finds every control
 * by path, and in AD mode InitADOccupyUI builds the target row; InitEvent then binds battle events
 * to GameInit and UpdateDesc, which redraw the text and layout. Each frame Update reads the shared
 * OwPlayModel and the BattleDataCenter singleton, resets four visibility flags, lets the check
 * methods raise them and then applies them. Three change-guarded properties hold the loop sounds,
 * and OnHide and OnDestroy switch them off.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Derives from PanelPlayModelBase, overriding its game-state hooks and OnGameScoreChange, and
/// calls the base version first in each override.
/// </summary>
public class PanelOccupy: PanelPlayModelBase
{
    private const string ICON_YES = "icon_yes";


    /// <summary>
    /// Fields ending in 1 and 2 belong to OccupyTarget1 and OccupyTarget2 in the AttackDefense row.
    /// They stay null unless InitADOccupyUI ran, so only AD-mode paths touch them, apart from the
    /// two max-rate markers that Init also looks up.
    /// </summary>
    private Image img_lock1;
    private Image img_icon1;
    private Image img_lock2;
    private Image img_icon2;
    private Image img_process1;
    private Image img_process2;
    private Image img_process1Bg;
    private Image img_process2Bg;
    private Image img_process1MaxRate;
    private Image img_process2MaxRate;
    private Text  txtADDesc;
    private Text  txtTime;
    /// <summary>
    /// The countdown box and the target tip are alternatives: UpdateDesc and UpdateOccupyPointRate
    /// show one or the other depending on IsAttackRankType, and both stay hidden while the overtime
    /// bar is up.
    /// </summary>
    private GameObject ADTimeObj;
    private GameObject ADTargetTipsObj;
    private Text  txtADTarget;
    private Text  txt_num1;
    private Text  txt_num2;
    private GameObject myNum1;
    private GameObject myNum2;
    private GameObject  attackDefenseGo;
    private GameObject  finish1Go;
    private GameObject  finish2Go;

    /// <summary>
    /// Ranked competition strip with one attack and one defence column, each holding a score, time,
    /// best rate and background; UpdateView fills the scores and backgrounds, and
    /// UpdateOccupyPointRate writes the live time and best rate.
    /// </summary>
    private GameObject m_competitionObj;
    private GameObject m_competitionAtkObj;
    private Text m_competitionAtkScore;
    private Text m_competitionAtkTime;
    private Text m_competitionAtkMaxRate;
    private Image m_competitionAtkbg;

    private GameObject m_competitionDefObj;
    private Text m_competitionDefScore;
    private Text m_competitionDefTime;
    private Text m_competitionDefMaxRate;
    private Image m_competitionDefbg;

    private GameObject m_point1;
    private GameObject m_point2;
    private GameObject m_carPoint;

    /// <summary>
    /// UpdatePointShowState rewrites its spacing and alignment to switch between the point layout
    /// and the cart layout.
    /// </summary>
    private HorizontalLayoutGroup layoutGroup;

    /// <summary>
    /// Number of targets in the AD row, read from GetTargetPointNum; UpdatePointShowState only
    /// tells 1 apart from any other value.
    /// </summary>
    private float m_pointNum = 1;

    /// <summary>
    /// Added to the cart target only when the model reports a cart objective.
    /// </summary>
    private ADCarOccupy m_carOccupy;

    //camp infos
    public class scoreItem : ItemRender
    {
        Image m_point;
        /// <summary>
        /// Caches the Image on the item's own transform; SetSpriteCamp writes into it, so Awake has
        /// to run before any data is set.
        /// </summary>
        public override void Awake()
        {
            m_point = m_tran.GetComponent<Image>();
        }

        protected override void OnSetData(object data)
        {
            // Expects a boxed int; OnGameScoreChange fills the grids with 0, 1 or 2, and a boxed
            // value of any other type makes this cast throw InvalidCastException.
            int _camp = (int)data;
            SetSpriteCamp( _camp);
        }
        
        /// <summary>
        /// Maps 0 to the white circle, 1 to the blue camp sprite and 2 to the red one; any other
        /// value leaves the current sprite in place. A local row with three slots and two wins
        /// holds 1,1,0 and shows two blue dots and one white.
        /// </summary>
        public void SetSpriteCamp(int camp = 0)
        {
            if (camp == 0)
            {
                
                ExtendFuncHelper.SetSprite(m_point, ResourceManager.LoadSprite("Battle2", "whitecircle"), "");
            }
            if (camp == 1)
            {
                ExtendFuncHelper.SetSprite(m_point, ResourceManager.LoadSprite("Battle2", "BlueCamp"), "");
            }
            if (camp == 2)
            {
                ExtendFuncHelper.SetSprite(m_point, ResourceManager.LoadSprite("Battle2", "RedCamp"), "");
            }
        }
    }

    /// <summary>
    /// Registers the prefab and the UI and atlas resources to preload, plus PanelAttackCd, which
    /// Init later adds as a group view and OnShow shows outside AD mode.
    /// </summary>
    public PanelOccupy()
    {
        this.SetPanelPrefabPath("UI/Occupy/PanelOccupy");
        this.AddPreLoadRes("UI/Occupy/PanelOccupy", EResType.UI);
        this.AddPreLoadRes("Atlas/Occupy", EResType.Atlas);
        this.AddPreLoadPanel<PanelAttackCd>();
    }

    /// <summary>
    /// Runs from Init only in AD mode, after m_gameOwPlayModel is set, because it reads the model
    /// directly. Besides caching the row's controls, it hides AttackCD, shows the row and the
    /// countdown, and stores the target count.
    /// </summary>
    void InitADOccupyUI()
    {
        attackDefenseGo = m_tran.Find("AttackDefense").gameObject;
        m_point1 = m_tran.Find("AttackDefense/OccupyTarget1").gameObject;
        m_point2 = m_tran.Find("AttackDefense/OccupyTarget2").gameObject;
        m_carPoint = m_tran.Find("AttackDefense/OccupyTarget3").gameObject;
        layoutGroup = attackDefenseGo.GetComponent<HorizontalLayoutGroup>();


        txt_num1 = m_tran.Find("AttackDefense/OccupyTarget1/MyNum/Text").GetComponent<Text>();
        txt_num2 = m_tran.Find("AttackDefense/OccupyTarget2/MyNum/Text").GetComponent<Text>();

        finish1Go = m_tran.Find("AttackDefense/OccupyTarget1/finish").gameObject;
        finish2Go = m_tran.Find("AttackDefense/OccupyTarget2/finish").gameObject;

        myNum1 = m_tran.Find("AttackDefense/OccupyTarget1/MyNum").gameObject;
        myNum2 = m_tran.Find("AttackDefense/OccupyTarget2/MyNum").gameObject;


        img_lock1 =  m_tran.Find("AttackDefense/OccupyTarget1/Lock").GetComponent<Image>();
        img_icon1 = m_tran.Find("AttackDefense/OccupyTarget1/Icon").GetComponent<Image>();
        img_process1 = m_tran.Find("AttackDefense/OccupyTarget1/OccupyRate").GetComponent<Image>();
        img_process1Bg = m_tran.Find("AttackDefense/OccupyTarget1/OccupyRateBg").GetComponent<Image>();
        img_process1MaxRate = m_tran.Find("AttackDefense/OccupyTarget1/OccupyRate/rateS").GetComponent<Image>();


        img_process2MaxRate = m_tran.Find("AttackDefense/OccupyTarget2/OccupyRate/rateS").GetComponent<Image>();

        img_lock2 = m_tran.Find("AttackDefense/OccupyTarget2/Lock").GetComponent<Image>();
        img_icon2 = m_tran.Find("AttackDefense/OccupyTarget2/Icon").GetComponent<Image>();
        img_process2 = m_tran.Find("AttackDefense/OccupyTarget2/OccupyRate").GetComponent<Image>();
        img_process2Bg = m_tran.Find("AttackDefense/OccupyTarget2/OccupyRateBg").GetComponent<Image>();

        txtADDesc = m_tran.Find("ADCdTips/txtAdDesc").GetComponent<Text>();
        txtTime = m_tran.Find("ADCdTips/txtTime").GetComponent<Text>();
        ADTimeObj = m_tran.Find("ADCdTips").gameObject;

        ADTargetTipsObj = m_tran.Find("ADTargetTips").gameObject;
        txtADTarget = m_tran.Find("ADTargetTips/txtAdTarget").GetComponent<Text>();

        //竞技点
        m_competitionObj = m_tran.Find("CompetitionObj").gameObject;

        m_competitionAtkObj = m_tran.Find("CompetitionObj/attack").gameObject;
        m_competitionAtkScore = m_tran.Find("CompetitionObj/attack/score").GetComponent<Text>();
        m_competitionAtkTime = m_tran.Find("CompetitionObj/attack/time").GetComponent<Text>();
        m_competitionAtkMaxRate = m_tran.Find("CompetitionObj/attack/rate").GetComponent<Text>();
        m_competitionAtkbg = m_tran.Find("CompetitionObj/attack/Image").GetComponent<Image>();
        
        m_competitionDefObj = m_tran.Find("CompetitionObj/defence").gameObject;
        m_competitionDefScore = m_tran.Find("CompetitionObj/defence/score").GetComponent<Text>();
        m_competitionDefTime = m_tran.Find("CompetitionObj/defence/time").GetComponent<Text>();
        m_competitionDefMaxRate = m_tran.Find("CompetitionObj/defence/rate").GetComponent<Text>();
        m_competitionDefbg = m_tran.Find("CompetitionObj/defence/Image").GetComponent<Image>();

        ExtendFuncHelper.TrySetActive(m_tran.Find("AttackCD").gameObject, false);
        ExtendFuncHelper.TrySetActive(attackDefenseGo, true);
        m_pointNum = m_gameOwPlayModel.GetTargetPointNum();
        ExtendFuncHelper.TrySetActive(ADTimeObj, true);
        // When the first target is already finished at setup time, icons and the competition strip
        // are drawn at once instead of waiting for an occupy event.
        if (m_gameOwPlayModel.firstTargetFinish)
            UpdateView();

        if (m_gameOwPlayModel.HasTargetPointCar())
        {
            m_carOccupy = m_carPoint.AddComponent<ADCarOccupy>();
            m_carOccupy.enabled = true;

            // Road data is created when no singleton exists and re-initialised when one does;
            // Update ticks it every frame while the singleton is present.
            if (RoadDataManager.singleton == null)
            {
                new RoadDataManager();
            }
            else
            {
                RoadDataManager.singleton.Init();
            }
        }
    }
    void SetRemainTime (float remain_time)
    {

    }

    //挑战和竞技模式的切换
    void UpdatePointShowState()
    {
        // Only AD mode has the layout group and the three point objects, so every other rule model
        // leaves the row untouched.
        if (m_gameOwPlayModel == null || m_gameOwPlayModel.curRuleModel != RuleModel.AD)
            return;

        // Before Begin, every point shows in its locked form and the cart is never shown.
        if (BattleDataCenter.singleton.gameState < GameState.Begin)
        {
           // Spacing 74 with centred children is the point layout; the 282 left-aligned layout
           // further down is used only when the cart follows the first point.
           layoutGroup.spacing = 74;
           layoutGroup.childAlignment = TextAnchor.MiddleCenter;
            if (m_pointNum == 1)
            {
                ExtendFuncHelper.TrySetActive(m_point1, true);
                ExtendFuncHelper.TrySetActive(m_point2, false);
                ExtendFuncHelper.TrySetActive(m_carPoint, false);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(m_point1, true);
                ExtendFuncHelper.TrySetActive(m_point2, true);
                ExtendFuncHelper.TrySetActive(m_carPoint, false);
            }
        }
        else
        {
            // After Begin, a single-target map shows either the cart or point 1, depending on the
            // first target's type.
            if (m_pointNum == 1 )
            {
                if (m_gameOwPlayModel.GetFirstPointType() == ADPointType.car)
                {
                    ExtendFuncHelper.TrySetActive(m_point1, false);
                    ExtendFuncHelper.TrySetActive(m_point2, false);
                    ExtendFuncHelper.TrySetActive(m_carPoint, true);
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(m_point1, true);
                    ExtendFuncHelper.TrySetActive(m_point2, false);
                    ExtendFuncHelper.TrySetActive(m_carPoint, false);
                }
            }
            else
            {
                if (m_gameOwPlayModel.GetFirstPointType() == ADPointType.car )
                {

                }
                else
                {
                    ExtendFuncHelper.TrySetActive(m_point1, true);
                    // With two targets and a point first: if the current target is the cart, the
                    // cart takes the second slot and the wider left-aligned spacing positions it.
                    // For example, m_pointNum 2 with a car as the current type leaves point1 and
                    // the cart visible and point2 hidden.
                    if (m_gameOwPlayModel.GetCurPointType() == ADPointType.car)
                    {
                        layoutGroup.spacing = 282;
                        layoutGroup.childAlignment = TextAnchor.MiddleLeft;
                        ExtendFuncHelper.TrySetActive(m_point2, false);
                        ExtendFuncHelper.TrySetActive(m_carPoint, true);
                    }
                    else
                    {
                        layoutGroup.spacing = 74;
                        layoutGroup.childAlignment = TextAnchor.MiddleCenter;
                        ExtendFuncHelper.TrySetActive(m_point2, true);
                        ExtendFuncHelper.TrySetActive(m_carPoint, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handler for the round init, start and play events and the game-state event; each of them
    /// simply redraws through UpdateDesc.
    /// </summary>
    public void GameInit()
    {
        UpdateDesc();
    }
    /// <summary>
    /// Full redraw of the AD row and its texts. It resets the icons through UpdateView, redraws
    /// progress, then decides which tip object shows and writes the objective wording.
    /// bool_pb_TimeAdd still holds the overtime flag from the last Update, so both tips stay hidden
    /// while overtime shows.
    /// </summary>
    void UpdateDesc()
    {
        if (m_gameOwPlayModel == null || m_gameOwPlayModel.curRuleModel != RuleModel.AD)
            return;

        UpdateView();
        UpdateOccupyPointRate();
        ExtendFuncHelper.TrySetActive(ADTargetTipsObj, false);
        ExtendFuncHelper.TrySetActive(ADTimeObj, !bool_pb_TimeAdd);

        UpdatePointShowState();
        // Exactly at Begin only the ready line is written; the following branch covers every state
        // after Begin.
        if (BattleDataCenter.singleton.gameState == GameState.Begin)
        {
            if (m_gameOwPlayModel.IsMyTeamAttack)
                txtADDesc.text = "Ready to attack";
            else
                txtADDesc.text = "Ready to defend";
        }
        else if (BattleDataCenter.singleton.gameState >= GameState.Begin)
        {
            // In the ranked attack type the target tip replaces the countdown; in other types the
            // countdown shows and the tip is hidden.
            if (m_gameOwPlayModel.IsAttackRankType())
            {
                ExtendFuncHelper.TrySetActive(ADTargetTipsObj, !bool_pb_TimeAdd);
                ExtendFuncHelper.TrySetActive(ADTimeObj, false);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(ADTargetTipsObj, false);
                ExtendFuncHelper.TrySetActive(ADTimeObj, !bool_pb_TimeAdd);
            }
            if (m_gameOwPlayModel.IsMyTeamAttack)
            {
                // For point targets the target name is appended straight after the fixed words
                // with no separator; cart targets use fixed escort or stop wording instead.
                if (m_gameOwPlayModel.GetCurPointType() == ADPointType.point)
                {
                    txtADDesc.text = "Attack Objective" + m_gameOwPlayModel.curTargetPointName;
                    txtADTarget.text = "Attack Objective" + m_gameOwPlayModel.curTargetPointName;
                }
                else
                {
                    txtADDesc.text = "Escort carry target";
                    txtADTarget.text = "Escort carry target";
                }
            }
            else
            {
                if (m_gameOwPlayModel.GetCurPointType() == ADPointType.point)
                {
                    txtADDesc.text = "Defend Objective" + m_gameOwPlayModel.curTargetPointName;
                    txtADTarget.text = "Defend Objective" + m_gameOwPlayModel.curTargetPointName;
                }
                else
                {
                    txtADDesc.text = "Stop carry target";
                    txtADTarget.text = "Stop carry target";
                }
            }
        }
    }

    /// <summary>
    /// Per-frame redraw of the AD row, called from Update in AD mode and from UpdateDesc. It writes
    /// the countdown, then picks one of four states: locked (before Begin or while
    /// attackCampWaitTime is positive), targetId 0, targetId 1, or any other targetId, which is
    /// drawn as the second target.
    /// </summary>
    void UpdateOccupyPointRate()
    {
        if (m_gameOwPlayModel == null)
            return;

        // Outside the ranked attack type, the countdown is re-shown every frame unless the
        // overtime bar is up.
        if (!m_gameOwPlayModel.IsAttackRankType())
        {
            ExtendFuncHelper.TrySetActive(ADTimeObj, !bool_pb_TimeAdd);
        }
        // RemainTime is truncated to whole seconds before formatting, so 75.9 is passed as 75.
        // Only the local team's competition column gets the time: attack when the local team
        // attacks, defence otherwise.
        if (m_gameOwPlayModel.RemainTime > 0 && !m_gameOwPlayModel.IsWaitingOtherPlayer())
        {
            txtTime.text =TimeUtil.FormatMSTime((int)m_gameOwPlayModel.RemainTime);
            if (BattleDataCenter.singleton.IsMyTeamAttack)
            {
                m_competitionAtkTime.text = TimeUtil.FormatMSTime((int)m_gameOwPlayModel.RemainTime);
            }
            else
            {
                m_competitionDefTime.text = TimeUtil.FormatMSTime((int)m_gameOwPlayModel.RemainTime);
            }
        }
        else
        { 
            // With no time left, or while waiting for other players, the main timer reads 0:00 and
            // both competition timers show a dash.
            txtTime.text = "0:00";  
            m_competitionAtkTime.text = "-";
            m_competitionDefTime.text = "-";
        }

        // Before Begin, or while the attackers still wait, both targets show locked. The
        // early return skips all progress drawing.
        if (BattleDataCenter.singleton.gameState < GameState.Begin || m_gameOwPlayModel.attackCampWaitTime > 0)
        { 
            ExtendFuncHelper.TrySetActive(img_lock1.gameObject, true); 
            ExtendFuncHelper.TrySetActive(img_icon1.gameObject, false);
            ExtendFuncHelper.TrySetActive(img_process1.gameObject, false);
            ExtendFuncHelper.TrySetActive(img_process1Bg.gameObject, false);
            ExtendFuncHelper.TrySetActive(img_process1MaxRate.gameObject, false);
            ExtendFuncHelper.TrySetActive(img_process2MaxRate.gameObject, false);

            ExtendFuncHelper.TrySetActive(img_lock2.gameObject, true);
          
            ExtendFuncHelper.TrySetActive(img_icon2.gameObject, false);
            ExtendFuncHelper.TrySetActive(img_process2.gameObject, false);
            ExtendFuncHelper.TrySetActive(img_process2Bg.gameObject, false);
            ExtendFuncHelper.TrySetActive(finish1Go, false);
            ExtendFuncHelper.TrySetActive(finish2Go, false);
            return;
        }

        // In the ranked attack type the target tip is shown here as well, again only while no
        // overtime bar is up.
        if (m_gameOwPlayModel.IsAttackRankType())
        {
            ExtendFuncHelper.TrySetActive(ADTargetTipsObj, !bool_pb_TimeAdd);
        }

        // targetId 0 means no active target: both targets are locked as in the block above, but
        // the progress backgrounds keep their current state.
        if (m_gameOwPlayModel.targetId == 0)
        {
            ExtendFuncHelper.TrySetActive(img_lock1.gameObject, true);
            ExtendFuncHelper.TrySetActive(img_icon1.gameObject, false);
            ExtendFuncHelper.TrySetActive(img_process1.gameObject, false);
            ExtendFuncHelper.TrySetActive(img_process1MaxRate.gameObject, false);
            ExtendFuncHelper.TrySetActive(img_process2MaxRate.gameObject, false);

            ExtendFuncHelper.TrySetActive(img_lock2.gameObject, true);
            
            ExtendFuncHelper.TrySetActive(img_icon2.gameObject, false);
            ExtendFuncHelper.TrySetActive(img_process2.gameObject, false);
            ExtendFuncHelper.TrySetActive(finish1Go, false);
            ExtendFuncHelper.TrySetActive(finish2Go, false);
        }
        else if (m_gameOwPlayModel.targetId == 1)
        {
            // The progress image shows once there is progress, attackers are on the point, or last
            // round's best result was on this target. The marker is a child of the progress image,
            // so this keeps it visible.
            if (m_gameOwPlayModel.occupyRate > 0 || m_gameOwPlayModel.atackTeamNum > 0 || (BattleDataCenter.singleton.lastRoundMaxTargertId == 1))
            {
                ExtendFuncHelper.TrySetActive(img_process1.gameObject, true);
                ExtendFuncHelper.TrySetActive(img_process1Bg.gameObject, true);
                // The best-progress marker from the previous round is shown only before
                // Play.
                if (BattleDataCenter.singleton.lastRoundMaxTargertId == 1 && BattleDataCenter.singleton.gameState < GameState.Play)
                    ExtendFuncHelper.TrySetActive(img_process1MaxRate.gameObject, true);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(img_process1.gameObject, false);
                ExtendFuncHelper.TrySetActive(img_process1Bg.gameObject, false);
            }
            ExtendFuncHelper.TrySetActive(img_process2.gameObject, false);
            ExtendFuncHelper.TrySetActive(img_process2Bg.gameObject, false);
            // occupyRate runs on a 0 to 100 scale, so a rate of 100 fills the image completely.
            img_process1.fillAmount = m_gameOwPlayModel.occupyRate / 100;
            // Only the local team's column shows the live best rate, formatted with one decimal.
            if (m_gameOwPlayModel.IsMyTeamAttack)
                m_competitionAtkMaxRate.text = string.Format("{0}%", m_gameOwPlayModel.maxOccupyRate.ToString("F1"));
            else
                m_competitionDefMaxRate.text = string.Format("{0}%", m_gameOwPlayModel.maxOccupyRate.ToString("F1"));

            ExtendFuncHelper.TrySetActive(img_lock1.gameObject, false);
            
            ExtendFuncHelper.TrySetActive(img_icon1.gameObject, true);
            ExtendFuncHelper.TrySetActive(img_lock2.gameObject, true);
            ExtendFuncHelper.TrySetActive(img_icon2.gameObject, false);

            // myNum1 shows the attacker count on target 1 and myNum2 is hidden; the second-target
            // branch mirrors this.
            if (m_gameOwPlayModel.atackTeamNum > 0)
            {
                ExtendFuncHelper.TrySetActive(myNum1, true);
                ExtendFuncHelper.TrySetActive(myNum2, false);
                txt_num1.text = m_gameOwPlayModel.atackTeamNum.ToString();
            }
            else
            {
                ExtendFuncHelper.TrySetActive(myNum1, false);
                ExtendFuncHelper.TrySetActive(myNum2, false);
            }
           
            // finish1Go is only hidden in this branch; the second-target branch shows it once the
            // first target is finished.
            if (!m_gameOwPlayModel.firstTargetFinish)
                ExtendFuncHelper.TrySetActive(finish1Go, false);
        }
        else
        {
            if (m_gameOwPlayModel.occupyRate > 0 || m_gameOwPlayModel.atackTeamNum > 0 || (BattleDataCenter.singleton.lastRoundMaxTargertId == 2))
            {
                ExtendFuncHelper.TrySetActive(img_process2.gameObject, true);
                ExtendFuncHelper.TrySetActive(img_process2Bg.gameObject, true);
                if (BattleDataCenter.singleton.lastRoundMaxTargertId == 2 && BattleDataCenter.singleton.gameState < GameState.Play)
                    ExtendFuncHelper.TrySetActive(img_process2MaxRate.gameObject, true);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(img_process2.gameObject, false);
                ExtendFuncHelper.TrySetActive(img_process2Bg.gameObject, false);
            }
            img_process2.fillAmount = m_gameOwPlayModel.occupyRate / 100;
            if (m_gameOwPlayModel.IsMyTeamAttack)
                m_competitionAtkMaxRate.text = String.Format("{0}%", m_gameOwPlayModel.maxOccupyRate.ToString("F1"));
            else
                m_competitionDefMaxRate.text = String.Format("{0}%", m_gameOwPlayModel.maxOccupyRate.ToString("F1"));

            // Once target 1 is finished, its progress is cleared and the finish marker takes the
            // place of both its lock and its icon.
            if (m_gameOwPlayModel.firstTargetFinish)
            {
                ExtendFuncHelper.TrySetActive(img_process1.gameObject, false);
                ExtendFuncHelper.TrySetActive(img_process1Bg.gameObject, false);
                img_process1.fillAmount = 0;
                ExtendFuncHelper.TrySetActive(img_lock1.gameObject, false);

                ExtendFuncHelper.TrySetActive(img_icon1.gameObject, true);
                ExtendFuncHelper.TrySetActive(img_icon1.gameObject, false);
                ExtendFuncHelper.TrySetActive(finish1Go, true);
                
            }
            else
            {
                ExtendFuncHelper.TrySetActive(finish1Go, false);
            }

            ExtendFuncHelper.TrySetActive(img_lock2.gameObject, false);
            
            ExtendFuncHelper.TrySetActive(img_icon2.gameObject, true);
            // A finished second target hides its icon and progress and shows finish2Go instead.
            if (m_gameOwPlayModel.secondTargetFinish)
            {
                ExtendFuncHelper.TrySetActive(img_icon2.gameObject, false);
                ExtendFuncHelper.TrySetActive(finish2Go, true);
                ExtendFuncHelper.TrySetActive(img_process2.gameObject, false);
                ExtendFuncHelper.TrySetActive(img_process2Bg.gameObject, false);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(finish2Go, false);
            }

            // Same counter logic as target 1, but the count goes into myNum2.
            if (m_gameOwPlayModel.atackTeamNum > 0)
            {
                ExtendFuncHelper.TrySetActive(myNum2, true);
                ExtendFuncHelper.TrySetActive(myNum1, false);
                txt_num2.text = m_gameOwPlayModel.atackTeamNum.ToString();
            }
            else
            {
                ExtendFuncHelper.TrySetActive(myNum1, false);
                ExtendFuncHelper.TrySetActive(myNum2, false);
            }
        }
    }

    /// <summary>
    /// Places the previous round's best-progress marker on target 1 or 2; any other type does
    /// nothing. The rate (0 to 100) becomes an angle of 360*rate/100 degrees counted back from 90,
    /// converted to radians by the pi/180 factor. The marker sits 51 units out at that angle,
    /// lowered by 5, and is rotated to 270 minus the same angle. For rate 25, ss is 0, so the
    /// position is (51, -5) and the z rotation is 180; for rate 0, the position is about (0, 46)
    /// and the rotation is 270.
    /// </summary>
    public void SetMaxRate( int type, float rate)
    {
        double ss = (90 - 360 * rate / 100) * 0.017453292519943295;
        float ppx = 51 * (float)(ss > 180 ? Math.Sin(ss) : Math.Cos(ss));
        float ppy = 51 * (float)(ss > 180 ? Math.Cos(ss) : Math.Sin(ss)) - 5;
        if (type == 1)
        {
            ExtendFuncHelper.TrySetActive(img_process1MaxRate.gameObject, true);
            img_process1MaxRate.transform.localEulerAngles = new UnityEngine.Vector3(0, 0, 270 - 360 * rate / 100);
            img_process1MaxRate.transform.localPosition = new UnityEngine.Vector3 (ppx, ppy, 0);
        }
        else if (type == 2)
        {
            ExtendFuncHelper.TrySetActive(img_process2MaxRate.gameObject, true);
            img_process2MaxRate.transform.localEulerAngles = new Vector3(0,0, 270 - 360 * rate / 100);
            img_process2MaxRate.transform.localPosition = new UnityEngine.Vector3(ppx, ppy, 0);
        }
    }

    /// <summary>
    /// Resets both targets to locked with empty fills, then picks the icon sprites by side: red
    /// when the local team attacks, blue when it defends. In the ranked attack type it also fills
    /// the competition strip; otherwise the strip is hidden.
    /// </summary>
    void UpdateView()
    {
        ExtendFuncHelper.TrySetActive(img_lock1.gameObject, true);
        ExtendFuncHelper.TrySetActive(img_icon1.gameObject, false);

        ExtendFuncHelper.TrySetActive(img_lock2.gameObject, true);
        ExtendFuncHelper.TrySetActive(img_icon2.gameObject, false);

        img_process2.fillAmount = 0;
        img_process1.fillAmount = 0;


        if (m_gameOwPlayModel.IsMyTeamAttack)
        {
            img_icon1.sprite = ResourceManager.LoadSprite("Occupy", "ad_point_a_red");
            img_icon2.sprite = ResourceManager.LoadSprite("Occupy", "ad_point_b_red");
        }
        else
        {
            img_icon1.sprite = ResourceManager.LoadSprite("Occupy", "ad_point_a_blue");
            img_icon2.sprite = ResourceManager.LoadSprite("Occupy", "ad_point_b_blue");
        }
        

        if (m_gameOwPlayModel.IsAttackRankType())
        {
            ExtendFuncHelper.TrySetActive(m_competitionObj, true);
            if (m_gameOwPlayModel.IsMyTeamAttack)
            {
                // The local side's column gets the highlighted background, and the opponent's time
                // shows a dash, because UpdateOccupyPointRate only writes the local side's time.
                m_competitionAtkbg.sprite = ResourceManager.LoadSprite("Occupy", "defence_bg");
                m_competitionDefbg.sprite = ResourceManager.LoadSprite("Occupy", "normal_bg1");
                m_competitionDefTime.text = "-";
                // If a previous round recorded a best target, the opponent's column shows that
                // rate and the local column starts at 0%; a last-round rate of 62.34 shows as
                // 62.3%.
                if (BattleDataCenter.singleton.lastRoundMaxTargertId > 0)
                {
                    m_competitionDefMaxRate.text = String.Format("{0}%",
                        BattleDataCenter.singleton.lastRoundMaxTargertRate.ToString("f1"));
                    m_competitionAtkMaxRate.text = String.Format("{0}%",0);
                }
            }
            else
            {
                m_competitionDefbg.sprite = ResourceManager.LoadSprite("Occupy", "attact_bg");
                m_competitionAtkbg.sprite = ResourceManager.LoadSprite("Occupy", "normal_bg");
                m_competitionAtkTime.text = "-";
                if (BattleDataCenter.singleton.lastRoundMaxTargertId > 0)
                {
                    m_competitionAtkMaxRate.text = String.Format("{0}%",
                        BattleDataCenter.singleton.lastRoundMaxTargertRate.ToString("f1"));
                    m_competitionDefMaxRate.text = String.Format("{0}%",0);
                }
            }

            // Uses the same last-round result to place the marker on target 1 or 2.
            if (BattleDataCenter.singleton.lastRoundMaxTargertId > 0)
            {
                SetMaxRate(BattleDataCenter.singleton.lastRoundMaxTargertId, BattleDataCenter.singleton.lastRoundMaxTargertRate);
            }
            // The attack score always holds the local team and the defence score the enemy,
            // whichever side is attacking.
            m_competitionAtkScore.text = BattleDataCenter.singleton.MyTeamScore().ToString();
            m_competitionDefScore.text = BattleDataCenter.singleton.EnemyTeamScore().ToString();
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_competitionObj, false);
        }
    }

    
        #region 时间值处理

        float MaxOverTime = 4f;



        #endregion


        #region 控制点数值

        int _myRate = -1;
        int _otherRate = -1;

        /// <summary>
        /// Default colour of the local rate text, (60, 223, 255) in 0 to 255 terms; used when the
        /// holder is not the local camp or there is no holder.
        /// </summary>
        Color myRateColor = new Color(60f / 255, 223 / 255f, 1);

        /// <summary>
        /// Starts or stops the OccupyLoading loop only when the value changes, so Update can assign
        /// it every frame without restarting the sound. IsPlay85 and IsPlayFight follow the same
        /// pattern with their own sounds.
        /// </summary>
        bool IsPlayOccupy
        {
            get { return _isPlayOccupy; }
            set
            {
                if (value != _isPlayOccupy)
                {
                    if (value)
                    {
                        SoundManager.Instance.PlayLoopUISound("OccupyLoading", AudioManager.FightSoundVolume);
                    }
                    else
                    {
                        SoundManager.Instance.StopUISound("OccupyLoading");
                    }

                    _isPlayOccupy = value;
                }
            }
        }
        /// <summary>
        /// Warning loop for a holder close to full control; CheckControlRate sets it at 85 and
        /// above.
        /// </summary>
        bool IsPlay85
        {
            get { return _isPlay85; }
            set
            {
                if (value != _isPlay85)
                {
                    if (value)
                    {
                        SoundManager.Instance.PlayLoopUISound("Occupy85", AudioManager.FightSoundVolume);
                    }
                    else
                    {
                        SoundManager.Instance.StopUISound("Occupy85");
                    }

                    _isPlay85 = value;
                }
            }
        }

        /// <summary>
        /// Loop that plays while more than one team stands in the point; CheckOccupyRate sets it.
        /// </summary>
        bool IsPlayFight
        {
            get { return _isPlayFight; }
            set
            {
                if (value != _isPlayFight)
                {
                    if (value)
                    {
                        SoundManager.Instance.PlayLoopUISound("OccupyFight", AudioManager.FightSoundVolume);
                    }
                    else
                    {
                        SoundManager.Instance.StopUISound("OccupyFight");
                    }

                    _isPlayFight = value;
                }
            }
        }

    #endregion

    //gameing.UI

    float waitAttackTime;
    float waitAttackAccumulator;
    float controlRateCD;
    /// <summary>
    /// False until OnGamePlay. It gates CheckOverTime and keeps the target drawn as locked in
    /// CheckUnlockTime.
    /// </summary>
    bool isInitFinish;
    bool isCenterTip;
    /// <summary>
    /// Set while the unlock countdown shows, so the unlocked tip and speech play once when the
    /// countdown ends.
    /// </summary>
    bool isWaitUnlock;
    /// <summary>
    /// rt_Bg moves between these two positions, 10 units apart: high during play, low at init and
    /// during overtime.
    /// </summary>
    Vector2 highPos;
    Vector2 lowPos;

    RectTransform rt_Bg;
    Image img_MyOccupyRate;
    Image img_EnemyOccupyRate;
    Image img_MyBg;
    Image img_OtherBg;
    Image img_MyNum;
    Image img_OtherNum;
    Image img_Locked;
    Image txt_TargetName;
    Text txt_MyRate;
    Text txt_OtherRate;
    Text txt_MyNum;
    Text txt_OtherNum;
    Transform tran_TargetEffect;
    Transform go_TimeAdd;
    ProcessBar pb_TimeAdd;
    Text txt_TargetTip;
    Image img_GameTip;
    ProcessBar pb_Occupy;
    /// <summary>
    /// Camp of the current attacker taken from attCampData, or -1; CheckControlRate compares it
    /// with the holder to detect a finished capture.
    /// </summary>
    public int occupyTeam;

    /// <summary>
    /// Limits the overtime speech to one play; nothing in this class sets it back to false.
    /// </summary>
    private bool hasPlayOverTimeSpeech = false;

    OwPlayModel m_gameOwPlayModel;
    bool _isPlayOccupy = false;
    bool _isPlay85 = false;
    bool _isPlayFight = false;

    Image m_campImage;
    DataGrid m_myPoint;
    DataGrid m_enemyPoint;


    GameObject m_occupyGO;

    bool bool_go_AttackCD;
    /// <summary>
    /// Per-frame visibility flags: ClearTip zeroes them at the top of Update, the checks raise
    /// them, and the end of Update applies them, so a tip shows only while some check requests it
    /// in that frame.
    /// </summary>
    bool bool_pb_TimeAdd;
    bool bool_img_GameTip;
    bool bool_txt_TargetTip;
    bool bool_pb_Occupy;

    /// <summary>
    /// Loaded once in Init and reused by CheckControlRate every frame, instead of loading a sprite
    /// each frame.
    /// </summary>
    Sprite RedCampSprite;
    Sprite BlueCampSprite;
    Sprite WhiteCircleSprite;

    //copy panelHeroInfo
    public override void Init()
    {
        // Reads the model and its begin time first. The lookups below assume every prefab path
        // exists, since Find returning null would make the following GetComponent call throw.
        m_gameOwPlayModel = global::졶.WorldManager.singleton.GetPlayModel() as OwPlayModel;
        waitAttackTime =  m_gameOwPlayModel.gameRuleLine.Time_begin;

        m_occupyGO = m_tran.Find("Occupy").gameObject;
        rt_Bg = m_tran.Find("Occupy/Bg").GetComponent<RectTransform>();
        img_MyOccupyRate = m_tran.Find("Occupy/Bg/MyOccupyRate").GetComponent<Image>();
        img_EnemyOccupyRate = m_tran.Find("Occupy/Bg/EnemyOccupyRate").GetComponent<Image>();
        img_MyBg = m_tran.Find("Occupy/Bg/MyBg").GetComponent<Image>();
        img_OtherBg = m_tran.Find("Occupy/Bg/OtherBg").GetComponent<Image>();
        img_MyNum = m_tran.Find("Occupy/Bg/MyNum").GetComponent<Image>();
        img_OtherNum = m_tran.Find("Occupy/Bg/OtherNum").GetComponent<Image>();
        img_Locked = m_tran.Find("Occupy/Bg/Locked").GetComponent<Image>();
        txt_TargetName = m_tran.Find("Occupy/Bg/TargetName").GetComponent<Image>();
        txt_MyRate = m_tran.Find("Occupy/Bg/MyRate").GetComponent<Text>();
        txt_OtherRate = m_tran.Find("Occupy/Bg/OtherRate").GetComponent<Text>();
        txt_MyNum = m_tran.Find("Occupy/Bg/MyNum/Text").GetComponent<Text>();
        txt_OtherNum = m_tran.Find("Occupy/Bg/OtherNum/Text").GetComponent<Text>();

        // Also looked up here, so SetMaxRate has targets even when InitADOccupyUI is skipped.
        img_process1MaxRate = m_tran.Find("AttackDefense/OccupyTarget1/OccupyRate/rateS").GetComponent<Image>();
        img_process2MaxRate = m_tran.Find("AttackDefense/OccupyTarget2/OccupyRate/rateS").GetComponent<Image>();

        tran_TargetEffect = m_tran.Find("TargetEffect");
        go_TimeAdd = m_tran.Find("TimeProcess");
        pb_TimeAdd = new ProcessBar(m_tran.Find("TimeProcess").gameObject);
        txt_TargetTip = m_tran.Find("TargetTip").GetComponent<Text>();
        img_GameTip = m_tran.Find("GameTip").GetComponent<Image>();
        pb_Occupy = new ProcessBar(m_tran.Find("OccupyProcess").gameObject);

        waitAttackAccumulator = 0;
        controlRateCD = 0;
        isInitFinish = false;
        isCenterTip = false;
        isWaitUnlock = false;

        // Captures the prefab position before any game state moves the background.
        lowPos = rt_Bg.anchoredPosition;
        highPos = new Vector2(lowPos.x, lowPos.y + 10);
        occupyTeam = -1;

        // Clears the tip flags so nothing from an earlier use shows before the first Update.
        ClearTip();
        ExtendFuncHelper.TrySetActive(img_OtherBg.gameObject, false);
        ExtendFuncHelper.TrySetActive(img_MyBg.gameObject, false);
        ExtendFuncHelper.TrySetActive(txt_TargetName.gameObject, false);

        // In AD mode the capture background is hidden and the target row takes its place.
        if (m_gameOwPlayModel != null && m_gameOwPlayModel.curRuleModel == RuleModel.AD)
        {
#region 小移动板
            InitADOccupyUI();
            ExtendFuncHelper.TrySetActive(rt_Bg.gameObject, false);
#endregion
        }
        else
        {
            ExtendFuncHelper.TrySetActive(rt_Bg.gameObject, true);
        }

        m_campImage = m_tran.Find("Occupy/Bg/TargetCamp").GetComponent<Image>();
        ExtendFuncHelper.TrySetActive(m_campImage.gameObject, false);

        // The win rows are DataGrids added at runtime, each rendering one scoreItem per round
        // slot; OnGameScoreChange feeds them.
        m_myPoint = m_tran.Find("Occupy/Bg/BluePoint").gameObject.AddComponent<DataGrid>();
        m_enemyPoint = m_tran.Find("Occupy/Bg/RedPoint").gameObject.AddComponent<DataGrid>();
        m_myPoint.SetItemRender(m_tran.Find("Occupy/Bg/BluePoint/itemPoint").gameObject, typeof(scoreItem));
        m_enemyPoint.SetItemRender(m_tran.Find("Occupy/Bg/BluePoint/itemPoint").gameObject, typeof(scoreItem));


        // PanelAttackCd, preloaded in the constructor, becomes a group view here and is shown by
        // OnShow outside AD mode.
        AddGroupView<PanelAttackCd>();

        RedCampSprite = ResourceManager.LoadSprite("Battle2", "RedCamp");
        BlueCampSprite = ResourceManager.LoadSprite("Battle2", "BlueCamp");
        WhiteCircleSprite = ResourceManager.LoadSprite("Battle2", "whitecircle");
    }

    /// <summary>
    /// Maps battle events to handlers: round and state events to GameInit, occupy changes to
    /// UpdateDesc, score info and spectator role changes to OnGameScoreChange, and ui_show_occupy
    /// to showOccupy. Clicking either the capture bar or the target row opens the game info panel.
    /// </summary>
    public override void InitEvent()
    {
        base.InitEvent();

        AddEventListener("battle_get_game_info", OnGameScoreChange);
        AddEventListener("game_battle_round_init", GameInit);
        AddEventListener("game_battle_round_start", GameInit);
        AddEventListener("ow_gamestate_change", GameInit);
        AddEventListener("game_battle_round_play", GameInit);
        AddEventListener("occupy_state_change", UpdateDesc);
        AddEventListener("occupy_targert_point_change", UpdateDesc);
        AddEventListener<float>("occupy_point_remain_time_change", SetRemainTime);
        AddEventListener<bool>("ui_show_occupy", showOccupy);

        AddEventListener("watch_change_role", OnGameScoreChange);

        EventTriggerListener.Get(m_tran.FindChild("Occupy")).onClick = (go, data) =>
        {
            ShowGameInfoPanelDown();
        };

        EventTriggerListener.Get(m_tran.FindChild("AttackDefense")).onClick = (go, data) =>
        {
            ShowGameInfoPanelDown();
        };
    }

    public void showOccupy(bool show)
    {
        ExtendFuncHelper.TrySetActive(m_occupyGO, show);
    }
    /// <summary>
    /// Syncs to the current game state and score whenever the panel is shown, then either redraws
    /// the AD texts or shows the attack countdown panel.
    /// </summary>
    public override void OnShow()
    {
        OnGameStateChange(BattleDataCenter.singleton.gameState);
        OnGameScoreChange();

        if (m_gameOwPlayModel != null && m_gameOwPlayModel.curRuleModel == RuleModel.AD)
        {
            UpdateDesc();
        }
        else
        {
            //初始化攻防倒计时
            ShowGroupView<PanelAttackCd>();
        }
    }

    /// <summary>
    /// Stops all three loops so none keeps playing after the panel hides; each setter only stops a
    /// sound whose flag is on.
    /// </summary>
    public override void OnHide()
    {
        IsPlay85 = false;
        IsPlayFight = false;
        IsPlayOccupy = false;
    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {
        IsPlay85 = false;
        IsPlayFight = false;
        IsPlayOccupy = false;
    }

#region 游戏节点
    /// <summary>
    /// Opens hero selection, passing true, only for players rather than spectators and only if it
    /// is not already open.
    /// </summary>
    protected override void OnGameReady()
    {
        base.OnGameReady();
   
        if (!global::졶.WorldManager.singleton.IsWatch() && !UIManager.IsOpen<PanelSelectHero>())
        {
            UIManager.ShowPanel<PanelSelectHero>(new object[] { true });
        }
    }

    protected override void OnGameInit()
    {
        base.OnGameInit();
        // Init places the background low and OnGamePlay raises it.
        rt_Bg.anchoredPosition = lowPos;
    }

    protected override void OnGameBegin()
    {
        base.OnGameBegin();
        m_gameOwPlayModel.Clear();
        Debug.Log(@"here.................................OnGameBegin");
    }

    protected override void OnGamePlay()
    {
        base.OnGamePlay();
        // Reaching Play marks setup as finished, which enables CheckOverTime and lets
        // CheckUnlockTime show its countdown or unlocked state.
        rt_Bg.anchoredPosition = highPos;
        isInitFinish = true;
        Debug.Log(@"here.................................OnGamePlay");
    }

    protected override void OnGameDone()
    {
        base.OnGameDone();
    }
#endregion

    /// <summary>
    /// Order matters here. ClearTip resets the flags, the checks set them, and only then are they
    /// applied. CheckOverTime runs before UpdateOccupyPointRate, so the AD countdown sees this
    /// frame's overtime flag, and CheckOccupyRate runs before CheckControlRate, so occupyTeam is
    /// current when completion is checked.
    /// </summary>
    public override void Update()
    {
        if (m_gameOwPlayModel == null)
            return;
        ClearTip();
        CheckUnlockTime();
        if (isInitFinish)
            CheckOverTime();
        if (m_gameOwPlayModel.curRuleModel == RuleModel.AD)
            UpdateOccupyPointRate();
        CheckOccupyRate();
        CheckControlRate();

        pb_TimeAdd.TrySetActive(bool_pb_TimeAdd);

        ExtendFuncHelper.TrySetActive(img_GameTip.gameObject, bool_img_GameTip);
        ExtendFuncHelper.TrySetActive(txt_TargetTip.gameObject, bool_txt_TargetTip);
        pb_Occupy.TrySetActive(bool_pb_Occupy);
        // Ticks the road data whenever its singleton exists, as it is set up for cart maps in
        // InitADOccupyUI.
        if (RoadDataManager.singleton != null)
            RoadDataManager.singleton.Update();
    }

    void ClearTip()
    {
        bool_pb_TimeAdd = false;
        bool_img_GameTip = false;
        bool_txt_TargetTip = false;
        bool_pb_Occupy = false;
    }

    /// <summary>
    /// In AD mode it only suppresses the target tip and returns. Otherwise, while locked or before
    /// Play, the lock image replaces the target name, and once in Play with time left the countdown
    /// tip shows. Above 10 seconds it shows whole seconds, so 12.7 reads 12; at 10 or less it shows
    /// two decimals, so 4.256 reads 4.26.
    /// </summary>
    void CheckUnlockTime()
    {
        float unlock_cd = m_gameOwPlayModel.unlockCD;

        if (m_gameOwPlayModel.curRuleModel == RuleModel.AD)
        {
            bool_txt_TargetTip = false;
            return;
        }

        if (unlock_cd > 0 || !isInitFinish)
        {
            ExtendFuncHelper.TrySetActive(img_Locked.gameObject, true);
            ExtendFuncHelper.TrySetActive(txt_TargetName.gameObject, false);
            if (unlock_cd > 0 && isInitFinish)
            {
                isWaitUnlock = true;
                if (unlock_cd >= 27 && !isCenterTip)
                {
                    isCenterTip = true;
                }
                bool_txt_TargetTip = true;
                txt_TargetTip.fontSize = 24;
                if (unlock_cd > 10)
                    txt_TargetTip.text = "Objective will be unlocked in: " + "<color=#00FF00FF>" + ((int)unlock_cd).ToString() + "</color>";
                else
                    txt_TargetTip.text = "Objective will be unlocked in: " + "<color=#00FF00FF>" + unlock_cd.ToString("F2") + "</color>";
            }
        }
        else
        {
            // Plays the centre tip and the unlock speech once when the countdown ends, then clears
            // the flag.
            if (isWaitUnlock)
            {
                PanelCenterTip.ShowTip(AnimationType.ScaleIn, "Objective unlocked", 3f);
                isWaitUnlock = false;
                SoundManager.Instance.PlaySpeechSound("systemSpeed/TargetUnlock");
            }
            ExtendFuncHelper.TrySetActive(img_Locked.gameObject, false);
            ExtendFuncHelper.TrySetActive(txt_TargetName.gameObject, true);
        }
    }

    /// <summary>
    /// Runs only after Play. A positive overTime sets the point bonus in the shared data, lowers
    /// the background and raises the overtime bar flag; in AD the bar moves to y 255. The bar stays
    /// full while otherOccupy is true; otherwise it is overtime divided by the model's MaxOverTime,
    /// so 2 of 4 gives 0.5. When overtime is zero, the background returns high and the bonus flag
    /// clears.
    /// </summary>
    void CheckOverTime()
    {
        float overtime = m_gameOwPlayModel.overTime;
        if (overtime > 0)
        {
            BattleDataCenter.singleton.isPointBonus = true;
            rt_Bg.anchoredPosition = lowPos;

            bool_pb_TimeAdd = true;

            if (m_gameOwPlayModel.curRuleModel == RuleModel.AD)
            {
                go_TimeAdd.localPosition = new Vector3(0, 255, 0);
            }

            if (m_gameOwPlayModel.otherOccupy) pb_TimeAdd.Value = 1;
            else pb_TimeAdd.Value = overtime / m_gameOwPlayModel.MaxOverTime;

            // Called every frame while overtime lasts, whereas the speech below plays only once.
            SoundManager.Instance.PlayBgSound("OverTime", true, true);
            if (!hasPlayOverTimeSpeech)
            {
                hasPlayOverTimeSpeech = true;
                SoundManager.Instance.PlaySpeechSound("systemSpeed/OverTimeSpeech");
            }
        }
        else
        {
            rt_Bg.anchoredPosition = highPos;
            BattleDataCenter.singleton.isPointBonus = false;
        }
    }
    
    /// <summary>
    /// More than one team in the point means a contest: the fight loop replaces the occupy loop,
    /// and a player inside sees the game tip instead of the target tip. ShowOccupyInfo always runs
    /// afterwards and starts the occupy loop only when no fight loop is playing.
    /// </summary>
    void CheckOccupyRate()
    {
        if (m_gameOwPlayModel.teamCntInPoint > 1)
        {
            UpdateTargetTip();
            IsPlayFight = true;
            IsPlayOccupy = false;
            if (m_gameOwPlayModel.isInPoint)
            {
                bool_img_GameTip = true;
                bool_txt_TargetTip = false;
            }
        }
        else
        {
            IsPlayFight = false;
        }

        ShowOccupyInfo();
    }

    #region targetTip
    /// <summary>
    /// For players outside a contested point, shows a small fighting tip and, at most once per
    /// FightConst interval, plays the occupy sound of the friendly hero in the point. The zero
    /// check lets the first call play at once, and the timestamp advances only when HeroMain
    /// exists.
    /// </summary>
    void UpdateTargetTip()
    {
        if (m_gameOwPlayModel.teamCntInPoint > 1 && !m_gameOwPlayModel.isInPoint)
        {
            bool_txt_TargetTip = true;
            txt_TargetTip.text = "Objective in fighting";
            txt_TargetTip.fontSize = 18;

            if (lastCheackOccupyToFriendSoundTime == 0 || (lastCheackOccupyToFriendSoundTime + FightConst.HERO_SOUNDFX_OCCUPY_TO_FRIEND_INTERVAL) < Time.realtimeSinceStartup)
            {
                if(HeroMain.singleton != null)
                {
                    lastCheackOccupyToFriendSoundTime = Time.realtimeSinceStartup;
                    HeroBase hero = global::졶.WorldManager.singleton.GetHero(m_gameOwPlayModel.InPointFriendActorId);
                    if (hero != null)
                    {
                        HeroMain.singleton.PlaySoundFx(hero.heroCfg.OccupySoundToFriend, HeroMain.singleton.heroData.alive);
                    }
                }
            }
        }
    }
    #endregion

    #region Occupy rate

    #region red blue icon
    /// <summary>
    /// Timestamps in realtimeSinceStartup seconds; 0 means no sound has played yet.
    /// </summary>
    float lastCheackEnamyTime;
    float lastCheackOccupyToFriendSoundTime;
    #endregion
    /// <summary>
    /// Draws the capture bar for whichever camp attCampData names: the local camp fills
    /// MyOccupyRate, any other camp fills EnemyOccupyRate, and the other image is zeroed. Fills are
    /// written only when the value differs. With no attacker, everything clears and the occupy loop
    /// stops.
    /// </summary>
    void ShowOccupyInfo()
    {
        if (m_gameOwPlayModel.attCampData != null)
        {
            occupyTeam = m_gameOwPlayModel.attCampData.camp;
            bool is_mine = occupyTeam == BattleDataCenter.singleton.heroMainCamp;

            // Counters show only on the occupying side: leftTeamNum beside the local bar when the
            // local camp occupies, rightTeamNum beside the enemy bar otherwise.
            ExtendFuncHelper.TrySetActive(img_MyNum.gameObject, is_mine && m_gameOwPlayModel.leftTeamNum > 0);
            ExtendFuncHelper.TrySetActive(img_OtherNum.gameObject, !is_mine && m_gameOwPlayModel.rightTeamNum > 0);
            txt_MyNum.text = m_gameOwPlayModel.leftTeamNum.ToString();
            txt_OtherNum.text = m_gameOwPlayModel.rightTeamNum.ToString();

            if (is_mine)
            {
                float value = m_gameOwPlayModel.occupyRate / 100;
                if (img_MyOccupyRate.fillAmount != value)
                {
                    img_MyOccupyRate.fillAmount = value;
                }
                if (img_EnemyOccupyRate.fillAmount != 0)
                {
                    img_EnemyOccupyRate.fillAmount = 0;
                }
            }
            else
            {
                if (img_MyOccupyRate.fillAmount != 0)
                {
                    img_MyOccupyRate.fillAmount = 0;
                }
                float value = m_gameOwPlayModel.occupyRate / 100;
                if (img_EnemyOccupyRate.fillAmount != value)
                {
                    img_EnemyOccupyRate.fillAmount = value;
                }

                #region red blue icon
                // Throttled by HERO_SOUNDFX_FIND_ENAMY_INTERVAL. Each visible hero of the
                // attacking camp is compared with every visible ally, and each ally closer than
                // the distance constant plays its own find-enemy sound, so one pass can play
                // several sounds.
                if (lastCheackEnamyTime == 0 || (lastCheackEnamyTime + FightConst.HERO_SOUNDFX_FIND_ENAMY_INTERVAL) < Time.realtimeSinceStartup)
                {
                    if(HeroMain.singleton != null)
                    {
                        lastCheackEnamyTime = Time.realtimeSinceStartup;
                        foreach (int roleId in m_gameOwPlayModel.attCampData.actor_list)
                        {
                            HeroBase hero = global::졶.WorldManager.singleton.GetHero(roleId);
                            if (hero != null && hero.isVisible)
                            {
                                foreach (HeroBase te in global::졶.WorldManager.singleton.GetHeroDict().Values)
                                {
                                    if (te.isVisible && te.heroData.camp == BattleDataCenter.singleton.heroMainCamp)
                                    {
                                        Vector3 vector3 = hero.position - te.position;
                                        if (vector3.magnitude < FightConst.HERO_SOUNDFX_FIND_ENAMY_DISTANCE)
                                        {
                                            HeroMain.singleton.PlaySoundFx(te.heroCfg.OccupySoundFindEnamy, HeroMain.singleton.heroData.alive);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
            }

            // The personal progress bar shows only when the local player is in the point and its
            // camp is occupying, and never for an AD cart target; its value is still set while
            // hidden.
            if (m_gameOwPlayModel.isInPoint && is_mine)
            {
                if (m_gameOwPlayModel.curRuleModel != RuleModel.AD ||
                    m_gameOwPlayModel.GetCurPointType() != ADPointType.car)
                {
                    bool_pb_Occupy = true;
                }

                pb_Occupy.Value = m_gameOwPlayModel.occupyRate / 100;

                if (!IsPlayFight) IsPlayOccupy = true;
            }
            else
            {
                IsPlayOccupy = false;
            }
        }
        else
        {
            ExtendFuncHelper.TrySetActive(img_MyNum.gameObject, false);
            ExtendFuncHelper.TrySetActive(img_OtherNum.gameObject, false);

            if (img_MyOccupyRate.fillAmount != 0)
            {
                img_MyOccupyRate.fillAmount = 0;
            }
            if (img_EnemyOccupyRate.fillAmount != 0)
            {
                img_EnemyOccupyRate.fillAmount = 0;
            }

            IsPlayOccupy = false;
        }
    }


    //控制点 我方目前的占有点数
    int MyRate
    {
        // Write-only setter that updates the text only when the value changes; _myRate starts at
        // -1, so the first assignment, even 0, writes 0%.
        set
        {
            if (_myRate != value)
            {
                _myRate = value;
                txt_MyRate.text = _myRate + "%";
            }
        }
    }

    //控制点 对立方目前的占有点数
    int OtherRate
    {
        set
        {
            if (_otherRate != value)
            {
                _otherRate = value;
                txt_OtherRate.text = _otherRate + "%";
            }
        }
    }

    /// <summary>
    /// Draws who holds the point from defCampData: a blue or red camp icon, the background on the
    /// holder's side, text colours and both control percentages. If occupyTeam equals the holder's
    /// camp, a capture has just finished: the complete sound plays and occupyTeam resets to -1, so
    /// the check stays quiet until ShowOccupyInfo sets it again.
    /// </summary>
    void CheckControlRate()
    {
        target_camp_data target_camp = m_gameOwPlayModel.defCampData;
        if (target_camp != null)
        {
            if (occupyTeam != -1 && occupyTeam == target_camp.camp)
            {
                occupyTeam = -1;
                SoundManager.Instance.PlayUISound("OccupyComplete", AudioManager.FightSoundVolume);
            }
            bool is_mine = target_camp.camp == BattleDataCenter.singleton.heroMainCamp;

            ExtendFuncHelper.TrySetActive(img_MyBg.gameObject, is_mine);
            if (is_mine)
            {
                ExtendFuncHelper.SetSprite(m_campImage, BlueCampSprite);
                ExtendFuncHelper.TrySetActive(m_campImage.gameObject, true);
            }
            else
            {
                ExtendFuncHelper.SetSprite(m_campImage, RedCampSprite);
                ExtendFuncHelper.TrySetActive(m_campImage.gameObject, true);
            }

            // When the local camp holds, the local text is black and the enemy text red; otherwise
            // the local text uses myRateColor and the enemy text is black.
            txt_MyRate.color = is_mine ? Color.black : myRateColor;
            ExtendFuncHelper.TrySetActive(img_OtherBg.gameObject, !is_mine);
            txt_OtherRate.color = is_mine ? Color.red : Color.black;

            // A point counts as fully held when the target points reach 100 times controlTime.
            // Approximately also catches float values just under that product.
            if (Mathf.Approximately(target_camp.point, 100 * m_gameOwPlayModel.controlTime) || target_camp.point >= 100 * m_gameOwPlayModel.controlTime)
            {
                // At full control the holder's side is forced to 100, and the warning loop stops.
                // With controlTime 5, for example, a point value of 500 or more shows 100%.
                if (is_mine)
                {
                    MyRate = 100;
                    OtherRate = (int)m_gameOwPlayModel.rightControlRate;
                }
                else
                {
                    MyRate = (int)m_gameOwPlayModel.leftControlRate;
                    OtherRate = 100;
                }
                IsPlay85 = false;
            }
            else
            {
                // Below full control, the holder's own rate decides the warning loop: 85 or more
                // starts it, so 86.4 plays and 84.9 stops it. Both texts show truncated rates, so
                // 86.9 reads 86%.
                float value = is_mine ? m_gameOwPlayModel.leftControlRate : m_gameOwPlayModel.rightControlRate;
                if (value >= 85)
                {
                    IsPlay85 = true;
                }
                else if (value < 85)
                {
                    IsPlay85 = false;
                }
                MyRate = (int)m_gameOwPlayModel.leftControlRate;
                OtherRate = (int)m_gameOwPlayModel.rightControlRate;
            }

        }
        else
        {
            // With no holder, both backgrounds and the camp icon hide and the text colours return
            // to the default pair.
            IsPlay85 = false;
            ExtendFuncHelper.TrySetActive(m_campImage.gameObject, false);
            ExtendFuncHelper.TrySetActive(img_MyBg.gameObject, false);
            ExtendFuncHelper.TrySetActive(img_OtherBg.gameObject, false);
            txt_OtherRate.color = Color.red;
            txt_MyRate.color = myRateColor;
            MyRate = (int)m_gameOwPlayModel.leftControlRate;
            OtherRate = (int)m_gameOwPlayModel.rightControlRate;
        }
    }

    float CalOverTime(float time)
    {
        time = 0;
        return 5 - time / 15f;
    }
    #endregion

    /// <summary>
    /// Rebuilds both win rows from CampInfos. Each row has WinRound slots, and the first win slots
    /// are filled: 1 for the local camp, 2 for any other camp. WinRound 3 with 2 wins gives 1,1,0
    /// for the local row, and a win count above WinRound fills every slot. With several non-local
    /// camps, the last one processed sets the enemy row.
    /// </summary>
    protected override void OnGameScoreChange()
    {
        base.OnGameScoreChange();

        if (BattleDataCenter.singleton != null && BattleDataCenter.singleton.CampInfos != null)
        {
            p_camp_info[] campInfos = BattleDataCenter.singleton.CampInfos;
            int roushCount = m_gameOwPlayModel.WinRound;

            for (int i = 0; i < campInfos.Length; i++)
            {    
                {
                    object[] camp = new object[roushCount];
                    if (campInfos[i].camp == BattleDataCenter.singleton.heroMainCamp)
                    {
                        for (int win_index = 0; win_index < roushCount; win_index++)
                        {
                            if (win_index < campInfos[i].win)
                            {
                                camp[win_index] = 1;
                            }
                            else
                            {
                                camp[win_index] = 0;
                            }
                        }
                        m_myPoint.Data = camp;
                    }
                    else
                    {
                        for (int win_index = 0; win_index < roushCount; win_index++)
                        {
                            if (win_index < campInfos[i].win)
                            {
                                camp[win_index] = 2;
                            }
                            else
                            {
                                camp[win_index] = 0;
                            }
                        }
                        m_enemyPoint.Data = camp;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the game info panel as a popup unless PanelRaise is currently open.
    /// </summary>
    private void ShowGameInfoPanelDown()
    {
        var panel = UIManager.GetPanel<PanelRaise>();
        if (panel != null && panel.IsOpen())
            return;
        UIManager.PopPanel<PanelGameInfo>(null, true, null, false, LayerType.POP, false, .5f);
    }

    private void ShowGameInfoPanelUp()
    {
        UIManager.HidePanel<PanelGameInfo>();
    }
}
