/*
 * Lets the player start PvP matchmaking with one of two rule sets. Each button logs its own event
 * code, sends a start-match request with match type "pvp" and a single rule, and pops the
 * matching-tips panel on the chat layer. The close button only hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelPvPMode : BasePanel
{
    private Button m_btnTeam;
    private Button m_btnDota;

    public PanelPvPMode()
    {
        SetPanelPrefabPath("UI/Main/PanelPvPMode");
        AddPreLoadRes("UI/Main/PanelPvPMode",EResType.UI);
    }

    public override void Init()
    {
        m_btnTeam = m_tran.Find("btnTeam").GetComponent<Button>();
        m_btnDota = m_tran.Find("btnDota").GetComponent<Button>();
    }

    public override void InitEvent()
    {
        m_tran.Find("btnClose").OnPointerClick((o, e) => { HidePanel(); });
        // Differs from the other button only in the logged code 101 and the rule "ow".
        m_btnTeam.OnPointerClick((target, data) =>
        {
            Game.PlayerProxy.LogEvent(101);
            NetManager.Send(new tos_player_start_match() { match_type = "pvp", rules = new string[] { "ow" } });
            UIManager.PopPanel<PanelMatchingTips>(null, false, null, false, LayerType.Chat);
        });

        // Logs code 102 and asks for the "dota" rule.
        m_btnDota.OnPointerClick((o, e) =>
        {
            Game.PlayerProxy.LogEvent(102);
            NetManager.Send(new tos_player_start_match(){ match_type = "pvp", rules = new string[] { "dota" } });
            UIManager.PopPanel<PanelMatchingTips>(null, false, null, false, LayerType.Chat); });
    }

    public override void OnShow()
    {
    }

    public override void OnHide()
    {
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }
}
