/*
 * Controls whether one home zone object is visible and solid; its own name "Zone<n>" gives the
 * camp and its parent "HomeZone<m>" gives its number. On main-hero load, target-point change,
 * game-state change or round start, it hides the zone in TeamPVP. Otherwise it shows the zone as a
 * solid building-layer object for a camp other than our attack type and hides it for ours. In AD
 * the zone also stays visible only until zone progress passes it. Trigger stay and exit record
 * presence only while our attack type matches the camp.
 */
using UnityEngine;

public class HomeZoneTrigger : MonoBehaviour
{
    /// <summary>
    /// Always overwritten in Awake; a non-numeric suffix sets 0, and Awake then returns without
    /// subscribing to events.
    /// </summary>
    private int camp = -4399;
    private int homeZoneNum = -1;
    private bool inTrigger = false;
    private GameObject zone;
    private Collider collider;

    /// <summary>
    /// One method both registers and unregisters the same four listeners, chosen by the flag.
    /// </summary>
    private void AddEvent(bool added)
    {
        GameDispatcher.AddOrRemoveEventListener("main_hero_loaded", RefreshInWatching, added);
        GameDispatcher.AddOrRemoveEventListener("occupy_targert_point_change", ShowZone, added);
        GameDispatcher.AddOrRemoveEventListener("ow_gamestate_change", ShowZone, added);
        GameDispatcher.AddOrRemoveEventListener("game_battle_round_start", ShowZone, added);
    }

    /// <summary>
    /// 展示静态效果的
    /// </summary>
    private void ShowZone()
    {
        if (zone == null)
        {
            return;
        }
        inTrigger = false;
        // Without a collider nothing changes, not even visibility.
        if(collider!=null)
        {
            // TeamPVP hides the zone and returns before any other rule runs.
            if(global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.TeamPVP) //组队赛关闭掉基地可见
            {
                zone.SetActive(false);
                return;
            }
            if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.AD)
            {
                if (camp == 2) //AD模式下是防守方
                {
                    // Defending camp 2, with homeZoneNum 2: a defence zone of 1 shows it, and 3
                    // hides it.
                    if (BattleDataCenter.singleton.GetMyAttackType() != camp && BattleDataCenter.singleton.GetDefHomeZone() <= homeZoneNum) //不是自己攻击且点未到达该位置时显示
                    {
                        zone.SetActive(true);
                        // Once shown, the zone becomes solid on the building layer; only Awake
                        // ever makes it a trigger again.
                        zone.layer = SGameSetting.LAYER_VALUE_BUILDING;
                        collider.isTrigger = false;
                    }
                    else
                    {
                        zone.SetActive(false);
                    }
                }
                else if (camp == 1)
                {
                    // For camp 1 with homeZoneNum 2 and attack zone 2: it is shown when our team
                    // is not attacking and hidden when it is, because the attacking side uses a
                    // strict less-than.
                    if ((BattleDataCenter.singleton.IsMyTeamAttack == false && BattleDataCenter.singleton.GetAttackHomeZone() <= homeZoneNum) || (BattleDataCenter.singleton.IsMyTeamAttack == true && BattleDataCenter.singleton.GetAttackHomeZone() < homeZoneNum))
                    {
                        zone.SetActive(true);
                        zone.layer = SGameSetting.LAYER_VALUE_BUILDING;
                        collider.isTrigger = false;
                    }
                    else
                    {
                        zone.SetActive(false);
                    }
                }
            }
            else
            {
                // Outside AD and TeamPVP, only our attack camp's zone is hidden.
                if (BattleDataCenter.singleton.GetMyAttackType() != camp)
                {
                    zone.SetActive(true);
                    zone.layer = SGameSetting.LAYER_VALUE_BUILDING;
                    collider.isTrigger = false;
                }
                else
                {
                    zone.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Makes the same decisions as ShowZone, except that TeamPVP does not return early here.
    /// beginWatching is set at the end even when there is no collider.
    /// </summary>
    private void RefreshInWatching()
    {
        if (zone == null)
        {
            return;
        }
        inTrigger = false;
        if(collider!=null)
        {
            if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.TeamPVP) //组队赛必须不可见
            {
                zone.SetActive(false);
            }
            else if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.AD)
            {
                if (camp == 2)// AD模式防守方
                {
                    if (BattleDataCenter.singleton.GetMyAttackType() != camp && BattleDataCenter.singleton.GetDefHomeZone() <= homeZoneNum) //不是自己攻击且点未到达该位置时显示
                    {
                        zone.SetActive(true);
                        zone.layer = SGameSetting.LAYER_VALUE_BUILDING;
                        collider.isTrigger = false;
                    }
                    else
                    {
                        zone.SetActive(false);
                    }
                }
                else if (camp == 1)
                {
                    if ((BattleDataCenter.singleton.IsMyTeamAttack == false && BattleDataCenter.singleton.GetAttackHomeZone() <= homeZoneNum) || (BattleDataCenter.singleton.IsMyTeamAttack == true && BattleDataCenter.singleton.GetAttackHomeZone() < homeZoneNum))
                    {
                        zone.SetActive(true);
                        zone.layer = SGameSetting.LAYER_VALUE_BUILDING;
                        collider.isTrigger = false;
                    }
                    else
                    {
                        zone.SetActive(false);
                    }
                }
            }
            else
            {
                if (BattleDataCenter.singleton.GetMyAttackType() != camp)
                {
                    zone.SetActive(true);
                    zone.layer = SGameSetting.LAYER_VALUE_BUILDING;
                    collider.isTrigger = false;
                }
                else
                {
                    zone.SetActive(false);
                }
            }
        }
        beginWatching = true;
    }

    void Awake()
    {
        zone = gameObject;
        collider = gameObject.GetComponent<Collider>();
        collider.isTrigger = true;
        beginWatching = false;
        // "Zone2" yields "2"; Substring throws if the name is shorter than "Zone".
        string numberString = name.Substring("Zone".Length);
        // int.Parse throws unless the parent's name after "HomeZone" is numeric.
        homeZoneNum = int.Parse(zone.transform.parent.name.Substring("HomeZone".Length));
        if (!int.TryParse(numberString, out this.camp)) //该家园是谁的
        {
            return;
        }
        AddEvent(true);
    }

    void ReleaseEvents()
    {
        AddEvent(false);
    }
    
    /// <summary>
    /// 既然不是空的，那肯定是我方了
    /// </summary>
    void OnTriggerStay()
    {
        // Presence is recorded only for our own attack camp.
        if (BattleDataCenter.singleton.GetMyAttackType() != camp)
        {
            return;
        }
        InBornArea = true;
    }

    void OnTriggerExit()
    {
        InBornArea = false;
    }
    bool beginWatching = false;
    /// <summary>
    /// The setter only stores the value and dispatches nothing.
    /// </summary>
    bool InBornArea {
        set
        {
            inTrigger = value; 
        }
    }
}
