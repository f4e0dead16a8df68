/*
 * Lists the events of an activity theme in a scrollable grid and shows the theme's end time.
 * OnShow turns the theme's event ids into config lines for the grid, and the nested item render
 * draws each one as a picture and condition text. Selecting an item asks PanelEvent to open the
 * activity whose id is the item's GoPage. The time text is written once per showing; Update does
 * nothing, so it does not count down.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelActivityFrameGuide : BasePanel
{
    private DataGrid grid;
    private Transform render;
    private Text m_txtTime;

    public PanelActivityFrameGuide()
    {
        SetPanelPrefabPath("UI/ActivityFrame/PanelActivityFrameGuide");

        AddPreLoadRes("UI/ActivityFrame/PanelActivityFrameGuide", EResType.UI);

        AddPreLoadRes("Atlas/ActivityFrame", EResType.Atlas);
        AddPreLoadRes("Atlas/Activity", EResType.Atlas);
    }

    public override void Init()
    {
        grid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        grid.SetItemRender(m_tran.Find("ScrollDataGrid/content/render").gameObject, typeof(ItemActivityFrameGuide));
        // ItemSelected navigates on any selection it receives, so the grid's own first-item
        // selection is switched off.
        grid.autoSelectFirst = false;
        grid.onItemSelected += ItemSelected;
        m_txtTime = m_tran.Find("time_txt").GetComponent<Text>();
    }
    private void ItemSelected(object renderData)
    {
        if (renderData != null)
        {
            ConfigEventListLine item = renderData as ConfigEventListLine;
            // GoPage must hold an integer string here, or int.Parse throws; GoPage "205" calls
            // GoActivity(205).
            UIManager.GetPanel<PanelEvent>().GoActivity(int.Parse(item.GoPage));
        }
    }
    public override void InitEvent()
    {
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
        // m_params[0] is read without a length check, so the panel must be opened with the theme
        // id.
        int activityFrameId = (int)m_params[0];

        ConfigEventThemeLine line = ConfigManager.GetConfig<ConfigEventTheme>().GetLine(activityFrameId);
        List<ConfigEventListLine> lines = new List<ConfigEventListLine>();
        // Event ids with no config line are skipped, so the grid receives no null entries.
        for (int i = 0; i < line.EventList.Length; i++)
        {
            ConfigEventListLine eventListLine = ConfigManager.GetConfig<ConfigEventList>().GetLine(line.EventList[i]);
            if (eventListLine != null)
                lines.Add(eventListLine);
        }
        grid.Data = lines.ToArray();

        string newPlayerTimeDes = ActivityFrameDataManager.GetNewPlayerTimeDes((int)m_params[0]);
        if (!string.IsNullOrEmpty(newPlayerTimeDes))
        {
            m_txtTime.text = newPlayerTimeDes;
        }
        else
        {
            if (line.EndTimeDec == "" || line.EndTimeDec == null)
            {
                // The remaining seconds are used only for this one text and not stored, so the
                // shown time stays fixed while the panel is open.
                int endTime = (int)TimeUtil.GetRemainTime(uint.Parse(line.EndTime)).TotalSeconds;
                m_txtTime.text = "Event Countdown: " + TimeUtil.FormatTime(endTime, 4) + "End";
            }
            else
            {
                m_txtTime.text = line.EndTimeDec;
            }
        }
    }

    public override void Update()
    {
    }

    class ItemActivityFrameGuide : ItemRender
    {
        private Image AdvertPic;
        private Text contentTxt;

        public override void Awake()
        {
            AdvertPic = m_tran.Find("AdvertPic").GetComponent<Image>();
            contentTxt = m_tran.Find("contentTxt").GetComponent<Text>();
        }

        protected override void OnSetData(object data)
        {
            // Each row shows the event's GoPageImg from the ActivityFrame atlas and its
            // ConditionDec text.
            ConfigEventListLine line = data as ConfigEventListLine;
            ExtendFuncHelper.SetSprite(AdvertPic, ResourceManager.LoadSprite("ActivityFrame", line.GoPageImg));
            contentTxt.text = line.ConditionDec;
        }
    }
}
