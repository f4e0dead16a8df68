using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Tooltip of a chip in the depot (params: the p_item): name, description, and buttons to equip
/// it on the selected hero or resolve it.
/// </summary>
public class PanelToolTip : BasePanel
{
    protected Item m_item;
    private Text m_txtName;

    /// <summary>
    /// The slot view of the item shown.
    /// </summary>
    public Item Item
    {
        get { return m_item; }
    }

    private Text m_txtDesc;

    public PanelToolTip()
    {
        SetPanelPrefabPath("tooltip");
    }

    public override void Init()
    {
        m_item = m_tran.Find("item").gameObject.AddMissingComponent<Item>();
        m_txtName = m_tran.Find("name").GetComponent<Text>();
        m_txtDesc = m_tran.Find("desc").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("btnClose")).onPointerClick += OnBtnCloseClick;
        UGUIClickHandler.Get(m_tran.Find("btns/btnEquip")).onPointerClick += OnBtnEquip;
        UGUIClickHandler.Get(m_tran.Find("btns/btnResolve")).onPointerClick += OnBtnResolve;
    }

    public override void OnShow()
    {
        // With no params the previous item stays shown.
        if (!HasParams(1))
        {
            return;
        }
        // A param that is not a p_item passes null.
        m_item.SetPitem(m_params[0] as p_item);
        ConfigItemLine config = m_item.ItemConfig;
        m_txtName.text = config != null ? config.DispName : "";
        m_txtDesc.text = config != null ? config.Desc : "";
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

    protected virtual void OnBtnCloseClick(GameObject target, PointerEventData eventData)
    {
        HidePanel();
    }

    protected virtual void OnBtnEquip(GameObject target, PointerEventData eventData)
    {
        if (m_item.Pitem == null)
        {
            return;
        }
        // Equips on whichever hero PanelHero has selected at click time. The tooltip stays open.
        tos_player_equip_chip package = new tos_player_equip_chip();
        package.uid = m_item.Pitem.uid;
        package.group = PanelHero.SelectedHeroId;
        NetClient.Send(package);
    }

    protected virtual void OnBtnResolve(GameObject target, PointerEventData eventData)
    {
        if (m_item.Pitem == null)
        {
            return;
        }
        // The uid is taken now, so the confirm resolves this chip even if the tooltip shows
        // another item before it is answered.
        int uid = m_item.Pitem.uid;
        UIManager.ShowTipPanel("Disassemble this chip?", () =>
        {
            tos_player_resolve_chip package = new tos_player_resolve_chip();
            package.uid = uid;
            NetClient.Send(package);
        });
    }
}
