/*
 * Same activity panel with the advert picture hidden and a text block shown instead, filled from
 * the theme's Content after the base OnShow has built the list.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelActivityFrameLittleText : PanelActivityFrameList
{
    private Text m_contentTxt;
    public override void Init()
    {
        base.Init();
        m_contentTxt = m_tran.Find("contentTxt").GetComponent<Text>();
        
        ExtendFuncHelper.TrySetActive(m_contentTxt.gameObject, true);
        m_advertPic.gameObject.SetActive(false);
    }

    public override void OnShow()
    {
        base.OnShow();
        if (m_params != null && m_params.Length != 0)
        {
            //此处的id对应 活动id
            
            ConfigEventThemeLine cfg = ConfigManager.GetConfig<ConfigEventTheme>().GetLine((int)m_params[0]);

            // Turns literal backslash-n pairs from the config into real line breaks.
            m_contentTxt.text = cfg.Content.Replace(@"\n", "\n");
        }
        else
        {
           
            m_contentTxt.text = "";

        }
    }

}
