using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The server list of the login screen (GlobalConfig.serverlist). Params: [0] the selected
/// server (CDict). Picking a server sends "ui_login_server_change" with it and closes the list.
/// </summary>
public class PanelServerList : BasePanel
{
    private DataGrid m_dataGrid;
    private Text m_txtSelected;

    public PanelServerList()
    {
        SetPanelPrefabPath("UI/Hall/PanelServerList");
        AddPreLoadRes("UI/Hall/PanelServerList", EResType.UI);
    }

    public override void Init()
    {
        m_txtSelected = m_tran.Find("frame/selected/Text").GetComponent<Text>();
        m_dataGrid = m_tran.Find("frame/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("frame/ScrollDataGrid/content/item").gameObject, typeof(ItemServerRender));
        m_dataGrid.autoSelectFirst = false;
    }

    public override void InitEvent()
    {
        m_dataGrid.onItemSelected += OnServerSelected;
        m_tran.Find("frame/btnClose").SetOnClickListener((target, eventData) => HidePanel());
    }

    public override void OnShow()
    {
        // A missing or non-CDict param leaves the selected label empty.
        CDict selected = HasParams(1) ? m_params[0] as CDict : null;
        m_txtSelected.text = selected != null ? selected.Str("name", "") : "";
        // A null server list shows no rows.
        m_dataGrid.Data = GlobalConfig.serverlist ?? new CDict[0];
    }

    private void OnServerSelected(object data)
    {
        CDict server = data as CDict;
        // Rows that are not a CDict are ignored, and the list stays open.
        if (server == null)
        {
            return;
        }
        // The list is hidden before the event is sent, so listeners of "ui_login_server_change"
        // already find it closed.
        HidePanel();
        GameDispatcher.Dispatch<CDict>("ui_login_server_change", server);
    }

    public override void OnHide()
    {
    }

    public override void OnBack()
    {
        HidePanel();
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }

    /// <summary>
    /// One server: its name, and whether it is open.
    /// </summary>
    public class ItemServerRender : ItemRender
    {
        private Text m_txtName;
        private Text m_txtState;

        public override void Awake()
        {
            m_txtName = transform.Find("name").GetComponent<Text>();
            m_txtState = transform.Find("state").GetComponent<Text>();
        }

        protected override void OnSetData(object data)
        {
            CDict server = data as CDict;
            // Data that is not a CDict leaves the labels as they were.
            if (server == null)
            {
                return;
            }
            m_txtName.text = server.Str("name", "");
            // A server without an "open" value shows as closed.
            m_txtState.text = server.Bool("open", false) ? "Open" : "Closed";
        }
    }
}
