/*
 * Panel that shows an event theme's text content, picked by the theme id passed as its first
 * parameter, and formats it with a MotionText component on each show.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelActivityFrameBigText : BasePanel
{
    Text time_txt;

    public PanelActivityFrameBigText()
    {
        SetPanelPrefabPath("UI/ActivityFrame/PanelActivityFrameBigText");
        AddPreLoadRes("UI/ActivityFrame/PanelActivityFrameBigText", EResType.UI);
        AddPreLoadRes("Atlas/ActivityFrame", EResType.Atlas);
        AddPreLoadRes("Atlas/Activity", EResType.Atlas);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
    }

    public override void Init()
    {
        time_txt = m_tran.Find("scroll/content").GetComponent<Text>();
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
        // The first parameter must be a boxed int theme id; the cast unboxes it.
        int themeCsv = (int)m_params[0];
        var line = ConfigManager.GetConfig<ConfigEventTheme>().GetLine(themeCsv);
        // Config text stores line breaks as a literal backslash-n, which is turned into real
        // newlines here.
        time_txt.text = line.Content.Replace("\\n","\n");
        //删除之前的时间，重新计算
        MotionText head = time_txt.gameObject.AddMissingComponent<MotionText>();
        head.MaxImageSize = 40; //表情大小
        head.Create(TimeTextHelper.RemoveLocalTime, null);
    }

    public override void Update()
    {

    }

}
