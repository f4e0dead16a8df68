/*
 * Compares a weapon, given by id in m_params[0], against one picked from a list. OnShow shows that
 * weapon on the left and fills the right grid through CreateItems, from owned items when
 * m_params[1] is "depot" and otherwise from mall entries on sale. Only candidates in the same
 * m_classifyMappingDic group as the shown weapon are listed, narrowed by the rarity and type
 * picked from two drop lists whose shared handler rebuilds the list. Picking a candidate fills the
 * second slot and cross-links both property lists so each row also carries the other weapon's
 * value.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelCompare : BasePanel
{
    private Image m_imgEquip1;
    private Image m_imgEquip2;
    private Text m_txtEquipName1;
    private Text m_txtEquipName2;
    private DataGrid m_dataGridProp1;
    private DataGrid m_dataGridProp2;
    private DataGrid m_dataGrid;
    private Image m_imgWord;
    private Text m_txtTip;
    private Button m_btnRare;
    private Text m_txtRare;
    private Image m_imgRareTri;
    private Button m_btnType;
    private Text m_txtType;
    private Image m_imgTypeTri;
    private Button m_btnClose;


    /// <summary>
    /// Drop-list entries: type tells OnDropListItemSelected which filter a choice belongs to, and
    /// subtype holds the filter value.
    /// </summary>
    private ItemDropInfo[] m_weaponClassifyArr;
    private ItemDropInfo[] m_rareTypeArr;

    /// <summary>
    /// Filter state reset by each OnShow; "ALL" and 0 mean no filter.
    /// </summary>
    private string m_selectedType;
    private int m_selectedRare;

    /// <summary>
    /// Maps a SubType to group 1, 2 or 3. Candidates must share the shown weapon's group, and
    /// OnShow disables the type filter for groups 2 and 3.
    /// </summary>
    private Dictionary<string, int> m_classifyMappingDic;

    public PanelCompare()
    {
        SetPanelPrefabPath("UI/Common/PanelCompare");

        AddPreLoadRes("UI/Common/PanelCompare", EResType.UI, 0);
        AddPreLoadRes("Atlas/Package", EResType.Atlas, 0);
    }


    public override void Init()
    {
        m_weaponClassifyArr = new ItemDropInfo[]{
		new ItemDropInfo(){type = "WEAPON",subtype = "ALL",label = "All"},
		new ItemDropInfo(){type = "WEAPON",subtype = "MACHINEGUN",label = "Machine Gun"},
        new ItemDropInfo(){type = "WEAPON",subtype = "PISTOL",label = "Pistol"},
		new ItemDropInfo(){type = "WEAPON",subtype = "RIFLE",label = "Rifle"},
        new ItemDropInfo(){type = "WEAPON",subtype = "SHOTGUN",label = "Shotgun"},
		new ItemDropInfo(){type = "WEAPON",subtype = "SNIPER",label = "Sniper Rifle"},
		new ItemDropInfo(){type = "WEAPON",subtype = "SUBMACHINE",label = "SMG"}
		};


        m_rareTypeArr = new ItemDropInfo[]{
		new ItemDropInfo(){type = "RARETYPE",subtype = "0",label = "All"},
		new ItemDropInfo(){type = "RARETYPE",subtype = "1",label = "Normal"},
		new ItemDropInfo(){type = "RARETYPE",subtype = "2",label = "Excellent"},
		new ItemDropInfo(){type = "RARETYPE",subtype = "3",label = "Elite"},
		new ItemDropInfo(){type = "RARETYPE",subtype = "4",label = "Legendary"},
        new ItemDropInfo(){type = "RARETYPE",subtype = "5",label = "Hero"}
		};
        m_classifyMappingDic = new Dictionary<string, int>();

        //1:primary 2:subsidiary 3:melee
        m_classifyMappingDic.Add("WEAPON1", 1);
        m_classifyMappingDic.Add("WEAPON2", 1);
        m_classifyMappingDic.Add("FLASHBOMB", 2);
        m_classifyMappingDic.Add("GRENADE", 2);
        m_classifyMappingDic.Add("DAGGER", 3);


        m_imgEquip1 = m_tran.Find("left/imgEquip1").GetComponent<Image>();
        m_imgEquip2 = m_tran.Find("left/imgEquip2").GetComponent<Image>();
        m_txtEquipName1 = m_tran.Find("left/txtEquipName1").GetComponent<Text>();
        m_txtEquipName2 = m_tran.Find("left/txtEquipName2").GetComponent<Text>();
        // The property grids only display rows, so clicks and auto-selection are off.
        m_dataGridProp1 = m_tran.Find("left/proplist1/content").gameObject.AddComponent<DataGrid>();
        m_dataGridProp1.SetItemRender(m_tran.Find("left/proplist1/content/item").gameObject, typeof(ItemRenders.AttributeCompareRender));
        m_dataGridProp1.useClickEvent = false;
        m_dataGridProp1.autoSelectFirst = false;

        m_dataGridProp2 = m_tran.Find("left/proplist2/content").gameObject.AddComponent<DataGrid>();
        m_dataGridProp2.SetItemRender(m_tran.Find("left/proplist1/content/item").gameObject, typeof(ItemRenders.AttributeCompareRender));
        m_dataGridProp2.useClickEvent = false;
        m_dataGridProp2.autoSelectFirst = false;

        m_imgWord = m_tran.Find("left/imgWord").GetComponent<Image>();
        m_txtTip = m_tran.Find("left/txtTip").GetComponent<Text>();

        m_btnRare = m_tran.Find("right/btnRare").GetComponent<Button>();
        m_txtRare = m_tran.Find("right/btnRare/Text").GetComponent<Text>();
        m_imgRareTri = m_tran.Find("right/btnRare/Image").GetComponent<Image>();
        m_btnType = m_tran.Find("right/btnType").GetComponent<Button>();
        m_txtType = m_tran.Find("right/btnType/Text").GetComponent<Text>();
        m_imgTypeTri = m_tran.Find("right/btnType/Image").GetComponent<Image>();
        m_btnClose = m_tran.Find("right/btnClose").GetComponent<Button>();

        m_dataGrid = m_tran.Find("right/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("right/ScrollDataGrid/content/ItemCompareRender").gameObject, typeof(ItemRenders.WeaponSkinRender));
        // Auto-select is off, so the second slot stays empty until an item is picked.
        m_dataGrid.useLoopItems = true;
        m_dataGrid.autoSelectFirst = false;
    }

    public override void InitEvent()
    {
        // Both filter buttons end in OnDropListItemSelected; the close button just hides the
        // panel.
        m_dataGrid.onItemSelected += OnItemSelected;
        UGUIClickHandler.Get(m_btnRare.gameObject).AddClick(OnBtnRareClick);
        UGUIClickHandler.Get(m_btnType.gameObject).AddClick(OnBtnTypeClick);
        UGUIClickHandler.Get(m_btnClose.gameObject).AddClick((go, evtData) =>
        {
            HidePanel();
        });
    }

    /// <summary>
    /// The second slot and both property grids are cleared before the parameter check, so a show
    /// without parameters leaves an empty comparison.
    /// </summary>
    public override void OnShow()
    {
        m_txtTip.enabled = true;
        m_imgWord.enabled = true;
        m_txtEquipName2.text = "";
        m_imgEquip2.enabled = false;
        m_dataGridProp1.Data = new object[0];
        m_dataGridProp2.Data = new object[0];

        if (!HasParams(1)) return;

        m_selectedType = "ALL";
        m_selectedRare = 0;
        m_txtType.text = "Type";
        m_txtRare.text = "Quality";

        // The cast needs m_params[0] to hold a boxed int.
        ConfigItemWeaponSkinLine weaponInfo = ItemDataManager.GetItemWeapon((int)m_params[0]);
        m_txtEquipName1.text = weaponInfo.DispName;
        m_imgEquip1.enabled = true;
        m_imgEquip1.SetSprite(ResourceManager.LoadIcon(weaponInfo.Icon));
        m_imgEquip1.SetNativeSize();
        m_dataGrid.Data = CreateItems();
        m_dataGrid.ResetScrollPosition(0, false);

        m_dataGridProp1.Data = ItemDataManager.GetPropRenderInfos(weaponInfo, false, false);

        // Groups 2 and 3 get a greyed, non-interactive type button. Every other weapon, including
        // subtypes missing from the map, gets it enabled.
        if (m_classifyMappingDic.ContainsKey(weaponInfo.SubType))
        {
            if (m_classifyMappingDic[weaponInfo.SubType] == 2 || m_classifyMappingDic[weaponInfo.SubType] == 3)
            { //只有轻武器可以选择类别
                m_btnType.interactable = false;
                m_txtType.color = new Color32(100, 100, 100, 255);
                m_imgTypeTri.color = new Color32(100, 100, 100, 255);
                return;
            }
        }
        m_btnType.interactable = true;
        m_txtType.color = new Color32(158, 158, 158, 255);
        m_imgTypeTri.color = Color.white;
    }



    /// <summary>
    /// Rows are paired by index, so both arrays must list the same properties in the same order;
    /// each row's valueAdd takes the other weapon's value at that index.
    /// </summary>
    private void OnItemSelected(object renderData)
    {
        ConfigItemWeaponSkinLine tmpData = renderData as ConfigItemWeaponSkinLine;

        m_txtTip.enabled = false;
        m_imgWord.enabled = false;
        m_txtEquipName2.text = tmpData.DispName;
        m_imgEquip2.enabled = true;
        m_imgEquip2.SetSprite(ResourceManager.LoadIcon(tmpData.Icon));
        m_imgEquip2.SetNativeSize();

        ConfigItemWeaponSkinLine weaponInfo = ItemDataManager.GetItemWeapon((int)(m_params[0]));
        PropRenderInfo[] propArr1 = ItemDataManager.GetPropRenderInfos(weaponInfo, false, false);
        PropRenderInfo[] propArr2 = ItemDataManager.GetPropRenderInfos(tmpData, false, false);

        for (int i = 0; i < propArr1.Length; i++)
        {
            propArr1[i].valueAdd = propArr2[i].value;
            propArr2[i].valueAdd = propArr1[i].value;
        }

        m_dataGridProp1.Data = propArr1;
        m_dataGridProp2.Data = propArr2;
    }

    /// <summary>
    /// Returns an empty array when the shown weapon's subtype has no group. The mall branch also
    /// checks the type filter against the mall line's SubType and uses tmpHash, so an item sold by
    /// several mall lines appears once.
    /// </summary>
    private ConfigItemWeaponSkinLine[] CreateItems()
    {
        List<ConfigItemWeaponSkinLine> tmpArr = new List<ConfigItemWeaponSkinLine>();
        ConfigItemWeaponSkinLine selectedWeaponInfo = ItemDataManager.GetItemWeapon((int)(m_params[0]));
        if (!m_classifyMappingDic.ContainsKey(selectedWeaponInfo.SubType))
        {
            return new ConfigItemWeaponSkinLine[] { };
        }
        var allConfigItemWeaponSkin = ConfigManager.GetConfig<ConfigItemWeaponSkin>();
        // Any second parameter other than "depot" uses the mall.
        if (m_params.Length > 1 && m_params[1].ToString() == "depot")
        {
            foreach (var item in ItemDataManager.m_items)
            {
                var info = allConfigItemWeaponSkin.GetLine(item.item_id);
                if (info == null)
                    continue;

                if (!m_classifyMappingDic.ContainsKey(info.SubType))
                    continue;

                if (m_classifyMappingDic[selectedWeaponInfo.SubType] != m_classifyMappingDic[info.SubType])
                    continue;

                // A rarity of 0 lets every RareType through.
                if (m_selectedRare != 0 && m_selectedRare != info.RareType)
                    continue;
                tmpArr.Add(info);
            }
        }
        else
        {
            ConfigMallLine[] allMallInfos = ConfigManager.GetConfig<ConfigMall>().m_dataArr;
            HashSet<int> tmpHash = new HashSet<int>();
            for (int i = 0; i < allMallInfos.Length; i++)
            {
                if (!ItemDataManager.IsSale(allMallInfos[i]))
                    continue;
                var info = allConfigItemWeaponSkin.GetLine(allMallInfos[i].ItemId);
                if (info == null) continue;
                if (!m_classifyMappingDic.ContainsKey(info.SubType)) continue;
                if (m_classifyMappingDic[selectedWeaponInfo.SubType] != m_classifyMappingDic[info.SubType]) continue;
                if (m_selectedRare != 0 && m_selectedRare != info.RareType) continue;
                if (m_selectedType != "ALL" && m_selectedType != allMallInfos[i].SubType)
                    continue;
                if (tmpHash.Contains(allMallInfos[i].ItemId)) { continue; }
                tmpHash.Add(allMallInfos[i].ItemId);
                tmpArr.Add(info); 
            }
        }

        // Highest RareType first, so rarities 1, 5, 3 come out as 5, 3, 1.
        tmpArr.Sort((x, y) =>
        {
            return y.RareType - x.RareType;
        });
        return tmpArr.ToArray();
    }


    private void OnBtnTypeClick(GameObject target, PointerEventData eventdata)
    {
        // Clicks are ignored while disabled, which OnShow sets for groups 2 and 3.
        if (!m_btnType.interactable) return;
        UIManager.ShowDropList(m_weaponClassifyArr, OnDropListItemSelected, m_tran, target, 240, 50, UIManager.DropListPattern.Normal);
    }
    private void OnBtnRareClick(GameObject target, PointerEventData eventdata)
    {
        if (!m_btnRare.interactable) return;
        UIManager.ShowDropList(m_rareTypeArr, OnDropListItemSelected, m_tran, target, 240, 50, UIManager.DropListPattern.Normal);
    }

    /// <summary>
    /// Scroll resets first, then the list is rebuilt with the new filter. Choosing "0" or "ALL"
    /// restores the button's default caption instead of showing the label.
    /// </summary>
    private void OnDropListItemSelected(ItemDropInfo data)
    {
        m_dataGrid.ResetScrollPosition(0, false);
        if (data.type == "RARETYPE")
        {
            // Rarity subtypes are the strings 0 to 5, compared with RareType in CreateItems.
            m_selectedRare = int.Parse(data.subtype);
            m_dataGrid.Data = CreateItems();
            m_txtRare.text = data.subtype == "0" ? "Quality" : data.label;
        }
        else
        {
            m_selectedType = data.subtype;
            m_dataGrid.Data = CreateItems();
            m_txtType.text = data.subtype == "ALL" ? "Type" : data.label;
        }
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
