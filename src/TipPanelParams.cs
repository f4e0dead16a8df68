using System;

/// <summary>
/// What a PanelTip shows (UIManager.ShowTipPanel).
/// </summary>
public class TipPanelParams
{
    public string title;
    public string message;
    public bool leftAlign;
    public bool topAlign;
    public bool canScroll;
    /// <summary>
    /// Size of the tip; 0 keeps the prefab's.
    /// </summary>
    public float width;
    public float height;
    public Action onOk;
    public Action onCancel;
    public bool showCancel;
    public bool showCloseBtn;
    public string okLabel;
    public string cancelLabel;
    /// <summary>
    /// Seconds counted down on the OK button; 0 for none.
    /// </summary>
    public float countDownSec;
    /// <summary>
    /// 0: the tip closes when the count ends; 1: OK can be pressed only after it ends.
    /// </summary>
    public int countDownType;
}
