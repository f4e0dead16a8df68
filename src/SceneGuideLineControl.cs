/*
 * Each frame it hides its own object when no battle data exists, or when the game is Done with an
 * OwPlayModel whose unlockCD has run out; otherwise it shows it.
 */
using UnityEngine;

/// <summary>
///     更新3d场景中每一帧的指引线模块
/// </summary>
public class SceneGuideLineControl : MonoBehaviour
{
    private OwPlayModel m_owPlayModel;

    private void Awake()
    {
        m_owPlayModel = global::졶.WorldManager.singleton.GetPlayModel() as OwPlayModel;
    }

    private void Update()
    {
        // 游戏结束也不再更新指引线
        if (BattleDataCenter.singleton == null || (BattleDataCenter.singleton.gameState >= GameState.Done && m_owPlayModel != null && m_owPlayModel.unlockCD <= 0))
        {
            // Unity stops calling Update on an inactive object, so once hidden it stays hidden
            // until something else reactivates it.
            ExtendFuncHelper.TrySetActive(gameObject, false);
            return;
        }
        
        ExtendFuncHelper.TrySetActive(gameObject, true);
    }
}
