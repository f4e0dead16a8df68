/*
 * Lists pending master and apprentice applications and lets the player turn off receiving them.
 * The application list is a static field filled by Toc_master_apply_list from the server reply, so
 * it outlives the panel; OnShow draws whatever is cached and then asks for a fresh list. Each list
 * reply refreshes the panel if it is open and requests master info, whose reply sets the toggle
 * and, when receiving is disabled, empties the list. Accepting a master or apprentice triggers a
 * new list request.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelMasterApply : BasePanel
{
    private Toggle m_toggleIsAcceptNotic;
    private Transform m_tranListContent;
    private DataGrid m_datagrid;

    public PanelMasterApply()
    {
        SetPanelPrefabPath("UI/Master/PanelMasterApply");
        AddPreLoadRes("UI/Master/PanelMasterApply", EResType.UI);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
    }

    public override void Init()
    {
        m_toggleIsAcceptNotic = m_tran.Find("toggleIsAcceptNotic").GetComponent<Toggle>();
        // Starts unchecked; the listener that sends the setting to the server is attached later,
        // in InitEvent.
        m_toggleIsAcceptNotic.isOn = false;

        m_tranListContent = m_tran.Find("ScrollRect/content");

        m_datagrid = m_tranListContent.gameObject.AddComponent<DataGrid>();
        m_datagrid.SetItemRender(m_tran.Find("ScrollRect/line").gameObject, typeof(ItemMasterApply));
        m_datagrid.autoSelectFirst = true;
        m_datagrid.useLoopItems = true;

    }

    public override void InitEvent()
    {
        UIEventListener.Get(m_tran.Find("btnClose"), "WeakChoose").onClick = delegate (GameObject param0, PointerEventData param1)
        {
            HidePanel();
        };

        m_toggleIsAcceptNotic.onValueChanged.AddListener(OnToggleSelectAllChanged);
    }

    public override void OnShow()
    {
        UpdateView();
        MasterManager.Send_tos_master_apply_list();
    }

    void UpdateView()
    {
        FlushApplyList(apply_list);
    }

    /// <summary>
    /// An empty list gives the grid an empty array and no selection; otherwise the first
    /// application is selected.
    /// </summary>
    private void FlushApplyList(List<Master_Apply_Info> dataList)
    {
        if (dataList.Count > 0)
        {
            m_datagrid.Data = dataList.ToArray();
        }
        else
        {
            m_datagrid.Data = new object[0];
        }

        if (m_datagrid.Data.Length > 0)
        {
            m_datagrid.Select(0);
        }
    }

    public override void OnDestroy()
    {

    }

    public override void OnBack()
    {

    }

    public override void OnHide()
    {

    }

    public override void Update()
    {

    }

    /// <summary>
    /// Sends the toggle's current state, not the value argument; both are equal when called from
    /// onValueChanged.
    /// </summary>
    private void OnToggleSelectAllChanged(bool value)
    {
        MasterManager.Send_tos_master_disable_recieve_apply(m_toggleIsAcceptNotic.isOn);
    }

    /// <summary>
    /// Shared by all instances and kept while the panel is closed; cleared and rebuilt on each list
    /// reply.
    /// </summary>
    static List<Master_Apply_Info> apply_list = new List<Master_Apply_Info>();

    private static void Toc_master_apply_list(toc_master_apply_list data)
    {
        apply_list.Clear();
        p_master_player_data[] master_list = data.master_list;
        p_master_player_data[] apprentice_list = data.apprentice_list;
        // Master applications are added first and apprentice ones after them, flagged
        // isApprentice, so the grid shows them in that order.
        for (int i = 0; i < master_list.Length; i++)
        {
            Master_Apply_Info info = new Master_Apply_Info();
            info.data = master_list[i];
            apply_list.Add(info);
        }
        for (int i = 0; i < apprentice_list.Length; i++)
        {
            Master_Apply_Info info = new Master_Apply_Info();
            info.isApprentice = true;
            info.data = apprentice_list[i];
            apply_list.Add(info);
        }
        if (UIManager.IsOpen<PanelMasterApply>())
        {
            UIManager.GetPanel<PanelMasterApply>().UpdateView();
        }
        // Chains a master-info request after every list reply so the toggle state follows each
        // refresh.
        MasterManager.Send_tos_master_info();
    }

    private void Toc_master_info(toc_master_info data)
    {
        // Setting isOn to a different value raises onValueChanged, which sends the disable setting
        // back to the server.
        m_toggleIsAcceptNotic.isOn = data.disable_recieve_apply ? true : false;
        if (data.disable_recieve_apply)
        {
            apply_list.Clear();
            if (UIManager.IsOpen<PanelMasterApply>())
            {
                UIManager.GetPanel<PanelMasterApply>().UpdateView();
            }
        }
    }

    private void Toc_master_agree_master(toc_master_agree_master data)
    {
        MasterManager.Send_tos_master_apply_list();
    }

    private void Toc_master_agree_apprentice(toc_master_agree_apprentice data)
    {
        MasterManager.Send_tos_master_apply_list();
    }
}

public class Master_Apply_Info
{
    internal bool isApprentice;
    internal p_master_player_data data;
    /// <summary>
    /// The recommendation lists' names: a recommended tutor (m_isMaster) is asked for as an apprentice,
    /// so it is the same flag as isApprentice; m_applyInfo is data.
    /// </summary>
    internal bool m_isMaster { get { return isApprentice; } set { isApprentice = value; } }
    internal p_master_player_data m_applyInfo { get { return data; } set { data = value; } }
}
