/*
 * Shows a scrolling list of a player's match records, with each row drawn by ItemBattleHistory.
 * OnShow takes the player id from an optional career data parameter, or else uses the local role,
 * and sends a history request. The response handler then fills the grid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;


public class PanelCareerBattleHistory : BasePanel
{
    DataGrid grid;
    public PanelCareerBattleHistory()
    {
        SetPanelPrefabPath("BattleHistory");
    }
    public override void Init()
    {
        grid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        grid.SetItemRender(m_tran.Find("ScrollDataGrid/content/render"), typeof(ItemBattleHistory));
    }

    public override void InitEvent()
    {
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
        long id;

        // The first parameter, when present, is treated as the career data of the player being
        // viewed.
        if (HasParams(1))
        {
            id = (m_params[0] as toc_player_view_career_data).player_id;
        }
        else
        {
            id = PlayerSystem.roleId;
        }
        ReqInfo(id);
    }

    void ReqInfo(long playerId)
    {
        NetClient.Send(new tos_player_view_match_history() { player_id = playerId });
    }

    void Toc_player_view_match_history(toc_player_view_match_history toc)
    {
        List<p_match_record> infos = new List<p_match_record>(toc.records);
        // Reversed so that the last record in the response shows at the top.
        infos.Reverse();
        grid.Data = infos.ToArray();
    }



    public override void Update()
    {
    }
}
