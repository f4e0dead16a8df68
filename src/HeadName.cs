/*
 * Floating name label that follows a target through the HeadBase update and calls its time-based
 * hiding every frame. SetName and SetTextColor write straight to the Text found in Init, so Init
 * must run before either is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadName : HeadBase
{
    private Text m_name;
    private Color nameColor = Color.blue;
    private string m_playerName;

    public static HeadName CreateHeadName(Transform target, Vector3 offset)
    {
        GameObject go = ResourceManager.LoadUI("UI/Head/headName");
        HeadName com = go.AddMissingComponent<HeadName>();
        com.Init(target, offset);
        return com;
    }

    protected override void Init()
    {
        base.Init();
        // Set after base.Init, so it replaces any value the base assigned.
        offsetFactor = 6.73f;
        m_name = m_tran.Find("name").GetComponent<Text>();
    }

    public override void Init(Transform target, Vector3 offset)
    {
        base.Init(target, offset);
    }

    protected override void Update()
    {
        base.Update();
        HideGoByTime();
    }

    public override void SetTextColor(Color color)
    {
        nameColor = color;
        // The color is stored as well as applied to the label.
        m_name.color = color;
    }

    public void SetName(string name)
    {
        m_playerName = name;
        m_name.text = name;
    }
}
