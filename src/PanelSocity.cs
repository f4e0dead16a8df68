/*
 * Hosts the social tabs and swaps one child panel beneath them. Each tab click hides the child
 * panel stored in the static m_childPanel, then shows the friend or master panel, reloads the
 * corps list, or checks the level that family requires. OnShow opens the corps panel at once when
 * the first parameter is "corps", and it refreshes the friend request bubble, which also follows
 * the ui_bubble_change event.
 */
using UnityEngine.UI;
using UnityEngine;

public class PanelSocity : BasePanel
{
    Button m_toggleFriend;
    Button m_toggleCorps;
    Button m_toggleLegion;
	Button m_toggleMaster;
    /// <summary>
    /// Static, so the last child panel stays recorded across instances and showings of this panel.
    /// </summary>
    public static BasePanel m_childPanel;

    public GameObject m_friendBubble;
    public GameObject m_corpsBubble;
    public GameObject m_legionBubble;
    public GameObject m_legionLock;
	public GameObject m_masterBubble;
    public GameObject m_btnBack;
    


    public PanelSocity()
    {
        SetPanelPrefabPath("UI/Socity/PanelSocity");
        AddPreLoadRes("UI/Socity/PanelSocity", EResType.UI);
    }

    public override void Init()
    {
        m_toggleFriend = m_tran.Find("ToggleFriend").GetComponent<Button>();
        m_toggleCorps = m_tran.Find("ToggleCorps").GetComponent<Button>();
        m_toggleLegion = m_tran.Find("ToggleLegion").GetComponent<Button>();
        m_toggleLegion.enabled = false;
		m_toggleMaster = m_tran.Find("ToggleMaster").GetComponent<Button>();
        m_friendBubble = m_tran.Find("ToggleFriend/Bubble").gameObject;
        m_corpsBubble = m_tran.Find("ToggleCorps/Bubble").gameObject;
        m_legionBubble = m_tran.Find("ToggleLegion/Bubble").gameObject;
		m_masterBubble = m_tran.Find("ToggleMaster/Bubble").gameObject;
        m_legionLock = m_tran.Find("ToggleLegion/lock").gameObject;
        m_btnBack = m_tran.Find("back").gameObject;
        
    }

    public override void Update()
    {

    }

    public override void InitEvent()
    {
        m_tran.Find("ToggleFriend").Click(OnClickToggle);
        m_tran.Find("ToggleCorps").Click(OnClickToggle);
        m_tran.Find("ToggleLegion").Click(OnClickToggle);
        m_tran.Find("ToggleMaster").Click(OnClickToggle);
        // The back button goes through OnBack, which returns to PanelMain2.
        m_btnBack.Click((target, eventData) => { 
           OnBack();
        });
        AddEventListener("ui_bubble_change", UpdateBubble);
    }

    void UpdateBubble()
    {
        // Only the friend bubble is driven here; this class does not toggle the other bubble
        // objects.
        m_friendBubble.TrySetActive(GameCore.BubbleManager.HasBubble("FriendApply"));
    }

    public override void OnShow()
    {
        if (UIManager.GetPanel<PanelModel>() != null)
        {
            // The preview hero is re-rolled only when the player owns items.
            if (ItemDataManager.m_items.Length != 0)
            {
                UIManager.GetPanel<PanelModel>().RandomHero();
                UIManager.GetPanel<PanelModel>().UpdateLayer();
            }
        }

        Lanratix.FightRolePreview.ChangeFightPoint(new Vector3[] { new Vector3(999.11f, 1.6f, 3.83f), new Vector3(998.68f, 1.47f, 6) });
        var hallPanel = UIManager.GetPanel<PanelHall>();


		int openLv = ConfigMisc.GetInt("family_level");
        if (HasParams())
        {
            string panelName = (string)m_params[0];
            switch (panelName)
            {
                default:
                    break;
                case "friend":
                    break;
                case "corps":
                    // Any parameters after the first are passed on to PanelCorps; when there are
                    // none, the corps list is reloaded.
                    m_childPanel = UIManager.ShowPanel<PanelCorps>((m_params.Length > 1) ? Util.ArrayDelete<object>(m_params, 0) : null);
                    if (m_params.Length == 1)
                        CorpsDataManager.ReLoadCorpsList();

                    break;
                case "legion":
                    break;
				case "master": break;
            }
        }
        UpdateBubble();
    }

    public override void OnHide()
    {
    }

    public override void OnBack()
    {
        UIManager.ShowPanel<PanelMain2>();
    }

    public override void OnDestroy()
    {

    }

    void OnClickToggle(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The current child is hidden first, so only one shows at a time.
        if (m_childPanel != null)
            m_childPanel.HidePanel();

        // Tabs are told apart by GameObject name, so renaming a tab object in the prefab drops it
        // from its case.
        switch (target.name)
        {
            case "ToggleFriend":
                m_childPanel = UIManager.ShowPanel<PanelFriend>();
                break;
            case "ToggleCorps":
                CorpsDataManager.ReLoadCorpsList();
                break;
            case "ToggleLegion":
                // Below the configured family level only a tip is shown; at or above it, nothing
                // else happens here.
                int openLv = ConfigMisc.GetInt("family_level");
                if (PlayerSystem.roleData.level < openLv)
                {
                    UIManager.ShowTipPanel(openLv + " Level is required to unlock Family");
                    break;
                }
                break;
		case "ToggleMaster":
				m_childPanel = UIManager.ShowPanel<PanelSubMasterReward>();
				break;
        }
    }
}
