/*
 * Shows a player's credit score with its weekly gold bonus and icon, plus the total credit against
 * a configured minimum, with a description and a small icon. OnShow requests credit data for the
 * given player or the local one. The response handler looks up two limit lines: one by the current
 * credit and one by the total credit. Buttons open the credit log or a rules tip built from the
 * "honor_des" config line.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelCareerCreditInfo : BasePanel
{
    public PanelCareerCreditInfo()
    {
        SetPanelPrefabPath("CreditInfo");
    }

    Image img_iconSmall;
    Text txt_addDes;
    Text txt_des;
    Text txt_num;
    Image img_icon;
    Image lookInfoBtn;
    Text txt_score;

    public override void Init()
    {
        img_iconSmall = m_tran.Find("render/img_iconSmall").GetComponent<Image>();
        txt_addDes = m_tran.Find("render/txt_addDes").GetComponent<Text>();
        txt_des = m_tran.Find("render/txt_des").GetComponent<Text>();
        txt_num = m_tran.Find("render/txt_num").GetComponent<Text>();
        img_icon = m_tran.Find("render/img_icon").GetComponent<Image>();
        lookInfoBtn = m_tran.Find("lookInfoBtn").GetComponent<Image>();
        txt_score= m_tran.transform.Find ("render/txt_score").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(lookInfoBtn).onClick = lookInfoBtnClick;
        UGUIClickHandler.Get(m_tran.transform.Find("tips").gameObject).onClick = (GameObject target, PointerEventData eventData) =>
        {
            ConfigRuleIntro rConfig = ConfigManager.GetConfig<ConfigRuleIntro>();
            ConfigRuleIntroLine line = rConfig.GetLine("honor_des");
            if (line != null)
            {
                // The config text holds literal backslash-n sequences, which are turned into real
                // line breaks before display.
                UIManager.ShowTipMulTextPanel(line.Content.Replace ("\\n","\n"), line.Title, 610, 440);
            }
        };
    }



    void lookInfoBtnClick(GameObject target, PointerEventData eventData)
    {
        UIManager.PopPanel<PanelCreditLog>();
    }

    public override void OnShow()
    {
        long id;

        if (HasParams(1))
        {
            id = (m_params[0] as toc_player_view_career_data).player_id;
        }
        else
        {
            id = PlayerSystem.roleId;
        }
        ReqInfo(id);
    }

    void ReqInfo(long playerId)
    {
        NetClient.Send(new tos_player_view_credit_data() { player_id = playerId });
    }

    void Toc_player_view_credit_data(toc_player_view_credit_data toc)
    {
        ConfigCreditLimitLine creditConfig = ConfigManager.GetConfig<ConfigCreditLimit>().GetLimitLine(toc.credit);

        // A positive bonus gets a leading plus sign, so 50 shows "+50"; zero and negative values
        // print as they are, so -20 shows "-20".
        txt_addDes.text = "Upper limit bonus of weekly Gold \n" + (creditConfig.WeekCoinAdd > 0 ? "+" + creditConfig.WeekCoinAdd : creditConfig.WeekCoinAdd.ToString());
        // Both sides are shown as absolute values, so a total of -30 against a limit of -100 reads
        // "30/100".
        txt_num.text = Mathf.Abs(toc.total_credit) + "/" + Mathf.Abs(ConfigMisc.GetInt("total_credit_min_limit"));

        // The description and the small icon come from the total-credit tier, while the large icon
        // and the bonus come from the current-credit tier.
        ConfigCreditTotalLimitLine totalLimit = ConfigManager.GetConfig<ConfigCreditTotalLimit>().GetLimitLine(toc.total_credit);
        txt_des.text = totalLimit.Des;
        img_iconSmall.SetSprite(ResourceManager.LoadSprite("PlayerInfo", totalLimit.Icon));
        txt_score.text = toc.credit.ToString ();
        img_icon.SetSprite(ResourceManager.LoadSprite("PlayerInfo", creditConfig.Icon));
    }

    public override void OnHide()
    {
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
