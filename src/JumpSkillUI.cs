/*
 * Eases a progress Image toward a target fill value each frame. It rises at addSpeed and falls at
 * deleteSpeed per second, and hides the UI when a falling bar lands on exactly zero. The Image is
 * looked up once the prefab has loaded, and Update leaves the bar alone until then. Callers set
 * the target with ChangeFillAmount or SetFillAmount and tune the rates with the two speed setters.
 */
using UnityEngine;
using UnityEngine.UI;


class JumpSkillUI : SkillUIBase
{ 
    private Image progress;   
    private float fillAmount = 100f;
    private float addSpeed = 0.01f;
    private float deleteSpeed = 0.01f;
    public void SetAddSpeed(float val)
    {
        addSpeed = val;
    }
    public void SetReduceSpeed(float val)
    {
        deleteSpeed = val;
    }
    /// <summary>
    /// Sets the bar to val at once, if it has loaded, and makes max the target that Update then
    /// eases toward.
    /// </summary>
    public void SetFillAmount(float val,float max)
    {
        if (progress != null)
            progress.fillAmount = val;
        fillAmount = max;
    }

    public void ChangeFillAmount(float val)
    {
        fillAmount = val;
    }

    public override void Update()
    {
        base.Update(); 
        if (progress !=null)
        {
            if (progress.fillAmount != fillAmount)
            { 
                float value = progress.fillAmount;
                if (progress.fillAmount < fillAmount)
                {
                    // The speed is per second. For example, with addSpeed 0.01 and a 60 fps frame
                    // (deltaTime about 0.0167), the bar gains about 0.00017 per frame.
                    value = (progress.fillAmount + addSpeed*Time.deltaTime);
                    if (value > fillAmount)
                        value = fillAmount;
                }
                else
                {
                    value = progress.fillAmount - deleteSpeed * Time.deltaTime;
                    // The clamp stops the bar from passing the target, so a target of 0 gives a
                    // value of exactly 0 and the zero check below fires.
                    if (value < fillAmount)
                        value = fillAmount;
                    if (value == 0 )
                    {
                        this.Show( false );

                    }
                }
                progress.fillAmount = value;
            }
        }
    }

    protected override void OnLoadedUIPrefab(GameObject asset)
    {
        base.OnLoadedUIPrefab(asset);
        // The UI may be released while the prefab is still loading, so setup is skipped in that
        // case.
        if (m_released)
        {
            return;
        }
        // The bar starts half full under a fixed child path, and Update then moves it toward
        // whatever target has been set.
        Transform t = m_uiGO.transform.Find("Privot/Progress");
        progress = t.GetComponent<Image>();
        progress.fillAmount = 0.5f;
        m_uiGO.transform.SetParent(m_basePanel.transform, false);
        m_uiGO.transform.ResetLocal();
    }
}
