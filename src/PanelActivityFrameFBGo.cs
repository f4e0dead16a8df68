/*
 * Panel with two reward images and a praise button. Clicking the button opens a social page or the
 * SDK's join flow, and five seconds later it sends a social action, grays the button out and
 * disables it. Hiding the panel sends a social state message.
 */
using UnityEngine;
using UnityEngine.UI;
public class PanelActivityFrameFBGo : BasePanel
{

    private Image m_imgReward1;
    private Image m_imgReward2;
    private Button m_btnPraise;
    public PanelActivityFrameFBGo()
    {
        SetPanelPrefabPath("UI/ActivityFrame/PanelActivityFrameFBGo");
        AddPreLoadRes("UI/ActivityFrame/PanelActivityFrameFBGo", EResType.UI);
        AddPreLoadRes("Atlas/ActivityFrame", EResType.Atlas);
        AddPreLoadRes("Atlas/Activity", EResType.Atlas);

    }

    public override void Init()
    {
        //text
        m_imgReward1 = m_tran.Find("reward1").GetComponent<Image>();
        m_imgReward2 = m_tran.Find("reward2").GetComponent<Image>();
        m_btnPraise = m_tran.Find("BtnPraise").GetComponent<Button>();
        // OnClickPraise acts only while the button is enabled, and the delayed callback turns it
        // off, so later clicks do nothing.
        m_btnPraise.enabled = true;
        
    }

	public override void InitEvent()
	{
        UGUIClickHandler.Get(m_btnPraise.gameObject).onClick = OnClickPraise;
    }

    public void OnClickPraise(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (m_btnPraise.enabled)
        {
            // The 5 s timer starts at click time and does not wait for the user to come back from
            // the page.
            TimerManager.SetTimeOut(5f, () =>
            {
                Debug.LogWarning("已经点赞");
                ProtoHandler.SendProto(new tos_player_social_action() { action = 1 });
                Util.SetGoGrayShader(m_btnPraise.gameObject, true);
                m_btnPraise.enabled = false;
            });
            // English iOS and Android builds open the page in the browser; other builds go through
            // SdkManager.
            if (SdkManager.isIosEn || SdkManager.isAndroidEn)
            {
                UnityEngine.Application.OpenURL("https://social.example/game-page/");
            }
            else
            {
                SdkManager.JoinVkOrFaceBook();
            }
        }
    }

    public override void OnShow()
    {
       
    }

    public override void OnHide()
    {
        ProtoHandler.SendProto(new tos_player_social_state() { action = 1});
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
