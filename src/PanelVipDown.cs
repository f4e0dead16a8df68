/*
 * Shows the player's lowered VIP level after a drop: the rule text, the level's number sprite and
 * its privilege list, with buttons to close the panel or go to the mall.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class PanelVipDown : BasePanel
{
    private Text desc;
    private DataGrid m_tequangrid;
    private Image viplvl;
    public PanelVipDown()
    {
        SetPanelPrefabPath("UI/Member/PanelVipDown");
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("UI/Member/PanelVipDown", EResType.UI);
    }

    public override void Init()
    {
        desc = m_tran.Find("desc").GetComponent<Text>();
        m_tequangrid = m_tran.Find("tequanGrid/content").gameObject.AddComponent<DataGrid>();
        m_tequangrid.SetItemRender(m_tran.Find("tequanGrid/content/ItemTequan").gameObject, typeof(itemVipDesc));
        viplvl = m_tran.Find("vipTeQuan/title/lvlicon").GetComponent<Image>();
    }

    public override void InitEvent()
    {
        m_tran.Find("close").gameObject.Get().OnPointerClick((go, pointerData) =>
            {
                HidePanel();
            });
        m_tran.Find("goMall").gameObject.Get().OnPointerClick((go, pointerData) =>
        {
            // Hides this panel before opening the mall.
            HidePanel();
            UIManager.ShowPanel<PanelMall>();
        });
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
    }

    public override void OnShow()
    {
        // The level comes from the stored spend. The vip_down rule text receives the server's
        // vip_level as {0} and this computed level as {1}, with backslash-n pairs turned into line
        // breaks.
        int lvl = ConfigManager.GetConfig<ConfigVip>().GetNowLevel(AccountManager.ServerInfo.vounch_cost);
        desc.text = string.Format(ConfigManager.GetConfig<ConfigRuleIntro>().GetLine("vip_down").Content.Replace("\\n", "\n"), AccountManager.ServerInfo.vip_level, lvl);
        viplvl.SetSprite(ResourceManager.LoadSprite("Common", string.Format("yellow_{0}", lvl)));
        m_tequangrid.Data = ConfigManager.GetConfig<ConfigVip>().GetLine(lvl).Desc;

    }

    public override void Update()
    {
    }
}
