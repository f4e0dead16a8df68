/*
 * Fills one list row from a ConfigResourceGuideLine (title, icon from the Mission sprite set,
 * description) and, when go runs, logs and opens the panel named by the row's Link.
 */
using 졶;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemResourceGuide : ItemRender
{
    private Image img_go;
    private Text txt_title;
    private Image img_icon;
    private Text txt_des;
    public override void Awake()
    {
        img_go = m_tran.Find("goBtn").GetComponent<Image>();
        txt_title = m_tran.Find("txt_title").GetComponent<Text>();
        img_icon = m_tran.Find("img_icon").GetComponent<Image>();
        txt_des = m_tran.Find("txt_des").GetComponent<Text>();
        // go has the (GameObject, PointerEventData) shape that 젒.ep takes.
        젒.Get(img_go).졶(new 젒.ep(go));
    }
  
    void go(GameObject p, PointerEventData a)
    {
        // If m_renderData is not a ConfigResourceGuideLine, line is null and reading Link throws.
        ConfigResourceGuideLine line = m_renderData as ConfigResourceGuideLine;
        Logger.Log("__"+line.Link);
        UIManager.GotoPanel(line.Link);
    }
    protected override void OnSetData(object data)
    {
        ConfigResourceGuideLine line = data as ConfigResourceGuideLine;
        txt_title.text = line.Title;
        ExtendFuncHelper.SetSprite(img_icon,ResourceManager.LoadSprite("Mission",line.Icon));
        txt_des.text = line.Des;
    }
}
