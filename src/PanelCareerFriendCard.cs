/*
 * Shows a player's friend card (head, frame, VIP, rank, tags, match wishes, expert heroes, online
 * time, region and signature) and lets the local player edit their own. OnShow sends a view
 * request for playerId, and the reply handler stores the reply in toc and cardInfo before calling
 * UpdateInfo. UpdateInfo copies those two into the widgets and falls back to config defaults for
 * empty fields. The click handlers all read cardInfo, which only the reply sets. Editing toggles
 * the dropdowns between label and input look; saving reads the captions back into cardInfo and
 * sends the whole card to the server.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// PanelCareerFriendCard
/// </summary>
public class PanelCareerFriendCard : BasePanel
{

    #region 组件变量
    private InputField InputField;
    private RankLevel honorCurrent_img;
    private Image headIcon_img;
    private Image m_imgBound;
    public GameObject m_vip;
    public Text m_viplevel;
    private Text headName_txt;
    private Text corpsName_txt;
    private RankLevel honorMax_img;
    private Text lab_txt_1;
    private GameObject saveBtn;
    private GameObject editorTagBtn;
    private GameObject canelBtn;
    private GameObject editorBtn;
    private GameObject hideBtn;
    private GameObject showBtn;
    private GameObject editorGo;
    private GameObject heroGo;
    private Image heroIcon_1;
    private Text hero_txt_1;
    private Image heroIcon_2;
    private Text hero_txt_2;
    /// <summary>
    /// Holds the tags as string data; SaveClick reads them back out of this grid, not out of
    /// cardInfo.
    /// </summary>
    private DataGrid tagGrid;

    private Dropdown matchType_Find;
    private Dropdown matchType_Hero_1, matchType_Hero_2;
    private Dropdown matchType_Time_1;
    private Dropdown matchType_Time_2;
    private Dropdown matchType_Province;
    private Dropdown matchType_City;

    /// <summary>
    /// Every dropdown passed to CreateDropList, in Init order; SetDropListActive walks this list,
    /// so each dropdown must be registered exactly once.
    /// </summary>
    private List<Dropdown> dropDownList = new List<Dropdown>();

    #endregion

    #region 业务逻辑变量
    /// <summary>
    /// Card data from the last view reply; the handlers edit it in place and send it back whole.
    /// </summary>
    p_view_card_info cardInfo;

    /// <summary>
    /// Whose card is shown; comparing it with GameManager.PlayerId decides whether edit, hide and
    /// show controls appear.
    /// </summary>
    long playerId;

    #endregion

    #region 系统函数

    public PanelCareerFriendCard()
    {
        SetPanelPrefabPath("FriendCard");
    }

    // 当Panel初始化时调用
    public override void Init()
    {
        // RankLevel and DataGrid are added at runtime, so Init must run only once per prefab
        // instance.
        InputField = m_tran.Find("info/InputField").GetComponent<InputField>();
        honorCurrent_img = m_tran.Find("info/honorCurrent_img").gameObject.AddComponent<RankLevel>();
        headIcon_img = m_tran.Find("info/headIcon_img").GetComponent<Image>();
        m_imgBound = m_tran.Find("info/headIcon_img/bound").GetComponent<Image>();
        m_vip = m_tran.Find("info/headIcon_img/vip").gameObject;
        m_viplevel = m_tran.Find("info/headIcon_img/vip/Text").GetComponent<Text>();
        headName_txt = m_tran.Find("info/headName_txt").GetComponent<Text>();
        corpsName_txt = m_tran.Find("info/corpsName_txt").GetComponent<Text>();
        honorMax_img = m_tran.Find("info/honorMax_img").gameObject.AddComponent<RankLevel>();
        lab_txt_1 = m_tran.Find("info/lab_txt_1").GetComponent<Text>();
        saveBtn = m_tran.Find("editor/saveBtn").gameObject;
        editorTagBtn = m_tran.Find("editor/editorTagBtn").gameObject;
        canelBtn = m_tran.Find("editor/canelBtn").gameObject;
        editorBtn = m_tran.Find("info/editorBtn").gameObject;
        hideBtn = m_tran.Find("info/hideBtn").gameObject;
        showBtn = m_tran.Find("info/showBtn").gameObject;
        editorGo = m_tran.Find("editor").gameObject;

        tagGrid = m_tran.Find("info/tagGrid").gameObject.AddComponent<DataGrid>();
        tagGrid.SetItemRender(m_tran.Find("info/tagGrid/render"), typeof(PanelCareerCardTag.ItemCardTag));

        matchType_Find = m_tran.Find("info/key_1_1").GetComponent<Dropdown>();
        matchType_Hero_1 = m_tran.Find("info/key_1_2_1").GetComponent<Dropdown>();
        matchType_Hero_2 = m_tran.Find("info/key_1_2_2").GetComponent<Dropdown>();
        matchType_Province = m_tran.Find("info/key_1_3").GetComponent<Dropdown>();
        matchType_City = m_tran.Find("info/key_1_4").GetComponent<Dropdown>();
        matchType_Time_1 = m_tran.Find("info/key_1_5").GetComponent<Dropdown>();
        matchType_Time_2 = m_tran.Find("info/key_1_6").GetComponent<Dropdown>();

        heroGo = m_tran.Find("info/heroGo").gameObject;
        heroIcon_1 = m_tran.Find("info/heroGo/heroIcon_1").GetComponent<Image>();
        hero_txt_1 = m_tran.Find("info/heroGo/hero_txt_1").GetComponent<Text>();
        heroIcon_2 = m_tran.Find("info/heroGo/heroIcon_2").GetComponent<Image>();
        hero_txt_2 = m_tran.Find("info/heroGo/hero_txt_2").GetComponent<Text>();

        var cf = ConfigManager.GetConfig<ConfigCardInfo>();
        CreateDropList(matchType_Find, cf.need_mate.Options);

        // The config lists expert heroes as numeric id strings; each is parsed and mapped to its
        // display name, so a non-numeric entry makes int.Parse throw.
        var heroOpts = new string[cf.hero_of_expertise.Options.Length];
        for (var i = 0; i < cf.hero_of_expertise.Options.Length; i++)
        {
            var heroId = int.Parse(cf.hero_of_expertise.Options[i]);
            var l = ConfigManager.GetConfig<ConfigHero>().GetLine(heroId);
            heroOpts[i] = l.DispName;
        }
        // Both hero dropdowns share one option list, so the same hero can be picked twice.
        CreateDropList(matchType_Hero_1, heroOpts);
        CreateDropList(matchType_Hero_2, heroOpts);

        var provinceArr = ConfigManager.GetConfig<ConfigRegion>().GetProvince();
        CreateDropList(matchType_Province, provinceArr);
        // The city list starts with the first province's cities, which needs at least one
        // province; later province picks rebuild it through the province listener.
        CreateDropList(matchType_City, ConfigManager.GetConfig<ConfigRegion>().GetCitys(provinceArr[0]));

        CreateDropList(matchType_Time_1, cf.online_day.Options);
        CreateDropList(matchType_Time_2, cf.online_time.Options);

        // The panel starts in view mode, with the dropdowns looking like plain labels.
        SetDropListActive(false);
    }
    // 添加事件监听
    public override void InitEvent()
    {
        UGUIClickHandler.Get(saveBtn).AddListener(SaveClick);
        UGUIClickHandler.Get(editorTagBtn).AddListener(EditorTagClick);
        UGUIClickHandler.Get(canelBtn).AddListener(CancleClick);
        UGUIClickHandler.Get(editorBtn).AddListener(EditorClick);
        UGUIClickHandler.Get(hideBtn).AddListener(HideClick);
        UGUIClickHandler.Get(showBtn).AddListener(ShowClick);
    }

    /// <summary>
    /// Sets the visibility flag, refreshes so UpdateInfo swaps the hide and show buttons, then
    /// sends the whole card.
    /// </summary>
    void ShowClick(GameObject target, PointerEventData eventData)
    {
        cardInfo.is_show = true;
        UpdateInfo();
        NetClient.Send(new tos_player_edit_card_info { card_info = cardInfo });
    }

    void HideClick(GameObject target, PointerEventData eventData)
    {
        cardInfo.is_show = false;
        UpdateInfo();
        NetClient.Send(new tos_player_edit_card_info { card_info = cardInfo });
    }

    /// <summary>
    /// Builds the option list and registers the dropdown in dropDownList. The change listener is
    /// closed over this call's option list.
    /// </summary>
    private void CreateDropList(Dropdown dp, string[] nodes)
    {
        //生成下拉列表
        List<Dropdown.OptionData> matchTypeOpts = new List<Dropdown.OptionData>();
        for (int i = 0; i < nodes.Length; i++)
        {
            matchTypeOpts.Add(new Dropdown.OptionData(nodes[i]));
        }
        var m_matchType = dp;
        dropDownList.Add(m_matchType);
        m_matchType.ClearOptions();

        UGUIClickHandler.Get(m_matchType.gameObject).AddListener((GameObject g, PointerEventData e) =>
        {
        });

        m_matchType.AddOptions(matchTypeOpts);
        // Only the province dropdown (key_1_3) reacts: the index a picks the province name from
        // its own option list, and that name's cities replace the city options. For example,
        // picking index 2 loads the cities of the third province. UpdateInfo writes captionText
        // directly, which does not change value, so this listener does not run during a refresh.
        m_matchType.onValueChanged.AddListener((a) =>
        {
            if (m_matchType.name == "key_1_3")
            {
                matchType_City.ClearOptions();
                List<Dropdown.OptionData> cityOpts = new List<Dropdown.OptionData>();
                var citys = ConfigManager.GetConfig<ConfigRegion>().GetCitys(matchTypeOpts[a].text);
                for (int i = 0; i < citys.Length; i++)
                {
                    cityOpts.Add(new Dropdown.OptionData(citys[i]));
                }
                matchType_City.AddOptions(cityOpts);
            }

        });
    }

    /// <summary>
    /// Enters edit mode: the view buttons and hero icons are hidden, and the editor group, the
    /// interactive dropdowns and the signature input are shown.
    /// </summary>
    void EditorClick(GameObject target, PointerEventData eventData)
    {
        editorBtn.TrySetActive(false);
        hideBtn.TrySetActive(false);
        showBtn.TrySetActive(false);
        editorGo.TrySetActive(true);
        heroGo.TrySetActive(false);

        SetDropListActive(true);
        InputField.enabled = true;
    }

    /// <summary>
    /// Leaves edit mode without sending anything. UpdateInfo rewrites every caption and the
    /// signature from cardInfo, which discards unsaved choices and also restores the hide and show
    /// buttons for the own card.
    /// </summary>
    void CancleClick(GameObject target, PointerEventData eventData)
    {
        editorBtn.TrySetActive(true);
        editorGo.TrySetActive(false);
        heroGo.TrySetActive(true);
        SetDropListActive(false);
        UpdateInfo();
        InputField.enabled = false;
    }

    void EditorTagClick(GameObject target, PointerEventData eventData)
    {
        // OkCallBack is assigned after the tag panel opens. SetTags then changes only tagGrid, so
        // the new tags reach cardInfo only through SaveClick.
        UIManager.PopPanel<PanelCareerCardTag>(cardInfo.tag, true);
        PanelCareerCardTag.OkCallBack = SetTags;
    }

    /// <summary>
    /// Also called from OnHide with null arguments, which no step here reads.
    /// </summary>
    void SaveClick(GameObject target, PointerEventData eventData)
    {
        editorBtn.TrySetActive(true);
        hideBtn.TrySetActive(true);
        showBtn.TrySetActive(true);
        editorGo.TrySetActive(false);
        heroGo.TrySetActive(true);

        SetDropListActive(false);
        InputField.enabled = false;

        //保存数据
        var tags = new string[tagGrid.Data.Length];
        for (int i = 0; i < tagGrid.Data.Length; i++)
        {
            var m = tagGrid.Data[i] as string;
            tags[i] = m;
        }
        cardInfo.tag = tags;

        cardInfo.need_mate = new string[] 
        { 
            matchType_Find.captionText.text
        };

        // The hero names shown in the captions are mapped back to ids. A name with no match is
        // dropped, so the array holds zero, one or two ids, and a hero picked in both slots
        // appears twice.
        var herosList = new List<string>();
        var heroCfg = ConfigManager.GetConfig<ConfigHero>().GetHeroBuyName(matchType_Hero_1.captionText.text);
        if (heroCfg != null)
        {
            herosList.Add(heroCfg.ID.ToString());
        }
        heroCfg = ConfigManager.GetConfig<ConfigHero>().GetHeroBuyName(matchType_Hero_2.captionText.text);
        if (heroCfg != null)
        {
            herosList.Add(heroCfg.ID.ToString());
        }
        cardInfo.hero_of_expertise = herosList.ToArray();

        // Each single-choice field is stored as a one-element array of the caption text, which
        // UpdateInfo reads back through index 0.
        cardInfo.online_day = new string[] 
        { 
            matchType_Time_1.captionText.text
        };

        cardInfo.online_time = new string[]
        {
            matchType_Time_2.captionText.text
        };
        cardInfo.need_mate = new string[] 
        { 
            matchType_Find.captionText.text
        };

        cardInfo.province = matchType_Province.captionText.text;
        cardInfo.city = matchType_City.captionText.text;
        cardInfo.signature = new string[] 
        { 
            InputField.text
        };
        // The request carries the whole cardInfo; the display is refreshed afterwards from the
        // same object.
        NetClient.Send(new tos_player_edit_card_info { card_info = cardInfo });

        UpdateInfo();
    }

    /// <summary>
    /// The two hero dropdowns are shown or hidden whole, because heroGo shows the heroes in view
    /// mode. The other dropdowns stay visible and only lose their background, interactivity and
    /// arrow, so with active false the province caption still reads as a plain label.
    /// </summary>
    private void SetDropListActive(bool active)
    {
        for (int i = 0; i < dropDownList.Count; i++)
        {
            if (dropDownList[i].name == "key_1_2_1" || dropDownList[i].name == "key_1_2_2")
            {
                dropDownList[i].gameObject.TrySetActive(active);
            }
            else
            {
                dropDownList[i].GetComponent<Image>().enabled = active;
                dropDownList[i].enabled = active;
                dropDownList[i].transform.Find("Arrow").gameObject.TrySetActive(active);
            }
        }
    }

    // 当界面关闭时调用
    public override void OnBack()
    {
      
    }

    // 当Panel销毁时调用
    public override void OnDestroy()
    {
    }
    // 当Panel隐藏时调用
    public override void OnHide()
    {
        // Hiding the own card while the editor group is open saves the pending edits instead of
        // dropping them.
        if (playerId == GameManager.PlayerId && editorGo.activeSelf)
        {
            //让它保存吧
            SaveClick(null, null);
        }
    }
    // 当界面显示时调用
    public override void OnShow()
    {
        // Head, frame, VIP, rank and name first show the local player's data; UpdateInfo later
        // overwrites all but the rank from the reply.
        headIcon_img.SetSprite(ResourceManager.LoadRoleIcon(GameManager.PlayerDTO.icon, 0));
        m_imgBound.gameObject.TrySetActive(!(GameManager.PlayerDTO.head_frame_id == 0));
        var boundCfg = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(GameManager.PlayerDTO.head_frame_id);
        m_imgBound.SetSprite(ResourceManager.LoadSprite("Common2", boundCfg.Icon));
        m_vip.TrySetActive(!(GameManager.PlayerDTO.vip_level == 0));
        m_viplevel.text = GameManager.PlayerDTO.vip_level.ToString(); ;
        honorCurrent_img.ShowID(GameManager.PlayerDTO.honor);
        headName_txt.text = GameManager.PlayerDTO.name;
        playerId = 0;
        // With one parameter, the card belongs to the player in that career data; with none, it is
        // the local player's card.
        if (HasParams(1))
        {
            playerId = (m_params[0] as toc_player_view_career_data).player_id;
            ReqInfo(playerId);
        }
        else
        {
            playerId = GameManager.PlayerId;
            ReqInfo(playerId);
        }

        heroGo.TrySetActive(true);

        // Another player's card gets no edit, hide or show controls. On the own card, hide and
        // show are set later by UpdateInfo from is_show.
        if (playerId != GameManager.PlayerId)
        {
            editorBtn.TrySetActive(false);
            hideBtn.TrySetActive(false);
            showBtn.TrySetActive(false);
            editorGo.TrySetActive(false);
            InputField.enabled = false;
        }
        else
        {
            editorBtn.TrySetActive(true);
            editorGo.TrySetActive(false);
            InputField.enabled = false;
        }
    }

    #endregion

    #region 自定义函数
    /// <summary>
    /// Target of the tag panel's OK callback; only the grid changes here.
    /// </summary>
    public void SetTags(string[] tags)
    {
        tagGrid.Data = tags;
    }

    private void ReqInfo(long playerId)
    {
        NetClient.Send(new tos_player_view_card_info { player_id = playerId });
    }

    toc_player_view_card_info toc;
    /// <summary>
    /// Stores the reply, because UpdateInfo reads head, VIP, name and corps from toc on every later
    /// refresh.
    /// </summary>
    private void Toc_player_view_card_info(toc_player_view_card_info t)
    {
        toc = t;
        cardInfo = toc.card_info;

        honorCurrent_img.ShowID(toc.range);
        honorMax_img.ShowID(toc.range_max);

        UpdateInfo();
    }

    /// <summary>
    /// Copies cardInfo and toc into the widgets. Empty fields fall back to config defaults: the
    /// first need_mate default, the first two hero defaults, and region line "1". Empty online day
    /// and time leave their captions unchanged.
    /// </summary>
    private void UpdateInfo()
    {
        var cfg = ConfigManager.GetConfig<ConfigCardInfo>();
        if (cardInfo.need_mate.Length > 0)
        {
            matchType_Find.captionText.text = cardInfo.need_mate[0];
        }
        else
        {
            matchType_Find.captionText.text = cfg.need_mate.Default[0];
        }

        tagGrid.Data = cardInfo.tag;

        // With one saved hero, for example ["12"], hero 12 fills slot one, the second icon is
        // hidden and its text cleared, and the second dropdown caption keeps its previous text.
        if (cardInfo.hero_of_expertise.Length > 0)
        {
            var heroId = int.Parse(cardInfo.hero_of_expertise[0]);
            var heroCfg = ConfigManager.GetConfig<ConfigHero>().GetLine(heroId);
            matchType_Hero_1.captionText.text = heroCfg.DispName;
            heroIcon_1.gameObject.TrySetActive(true);
            heroIcon_1.SetSprite(ResourceManager.LoadSprite("Role", heroCfg.Icon));
            hero_txt_1.text = heroCfg.DispName;
            if (cardInfo.hero_of_expertise.Length > 1)
            {
                heroId = int.Parse(cardInfo.hero_of_expertise[1]);
                heroCfg = ConfigManager.GetConfig<ConfigHero>().GetLine(heroId);
                heroIcon_2.gameObject.TrySetActive(true);
                heroIcon_2.SetSprite(ResourceManager.LoadSprite("Role", heroCfg.Icon));
                matchType_Hero_2.captionText.text = heroCfg.DispName;
                hero_txt_2.text = heroCfg.DispName;
            }
            else
            {
                heroIcon_2.gameObject.TrySetActive(false);
                hero_txt_2.text = "";
            }
        }
        else
        {
            // With no saved heroes, the config must list at least two default hero ids, since both
            // Default[0] and Default[1] are parsed.
            var heroId = int.Parse(cfg.hero_of_expertise.Default[0]);
            var heroCfg = ConfigManager.GetConfig<ConfigHero>().GetLine(heroId);
            matchType_Hero_1.captionText.text = heroCfg.DispName;
            heroIcon_1.gameObject.TrySetActive(true);
            heroIcon_1.SetSprite(ResourceManager.LoadSprite("Role", heroCfg.Icon));
            hero_txt_1.text = heroCfg.DispName;

            heroId = int.Parse(cfg.hero_of_expertise.Default[1]);
            heroCfg = ConfigManager.GetConfig<ConfigHero>().GetLine(heroId);
            heroIcon_2.gameObject.TrySetActive(true);
            heroIcon_2.SetSprite(ResourceManager.LoadSprite("Role", heroCfg.Icon));
            matchType_Hero_2.captionText.text = heroCfg.DispName;
            hero_txt_2.text = heroCfg.DispName;
        }

        if (cardInfo.online_day.Length > 0)
        {
            matchType_Time_1.captionText.text = cardInfo.online_day[0];
        }

        if (cardInfo.online_time.Length > 0)
        {
            matchType_Time_2.captionText.text = cardInfo.online_time[0];
        }

        if (string.IsNullOrEmpty(cardInfo.province))
        {
            var rgnCfg = ConfigManager.GetConfig<ConfigRegion>().GetLine("1");
            matchType_Province.captionText.text = rgnCfg.Province;
            matchType_City.captionText.text = rgnCfg.City;
        }
        else
        {
            matchType_Province.captionText.text = cardInfo.province;
            matchType_City.captionText.text = cardInfo.city;
        }

        if (cardInfo.signature.Length > 0)
        {
            InputField.text = cardInfo.signature[0];
        }
        else
        {
            InputField.text = "";
        }
        // A visible card offers the hide button and a hidden card offers the show button; other
        // players' cards are left untouched.
        if (playerId == GameManager.PlayerId)
        {
            hideBtn.TrySetActive(cardInfo.is_show);
            showBtn.TrySetActive(!cardInfo.is_show);
        }

        headIcon_img.SetSprite(ResourceManager.LoadRoleIcon(toc.icon, 0));
        m_imgBound.gameObject.TrySetActive(!(toc.head_frame_id == 0));
        var boundCfg = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(toc.head_frame_id);
        m_imgBound.SetSprite(ResourceManager.LoadSprite("Common2", boundCfg.Icon));
        m_vip.TrySetActive(!(toc.vip_level == 0));
        m_viplevel.text = toc.vip_level.ToString(); ;
        headName_txt.text = toc.name;

        // An empty corps name falls back to a fixed English text.
        if (string.IsNullOrEmpty(toc.corps_name))
        {
            corpsName_txt.text = "Haven't joined any corps";
        }
        else
        {
            corpsName_txt.text = toc.corps_name;
        }
    }

    #endregion

    public override void Update()
    {
        
    }


    /// <summary>
    /// Updates only the frame; id 0 hides the frame image but still looks up its config line.
    /// </summary>
    void Toc_player_equip_frame_head_data(toc_player_equip_frame_head_data data)
    {
        m_imgBound.gameObject.TrySetActive(!(data.id == 0));
        var boundCfg = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(data.id);
        m_imgBound.SetSprite(ResourceManager.LoadSprite("Common2", boundCfg.Icon));
    }
}
