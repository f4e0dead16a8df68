/*
 * Manages one of the two base objects on a battle map and decides what is shown, what can be
 * walked through, and when effects play. On Awake it reads its zone number from the parent's name
 * and its camp from the first child of a sibling named "camp", makes its collider a trigger and
 * subscribes to battle events. Loading the main hero or changing the watched role runs
 * OnHomeZoneChange, which sets the collider mode and, on its first run only, spawns effects on the
 * "Effect"/"Logo" children. Game-state and target-point events run OnGameStateChange, which shows
 * or hides the whole base and each child, treating children whose trimmed name ends in "2" as one
 * set and all others as the second set. While GetMyAttackType() equals camp, a collider named with
 * "arm" staying inside dispatches "battle_trigger_in_born_area" when it enters and again when it
 * leaves.
 */
using System;
using UnityEngine;

/// <summary>
/// 自己战斗队伍基地有两个，这个脚本区分是哪个
/// </summary>
public class BornAreaTrigger : MonoBehaviour
{
    /// <summary>
    /// Keeps -4399 only when Awake finds no "camp" child; a child name that does not parse leaves
    /// 0, because int.TryParse writes 0 on failure.
    /// </summary>
    private int camp = -4399;
    /// <summary>
    /// Parsed from the parent's name after "BornArea", so a parent named "BornArea2" gives 2; it is
    /// compared with GetAttackHomeZone() and GetDefHomeZone().
    /// </summary>
    private int homeZoneNum = -1;
    private bool inTrigger = false;
    /// <summary>
    /// Dispatches only when the value actually changes, so OnTriggerStay setting true on every
    /// physics step raises the event once until OnTriggerExit sets false.
    /// </summary>
    private bool InBornArea
    {
        set
        {
            if (inTrigger != value)
            {
                GameDispatcher.Dispatch<bool>("battle_trigger_in_born_area", value);
            }
            inTrigger = value;
        }
    }

    /// <summary>
    /// Children ending in "1" get the first name of a pair and all other children get the second;
    /// the names are effect keys passed to SEffectManager.
    /// </summary>
    private string effect1Path = "chushengmen";          //出生门喷发效果1
    private string effect1Path2 = "chushengmen2";       //出生门喷发效果2
    private string effect2Path = "difangchushengmen";    //地方出生门传送效果1
    private string effect2Path2 = "difangchushengmen2"; //地方出生门传送效果2

    /// <summary>
    /// Limits effect spawning in OnHomeZoneChange to its first run that gets past the homeZone
    /// check.
    /// </summary>
    private bool inited;

    private Transform par;

    private GameObject homeZone;

    private Collider collider;

    /// <summary>
    /// Both game-state events share one handler; RemoveEvent has to mirror these calls with the
    /// same event names and generic types, or the listeners stay registered.
    /// </summary>
    protected void AddEvent()
    {
        GameDispatcher.AddEventListener("main_hero_loaded", OnHomeZoneChange);
        GameDispatcher.AddEventListener("watch_change_role", OnHomeZoneChange);
        GameDispatcher.AddEventListener<GameState>("ow_gamestate_change", OnGameStateChange);
        GameDispatcher.AddEventListener("occupy_targert_point_change", OnTargetPointChange);

        GameDispatcher.AddEventListener<GameState>("occupy_state_change", OnGameStateChange);
    }

    protected void RemoveEvent()
    {
        GameDispatcher.RemoveEventListener("main_hero_loaded", OnHomeZoneChange);
        GameDispatcher.RemoveEventListener("watch_change_role", OnHomeZoneChange);
        GameDispatcher.RemoveEventListener<GameState>("ow_gamestate_change", OnGameStateChange);
        GameDispatcher.RemoveEventListener("occupy_targert_point_change", OnTargetPointChange);

        GameDispatcher.RemoveEventListener<GameState>("occupy_state_change", OnGameStateChange);
    }

    /// <summary>
    /// 收集资源则状态不会变，因此单独抛出一个事件
    /// </summary> 
    public void OnTargetPointChange()
    {
        // The event carries no payload, so the current state is read from BattleDataCenter and the
        // full visibility pass runs again.
        OnGameStateChange(BattleDataCenter.singleton.gameState);
    }

