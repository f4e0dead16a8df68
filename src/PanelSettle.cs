/*
 * Shows the end-of-match scoreboard. Toc_fight_game_result turns each player in the result message
 * into a SettlePlayerInfo, ranks them and stores them in the static m_players, which OnShow later
 * reads. Init picks the PvE or PvP row template for the grid and clones it as a fixed row for the
 * local player. UpdateView fills that row with the local player's entry and fills the grid with
 * every entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelSettle : BasePanel
{
    private DataGrid m_dataGrid;
    private ItemRenderSettleBase m_itemMine;    
    internal static toc_fight_game_result m_result;
    public static SettlePlayerInfo[] m_players;

    public PanelSettle()
    {
        SetPanelPrefabPath("UI/Main/PanelSettle");
        AddPreLoadRes("UI/Main/PanelSettle", EResType.UI);
    }

    public override void Init()
    {
        m_dataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.useClickEvent = false;
        // The mode is checked only in Init, so the row type set here stays for the panel's
        // lifetime.
        if (global::졶.WorldManager.singleton.IsPveMode())
        {
            m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/itempve"), typeof(ItemRenderSettlePve));
            m_itemMine = UIHelper.Instantiate(m_dataGrid.ItemRenderGameObject).AddComponent<ItemRenderSettlePve>();
        }
        else
        {
            m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/itempvp"), typeof(ItemRenderSettlePvp));
            m_itemMine = UIHelper.Instantiate(m_dataGrid.ItemRenderGameObject).AddComponent<ItemRenderSettlePvp>();
        }
        // The clone is renamed 'item' before parenting so that the 'itemMine/item/bg1' and 'bg2'
        // lookups below find its stripes and hide them.
        m_itemMine.name = "item";
        RectTransform rt = m_itemMine.GetComponent<RectTransform>();
        rt.SetParent(m_tran.Find("itemMine"), false);
        rt.anchorMin = new Vector2(0.5f, 0.5f);
        rt.anchorMax = new Vector2(0.5f, 0.5f);
        rt.anchoredPosition = Vector2.zero;

        if (m_tran.Find("itemMine/item/bg1"))
        {
            ExtendFuncHelper.TrySetActive(m_tran.Find("itemMine/item/bg1").gameObject, false);
        }
        if (m_tran.Find("itemMine/item/bg2"))
        {
            ExtendFuncHelper.TrySetActive(m_tran.Find("itemMine/item/bg2").gameObject, false);
        }

        ExtendFuncHelper.TrySetActive(m_itemMine.gameObject, true);

    }

    public override void InitEvent()
    {
        UIEventListener.Get(m_tran.Find("btnReturn")).onClick = delegate(GameObject target, PointerEventData eventData)
        {
            GameDispatcher.Dispatch("ui_settle_end");
        };
        UIEventListener.Get(m_tran.Find("btnChat")).onClick = null;
        UIEventListener.Get(m_tran.Find("btnShare")).onClick = null;
    }

    public override void OnShow()
    {
        UpdateView();

        // The flag is cleared before the upgrade panel pops, so it shows once per upgrade.
        if (Game.PlayerProxy.isScoreTitleUpgraded)
        {
            Game.PlayerProxy.isScoreTitleUpgraded = false;
            UIManager.PopPanel<PanelRankLevelUpgrade>(null, true, null, true, LayerType.POP);
        }
    }

    public override void OnHide()
    {
        // Reset to an empty array rather than null. A later show without a new result then gives
        // an empty grid and leaves the fixed row as it was.
        m_players = new SettlePlayerInfo[] { };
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

    void UpdateView()
    {
        if (m_players == null)
        {
            return;
        }
        for (int i = 0; i < m_players.Length; i++)
        {
            // If no entry matches the local player, the fixed row keeps its previous data.
            if (m_players[i].userId == PlayerSystem.roleId)
            {
                m_itemMine.SetData(m_players[i]);
                break;
            }
        }
        m_dataGrid.Data = m_players;
    }

    static void Toc_fight_game_result(toc_fight_game_result proto)
    {
        m_result = proto;
        p_result_player[] players = proto.players;
        List<SettlePlayerInfo> list = new List<SettlePlayerInfo>();
        for (int i = 0; i < players.Length; i++)
        {
            int actorId = players[i].actor_id;
            SettlePlayerInfo item = new SettlePlayerInfo();
            item.actorId = actorId;
            item.userId = players[i].player_id;
            item.name = players[i].name;
            item.level = players[i].level;
            item.camp = players[i].camp;
            item.icon = players[i].icon;
            item.killNum = players[i].kill;
            item.memberType = (MemberManager.MEMBER_TYPE)players[i].vip_level;
            list.Add(item);
        }
        // Players are ordered by score, highest first, and ranks are then numbered from 1 in that
        // order, so tied scores still get distinct consecutive ranks.
        list.Sort(delegate(SettlePlayerInfo a, SettlePlayerInfo b)
        {
            return b.score - a.score;
        });
        for (int i = 0; i < list.Count; i++)
        {
            list[i].rank = i + 1;
        }
        m_players = list.ToArray();
        NetLayer.SendRecordRequest();
    }
}
