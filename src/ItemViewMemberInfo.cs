/*
 * Shows one corps member's card: name, level, rank title and icon, avatar, profession badge and
 * sex icon. Awake caches the child components and the ConfigScoreTitle config once, and OnSetData
 * fills them from a toc_corps_view_info.manager record.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ItemViewMemberInfo : ItemRender
{
    private toc_corps_view_info.manager toc_corps_view_info;
	private Text      _nameText          ; // 玩家名
	private Image     _professionImg     ; // 职业
    private Image     _professionNewImg;   // 职业框
    private Image     _sexImg            ; // 性别
    private Text      _levelText         ; // 等级
    private Text      _humanText         ; // 军衔
    private Image     _humanImg          ; // 军衔图标
    private Image     _heroIconImg       ; // 玩家头像
    private Image     _rootImg;
    private Image     _onlineImg; // 在线
    private ConfigScoreTitle scoreConfig;
    /// <summary>
    /// The score title config is fetched once here so that each OnSetData reuses it.
    /// </summary>
    public override void Awake()
    {
        _nameText = transform.Find("namebk/name").GetComponent<Text>();
        _professionImg = transform.Find("info").GetComponent<Image>();
        _professionNewImg = transform.Find("headframe/heroVip").GetComponent<Image>();
        _heroIconImg = transform.Find("headframe/head").GetComponent<Image>();
        _humanImg = transform.Find("level/imgArmy").GetComponent<Image>();
        _sexImg = transform.Find("sex").GetComponent<Image>();
        _levelText = transform.Find("level/Text").GetComponent<Text>();
        _humanText = transform.Find("level/rank").GetComponent<Text>();
        _rootImg = transform.Find("").GetComponent<Image>();
        _onlineImg = m_tran.Find("online").GetComponent<Image>();
        scoreConfig = ConfigManager.GetConfig<ConfigScoreTitle>();
    }

    protected override void OnSetData(object data)
    {
        toc_corps_view_info = data as toc_corps_view_info.manager;
        _nameText.text = toc_corps_view_info.member_name;
        // Level 12, for example, shows as "Lv.12".
        _levelText.text = string.Format("Lv.{0}", toc_corps_view_info.level);
        // The honor value chooses the score title, which supplies both the rank text and the rank
        // icon key.
        TDScoreTitle title = scoreConfig.GetScoreTitleById(toc_corps_view_info.honor);
        _humanText.text = title.Name;
        ExtendFuncHelper.SetSprite(_heroIconImg, ResourceManager.LoadRoleIcon(toc_corps_view_info.icon));
        ExtendFuncHelper.SetSprite(_humanImg, ResourceManager.LoadSprite(AtlasName.Common2, title.IconKey));
        _humanImg.SetNativeSize();
        string professionImageName = "";
            // The sprite name is "corps" followed by member_type, so a member_type of 2 gives
            // "corps2".
            professionImageName = "corps" + toc_corps_view_info.member_type.ToString();
        ExtendFuncHelper.SetSprite(_professionImg, ResourceManager.LoadSprite(AtlasName.Common2, professionImageName));
        // A sex value of 0 maps to the "male" sprite and every other value maps to "female".
        ExtendFuncHelper.SetSprite(_sexImg, ResourceManager.LoadSprite(AtlasName.Common2, (toc_corps_view_info.sex == 0) ? "male" : "female"));
        ExtendFuncHelper.TrySetActive(_professionNewImg.gameObject, false);
    }
}
