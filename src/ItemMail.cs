using UnityEngine.UI;

/// <summary>
/// One mail of PanelMail: title, sender, send time and content.
/// </summary>
public class ItemMail : ItemRender
{
    private Text m_txtTitle;
    private Text m_txtFrom;
    private Text m_txtTime;
    private Text m_txtContent;

    public override void Awake()
    {
        // Child names must match the prefab. Find returns null for a missing child, and
        // GetComponent then throws.
        m_txtTitle = transform.Find("title").GetComponent<Text>();
        m_txtFrom = transform.Find("from").GetComponent<Text>();
        m_txtTime = transform.Find("time").GetComponent<Text>();
        m_txtContent = transform.Find("content").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        mail info = data as mail;
        m_txtTitle.text = info.title;
        m_txtFrom.text = info.from_name;
        // The send time is shown to the minute, year first, in 24-hour form.
        m_txtTime.text = TimeUtil.GetTime(info.create_time).ToString("yyyy-MM-dd HH:mm");
        m_txtContent.text = info.content;
    }
}
