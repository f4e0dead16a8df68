/*
 * Each frame it picks which of three flag objects to show. Outside the ow, ow_teach and attack
 * game types all three are hidden. Once the game is Done, unlockCD has run out and the rule is not
 * AD, red or blue follows the defending camp. Under AD, red or blue follows IsMyTeamAttack.
 * Otherwise orange shows.
 */
using UnityEngine;

/// <summary>
///     更新场景中的每一帧中的目的点外框的显示
/// </summary>
public class SceneTargetPointFrameControl : MonoBehaviour
{
    public GameObject OrangeFlagGo;
    public GameObject BlueFlagGo;
    public GameObject RedFlagGo;

    /// <summary>
    /// Null when the play model is not an OwPlayModel, which skips the Done and AD branches and
    /// leaves orange showing.
    /// </summary>
    OwPlayModel m_owPlayModel;
    
    private void Awake()
    {
        m_owPlayModel = global::졶.WorldManager.singleton.GetPlayModel() as OwPlayModel;
    }

    private void Update()
    {
        if (!global::졶.WorldManager.singleton.GetPlayModel().gameRuleLine.GameType.Equals("ow") 
            && !global::졶.WorldManager.singleton.GetPlayModel().gameRuleLine.GameType.Equals("ow_teach")
            && !global::졶.WorldManager.singleton.GetPlayModel().gameRuleLine.GameType.Equals("attack"))
        {
            // Every branch sets all three flags, so at most one stays visible.
            ActivehField(OrangeFlagGo, false);
            ActivehField(RedFlagGo, false);
            ActivehField(BlueFlagGo, false);
            return;
        }
        // 游戏结束时显示对应的队旗
        if (BattleDataCenter.singleton != null && BattleDataCenter.singleton.gameState >= GameState.Done &&
            m_owPlayModel != null && m_owPlayModel.unlockCD <= 0 && m_owPlayModel.curRuleModel != RuleModel.AD)
        {
            // With no defending camp data, red is shown.
            if (m_owPlayModel.defCampData == null)
            {
                ActivehField(OrangeFlagGo, false);
                ActivehField(RedFlagGo, true);
                ActivehField(BlueFlagGo, false);
                return;
            }

            // Blue when the defending camp is the local hero's camp, red otherwise.
            if (m_owPlayModel.defCampData.camp == BattleDataCenter.singleton.heroMainCamp)
            {
                ActivehField(OrangeFlagGo, false);
                ActivehField(RedFlagGo, false);
                ActivehField(BlueFlagGo, true);
                return;
            }

            ActivehField(OrangeFlagGo, false);
            ActivehField(RedFlagGo, true);
            ActivehField(BlueFlagGo, false);
            return;
        }
        if (m_owPlayModel != null && m_owPlayModel.curRuleModel == RuleModel.AD)
        {
            ActivehField(OrangeFlagGo, false);
            // Red while the local team attacks, blue while it defends.
            ActivehField(RedFlagGo, m_owPlayModel.IsMyTeamAttack);
            ActivehField(BlueFlagGo, !m_owPlayModel.IsMyTeamAttack);
            return;
        }
        ActivehField(OrangeFlagGo, true);
        ActivehField(RedFlagGo, false);
        ActivehField(BlueFlagGo, false);
    }

    /// <summary>
    /// Skips unassigned flag fields instead of passing null on.
    /// </summary>
    private void ActivehField(GameObject go, bool isTrue)
    {
        if (go != null)
        {
            ExtendFuncHelper.TrySetActive(go, isTrue);
            
        }
    }
}
