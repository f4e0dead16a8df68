/*
 * Activity panel for binding the account and claiming the binding reward. OnShow picks the visible
 * button from the overseas flag and ActivityFrameDataManager.bindAccountState, and the bind button
 * hands off to the SDK. The server's bind reply either swaps in the claim button or greys the bind
 * button. Claiming sends a reward request whose reply shows the items and greys the claim button.
 * Hiding the panel asks the server for the reward state again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelActivityFrameBindAccount : BasePanel {
    UnityEngine.UI.Button m_btnBind;
    UnityEngine.UI.Button m_btnGet;
    public PanelActivityFrameBindAccount(){
        SetPanelPrefabPath("UI/ActivityFrame/PanelActivityFrameBindAccount");
        AddPreLoadRes("UI/ActivityFrame/PanelActivityFrameBindAccount", EResType.UI);
        AddPreLoadRes("Atlas/ActivityFrame", EResType.Atlas);
        AddPreLoadRes("Atlas/Activity", EResType.Atlas);
    }

    public override void Init()
    {
        m_btnBind = m_tran.Find("BtnBind").GetComponent<Button>();
        m_btnGet = m_tran.Find("BtnGet").GetComponent<Button>();
        m_btnBind.enabled = true;
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_btnBind.gameObject).AddClickListener(OnClickBind);
        UGUIClickHandler.Get(m_btnGet.gameObject).AddClickListener(OnClickGet);
    }

    public void OnClickBind(GameObject target, PointerEventData eventData)
    {
        if (SdkManager.IsOverSea||Driver.m_platform== EnumPlatform.ios)//海外渠道与iOS都需要绑定功能
        {
            SdkManager.BindAccount();
        }
    }
    public void OnClickGet(GameObject target, PointerEventData eventData)
    {
        // Sends only while the button is enabled and the state is the raw value 2; the reward
        // reply disables the button, which stops repeat requests.
        if(m_btnGet.enabled && ActivityFrameDataManager.bindAccountState==2){
            NetLayer.Send(new tos_player_take_bind_account_reward());
        }
    }

    public override void OnShow()
    {
        // Overseas players see only the bind button, whatever the stored state.
        if (SdkManager.IsOverSea)
        {
            m_btnBind.gameObject.TrySetActive(true); 
            m_btnBind.enabled = true;
            m_btnGet.gameObject.TrySetActive(false); 
            return;
        }
        // Any other state leaves both buttons as they were.
        if (ActivityFrameDataManager.bindAccountState == (int)BindAccountState.Bind)
        {        
            m_btnBind.gameObject.TrySetActive(true);
            m_btnGet.gameObject.TrySetActive(false);
        }else if(ActivityFrameDataManager.bindAccountState == (int)BindAccountState.Noget){
            m_btnBind.gameObject.TrySetActive(false);
            m_btnGet.gameObject.TrySetActive(true);
            m_btnGet.enabled = true;
        }
    }

    public override void OnHide()
    {
        // Querying on hide refreshes bindAccountState for the next show.
        NetLayer.Send(new tos_player_bind_account_query_rewarded());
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

    /// <summary>
    /// Outside overseas the reward becomes claimable, so the claim button replaces the bind button
    /// and the state is queried; overseas the bind button is disabled and greyed instead.
    /// </summary>
    void Toc_player_bind_account(toc_player_bind_account data)
    {
        TipsManager.Instance.ShowTips("Account Bound", default(Vector4), default(Vector2), 3, 1f);
        if (!SdkManager.IsOverSea)
        {
            m_btnBind.gameObject.TrySetActive(false); 
            m_btnGet.gameObject.TrySetActive(true);
            NetLayer.Send(new tos_player_bind_account_query_rewarded());
        }
        else
        {
            m_btnBind.enabled = false;
            Util.SetGoGrayShader(m_btnBind.gameObject, true);
        }
    }

    void Toc_player_take_bind_account_reward(toc_player_take_bind_account_reward data)
    {
        ConfigRewardLine line = ConfigManager.GetConfig<ConfigReward>().GetLine(data.reward_id);
        PanelRewardItemTipsWithEffect.DoShow(line.ItemList,true, LayerType.POP);
        m_btnGet.enabled = false;
        Util.SetGoGrayShader(m_btnGet.gameObject, true);
    }
}
