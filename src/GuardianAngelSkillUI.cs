/*
 * Drives a skill widget whose Image fill eases toward a target value each frame instead of jumping
 * to it. Callers set the start and target with Init or SetTargetValue and tune rising and falling
 * speeds separately, while the prefab load attaches the widget under the battle panel and starts
 * the fill at half.
 */
using UnityEngine;
using UnityEngine.UI;

internal class GuardianAngelSkillUI : SkillUIBase
{
    /// <summary>
    /// Falling speed in fill units per second, set by SetLerpRateBack; minTimeRate is the rising
    /// speed, set by SetLerpRate.
    /// </summary>
    private float maxTimeRate = 0.01f;
    private float minTimeRate = 0.01f;
    private Image _progress;
    private float _targetValue = 100f;

    public void SetLerpRate(float val)
    {
        minTimeRate = val;
    }
    public void SetLerpRateBack(float val)
    {
        maxTimeRate = val;
    }

    public void Init(float curVal , float targetVal)
    {
        if (_progress != null)
        {
            _progress.fillAmount = curVal;
        }
        _targetValue = targetVal;
    }

    public void SetTargetValue(float val)
    {
        _targetValue = val;
    }

    public override void Update()
    {
        base.Update();

        if (_progress != null && _progress.fillAmount != _targetValue)
        {
            float targetValue;
            if (_progress.fillAmount < _targetValue)
            {
                // Steps scale with Time.deltaTime and are clamped so the fill never overshoots; at
                // rate 0.01 a fall from 0.5 to 0.2 takes 30 seconds.
                targetValue = _progress .fillAmount + minTimeRate * Time.deltaTime;
                if (targetValue > _targetValue)
                    targetValue = _targetValue;
            }
            else
            {
                targetValue = _progress .fillAmount - maxTimeRate * Time.deltaTime;
                if (targetValue < _targetValue)
                    targetValue = _targetValue;

                // Only a falling bar that lands exactly on zero hides the widget.
                if (targetValue == 0)
                {
                    Show(false);
                }
            }
             _progress .fillAmount = targetValue;
        }
    }

    protected override void OnLoadedUIPrefab(GameObject uiGO)
    {
        base.OnLoadedUIPrefab(uiGO);
        // A load that finishes after Release has already been destroyed by the base, so nothing is
        // looked up.
        if (m_released)
            return;

        Transform tran = m_uiGO.transform.Find("Privot/Progress");
        _progress = tran.GetComponent<Image>();
        _progress.fillAmount = 0.5f;

        m_uiGO.transform.SetParent(m_basePanel.transform, false);
        m_uiGO.transform.ResetLocal();
    }
}
