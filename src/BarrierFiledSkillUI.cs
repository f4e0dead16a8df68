/*
 * Shows a progress image and a whole-number life label for a bound servant, easing the image's
 * fill toward the latest life ratio instead of jumping to it. UpdateInfo stores the target ratio
 * and the raw life value, and Update moves the fill toward that ratio each frame. Show snaps the
 * fill to the servant's current ratio. The prefab callback finds both widgets, parents the object
 * under the base panel and keeps it inactive until a servant is bound.
 */
using UnityEngine;

using UnityEngine.UI;

public class BarrierFiledSkillUI : SkillUIBase
{
    private Image m_imgProgress;
    private Text m_txtHp;
    private Servant m_servant;
    private float m_uiCurHp; //ui的血量  ------>这个值是用于动态显示ui血量
    private float m_curHpRatio; //当前所占比例
    private float m_preHpRatio;
    private float m_rollBackFullHpSpeed = 1; //从0血量回到满血量所需的时间(秒)
    private float m_rollFromFullToEmptySpeed = 0.1f;//从1到0的时间增加速度比例
    public BarrierFiledSkillUI()
    {
        m_show = false;
    }
    public void UpdateInfo(float curLife, float maxLife)
    {
        // A non-positive maxLife gives a ratio of 1, so there is no division by zero; 30 of 120
        // gives 0.25. The life value is stored even before the prefab loads so OnLoadedUIPrefab
        // can show it.
        m_curHpRatio = maxLife > 0 ? (curLife / maxLife) : 1;
        m_uiCurHp = curLife;
        if (m_uiGO == null)
        {
            return;
        }

        // The cast truncates toward zero, so 12.9 shows as "12".
        m_txtHp.text = ((int)curLife).ToString();
    }

    public override void Update()
    {

        if (!isShow || m_uiGO == null)
        {
            return;
        }
        // Rising runs at 1 per second, so a fill going from 0.2 to 0.8 takes about 0.6 s. Falling
        // runs at 0.1 per second, so a fall from 1 to 0 takes 10 s. Both branches clamp at the
        // target so it is never overshot.
        if (m_imgProgress.fillAmount != m_curHpRatio)
        {
            float v;
            if (m_imgProgress.fillAmount < m_curHpRatio)
            {
                v = m_imgProgress.fillAmount + m_rollBackFullHpSpeed * Time.deltaTime;
                v = v > m_curHpRatio ? m_curHpRatio : v;
            }
            else
            {
                v = m_imgProgress.fillAmount - m_rollFromFullToEmptySpeed * Time.deltaTime;
                v = v < m_curHpRatio ? m_curHpRatio : v;
            }
            m_imgProgress.fillAmount = v;
        }
    }
    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="val"></param>
    public override void Show(bool val)
    {
        base.Show(val);
        if (val&&m_servant!=null&&m_uiGO!=null)
        {
            // Snaps straight to the ratio with no easing, using the same zero-max guard as
            // UpdateInfo.
            m_imgProgress.fillAmount = m_servant.servantData.maxLife > 0 ? (m_servant.servantData.curLife / m_servant.servantData.maxLife) : 1;
            m_txtHp.text = m_servant.servantData.CurLife.ToString();
        }
    }

    public void BindServant(Servant servant)
    {
        m_servant = servant;
        //绑定了servant开始显示要害系统
        if (m_servant!=null&&m_uiGO!=null&&isShow)
        {
            // This only activates the object. A null servant leaves it as it is, and it is set
            // inactive only at prefab load.
            ExtendFuncHelper.TrySetActive(m_uiGO, true);
            
        }
    }


    protected override void OnLoadedUIPrefab(GameObject uiGo)
    {
        base.OnLoadedUIPrefab(uiGo);
        // Release can happen while the prefab is still loading, so setup is skipped in that case.
        if (m_released)
        {
            return;
        }
        //find components
        var imgTrans = m_uiGO.transform.Find("Privot/Progress");
        m_imgProgress = imgTrans.GetComponent<Image>();
        // Starts at half. Update then eases it toward m_curHpRatio once the UI is shown.
        m_imgProgress.fillAmount = 0.5f;
        var txtTrans = m_uiGO.transform.Find("Privot/Text");
        m_txtHp = txtTrans.GetComponent<Text>();
        m_txtHp.text = ((int)m_uiCurHp).ToString();
        //parent
        m_uiGO.transform.SetParent(m_basePanel.transform,false);
        ExtendFuncHelper.ResetLocal(m_uiGO.transform);
        //change servant status
        if (m_servant==null)
        {
            ExtendFuncHelper.TrySetActive(m_uiGO, false);
        }

    }
}
