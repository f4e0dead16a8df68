/*
 * Drives a rune-chip equip screen with thirty slots arranged as ten blue, ten red and ten green.
 * Slot numbers run 1–30 and the colour repeats every three: blue, then red, then green. A click on
 * a slot parses the colour and position from the object's name and turns it into a slot number. It
 * asks RuneDataManager for that slot's state and shows one of three right-hand views: an equip
 * list, a change view, or an all-level summary. Server replies in the toc region patch the local
 * page copy and the shared ItemDataManager pages, then redraw the slots.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using GameLogic;
using UnityEngine.UI;

/// <summary>
/// Selection state is shared between ClickRune, JumpChooseIcon and the toc handlers. m_selectIndex
/// holds the slot number in use, m_lastRuneItem the highlighted RuneItem, and m_selectPage the
/// current page number.
/// </summary>
public class PanelRuneEquip : BasePanel
{
    /// <summary>
    /// Total slot count. It equals three colours times the ten slot objects per colour created in
    /// Init.
    /// </summary>
    const int RUNE_COUNT = 30;
    /// <summary>
    /// Slot objects per colour, indexed 0–9 by position within that colour, not by slot number.
    /// </summary>
    GameObject[] m_runeBlueGo;
    GameObject[] m_runeRedGo;
    GameObject[] m_runeGreenGo;
    RuneItem[] m_runeBlueItem;
    RuneItem[] m_runeRedItem;
    RuneItem[] m_runeGreenItem;

    /// <summary>
    /// Most recently clicked item of each colour.
    /// </summary>
    RuneItem m_curBlueItem;
    RuneItem m_curRedItem;
    RuneItem m_curGreenItem;
    /// <summary>
    /// Static, so the selected slot number outlives any single panel instance. JumpChooseIcon reads
    /// m_lastSelectIndex to find where to search from after a take-down.
    /// </summary>
    private static int m_lastSelectIndex = 0;
    private static int m_selectIndex = 0;
    private RuneItem m_selectItem;

    /// <summary>
    /// Order matters. Position 0/1/2 is blue/red/green and matches the name prefixes parsed in
    /// ClickRune. JumpChooseIcon also indexes this array with (int)type - 1.
    /// </summary>
    string[] CONST_COLOR = new string[] { "blue", "red", "green" };
    /// <summary>
    /// Keys accepted by SetRightOject. The empty fourth entry matches none of the first three, so
    /// it falls into the branch that hides all three views.
    /// </summary>
    string[] CONST_OBJECT = new string[] { "m_changeGo", "m_allLevelGo", "m_equipGo", "" };

    private Button m_btnEdit;
    private Button m_btnTakeDownOne;
    private Button m_btnTakeDownAll;
    private Button m_btnGetRune;
    private Button[] m_btnEquip;
    private GameObject m_changeGo;
    private GameObject m_allLevelGo;
    private GameObject m_equipGo;

    private static Text m_selectPageName;
    private DataGrid m_dataGrid;
    /// <summary>
    /// Page numbers are 1-based; every lookup into m_runeData uses m_selectPage - 1.
    /// </summary>
    public static int m_selectPage = 1;//默认page--------------------------------------------------------------
    /// <summary>
    /// Local copy of ItemDataManager.m_rune_page taken in OnShow and RunePageChange. UpdateRuneList
    /// and the rename handler write to both copies.
    /// </summary>
    private p_rune_page[] m_runeData;//page list
    /// <summary>
    /// Slot numbers opened with gold. UpdatePreBuyIndexs appends to this array and writes the list
    /// back to RuneDataManager.GoldOpenIndex.
    /// </summary>
    private int[] m_buyRuneIdxs;
    private Text m_pageAttr;
    private Text m_pageAllLevel;
    private Text m_pageLeftLevel;
    private Text m_selectRuneAttr;
    private Image m_selectRuneIcon;
    private Text m_selectRuneName;
    private GameObject m_btnRuneDetailClose;

    /// <summary>
    /// Currently highlighted slot item, or null before the first accepted click. Many paths clear
    /// its highlight and later restore it.
    /// </summary>
    private RuneItem m_lastRuneItem;

    /// <summary>
    /// Registers the prefab and the UI and atlas resources that must load before the panel is
    /// built.
    /// </summary>
    public PanelRuneEquip()
    {
        SetPanelPrefabPath("UI/Rune/PanelRuneEquip");

        AddPreLoadRes("UI/Rune/PanelRuneEquip", EResType.UI);

        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("Atlas/Rune", EResType.Atlas);
    }

    /// <summary>
    /// Finds the ten slot objects per colour by name, e.g. "Left/Blue/blue_3". It initialises each
    /// RuneItem as closed (false) until SetRuneGeziState decides which are open.
    /// </summary>
    public override void Init()
    {
        m_runeBlueGo = new GameObject[10];
        m_runeRedGo = new GameObject[10];
        m_runeGreenGo = new GameObject[10];
        m_runeBlueItem = new RuneItem[10];
        m_runeRedItem = new RuneItem[10];
        m_runeGreenItem = new RuneItem[10];
        int playerLevel = PlayerSystem.roleData.level;

        for (int i = 0; i < 10; i++)
        {
            m_runeBlueGo[i] = m_tran.Find("Left/Blue/blue_" + i).gameObject;
            m_runeRedGo[i] = m_tran.Find("Left/Red/red_" + i).gameObject;
            m_runeGreenGo[i] = m_tran.Find("Left/Green/green_" + i).gameObject;


            m_runeBlueItem[i] = new RuneItem();
            m_runeRedItem[i] = new RuneItem();
            m_runeGreenItem[i] = new RuneItem();


            m_runeBlueItem[i].Set(m_runeBlueGo[i], false, CONST_COLOR[0]);
            m_runeRedItem[i].Set(m_runeRedGo[i], false, CONST_COLOR[1]);
            m_runeGreenItem[i].Set(m_runeGreenGo[i], false, CONST_COLOR[2]);


        }

        m_btnEdit = m_tran.Find("Left/Top/Btn").GetComponent<Button>();
        m_btnTakeDownOne = m_tran.Find("Right/change/one_take_down").GetComponent<Button>();
        m_btnTakeDownAll = m_tran.Find("Right/all_level/all_take_down").GetComponent<Button>();
        m_btnGetRune = m_tran.Find("Right/equip/get_rune").GetComponent<Button>();

        m_changeGo = m_tran.Find("Right/change").gameObject;
        m_allLevelGo = m_tran.Find("Right/all_level").gameObject;
        m_equipGo = m_tran.Find("Right/equip").gameObject;
        m_selectPageName = m_tran.Find("Left/Top/name").GetComponent<Text>();
        m_pageLeftLevel = m_tran.Find("Left/Top/icon/num").GetComponent<Text>();
        m_pageAllLevel = m_tran.Find("Right/all_level/up_show/level").GetComponent<Text>();
        m_pageAttr = m_tran.Find("Right/all_level/buttom_show/ScrollDataGrid/attr").GetComponent<Text>();
        m_selectRuneAttr = m_tran.Find("Right/change/buttom_show/attr").GetComponent<Text>();
        m_selectRuneIcon = m_tran.Find("Right/change/up_show/icon").GetComponent<Image>();
        m_selectRuneName = m_tran.Find("Right/change/up_show/detail").GetComponent<Text>();
        m_btnRuneDetailClose = m_tran.Find("Right/change/up_show/close").gameObject;

        //右边dataGrid
        m_dataGrid = m_tran.Find("Right/equip/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        // Each row of the equip list uses ItemRuneEquip as its renderer; GetRuneDetail fills the
        // rows with RuneInfo data.
        m_dataGrid.SetItemRender(m_tran.Find("Right/equip/ScrollDataGrid/content/detail_item").gameObject, typeof(ItemRuneEquip));
    }

    /// <summary>
    /// All thirty slot objects share the ClickRune handler, which tells them apart only by the
    /// GameObject name.
    /// </summary>
    public override void InitEvent()
    {

        for (int i = 0; i < 10; i++)
        {
            UGUIClickHandler.Get(m_runeBlueGo[i]).onPointerClick += ClickRune;
            UGUIClickHandler.Get(m_runeRedGo[i]).onPointerClick += ClickRune;
            UGUIClickHandler.Get(m_runeGreenGo[i]).onPointerClick += ClickRune;
        }

        UGUIClickHandler.Get(m_btnTakeDownOne.gameObject).onPointerClick += OnClickTakeDownOne;
        UGUIClickHandler.Get(m_btnTakeDownAll.gameObject).onPointerClick += OnClickTakeDownAll;
        UGUIClickHandler.Get(m_btnGetRune.gameObject).onPointerClick += OnClickGetRune;
        UGUIClickHandler.Get(m_tran.Find("Left/Top/name").gameObject).onPointerClick += OnClickRunePage;
        UGUIClickHandler.Get(m_btnEdit.gameObject).onPointerClick += OnClickEditName;
        UGUIClickHandler.Get(m_btnRuneDetailClose).onPointerClick += OnShowAllRuneInfo;

        UGUIClickHandler.Get(m_tran.Find("Right/equip/close")).onPointerClick += OnShowAllRuneInfo;

        // Item data updates, player level-ups and the panel's refresh event all redraw the current
        // page through UpdateView.
        GameDispatcher.AddEventListener("ui_rune_item_data_update", UpdateView);
        GameDispatcher.AddEventListener("mainplayer_level_up", UpdateView);
        AddEventListener("ui_rune_equipview_refresh", UpdateView);
        AddEventListener("ui_rune_page_change", RunePageChange);
    }

    /// <summary>
    /// Only re-snapshots the page list. Nothing is redrawn until a later UpdateView.
    /// </summary>
    private void RunePageChange()
    {
        m_runeData = ItemDataManager.m_rune_page.ToArray();

    }

    /// <summary>
    /// Used by both close buttons to return to the all-level summary. That view also clears the
    /// slot highlight.
    /// </summary>
    private void OnShowAllRuneInfo(GameObject target, PointerEventData eventData)
    {
        SetRightOject(CONST_OBJECT[1]);
    }

    /// <summary>
    /// Parses names of the form "colour_position". For example, "red_2" gives slot 2*3+2 = 8 and
    /// "green_2" gives (2+1)*3 = 9. The previous highlight is cleared first and put back if the
    /// click is refused.
    /// </summary>
    private void ClickRune(GameObject target, PointerEventData eventData)
    {
        string[] str = target.name.Split('_');
        if (str.Length < 2) return;
        if(m_lastRuneItem != null)
        {
            m_lastRuneItem.setClick(false);
        }

        if (str[0] == CONST_COLOR[0])
        {
            // Slots up to two numbers past the player level are accepted. At level 5 the limit is
            // 7, so "blue_2" (slot 7) passes and "blue_3" (slot 10) is refused.
            if(int.Parse(str[1]) * 3 + 1 > PlayerSystem.roleData.level+2)
            {

                if(m_lastRuneItem != null)
                {
                    m_lastRuneItem.setClick(true);
                }
                return;
            }
            m_selectIndex = (int.Parse(str[1]) * 3 + 1);
            m_curBlueItem = m_runeBlueItem[int.Parse(str[1])];
            m_curBlueItem.setClick(true);
            m_lastRuneItem = m_curBlueItem;
            m_lastSelectIndex = m_selectIndex;
            OnClickGeziJump(m_selectIndex, CONST_COLOR[0]);
        }
        else if (str[0] == CONST_COLOR[1])
        {
            if (int.Parse(str[1]) * 3 + 2 > PlayerSystem.roleData.level + 2)
            {
                if (m_lastRuneItem != null)
                {
                    m_lastRuneItem.setClick(true);
                }
                return;
            }
            m_selectIndex = (int.Parse(str[1]) * 3 + 2);
            m_curRedItem = m_runeRedItem[int.Parse(str[1])];
            m_curRedItem.setClick(true);
            m_lastRuneItem = m_curRedItem;
            m_lastSelectIndex = m_selectIndex;
            OnClickGeziJump(m_selectIndex, CONST_COLOR[1]);
        }
        else if (str[0] == CONST_COLOR[2])
        {
            // Green slots sit at multiples of three, so position p maps to (p+1)*3.
            if ((int.Parse(str[1])+1) * 3 > PlayerSystem.roleData.level + 2)
            {
                if (m_lastRuneItem != null)
                {
                    m_lastRuneItem.setClick(true);
                }
                return;
            }
            m_selectIndex = ((int.Parse(str[1])+1) * 3 );
            m_curGreenItem = m_runeGreenItem[int.Parse(str[1])];
            m_curGreenItem.setClick(true);
            m_lastRuneItem = m_curGreenItem;
            m_lastSelectIndex = m_selectIndex;
            OnClickGeziJump(m_selectIndex, CONST_COLOR[2]);
        }

    }

    private void OnClickClose(GameObject target, PointerEventData eventData)
    {
        HidePanel();
    }

    /// <summary>
    /// A uid of 0 asks for removal from the selected slot. Toc_player_equip_rune then patches the
    /// local list with the same idx/uid meaning.
    /// </summary>
    private void OnClickTakeDownOne(GameObject target, PointerEventData eventData)
    {
        //emit take down rune
        NetLayer.Send(new tos_player_equip_rune() { page_id = m_selectPage, idx = m_selectIndex, uid = 0 });
    }

    /// <summary>
    /// idx 0 with uid 0 means every slot on the page. UpdateRuneList clears the whole list when the
    /// reply repeats these values.
    /// </summary>
    private void OnClickTakeDownAll(GameObject target, PointerEventData eventData)
    {
        NetLayer.Send(new tos_player_equip_rune() { page_id = m_selectPage, idx = 0, uid = 0 });
        ExtendFuncHelper.TrySetActive(m_allLevelGo,false);
    }

    private void OnClickGetRune(GameObject target, PointerEventData eventData)
    {
        //popup rune lottery
        UIManager.ShowPanel<PanelRuneLottery>();

    }

    private void OnClickRunePage(GameObject target, PointerEventData eventData)
    {
        UIManager.PopPanel<PanelRunePage>(new object[] { m_runeData });
    }


    private void OnClickEditName(GameObject target, PointerEventData eventData)
    {
        UIManager.PopPanel<PanelRuneChangeName>(new object[] { m_selectPage });
    }

    /// <summary>
    /// Fills the change view from the chip equipped in the current page and slot. If no chip config
    /// is found, the labels stay as they were.
    /// </summary>
    private void UpdateRightChangeView()
    {
        ConfigItemRuneLine rline = RuneDataManager.GetItemRuneByEquipIndex(m_selectPage, m_selectIndex);
        if (rline == null)
        {
            return;
        }
        m_selectRuneName.text = string.Format("Lv.{0} Chip: {1}", rline.RareType, rline.DispName);
        m_selectRuneAttr.text = RuneDataManager.GerRuneAttr(rline.ID);
        m_selectRuneIcon.SetSprite(ResourceManager.LoadSprite("Rune", rline.Icon));
    }

    /// <summary>
    /// Chooses the right-hand view from the slot's state.
    /// </summary>
    private void OnClickGeziJump(int index, string color)
    {

        RuneState state = RuneDataManager.GetRunePageIndexState(m_selectPage, index);
        if(state == RuneState.EMPTY)
        {
            SetRightOject(CONST_OBJECT[2]);
            GetRuneDetail(color);
        }
        else if(state == RuneState.EQUIP)
        {
            SetRightOject(CONST_OBJECT[0]);
            UpdateRightChangeView();
        }
        else if(state == RuneState.LOCK)
        {
            // Locked slots show no right-hand view at all.
            SetRightOject(CONST_OBJECT[3]);
        }else if(state == RuneState.NEED_BUY)
        {
            SetRightOject(CONST_OBJECT[2]);
            GetRuneDetail(color);
            // A slot that must be bought still shows the equip list behind a buy popup; the popup
            // receives the slot number.
            UIManager.PopPanel<PanelBuyRuneSlot>(new object[] { index }, true, null, false, LayerType.POP, false, 0.5f);
        }
    }

    /// <summary>
    /// Keeps at most one of the three right-hand views active. Any name other than the first three
    /// keys hides all of them.
    /// </summary>
    private void SetRightOject(string name)
    {
        if(name == CONST_OBJECT[0])
        {
            ExtendFuncHelper.TrySetActive(m_changeGo, true);
            ExtendFuncHelper.TrySetActive(m_allLevelGo, false);
            ExtendFuncHelper.TrySetActive(m_equipGo, false);
            
        }
        else if (name == CONST_OBJECT[1])
        {
            ExtendFuncHelper.TrySetActive(m_changeGo, false);
            ExtendFuncHelper.TrySetActive(m_allLevelGo, true);
            ExtendFuncHelper.TrySetActive(m_equipGo, false);
            // Leaving for the summary view drops the slot highlight but keeps m_lastRuneItem, so
            // later paths can restore it.
            if(m_lastRuneItem != null)
            {
                m_lastRuneItem.setClick(false);
            }
        }
        else if (name == CONST_OBJECT[2])
        {
            ExtendFuncHelper.TrySetActive(m_changeGo, false);
            ExtendFuncHelper.TrySetActive(m_allLevelGo, false);
            ExtendFuncHelper.TrySetActive(m_equipGo, true);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_changeGo, false);
            ExtendFuncHelper.TrySetActive(m_allLevelGo, false);
            ExtendFuncHelper.TrySetActive(m_equipGo, false);
        }
    }

    /// <summary>
    /// 根据换可以装备的chip
    /// </summary>
    /// <param name="color">颜色</param>
    private void GetRuneDetail(string color)
    {
        // Keyed by chip config ID, so several bag entries of the same chip give a single list row.
        Dictionary<int,ConfigItemRuneLine> m_haveRune = new Dictionary<int, ConfigItemRuneLine>();
        p_item[] bagItems = ItemDataManager.GetDepotItemsByType("EQUIP", "RUNE");

        ConfigItemRune configRune = ConfigManager.GetConfig<ConfigItemRune>();
        p_rune_page runePage = m_runeData[m_selectPage - 1];
        p_rune[] runes = runePage.rune_list;
        for(int i = 0; i < bagItems.Length; i++)
        {
            bool state = false;
            for(int j = 0; j < runes.Length; j++)
            {
                if(runes[j].uid == bagItems[i].uid) {
                    // A bag chip already equipped on this page is left out only when its equipped
                    // count has reached its stack count. With item_cnt 2 and one copy equipped, it
                    // still appears.
                    if (RuneDataManager.RuneEquipNumInPage(m_selectPage, bagItems[i].uid)>= bagItems[i].item_cnt)
                    {
                        state = true;
                    }
                }
            }
            if (!state)
            {
                //判断颜色是否一致
                ConfigItemLine item = ItemDataManager.GetItem(bagItems[i].item_id);
                ConfigItemRuneLine rline = configRune.GetLine(bagItems[i].item_id);
                if (item.SubType == "RUNE" && color == rline.Color)
                {
                    // Only bag items whose sub-type is "RUNE" and whose config colour equals the
                    // clicked colour string make it into the list.
                    m_haveRune[rline.ID] = rline;
                }
            }
        }

        RuneInfo[] rinfos = new RuneInfo[m_haveRune.Count];
        int tempIndex = 0;
        // Each row carries the current page and slot number, so the row renderer can equip into
        // that slot. The count is the total depot quantity for that chip ID.
        foreach(KeyValuePair<int,ConfigItemRuneLine> kvp in m_haveRune)
        {

            p_item pitem = ItemDataManager.GetDepotItem(kvp.Value.ID);
            int num = ItemDataManager.GetDepotItemNum(kvp.Value.ID);
            RuneInfo info = new RuneInfo() { runeId = pitem.uid,icon = kvp.Value.Icon, count = num, pageId = m_selectPage, selectIndex = m_selectIndex,runeItemId = pitem.item_id };
            rinfos[tempIndex] = info;
            tempIndex++;
            
        }

        // An empty object array still replaces the grid data, clearing rows left from a previous
        // slot.
        if (rinfos.Length > 0)
        {
            m_dataGrid.Data = rinfos;
        }
        else
        {
            m_dataGrid.Data = new object[0];
        }
    }

    /// <summary>
    /// Each time the panel opens it resets to page 1, re-snapshots pages and gold-opened slots, and
    /// starts on the summary view before drawing.
    /// </summary>
    public override void OnShow()
    {
        m_selectPage = 1;
        m_runeData = ItemDataManager.m_rune_page.ToArray();
        m_buyRuneIdxs = RuneDataManager.GoldOpenIndex.ToArray();
        SetRightOject(CONST_OBJECT[1]);
        UpdateView();
    }

    /// <summary>
    /// Opens exactly the slots numbered 1 up to the player level. At level 5, blue 1 and 4, red 2
    /// and 5, and green 3 are open, which is five slots.
    /// </summary>
    public void SetRuneGeziState()
    {
        int playerLevel = PlayerSystem.roleData.level;
        for (int i = 0; i < 10; i++)
        {
            //blue
            if ((i * 3 + 1) <= playerLevel)
            {
                //可解锁
                CheckGezi(m_runeBlueItem[i], m_runeBlueGo[i], true, CONST_COLOR[0], RuneState.EMPTY);
            }
            else
            {
                CheckGezi(m_runeBlueItem[i], m_runeBlueGo[i], false, CONST_COLOR[0], RuneState.LOCK);
            }
            //red
            if ((i * 3 + 2) <= playerLevel)
            {
                CheckGezi(m_runeRedItem[i], m_runeRedGo[i], true, CONST_COLOR[1], RuneState.EMPTY);
            }
            else
            {
                CheckGezi(m_runeRedItem[i], m_runeRedGo[i], false, CONST_COLOR[1], RuneState.LOCK);
            }
            //green
            if (((i + 1) * 3) <= playerLevel)
            {
                CheckGezi(m_runeGreenItem[i], m_runeGreenGo[i], true, CONST_COLOR[2], RuneState.EMPTY);
            }
            else
            {
                CheckGezi(m_runeGreenItem[i], m_runeGreenGo[i], false, CONST_COLOR[2], RuneState.LOCK);
            }
        }
    }

    /// <summary>
    /// Only the open flag and colour reach the item; the state argument is not passed on.
    /// </summary>
    public void CheckGezi(RuneItem item, GameObject go, bool isOpen, string color, RuneState state)
    {
        item.Set(go, isOpen, color);
    }

    public override void OnHide()
    {
    }

    public override void OnBack()
    {
        HidePanel();
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {

    }

    /// <summary>
    /// The total and the top-left counter are both set to the same page-wide chip level count.
    /// </summary>
    public void UpdatePageInfo()
    {
        m_pageAttr.text = RuneDataManager.GetPageRuneAttr(m_selectPage, "   ");
        m_pageAllLevel.text = RuneDataManager.GetPageAllRuneLevelCount(m_selectPage).ToString();
        m_pageLeftLevel.text = RuneDataManager.GetPageAllRuneLevelCount(m_selectPage).ToString();
    }

    public void UpdateView()
    {
        UpdateView(m_selectPage);
    }

    /// <summary>
    /// A non-empty name overrides the stored page name on the label. The page picker, if open, is
    /// closed because a page choice lands here.
    /// </summary>
    public void UpdateView(int page,string name = "")
    {
        if (UIManager.IsOpen<PanelRunePage>())
        {
            UIManager.HidePanel<PanelRunePage>();
        }
        
        m_selectPage = page;

        SetRuneGeziState();
        // Only logs when the page is past the snapshot length; the indexing below still runs.
        if(page > m_runeData.Length)
        {
            Debug.LogError("page =========================== " + page + " , m_runeData.Length =" + m_runeData.Length);
        }

        p_rune_page page_info = m_runeData[page - 1];
        if(name == "")
        {
            m_selectPageName.text = page_info.name;
        }
        else
        {
            m_selectPageName.text = name;
        }
        p_rune[] rune_datas = page_info.rune_list;

        
        m_pageAttr.text = RuneDataManager.GetPageRuneAttr(page, "   ");
        m_pageAllLevel.text = RuneDataManager.GetPageAllRuneLevelCount(page).ToString();
        m_pageLeftLevel.text = RuneDataManager.GetPageAllRuneLevelCount(page).ToString();
        UpdateRuneView(page);
        
    }

    /// <summary>
    /// Hands every slot number to its RuneItem with the page, e.g. slot 8 goes to m_runeRedItem[2].
    /// The item draws that slot's content itself.
    /// </summary>
    public void UpdateRuneView(int pageID)
    {

        for (int i = 1; i <= RUNE_COUNT; i++)
        {
            RuneType curType = GetColorType(i);
            int index = GetRuneTypeIndex(i);
            if (curType == RuneType.BLUE)
            {
                m_runeBlueItem[index].SetIndex(pageID, i);
            }
            else if (curType == RuneType.RED)
            {
                m_runeRedItem[index].SetIndex(pageID, i);
            }
            else if (curType == RuneType.GREEN)
            {
                m_runeGreenItem[index].SetIndex(pageID, i);
            }
        }
    }

    /// <summary>
    /// Maps a slot number to its colour by remainder: 7→blue, 8→red, 9→green. Any multiple of
    /// three, including 0, counts as green.
    /// </summary>
    private RuneType GetColorType(int index)
    {
        int temp = index % 3;
        if (temp == 1)
        {
            return RuneType.BLUE;
        }
        else if (temp == 2)
        {
            return RuneType.RED;
        }
        else if (temp == 0)
        {
            return RuneType.GREEN;
        }
        return RuneType.NONE;
    }

    /// <summary>
    /// Turns a slot number into a position 0–9 within its colour: 7→(7-1)/3=2, 8→(8-2)/3=2,
    /// 9→9/3-1=2.
    /// </summary>
    private int GetRuneTypeIndex(int index)
    {
        RuneType type = GetColorType(index);
        int result = -1;
        if (type == RuneType.BLUE)
        {
            result = (index - 1) / 3;
        }
        else if (type == RuneType.RED)
        {
            result = (index - 2) / 3;
        }
        else if (type == RuneType.GREEN)
        {
            result = index / 3 - 1;
        }
        return result;
    }

    /// <summary>
    /// 拆下装备后选择操作的跳转方法
    /// </summary>
    /// <param name="lastIndex"></param>
    private void JumpChooseIcon(int lastIndex)
    {
        // Slot 0 means nothing was selected yet, so there is nothing to move from.
        if(lastIndex == 0)
        {
            return;
        }
        int arr_index = GetRuneTypeIndex(lastIndex);
        RuneType type = GetColorType(lastIndex);
        // After a take-down, the highlight moves to the lowest-numbered EMPTY slot of the same
        // colour on the current page. Slot 0 of that colour is checked first, so it may land back
        // on the slot just emptied.
        if (m_lastRuneItem != null)
        {
            m_lastRuneItem.setClick(false);
        }
        //先找同类型
        bool state = false;
        // Ten positions per colour, scanned from position 0 upward; the first EMPTY slot found
        // wins.
        for(int i = 0; i < RUNE_COUNT / 3; i++)
        {
            if (type == RuneType.RED)
            {
                if (RuneDataManager.GetRunePageIndexState(m_selectPage, i * 3 + 2) == RuneState.EMPTY)
                {
                    m_runeRedItem[arr_index].setClick(false);
                    m_runeRedItem[i].setClick(true);
                    m_selectIndex = i * 3 + 2;
                    m_lastRuneItem = m_runeRedItem[i];
                    m_lastSelectIndex = m_selectIndex;
                    state = true;
                    break;
                }
            }
            else if (type == RuneType.BLUE)
            {
                if (RuneDataManager.GetRunePageIndexState(m_selectPage, i * 3 + 1) == RuneState.EMPTY)
                {
                    m_runeBlueItem[arr_index].setClick(false);
                    m_runeBlueItem[i].setClick(true);
                    m_selectIndex = i * 3 + 1;
                    m_lastRuneItem = m_runeBlueItem[i];
                    m_lastSelectIndex = m_selectIndex;
                    state = true;
                    break;
                }
            }
            else if (type == RuneType.GREEN)
            {
                if (RuneDataManager.GetRunePageIndexState(m_selectPage, (i + 1) * 3) == RuneState.EMPTY)
                {
                    m_runeGreenItem[arr_index].setClick(false);
                    m_runeGreenItem[i].setClick(true);
                    m_selectIndex = (i + 1) * 3;
                    m_lastRuneItem = m_runeGreenItem[i];
                    m_lastSelectIndex = m_selectIndex;
                    state = true;
                    break;
                }

            }
        }
        // When a slot was found, the equip list opens for that colour.
        if (state)
        {
            SetRightOject(CONST_OBJECT[2]);
            // (int)type - 1 is used as the position in CONST_COLOR to pick the colour name.
            GetRuneDetail(CONST_COLOR[(int)type - 1]);
        }
        else
        {
            // With no empty slot of that colour, the change view shows whatever is in
            // m_selectIndex, which is still the last selected slot.
            SetRightOject(CONST_OBJECT[0]);
            UpdateRightChangeView();
            // The highlight is restored only when this instance has a selected slot item.
            if (m_lastRuneItem != null)
            {
                m_lastRuneItem.setClick(true);
            }
        }
               
            
        
    }

    /// <summary>
    /// Rebuilds the array with the new slot number and stores the same list in RuneDataManager, so
    /// both reflect the purchase.
    /// </summary>
    private void UpdatePreBuyIndexs(int index)
    {
        List<int> list = new List<int>(m_buyRuneIdxs);
        list.Add(index);
        m_buyRuneIdxs = list.ToArray();
        RuneDataManager.GoldOpenIndex = list;
    }

    /// <summary>
    /// Mirrors an equip reply on the local page and on ItemDataManager.m_rune_page, then refreshes
    /// the page totals.
    /// </summary>
    private void UpdateRuneList(int pageId,int index,int uid)
    {
        p_rune[] p_runes = m_runeData[pageId - 1].rune_list;
        List<p_rune> p_list = new List<p_rune>(p_runes);
        int i = 0;
        // uid 0 means removal, and idx 0 with it means the whole page.
        if(uid == 0)
        {
            if(index == 0)
            {
                if (p_list.Count > 0)
                {
                    p_list.Clear();
                }
            }
            else
            {
                // Finds the list entry whose idx matches the slot; if several match, the last one
                // is removed.
                for(int j = 0; j<p_runes.Length;j++)
                {
                    if(p_runes[j].idx == index)
                    {
                        i = j;
                    }
                }
                p_list.RemoveAt(i);
            }
        }
        else
        {
            // A non-zero uid adds an entry for the slot without checking for an existing one.
            p_list.Add(new p_rune() { idx = index, uid = uid });
        }
        // The page copy and the shared page both get a new array from the same list.
        m_runeData[pageId - 1].rune_list = p_list.ToArray();
        ItemDataManager.m_rune_page[pageId - 1].rune_list = p_list.ToArray();
        UpdatePageInfo();
    }

    #region toc

    /// <summary>
    /// Replies for pages other than the one shown are ignored. For the shown page, the list is
    /// patched before JumpChooseIcon checks slot states and before the slots are redrawn.
    /// </summary>
    void Toc_player_equip_rune(toc_player_equip_rune data)
    {
        if (data == null)
        {
            return;
        }

        if(data.page_id == m_selectPage)
        {
            UpdateRuneList(data.page_id, data.idx, data.uid);
            JumpChooseIcon(m_lastSelectIndex);
            UpdateRuneView(data.page_id);
        }

    }

    /// <summary>
    /// The label changes only when the renamed page is on screen. The stored name is updated in
    /// both copies for any page.
    /// </summary>
    void Toc_player_name_rune_page(toc_player_name_rune_page data)
    {
        if (data == null)
        {
            return;
        }
        if (data.page_id == m_selectPage)
        {
            m_selectPageName.text = data.name;
        }
        m_runeData[data.page_id-1].name = data.name;
        ItemDataManager.m_rune_page[data.page_id - 1].name = data.name;
        TipsManager.Instance.showTips("Successfully renamed chip page");
    }

    /// <summary>
    /// Records the bought slot and redraws the current page's slots. The tip text has no spaces
    /// around the slot number.
    /// </summary>
    void Toc_player_buy_rune_pos(toc_player_buy_rune_pos data)
    {
        if (data == null)
        {
            return;
        }
        TipsManager.Instance.showTips("Buy Chip Slot" + data.idx + "Successful");
        UpdatePreBuyIndexs(data.idx);
        UpdateRuneView(m_selectPage);
    }

#endregion
}
