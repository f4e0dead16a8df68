/*
 * Pops up a reward panel for the win-box info stored in TimerBoxDataMgr.AddBoxInfo. checkOpen
 * decides whether to open it. OnShow turns the info into up to two display entries, crowns first
 * and then a box, and hands them to a DataGrid that renders each through ItemWinBox. OnHide clears
 * the info, so later checkOpen calls return early until new info is stored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelShowWinBox : BasePanel
{
    private GameObject btn_ok;
    private Image box_icon;

    private DataGrid m_contentGrid;

    public PanelShowWinBox()
    {
        SetPanelPrefabPath("UI/Raise/PanelShowWinBox");
        AddPreLoadRes("UI/Raise/PanelShowWinBox", EResType.UI, 0);
        // The TimerBox atlas is preloaded because ItemWinBox loads box icons from it.
        AddPreLoadRes("Atlas/TimerBox", EResType.Atlas);

    }

    public override void Init()
    {
        m_contentGrid = m_tran.Find("DataGrid/content/contentGrid").gameObject.AddComponent<DataGrid>();
        // box_tpl is the template DataGrid uses for each entry, rendered by ItemWinBox.
        m_contentGrid.SetItemRender(m_tran.Find("DataGrid/content/contentGrid/box_tpl").gameObject, typeof(ItemWinBox));

    }

    public override void InitEvent()
    {
        UIEventListener.Get(m_tran.Find("btn_ok").gameObject).onClick += delegate (GameObject go, PointerEventData data)
        {
            HidePanel();
        };
    }

    public override void OnShow()
    {
        var toc = Singleton<TimerBoxDataMgr>.Instance.AddBoxInfo;

        // Without stored info there is nothing to show, so the panel closes itself.
        if (toc == null)
        {
            HidePanel();
            return;
        }

        // 奖励数据
        List<ShowItemData> arrDatas = new List<ShowItemData>();

        // Each entry needs both its flag and a positive value; an entry whose flag is set with a
        // zero value is left out.
        if (toc.is_add_crown &&
            toc.add_crown_count > 0)
        {
            var itemData = new ShowItemData();
            itemData.itemType = ShowItemData.ItemType.totem;
            itemData.totemCnt = toc.add_crown_count;
            arrDatas.Add(itemData);
        }

        if (toc.is_add_win_box &&
            toc.add_win_box_type_id > 0)
        {
            var itemData = new ShowItemData();
            itemData.itemType = ShowItemData.ItemType.box;
            itemData.boxType = toc.add_win_box_type_id;
            arrDatas.Add(itemData);
        }

        m_contentGrid.Data = arrDatas.ToArray();
    }

    public override void OnHide()
    {
        Singleton<TimerBoxDataMgr>.Instance.AddBoxInfo = null;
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

    //===================================================
    private class ShowItemData
    {
        public enum ItemType
        {
            /// <summary>
            /// totem entries carry the crown count gained; box entries carry a box type id looked
            /// up in ConfigTimerBoxType.
            /// </summary>
            box = 0,
            totem = 1,
        }

        public ItemType itemType;
        public int totemCnt;
        public int boxType;
    }

    //===================================================
    private class ItemWinBox : ItemRender
    {
        Text txt_totem_cnt;
        Image box_icon;
        Text txt_box_name;

        Transform m_totem;
        Transform m_box;

        public override void Awake()
        {
            txt_totem_cnt = transform.Find("totem/txt_totem_cnt").GetComponent<Text>();

            box_icon = transform.Find("box/box_icon").GetComponent<Image>();
            txt_box_name = transform.Find("box/txt_box_name").GetComponent<Text>();

            m_totem = transform.Find("totem");
            m_box = transform.Find("box"); 
        }

        protected override void OnSetData(object data)
        {
            // Exactly one of the totem and box nodes is shown per row, chosen by itemType.
            var item_data = data as ShowItemData;
            // 盒子类型
            if (item_data.itemType == ShowItemData.ItemType.box)
            {
                m_totem.gameObject.SetActive(false);
                m_box.gameObject.SetActive(true);

                // 获取盒子参数配置
                var boxParam = ConfigManager.GetConfig<ConfigTimerBoxType>().GetLine(item_data.boxType);
                // An unknown box type id is logged and the row keeps its box node visible without
                // setting a new icon or name.
                if (boxParam == null)
                {
                    Logger.Error("ConfigTimerBoxType no id=" + item_data.boxType);
                    return;
                }
                ExtendFuncHelper.SetSprite(box_icon, ResourceManager.LoadSprite("TimerBox", boxParam.Icon));
                this.txt_box_name.text = boxParam.BoxType;
                
            }
            else if (item_data.itemType == ShowItemData.ItemType.totem)
            {
                m_totem.gameObject.SetActive(true);
                m_box.gameObject.SetActive(false);

                // A count of 3 displays as X3.
                txt_totem_cnt.text = "X" + item_data.totemCnt;
            }
        }
    }

    public static void checkOpen()
    {
        var toc = Singleton<TimerBoxDataMgr>.Instance.AddBoxInfo;
        if (toc == null)
        {
            return;
        }

        // Opens only when at least one flag is set and either the crown count or the box type id
        // is positive; OnShow applies the stricter per-entry checks.
        if (toc.is_add_crown == false &&
            toc.is_add_win_box == false)
        {
            return;
        }

        if (toc.add_crown_count > 0 || toc.add_win_box_type_id > 0)
        {
            UIManager.PopPanel<PanelShowWinBox>();
        }
    }
}