    /// <summary>
    /// 战斗开始后把基地禁用碰撞或禁用显示
    /// </summary>    
    protected void OnGameStateChange(GameState state)
    {
        // The state argument is not used; beginPhase is true for every state other than Ready and
        // Begin.
        bool beginPhase = BattleDataCenter.singleton.gameState != GameState.Ready &&
            BattleDataCenter.singleton.gameState != GameState.Begin ;
        if (BattleDataCenter.singleton.IsMyTeamAttack) //我方攻击
        {
            BattleDataCenter.singleton.GetAttackHomeZone(); //我方攻击点位
        }
        if (this.homeZone == null) return;
        // Our own attack camp gets a walk-through trigger and any other camp gets a solid
        // collider; TeamPVP makes it a trigger in every case.
        if (collider != null)
        {
            if ((BattleDataCenter.singleton.GetMyAttackType() == camp))
            {
                collider.isTrigger = true;
            }
            else
            {
                collider.isTrigger = false;
            }
            //组队赛下也无法使用
            if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.TeamPVP)
                collider.isTrigger = true;
        }
        // The base is shown first and then hidden in AD once progress has passed it: with camp 1,
        // homeZoneNum 1 and GetAttackHomeZone() returning 2, it is hidden and the method returns
        // before touching any child.
        ExtendFuncHelper.TrySetActive(homeZone, true);
        if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.AD)
        {
            if ((camp == 1 && BattleDataCenter.singleton.GetAttackHomeZone() > homeZoneNum) || (camp == 2 && BattleDataCenter.singleton.GetDefHomeZone() > homeZoneNum))
            {
                ExtendFuncHelper.TrySetActive(homeZone, false);
                return;
            }
        }
        // Each child's visibility depends on whether this base belongs to our attack camp; that
        // case ends with continue.
        for (int i = 0, n = homeZone.transform.childCount; i < n; ++i)
        {
            Transform tran = homeZone.transform.GetChild(i);

            //攻击方逻辑  以及 组队赛逻辑
            if (BattleDataCenter.singleton.GetMyAttackType() == camp) //是我方攻击基地
            {
                // For our own camp, a "2" child is hidden in AD when our team is not attacking.
                // When attacking from this zone it is shown only before the battle phase, and when
                // attacking from another zone it is always shown. Outside AD it is shown only
                // before the battle phase.
                if (tran.name.Trim().EndsWith("2"))
                {
                    if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.AD)
                    {
                        if (BattleDataCenter.singleton.IsMyTeamAttack == false)
                            ExtendFuncHelper.TrySetActive(tran.gameObject, false);
                        else if (BattleDataCenter.singleton.GetAttackHomeZone() == homeZoneNum)
                            ExtendFuncHelper.TrySetActive(tran.gameObject, !beginPhase);
                        else
                            ExtendFuncHelper.TrySetActive(tran.gameObject, true);
                    }
                    else
                        ExtendFuncHelper.TrySetActive(tran.gameObject, !beginPhase);
                }
                else
                {
                    //进攻方并且本次攻击方AD是我的话就只在本基地有效果
                    if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.AD)
                    {
                        // All other children of our own camp: in AD they are shown when our team
                        // is not attacking, and otherwise only during the battle phase at the
                        // current attack zone. Outside AD they are shown only during the battle
                        // phase.
                        if (BattleDataCenter.singleton.IsMyTeamAttack == false)
                            ExtendFuncHelper.TrySetActive(tran.gameObject, true);
                        else
                            ExtendFuncHelper.TrySetActive(tran.gameObject, beginPhase && BattleDataCenter.singleton.GetAttackHomeZone() == homeZoneNum);
                    }
                    else
                        ExtendFuncHelper.TrySetActive(tran.gameObject, beginPhase);
                }
                continue;
            }

            //不是我方进攻则两个基地都可见 - 包括组队赛
            if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.AD)
            {
                // For the other camp in AD, the index compared with homeZoneNum is the defence
                // zone if our team attacks and the attack zone if it does not. Once that index is
                // past this zone, both the base and the child are hidden.
                if ((BattleDataCenter.singleton.IsMyTeamAttack && BattleDataCenter.singleton.GetDefHomeZone() > homeZoneNum) || (BattleDataCenter.singleton.IsMyTeamAttack == false && BattleDataCenter.singleton.GetAttackHomeZone() > homeZoneNum))
                {
                    ExtendFuncHelper.TrySetActive(homeZone, false);
                    ExtendFuncHelper.TrySetActive(tran.gameObject, false);
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(homeZone, true);
                    // Otherwise only the "2" children of the other camp stay visible.
                    ExtendFuncHelper.TrySetActive(tran.gameObject, tran.name.Trim().EndsWith("2"));
                }
            }
            else
                ExtendFuncHelper.TrySetActive(tran.gameObject, tran.name.Trim().EndsWith("2"));
        }
    }


    /// <summary>
    /// 打开显示等待动画播放
    /// </summary>
    private void OnHomeZoneChange()
    {
        if (this.homeZone == null) return;
        // Cleared directly without dispatching, so a player still inside raises the enter event
        // again on the next stay.
        inTrigger = false;
        if(collider!=null)
        {
            if ((BattleDataCenter.singleton.GetMyAttackType() == camp))
            {
                collider.isTrigger = true;
            }
            else
            {
                collider.isTrigger = false;
            }
            //组队赛下也无法使用
            if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.TeamPVP)
                collider.isTrigger = true;
        }
        // After the first run, only AD reapplies visibility at once; other modes wait for the next
        // game-state or target-point event.
        if (inited)
        {
            if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.AD)
            {
              OnGameStateChange(BattleDataCenter.singleton.gameState);
            }
            return;
        }
        // Set before the loop, so a later call cannot spawn the effects a second time.
        inited = true;
        int len = homeZone.transform.childCount;
        for (int i = 0; i < len; ++i)
        {
            Transform tran = homeZone.transform.GetChild(i);
            string effect = "";
            // StartsWith tests the untrimmed name and EndsWith tests the trimmed name. "Effect1"
            // maps to effect1Path, while "Effect2" or any other ending maps to effect2Path.
            if (tran.name.StartsWith("Effect"))
            {
                if(tran.name.Trim().EndsWith("1"))
                    effect = effect1Path;
                else
                    effect = effect2Path;
            }
            else if (tran.name.StartsWith("Logo"))
            {
                if (tran.name.Trim().EndsWith("1"))
                    effect = effect1Path2;
                else
                    effect = effect2Path2;

                //组队赛没表现
                if(global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.TeamPVP)
                {
                    // In TeamPVP, Logo children get no effect, but Effect children still do.
                    effect = "";
                }
            }

            if (!string.IsNullOrEmpty(effect))
            {
                SEffect go = SEffectManager.singleton.GetEffect<SEffect>(effect);
                go.Init(tran, Vector3.zero, Space.Self, 0);
                go.Play();
                // The callback resets the delivered object's scale to one and runs the visibility
                // pass again, so the rules are reapplied after each effect object arrives; a null
                // argument does nothing.
                go.SetCallBack((a) => { if (a != null) { (a as GameObject).transform.localScale = Vector3.one; this.OnGameStateChange(BattleDataCenter.singleton.gameState); } });
            }
        }
    }

    private void Awake()
    {

        homeZone = this.gameObject;
        // The layer is set to the main-player trigger layer, the same one DeathZoneTrigger uses.
        homeZone.layer = SGameSetting.LAYER_VALUE_MAINPLAYER_TRIGGER;
        inited = false;
        // int.Parse throws if the text after "BornArea" is not a number.
        homeZoneNum = int.Parse(homeZone.transform.parent.name.Substring("BornArea".Length)); //我的出生点是哪个编号
        // This local variable hides the field, which is why the parse writes to this.camp
        // explicitly.
        Transform camp = homeZone.transform.parent.Find("camp");
        if (camp == null || camp.GetChild(0)==null)
        {
            Logger.Error("BornAreaTrigger can't find camp!! error");
        }
        else
        {
            string campString = camp.GetChild(0).name;
            if (!int.TryParse(campString, out this.camp))
            {
                Logger.Error("BornArea camp error");
            }
        }
        // The collider is optional, and every later use checks it for null.
        this.collider = this.homeZone.GetComponent<Collider>();
        if(this.collider!=null)
        {
            this.collider.isTrigger = true;
        }
        AddEvent();
    }

    private void ReleaseEvents()
    {
        RemoveEvent();
    }

    private void OnTriggerStay(Collider col)
    {
        // Only our own attack camp's base reports presence; the collider's name must contain
        // "arm".
        if (BattleDataCenter.singleton.GetMyAttackType() != camp) return;
        if (col.name.Contains("arm"))
            InBornArea = true;
    }

    private void OnTriggerExit()
    {
        // Any exit clears the flag, whatever the collider or the camp.
        InBornArea = false;
    }
}
