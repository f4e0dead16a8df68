/*
 * Shows the recommended rune chips for one hero at one level, along with that hero's name, head
 * icon and a title line. Init binds the widgets and the five level tabs, then clicks the first
 * tab, which runs UpdateView. The sell button opens PanelRuneSelectHero. The hero chosen there
 * comes back through the "ui_rune_select_hero" event to SelectHero. Every path that changes
 * m_selectHero or m_selectLevel ends in UpdateView, so the grid and labels always reflect both
 * fields together.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TheAnswer.UI;

public class PanelRuneRecommend : BasePanel
{
    Text m_txtTitle;
    Text m_txtHeroName;
    Image m_imgHeroHead;

    GameObject m_btnSell;
    GameObject m_btnGet;
    DataGrid runeGrid;
    ToggleGroup tgGroup;

    /// <summary>
    /// Hero and level shown until the user picks others; the level is overwritten right away by the
    /// first tab click in Init.
    /// </summary>
    int m_selectHero = 1001;
    int m_selectLevel = 1;

    List<GameObject> levelList;
    public PanelRuneRecommend()
    {
        SetPanelPrefabPath("UI/Rune/PanelRuneRecommend");
        AddPreLoadRes("UI/Rune/PanelRuneRecommend", EResType.UI);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        AddPreLoadRes("Atlas/Rune", EResType.Atlas);
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
    }

    public override void Init()
    {
        m_txtTitle = m_tran.Find("topTab/Text").GetComponent<Text>();
        m_txtHeroName = m_tran.Find("bottomObj/heroName").GetComponent<Text>();
        m_imgHeroHead = m_tran.Find("bottomObj/img_herohead").GetComponent<Image>();

        m_btnSell = m_tran.Find("bottomObj/btnSell").gameObject;

        // The grid has to exist before the OnClickLevel call at the end of Init, because that call
        // fills it through UpdateView.
        runeGrid = m_tran.Find("frame_corps_list/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        runeGrid.autoSelectFirst = true;
        runeGrid.SetItemRender(m_tran.Find("frame_corps_list/ScrollDataGrid/runeitem"), typeof(ItemShopRune));

        levelList = new List<GameObject>();
        // Binds levelItem1 through levelItem5, so levelList[0] is levelItem1.
        for (int i = 1; i < 6; i++)
        {
            var tran = m_tran.Find("bottomObj/levelTab/levelItem" + i).gameObject;
            tran.Get().Add(OnClickLevel);
            levelList.Add(tran);
        }
        // Runs after every widget is found, since UpdateView writes to the title, name and head
        // image.
        OnClickLevel(levelList[0], null);

    }

    private void OnClickLevel(GameObject target, PointerEventData eventData)
    {
        target.gameObject.GetComponent<Toggle>().isOn = true;
        // The level is the text after the nine characters of "levelItem", so "levelItem3" gives 3.
        m_selectLevel = int.Parse(target.name.Substring(9, target.name.Length - 9));
        UpdateView();
    }

    public override void InitEvent()
    {
        AddEventListener("ui_shop_item_data_update", () =>
        {
            this.UpdateView();
        });
        m_btnSell.Get().Add((go, eventData) =>
        {
            UIManager.PopPanel<PanelRuneSelectHero>(null, true);
        });

        AddEventListener<int>("ui_rune_select_hero", SelectHero);
    }

    private void SelectHero(int heroID)
    {
        m_selectHero = heroID;
        this.UpdateView();
    }

    public override void OnShow()
    {
        UpdateView();
    }

    public void UpdateView()
    {
        // The grid, title, head icon and name are all rebuilt from the two selection fields on
        // each call.
        runeGrid.Data = RuneDataManager.GetRecommendRuneByHeroIdAndLevel(m_selectHero, m_selectLevel);
        ConfigHeroLine hero = ConfigManager.GetConfig<ConfigHero>().GetLine(m_selectHero);
        m_txtTitle.text = string.Format("<color=#FFC300>{0}</color> recommended<color=#FFC300>Lv.{1}</color> chips as follows", hero.DispName, m_selectLevel);

        ExtendFuncHelper.SetSprite(m_imgHeroHead, ResourceManager.LoadSprite(AtlasName.Role, hero.Icon));

        m_txtHeroName.text = hero.DispName;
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
