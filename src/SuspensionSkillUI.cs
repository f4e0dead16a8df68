/*
 * An energy bar that eases a progress Image toward the fraction set by SetEnergy, rising at
 * addSpeed and falling at deleteSpeed per second. It is clamped so it never overshoots the target,
 * and it starts half full once the prefab has loaded and the Image is found.
 */
using UnityEngine;
using UnityEngine.UI;


public class SuspensionSkillUI : SkillUIBase
{
    private Image progress;
    private float fillAmount = 100f;
    private float addSpeed = 0.01f;
    private float deleteSpeed = 0.01f;
    public void SetFillSpeed(float up,float down)
    {
        // Rates that are zero or negative become 1, which means a full bar per second.
        addSpeed = up > 0 ? up : 1f;
        deleteSpeed = down > 0 ? down : 1f;
    }
    public void SetEnergy(float val)
    {
        fillAmount = val;
    }

    public override void Update()
    {
        base.Update();       
       
        if (progress != null)
        {
            if (progress.fillAmount != fillAmount)
            { 
                float value = progress.fillAmount;
                // For example, from 0.5 toward 0.8 with addSpeed 0.08 and a 0.02 s frame, the bar
                // moves to 0.5016.
                if (progress.fillAmount < fillAmount)
                {
                    value = (progress.fillAmount + addSpeed * Time.deltaTime);
                    if (value > fillAmount)
                        value = fillAmount;
                }
                else
                {
                    value = progress.fillAmount - deleteSpeed * Time.deltaTime;
                    if (value < fillAmount)
                        value = fillAmount;
                } 
                progress.fillAmount = value; 
            }
        }
    }

    protected override void OnLoadedUIPrefab(GameObject uiGo)
    {
        base.OnLoadedUIPrefab(uiGo);
        // The UI may have been released while the prefab was loading, so setup stops here in that
        // case.
        if (m_released)
        {
            return;
        }

        Transform t = m_uiGO.transform.Find("Privot/Progress");
        progress = t.GetComponent<Image>();
        progress.fillAmount = 0.5f;
        m_uiGO.transform.SetParent(m_basePanel.transform, false);
        m_uiGO.transform.ResetLocal();
    }
}
