/*
 * Hosts the recharge, member and special member views as child panels under one row of tabs.
 * OpenView pops this panel with a view name; OnShow reads it and calls OnSwitchToView, which turns
 * on the matching tab, pops the child panel into the content layer with this panel as parent, sets
 * the poster and hides the child shown before. Tab clicks pass the clicked object's name, so the
 * tab objects carry the same names as the VIEW_ constants.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelRechargeMember : BasePanel
{
    public static string VIEW_RECHARGE = "recharge";
    public static string VIEW_MEMBER = "member";
    public static string VIEW_SPMEMBER = "sp_member";

    /// <summary>
    /// Child panel now on screen; OnSwitchToView compares against it to hide the old one, and
    /// OnHide clears it.
    /// </summary>
    public BasePanel current_panel;
    public Image banner_img;
    public Image poster_img;//充值会员的广告

    public PanelRechargeMember()
    {
        SetPanelPrefabPath("UI/Member/PanelRechargeMember");

        AddPreLoadRes("Atlas/Member", EResType.Atlas);

        AddPreLoadRes("UI/Member/PanelRechargeMember", EResType.UI);
    }

    public override void Init()
    {
        banner_img = m_tran.Find("banner_img").GetComponent<Image>();
        poster_img = m_tran.Find("poster_img").GetComponent<Image>();

        PlatformAPI.FixRechargeBug();
    }

    public override void InitEvent()
    {
        m_tran.Find("view_tab/recharge").Get().onClick += (go, evt) => { OnChangeView(go,evt); };
        Transform member = m_tran.Find("view_tab/member");
        Transform sp_member = m_tran.Find("view_tab/sp_member");
        member.Get().onClick += (go, evt) => { OnChangeView(go,evt); };
        sp_member.Get().onClick += (go, evt) => { OnChangeView(go,evt); };
    }
    void OnChangeView(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        OnSwitchToView(target.name);
    }

    /// <summary>
    /// Opens the panel on the given view.
    /// </summary>
    public static void OpenView(string view)
    {
        UIManager.PopPanel<PanelRechargeMember>(new object[] { view });
    }

    public override void OnShow()
    {
        string toView = VIEW_RECHARGE;
        // Without a first parameter the recharge view opens; a first parameter that is not a
        // string becomes null and also falls to recharge.
        if (HasParams(1))
        {
            toView = m_params.Length > 0 ? m_params[0] as string : null;
        }
        // Clears every tab first so only the one set in OnSwitchToView stays on.
        m_tran.Find("view_tab").GetComponent<ToggleGroup>().SetAllTogglesOff();

        OnSwitchToView(toView, m_params);
    }

    /// <summary>
    /// Any name other than the two member constants, null included, opens PanelRecharge with
    /// poster_1; both member views use poster_2.
    /// </summary>
    void OnSwitchToView(string name, params object[] args)
    {
        BasePanel prev = current_panel;
        string poster = "";
        if (name == VIEW_SPMEMBER)
        {
            m_tran.Find("view_tab/sp_member").GetComponent<Toggle>().isOn = true;
            current_panel = UIManager.PopPanel<PanelHighMember>(args, false, this, false, LayerType.Content, true);
            poster = "poster_2";
        }
        else if (name == VIEW_MEMBER)
        {
            m_tran.Find("view_tab/member").GetComponent<Toggle>().isOn = true;
            current_panel = UIManager.PopPanel<PanelMember>(args, false, this, false, LayerType.Content, true);
            poster = "poster_2";
        }
        else
        {
            m_tran.Find("view_tab/recharge").GetComponent<Toggle>().isOn = true;
            current_panel = UIManager.PopPanel<PanelRecharge>(args, false, this, false, LayerType.Content, true);
            poster = "poster_1";
        }
        poster_img.SetSprite(ResourceManager.LoadSprite("Member", poster));
        // The previous child is hidden only when a different panel took its place.
        if (prev != null && prev != current_panel)
        {
            prev.HidePanel();
        }
    }
    

    public override void OnHide()
    {
        current_panel = null;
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
