/*
 * Shows one screen marker per dead-eye target. Once the prefab loads, it looks up children named
 * Target0 to Target5; SetTargets then moves each marker over its hero, or hides it when that slot
 * is null.
 */
using UnityEngine;

/// <summary>
/// 天眼技能界面
/// </summary>

internal class DeadEyeSkillUI : SkillUIBase
{
    #region ui相关

    /// <summary>
    /// An entry stays null if the prefab lacks that child, and SetTargets then skips it.
    /// </summary>
    Transform[] m_targetTipsTrans = new Transform[DeadEyeSkill.TargetCount];

    #endregion
    public override void Update()
    {
    }

    /// <summary>
    /// The hero's centre is projected to the screen through the game camera, then back into the
    /// world through the UI camera, so the marker sits over the hero on screen.
    /// </summary>
    public void SetTargets(HeroBase[] targets)
    {
        for (int i = 0; i < DeadEyeSkill.TargetCount; i++)
        {
            bool needShow = targets[i] != null;
            if (m_targetTipsTrans[i] != null && m_targetTipsTrans[i].gameObject != null)
            {
                m_targetTipsTrans[i].gameObject.TrySetActive(needShow);
                if (needShow)
                    m_targetTipsTrans[i].position = UIManager.m_uiCamera.ScreenToWorldPoint(CameraManager.singleton.WorldToScreenPoint(targets[i].centerPos));
            }
        }
    }


    protected override void OnLoadedUIPrefab(GameObject ui)
    {
        base.OnLoadedUIPrefab(ui);
        if (m_released)
            return;
        Transform tran = m_uiGO.transform;

        tran.SetParent(m_basePanel.transform, false);

        tran.ResetLocal();

        //按子物体名字 Target0-Target5 循环取出各个 transform
        for (int i = 0; i < DeadEyeSkill.TargetCount; i++)
        {
            Transform tmpTran = tran.Find("Target" + i);
            m_targetTipsTrans[i] = tmpTran;
        }
        // Reapplies any visibility requested before the prefab finished loading.
        this.Show(isShow);
    }
}
