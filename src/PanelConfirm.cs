using System;

/// <summary>
/// Confirmation before spending money: asks whether to pay cost of the given money and runs onOk
/// only when the player has enough (PlayerProxy.CheckMoney shows the shortage tip otherwise).
/// </summary>
public static class PanelConfirm
{
    public static void Open(int cost, Action onOk, EnumMoneyType moneyType)
    {
        string msg = string.Format("Spend {0} {1}?", cost, ItemDataManager.GetMoneyName(moneyType));
        UIManager.ShowTipPanel(msg, delegate
        {
            if (Game.PlayerProxy.CheckMoney(cost, moneyType, null) && onOk != null)
            {
                onOk();
            }
        }, null, true, true);
    }
}
