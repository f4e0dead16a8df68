/*
 * Pages through master privilege levels one at a time. ConfigMaster rows from index 1 on feed a
 * DataGrid laid out as a horizontal strip, and m_index picks the visible page, clamped to 1
 * through privilegeLength in updateIndex. The arrow buttons step the index, and updateIndex hides
 * the arrow at each end, refreshes the icon, level image, title and score for that row, then
 * tweens the strip so the page is in view. OnShow always opens on page 1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelMasterPrivilege : BasePanel
{
    private Transform m_tranListContent;
    private DataGrid m_datagrid;

    private GameObject m_btn_left;
    private GameObject m_btn_right;

    private int m_index;
    private int privilegeLength = 1;

    private ConfigMaster cfgMaster;
    private Image m_IconImg;
    private Image m_levelImg;
    private Text m_title;
    private Text m_point;



    public PanelMasterPrivilege()
    {
        SetPanelPrefabPath("UI/Master/PanelMasterPrivilege");
        AddPreLoadRes("UI/Master/PanelMasterPrivilege", EResType.UI);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
    }

    public override void Init()
    {
        m_tranListContent = m_tran.Find("ScrollRect/content");

        m_datagrid = m_tranListContent.gameObject.AddComponent<DataGrid>();
        m_datagrid.SetItemRender(m_tran.Find("ScrollRect/line").gameObject, typeof(ItemMasterPrivilege));
        m_datagrid.autoSelectFirst = false;

        m_btn_left = m_tran.Find("btn_pageLeft").gameObject;
        m_btn_right = m_tran.Find("btn_pageRight").gameObject;

        m_IconImg = m_tran.Find("all_bg/bg_icon").GetComponent<Image>();
        m_levelImg = m_tran.Find("master_level/Image").GetComponent<Image>();
        m_title = m_tran.Find("master_title/Text").GetComponent<Text>();
        m_point = m_tran.Find("master_point/Text").GetComponent<Text>();

        cfgMaster = ConfigManager.GetConfig<ConfigMaster>();
        // Row 0 of the config is not a page, so the page count is one less than the row count,
        // capped at nine with an error logged; six rows give five pages.
        privilegeLength = cfgMaster.m_dataArr.Length - 1;
        if (privilegeLength > 9)
        {
            privilegeLength = 9;
            Logger.Error("MasterConfig error, length is above 9");
        }

        updateDataGrid();
    }

    public override void InitEvent()
    {
        UIEventListener.Get(m_tran.Find("btnback").gameObject).onClick = delegate (GameObject param0, PointerEventData param1)
            {
                HidePanel();
            };
        UIEventListener.Get(m_btn_left).onClick = OnClickLeftBtn;
        UIEventListener.Get(m_btn_right).onClick = OnClickRightBtn;
    }

    private void OnClickLeftBtn(GameObject target, PointerEventData eventData)
    {
        m_index--;
        updateIndex();
    }

    private void OnClickRightBtn(GameObject target, PointerEventData eventData)
    {
        m_index++;
        updateIndex();
    }

    public void updateIndex(int forceChangeIndex = 0)
    {
        // Zero means keep the current index, so a forced value of 0 cannot be requested; any
        // result is clamped to the page range.
        if (forceChangeIndex != 0)
        {
            m_index = forceChangeIndex;
        }
        if (m_index < 1)
        {
            m_index = 1;
        }
        else
        {
            if (m_index > privilegeLength)
            {
                m_index = privilegeLength;
            }
        }
        m_btn_left.TrySetActive((1 != m_index));
        m_btn_right.TrySetActive((m_index != privilegeLength));
        updateTitle();

        // Each page is 650 units wide: page 1 sits at x -325 and page 3 at -325 - 2 * 650 = -1625,
        // reached in 0.3 seconds with a linear curve.
        TweenPosition tween = TweenPosition.Begin(m_datagrid.gameObject, 0.3f, new Vector3(-325 - (m_index - 1) * 650, 165, 0));
        tween.method = UITweener.Method.Linear;
    }

    public void updateTitle()
    {
        m_IconImg.SetSprite(ResourceManager.LoadSprite("Icon", "Mastericon" + m_index));
        m_levelImg.SetSprite(ResourceManager.LoadSprite("Common", "yellow_" + m_index));
        // Reads m_dataArr at m_index directly, which matches grid row m_index - 1 because the grid
        // starts at config row 1.
        m_title.text = cfgMaster.m_dataArr[m_index].Title;
        m_point.text = cfgMaster.m_dataArr[m_index].Score.ToString();
    }

    public void updateDataGrid()
    {
        if (cfgMaster.m_dataArr.Length > 0)
        {
            // Copies every row but the first, shifted down by one, so grid row 0 is config row 1.
            ConfigMasterLine[] newArr = new ConfigMasterLine[cfgMaster.m_dataArr.Length - 1];
            for(int i = 0; i < cfgMaster.m_dataArr.Length - 1; i++)
            {
                newArr[i] = cfgMaster.m_dataArr[i + 1];
            }
            m_datagrid.Data = newArr;
        }
        else
        {
            m_datagrid.Data = new object[0];
        }

        if (m_datagrid.Data.Length > 0)
        {
            m_datagrid.Select(0);
        }
    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {

    }

    public override void OnHide()
    {

    }

    public override void OnShow()
    {
        updateIndex(1);
    }

    public override void Update()
    {

    }
}
