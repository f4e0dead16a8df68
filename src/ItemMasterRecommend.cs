/*
 * Renders one entry of a mentor/apprentice recommendation list. Awake caches child UI elements by
 * fixed hierarchy paths and wires the head and accept-button clicks. OnSetData fills the visible
 * fields from a Master_Apply_Info and keeps it in m_data, which both click handlers then read. The
 * entry's isApprentice flag sets the button label and is passed on to PanelMasterVerify. Awake
 * must run before OnSetData, because OnSetData writes into the cached components.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using System.Collections.Generic;

public class ItemMasterRecommend : ItemRender {
    Image m_head;
    Image m_herovip;
    Image armyImg;
    Text m_levelText;
    Text m_name;
    Text viplevel;
    Image m_stateImg;
    Text m_achieveText;
    Text m_goldaceText;
    Text m_silveraceText;
    GameObject m_recordinfo;
    GameObject m_desc;
    public FRIEND_STATE m_state;
    Text m_descText;
    Image m_descBk;
    Image m_sexImg;
    Image m_masterFlag;
    GameObject m_VIP;
    Image m_VIPImg;
    UIEffect m_effect;

    GameObject m_nameGo;
    Vector2 m_vipShowPos;
    Text m_infoText;
    Text m_familyText;
    GameObject m_onlineLogo;
    Text m_onlineText;
    Text m_honorText;
    private List<Image> imgList = new List<Image>();
    private List<Text> txtList = new List<Text>();
    private List<GameObject> goList = new List<GameObject>();
    Image m_goldaceImg;
    Image m_sliveraceImg;
    Image m_achieveImg;
    RankLevel m_rankComp;
    Image m_rankLevelImg;
    Image m_sexIcon;
    Text m_masterFlagText;
    GameObject m_btnOption;
    Text m_btnText;
    public long m_id = 0;
    public string m_namestr;
    public int m_level = 0;
    public int m_icon = 0;
    public int m_sex = 0;
    public string m_desctxt;
    /// <summary>
    /// Every Find path must exist in the prefab, or GetComponent or gameObject throws on the
    /// missing Transform. RankLevel is added here rather than fetched, so each Awake adds a new
    /// one.
    /// </summary>
    public override void Awake()
    {
        var trans = transform;
        m_head = trans.Find("headframe/head").GetComponent<Image>();
        m_herovip = trans.Find("headframe/heroVip").GetComponent<Image>();
        UGUIClickHandler.Get(m_head).onPointerClick = OnHeadClick;
        armyImg = trans.Find("level/imgArmy").GetComponent<Image>();
        m_levelText = trans.Find("level/Text").GetComponent<Text>();
        m_name = trans.Find("namebk/name").GetComponent<Text>();
        viplevel = trans.Find("viplvl").GetComponent<Text>();
        m_stateImg = trans.Find("state").GetComponent<Image>();
        m_achieveText = trans.Find("recordinfo/achieve/Text").GetComponent<Text>();
        m_goldaceText = trans.Find("recordinfo/goldace/Text").GetComponent<Text>();
        m_silveraceText = trans.Find("recordinfo/sliverace/Text").GetComponent<Text>();
        m_recordinfo = trans.Find("recordinfo").gameObject;
        m_desc = trans.Find("desc").gameObject;
        m_descText = trans.Find("desc/Text").GetComponent<Text>();
        // The description text starts hidden, and no code in this class turns it back on.
        m_descText.gameObject.TrySetActive(false);
        m_descBk = trans.Find("desc/Image").GetComponent<Image>();
        m_sexImg = trans.Find("sex").GetComponent<Image>();
        m_masterFlag = trans.Find("master").GetComponent<Image>();
        m_id = 0;

        m_VIP = trans.Find("VIP").gameObject;
        m_VIPImg = trans.Find("VIP").GetComponent<Image>();
        m_nameGo = trans.Find("namebk/name").gameObject;
        // Records where the name label starts, before any data is applied.
        m_vipShowPos = m_nameGo.GetComponent<RectTransform>().anchoredPosition;

        m_infoText = trans.Find("info/Text").GetComponent<Text>();
        m_familyText = trans.Find("family/Text").GetComponent<Text>();
        trans.Find("optionList");
        m_onlineText = trans.Find("online_text").GetComponent<Text>();
        m_onlineLogo = trans.Find("online_logo").gameObject;

        m_honorText = trans.Find("Honor/Text").GetComponent<Text>();
        m_btnOption = trans.Find("btn_accept").gameObject;
        UGUIClickHandler.Get(m_btnOption).onPointerClick = onBtnAccept;
        m_goldaceImg = trans.Find("recordinfo/goldace").GetComponent<Image>();
        m_sliveraceImg = trans.Find("recordinfo/sliverace").GetComponent<Image>();
        m_achieveImg = trans.Find("recordinfo/achieve").GetComponent<Image>();
        m_rankComp = m_tran.Find("rankLevel").gameObject.AddComponent<RankLevel>();
        m_rankLevelImg = m_tran.Find("rankLevel/Image").GetComponent<Image>();
        m_sexIcon = m_tran.Find("sex_img").GetComponent<Image>();
        m_masterFlagText = m_tran.Find("master_flag/Text").GetComponent<Text>();
        m_btnText = m_tran.Find("btn_accept/Text").GetComponent<Text>();
    }
    Master_Apply_Info m_data;
    /// <summary>
    /// Opens PanelMasterVerify with the arguments {isApprentice, player id}. The two branches
    /// differ only in that flag. It reads m_data, so OnSetData must have run first.
    /// </summary>
    void onBtnAccept(GameObject target, PointerEventData eventData)
    {
        if (m_data.isApprentice)
        {
            UIManager.PopPanel<PanelMasterVerify>(new object[] { true ,m_data.data.id}, true);
        }
        else
        {
            UIManager.PopPanel<PanelMasterVerify>(new object[] { false ,m_data.data.id}, true);
        }
    }
    /// <summary>
    /// Tells the recommend panel that an item was clicked for lookup, then requests the profile of
    /// m_data's player by id. OnSetData must have run first.
    /// </summary>
    void OnHeadClick(GameObject target, PointerEventData eventData)
    {
        UIManager.GetPanel<PanelMasterRecommend>().SetItemClickLookUp();
        FriendModel.GetViewPlayerById(m_data.data.id);
    }
    /// <summary>
    /// data must be a Master_Apply_Info: the as-cast gives null for any other type, and reading
    /// d.data then throws. m_id, m_namestr, m_level and m_sex copy the player's values so other
    /// code can read them from the item.
    /// </summary>
    protected override void OnSetData(object data) {
        var d = data as Master_Apply_Info;
        m_data = d;
        var player = d.data;

        ExtendFuncHelper.SetSprite(m_head, ResourceManager.LoadRoleIcon(player.icon, 0), "");
        ExtendFuncHelper.SetSprite(armyImg, ResourceManager.LoadArmyIcon(player.level), "");
        // A level of 25 shows "Lv." on one line and "25" below it.
        m_levelText.text = string.Format("Lv.\n{0}", player.level);
        // The label shows the proxy's display name for this name and id, while m_namestr keeps the
        // raw name.
        m_name.text = Game.PlayerProxy.GetDisplayName(player.name, player.id);
        m_id = player.id;
        m_namestr = player.name;
        m_level = player.level;

        m_sex = player.sex;
        // Sex 0 picks the male icon from the Common2 atlas, and any other value picks the female
        // icon.
        ExtendFuncHelper.SetSprite(m_sexIcon, ResourceManager.LoadSprite("Common2", m_sex == 0 ? "sexMale" : "sexFemale"), "");
        // An apprentice-type entry asks for a tutor, and any other entry recruits.
        if (d.isApprentice)
        {
            m_btnText.text = "Find a Tutor";
        }
        else
        {
            m_btnText.text = "Recruit an Apprentice";
        }
    }
}
