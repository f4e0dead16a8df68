using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The hall's hot events (ConfigEventHot rows visible now): one advert at a time; a click on it
/// goes to the event's page (UIManager.GotoPanel), the arrows page through the adverts.
/// </summary>
public class PanelEventHot : BasePanel
{
    private Image m_imgAdvert;
    private Text m_txtName;
    private List<ConfigEventHotLine> m_lines = new List<ConfigEventHotLine>();
    private int m_index;

    /// <summary>
    /// Opens the panel when there is a hot event to show.
    /// </summary>
    public static void Show()
    {
        ConfigEventHot config = ConfigManager.GetConfig<ConfigEventHot>();
        if (config != null && config.GetLineList().Count > 0)
        {
            UIManager.PopPanel<PanelEventHot>();
        }
    }

    public PanelEventHot()
    {
        SetPanelPrefabPath("UI/Event/PanelEventHot");
        AddPreLoadRes("UI/Event/PanelEventHot", EResType.UI);
        AddPreLoadRes("Atlas/EventHot", EResType.Atlas);
    }

    public override void Init()
    {
        m_imgAdvert = m_tran.Find("frame/advert").GetComponent<Image>();
        m_txtName = m_tran.Find("frame/name").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        m_imgAdvert.gameObject.SetOnClickListener((target, eventData) =>
        {
            if (m_index < m_lines.Count && !string.IsNullOrEmpty(m_lines[m_index].GoPage))
            {
                HidePanel();
                UIManager.GotoPanel(m_lines[m_index].GoPage);
            }
        });
        m_tran.Find("frame/btnPrev").SetOnClickListener((target, eventData) => ShowAdvert(m_index - 1));
        m_tran.Find("frame/btnNext").SetOnClickListener((target, eventData) => ShowAdvert(m_index + 1));
        m_tran.Find("frame/btnClose").SetOnClickListener((target, eventData) => HidePanel());
    }

    public override void OnShow()
    {
        m_lines = ConfigManager.GetConfig<ConfigEventHot>().GetLineList();
        ShowAdvert(0);
    }

    private void ShowAdvert(int index)
    {
        if (m_lines.Count == 0)
        {
            HidePanel();
            return;
        }
        // Paging wraps around at both ends.
        m_index = (index % m_lines.Count + m_lines.Count) % m_lines.Count;
        ConfigEventHotLine line = m_lines[m_index];
        m_txtName.text = line.Name;
        m_imgAdvert.SetSprite(ResourceManager.LoadSprite("EventHot", line.AdvertPic));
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
}
