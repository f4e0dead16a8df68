/*
 * Renders one row of an SDK friend list. Awake looks up child widgets by fixed hierarchy paths and
 * hooks two option buttons to OnOptionClick. OnSetData fills the row from an SDKFriendData: a head
 * sprite delivered through a callback, the name, a sex icon, honor and a rank badge. It then calls
 * RefreshOptions, which labels both buttons from a static option table and stores each button's
 * option key in a DataRecord. A click or drop-down choice sends that key, with the current friend
 * data, to PanelFriendFb.DoOption. Awake must run before OnSetData, because OnSetData uses the
 * widgets that Awake caches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemFriendFb : ItemRender
{
    Image m_headImg;
    Image m_headFrameImg;
    Image m_armyImg;
    Text m_levelText;
    Text m_nameText;
    Text m_vipLevelText;
    Image m_stateImg;
    Text m_achieveText;
    Text m_goldAceText;
    Text m_silverAceText;
    Image m_sexImg;
    
    public FRIEND_STATE m_state;
    GameObject m_recordInfo;
    GameObject m_desc;
    Text m_descText;
    Image m_masterImg;
    Image m_descImg;
    GameObject m_onlineLogo;
    Text m_onlineText;
    /// <summary>
    /// Awake resets this to 0, and OnSetData sets it to the friend's pid.
    /// </summary>
    public long m_id;
    /// <summary>
    /// Holds the same "name(roleName)" string that OnSetData writes into the name label.
    /// </summary>
    public string m_namestr;
    public int m_level;
    public int m_icon;
    public int m_sex;
    public string m_desctxt;
    UIEffect m_effect;
    /// <summary>
    /// These three lists run in parallel. Awake fills them in the same loop, so index i in each
    /// refers to the button "option" + i.
    /// </summary>
    List<Image> m_optionImgs = new List<Image>();
    List<Text> m_optionTitles = new List<Text>();
    List<GameObject> m_optionCorps = new List<GameObject>();
    Image m_goldAceImg;
    Image m_silverAceImg;
    Image m_achieveImg;
    Text m_honorText;
    private RankLevel m_rankLevel;
    Image m_rankLevelImg;
    Image m_rankImg;
    public FriendTagsType type;
    private SDKFriendData m_friendData;
    public GameObject m_vip;
    public Text m_viplevel;
    /// <summary>
    /// Built lazily on the first GetDropInfo call and shared by every row instance.
    /// </summary>
    static Dictionary<FriendTagsType, ItemDropInfo[]> s_dropInfo;
    Image m_vipImg;
    GameObject m_vipObj;
    GameObject m_nameObj;
    Vector2 m_namePos;
    Text m_infoText;
    Text m_familyText;
    Image m_rankNum1;
    Image m_rankNum2;
    Text m_rankNum3Text;

    /// <summary>
    /// The table is filled once, with only the FB key. A lookup with any other FriendTagsType would
    /// find no entry.
    /// </summary>
    static Dictionary<FriendTagsType, ItemDropInfo[]> GetDropInfo()
    {
        if (s_dropInfo == null)
        {
            FriendDropTypes drop = new FriendDropTypes();
            s_dropInfo = new Dictionary<FriendTagsType, ItemDropInfo[]>();
            // The order in this array decides the button slots: Chat goes to option0 and Add goes
            // to option1.
            s_dropInfo.Add(FriendTagsType.FB, new ItemDropInfo[2] { drop.Chat, drop.Add });
        }
        return s_dropInfo;
    }

    public override void Awake()
    {
        var trans = transform;
        m_headImg = trans.Find("headframe/head").GetComponent<Image>();
        m_armyImg = trans.Find("level/imgArmy").GetComponent<Image>();
        m_levelText = trans.Find("level/Text").GetComponent<Text>();
        m_nameText = trans.Find("namebk/name").GetComponent<Text>();
        m_vipLevelText = trans.Find("viplvl").GetComponent<Text>();
        m_stateImg = trans.Find("state").GetComponent<Image>();
        m_achieveText = trans.Find("recordinfo/achieve/Text").GetComponent<Text>();
        m_goldAceText = trans.Find("recordinfo/goldace/Text").GetComponent<Text>();
        m_silverAceText = trans.Find("recordinfo/sliverace/Text").GetComponent<Text>();
        m_recordInfo = trans.Find("recordinfo").gameObject;
        m_desc = trans.Find("desc").gameObject;
        m_descText = trans.Find("desc/Text").GetComponent<Text>();
        m_descText.gameObject.TrySetActive(false);
        m_descImg = trans.Find("desc/Image").GetComponent<Image>();
        m_sexImg = trans.Find("sex").GetComponent<Image>();
        m_masterImg = trans.Find("master").GetComponent<Image>();
        m_id = 0;
        m_vipObj = trans.Find("VIP").gameObject;
        m_vipImg = trans.Find("VIP").GetComponent<Image>();
        m_nameObj = trans.Find("namebk/name").gameObject;
        m_namePos = m_nameObj.GetComponent<RectTransform>().anchoredPosition;
        m_infoText = trans.Find("info/Text").GetComponent<Text>();
        m_familyText = trans.Find("family/Text").GetComponent<Text>();
        // Parent of the button children option0 and option1, which the loop below looks up.
        Transform op = trans.Find("optionList");
        m_onlineText = trans.Find("online_text").GetComponent<Text>();
        m_onlineLogo = trans.Find("online_logo").gameObject;
        m_honorText = trans.Find("Honor/Text").GetComponent<Text>();
        m_rankNum1 = m_tran.Find("NumList/Num1").GetComponent<Image>();
        m_rankNum2 = m_tran.Find("NumList/Num2").GetComponent<Image>();
        m_rankNum3Text = m_tran.Find("num3").GetComponent<Text>();
        // The count of 2 matches the two prefab buttons. Each button supplies its background
        // image, its "Text" title and its "Image" corps icon.
        for (int i = 0; i < 2; i++)
        {
            Transform btnTran = op.Find("option" + i.ToString());
            m_optionImgs.Add(btnTran.GetComponent<Image>());
            m_optionTitles.Add(btnTran.Find("Text").GetComponent<Text>());
            m_optionCorps.Add(btnTran.Find("Image").gameObject);
            UGUIClickHandler.Get(btnTran).onClick += OnOptionClick;
        }
        m_goldAceImg = trans.Find("recordinfo/goldace").GetComponent<Image>();
        m_silverAceImg = trans.Find("recordinfo/sliverace").GetComponent<Image>();
        m_achieveImg = trans.Find("recordinfo/achieve").GetComponent<Image>();
        m_rankLevelImg = m_tran.Find("rankLevel/Image").GetComponent<Image>();
    }

    /// <summary>
    /// The key comes from the DataRecord that SetOption attaches. A button without one ignores the
    /// click, and a non-string data[0] reaches DoOption as null.
    /// </summary>
    void OnOptionClick(GameObject go, PointerEventData e)
    {
        DataRecord dat = go.GetComponent<DataRecord>();
        if (dat == null)
            return;
        string option = dat.data[0] as string;
        DoOption(option);
    }

    /// <summary>
    /// Drop-down menu entries go through the same DoOption as the buttons, using their subtype as
    /// the key.
    /// </summary>
    void OnDropSelected(ItemDropInfo drop)
    {
        DoOption(drop.subtype);
    }

    /// <summary>
    /// If PanelFriendFb is not returned, the option is not forwarded, but the PanelFriend drop
    /// target is still hidden.
    /// </summary>
    void DoOption(string option)
    {
        var panel = UIManager.GetPanel<PanelFriendFb>();
        if (panel != null)
        {
            panel.DoOption(option, m_friendData);
        }
        UIManager.GetPanel<PanelFriend>().dropTarget.TrySetActive(false);
    }

    private void OnHeadIconLoaded(Sprite e)
    {
        m_headImg.sprite = e;
        // Clearing the material makes the loaded sprite draw with the default UI material.
        m_headImg.material = null;
    }

    protected override void OnSetData(object data)
    {
        // The "as" cast yields null for any other data type, and the next line dereferences it.
        m_friendData = data as SDKFriendData;
        ResourceManager.LoadCacheSprite(m_friendData.headicon, OnHeadIconLoaded);
        // For example, name "abc" with roleName "xyz" gives the label "abc(xyz)".
        string strName = string.Format("{0}({1})", m_friendData.name, m_friendData.roleName);
        m_nameText.text = strName;
        m_id = m_friendData.pid;
        m_namestr = strName;
        // The icon follows the m_sex field, not the friend data. A value of 0 picks the male
        // sprite and any other value picks the female one.
        if (m_sex == 0)
        {
            m_sexImg.SetSprite(ResourceManager.LoadSprite("Common", "male"));
        }
        else
        {
            m_sexImg.SetSprite(ResourceManager.LoadSprite("Common", "female"));
        }

        RefreshOptions();

        m_honorText.text = m_friendData.honor.ToString();

        // All three rank displays are hidden first, so a reused row does not keep the previous
        // friend's badge.
        m_rankNum1.gameObject.TrySetActive(false);
        m_rankNum2.gameObject.TrySetActive(false);
        m_rankNum3Text.gameObject.TrySetActive(false);
        // Ranks below 100 use sprite digits. Queue 2 gives "rankG2", queue 7 gives "rank7", and
        // queue 0 gives "rankG0". Ranks of 100 or more fall through to plain text.
        if (m_friendData.queue < 100)
        {
            m_rankNum1.gameObject.TrySetActive(true);
            if (m_friendData.queue < 10)
            {
                if (m_friendData.queue <= 3)
                {
                    m_rankNum1.SetSprite(ResourceManager.LoadSprite("Common2", "rankG" + m_friendData.queue.ToString()));
                }
                else
                {
                    m_rankNum1.SetSprite(ResourceManager.LoadSprite("Common2", "rank" + m_friendData.queue.ToString()));
                }
                m_rankNum1.SetNativeSize();
            }
            else
            {
                m_rankNum2.gameObject.TrySetActive(true);
                // Two-digit ranks are split into tens and units. Queue 42 loads "rank4" into Num1
                // and "rank2" into Num2.
                m_rankNum1.SetSprite(ResourceManager.LoadSprite("Common2", "rank" + (m_friendData.queue / 10).ToString()));
                m_rankNum1.SetNativeSize();
                m_rankNum2.SetSprite(ResourceManager.LoadSprite("Common2", "rank" + (m_friendData.queue % 10).ToString()));
                m_rankNum2.SetNativeSize();
            }
        }
        else
        {
            m_rankNum3Text.gameObject.TrySetActive(true);
            m_rankNum3Text.text = m_friendData.queue.ToString();
        }
    }

    private void RefreshOptions()
    {
        // Only the FB entry is read. The length checks configure up to two slots, one for each
        // prefab button.
        ItemDropInfo[] drops = GetDropInfo()[FriendTagsType.FB];
        if (drops.Length >= 1)
        {
            SetOption(m_optionImgs[0], m_optionTitles[0], m_optionCorps[0], drops[0].subtype);
        }
        if (drops.Length >= 2)
        {
            SetOption(m_optionImgs[1], m_optionTitles[1], m_optionCorps[1], drops[1].subtype);
        }
    }

    /// <summary>
    /// AddMissingComponent reuses an existing DataRecord, so calling this again on the same button
    /// overwrites the stored key instead of adding a component. An unmatched value leaves the
    /// previous sprite and title in place, but the value is still stored and the button still
    /// shown.
    /// </summary>
    private void SetOption(Image img, Text title, GameObject corpsObj, string value, bool isFunc = false)
    {
        DataRecord dat = img.gameObject.AddMissingComponent<DataRecord>();
        if (isFunc)
        {
            img.SetSprite(ResourceManager.LoadSprite("Common2", "friendBtn"));
            title.text = "More";
            // When isFunc is set, the fixed key "Other" is stored instead of the passed value.
            dat.data = new object[1] { "Other" };
            title.gameObject.TrySetActive(true);
            corpsObj.TrySetActive(false);
        }
        else
        {
            // Every matched key uses the same button sprite and differs only in its title text.
            if (value == "PM")
            {
                img.SetSprite(ResourceManager.LoadSprite("Common2", "friendBtn"));
                title.text = "Chat";
                title.gameObject.TrySetActive(true);
                corpsObj.TrySetActive(false);
            }
            else if (value == "Follow")
            {
                img.SetSprite(ResourceManager.LoadSprite("Common2", "friendBtn"));
                title.text = "Follow";
                title.gameObject.TrySetActive(true);
                corpsObj.TrySetActive(false);
            }
            else if (value == "View")
            {
                img.SetSprite(ResourceManager.LoadSprite("Common2", "friendBtn"));
                title.text = "View";
                title.gameObject.TrySetActive(true);
                corpsObj.TrySetActive(false);
            }
            else if (value == "Accept")
            {
                img.SetSprite(ResourceManager.LoadSprite("Common2", "friendBtn"));
                title.text = "Accept";
                title.gameObject.TrySetActive(true);
                corpsObj.TrySetActive(false);
            }
            else if (value == "Ignore")
            {
                img.SetSprite(ResourceManager.LoadSprite("Common2", "friendBtn"));
                title.text = "Ignore";
                title.gameObject.TrySetActive(true);
                corpsObj.TrySetActive(false);
            }
            else if (value == "Add")
            {
                img.SetSprite(ResourceManager.LoadSprite("Common2", "friendBtn"));
                title.text = "Add";
                title.gameObject.TrySetActive(true);
                corpsObj.TrySetActive(false);
            }
            else if (value == "Remove")
            {
                img.SetSprite(ResourceManager.LoadSprite("Common2", "friendBtn"));
                title.text = "Remove";
                title.gameObject.TrySetActive(true);
                corpsObj.TrySetActive(false);
            }
            else if (value == "Corps")
            {
                img.SetSprite(ResourceManager.LoadSprite("Common2", "friendBtn"));
                title.text = "Corps";
                // Corps hides the title and shows the corps icon instead.
                title.gameObject.TrySetActive(false);
                corpsObj.TrySetActive(true);
            }

            // OnOptionClick later reads this element as data[0] and passes it to DoOption.
            dat.data = new object[1] { value };
        }

        // The button is resized to the sprite's native size and activated in every branch.
        img.SetNativeSize();
        img.gameObject.TrySetActive(true);
    }
}
