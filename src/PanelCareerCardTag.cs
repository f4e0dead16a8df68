/*
 * Lets the player pick up to four tags from the options of the "tag" config line, shown as toggles
 * in a grid. InitEvent points ItemCardTag's static change callback at this panel. Each toggle
 * change then recounts the selections, grays out the unselected toggles once four are chosen, and
 * updates the counter text. OnShow preselects the tags passed as panel parameters. OK gathers the
 * selected tag strings, passes them to the static OkCallBack and hides the panel.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelCareerCardTag : BasePanel
{
    /// <summary>
    /// Static and shared. The code that opens the panel must assign it before OK is clicked,
    /// because OkClick calls it without a null check.
    /// </summary>
    public static System.Action<string[]> OkCallBack;



    public PanelCareerCardTag()
    {
        SetPanelPrefabPath("UI/PlayerInfo/PanelCareerCardTag");
        AddPreLoadRes("UI/PlayerInfo/PanelCareerCardTag", EResType.UI);
    }

    Text m_txtNum;
    public override void Init()
    {
        m_txtNum = m_tran.transform.Find("txt_Num").GetComponent<Text>();
        grid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        grid.SetItemRender(m_tran.Find("ScrollDataGrid/content/render").gameObject, typeof(ItemCardTag));
        ConfigCardInfoLine line = ConfigManager.GetConfig<ConfigCardInfo>().GetLine("tag");
        grid.Data = line.Options;

    }
    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.transform.Find("close").gameObject).onClick = (GameObject target, PointerEventData eventData) =>
         {
             HidePanel();
         };

        UGUIClickHandler.Get(m_tran.transform.Find("okBtn").gameObject).onClick = OkClick;

        UGUIClickHandler.Get(m_tran.transform.Find("cancleBtn").gameObject).onClick = (GameObject target, PointerEventData eventData) =>
        {
            HidePanel();
        };

        // A static hook, so whichever panel instance ran InitEvent last receives the toggle
        // changes from every ItemCardTag.
        ItemCardTag.BtnChangeCallBack = BtnChangeCallBack;
    }

    void BtnChangeCallBack()
    {
        int num = 0;
        for (int i = 0; i < grid.ItemRenders.Count; i++)
        {
            ItemCardTag item = grid.ItemRenders[i] as ItemCardTag;
            if (item.Selected)
            {
                num++;
            }
        }

        //第5个的时候锁住不能选
        if (num >= 4)
        {
            // With four selected, for example 4 of 10, the other 6 become gray and
            // non-interactable so no fifth can be picked; the selected ones stay clickable so they
            // can be unchecked.
            for (int i = 0; i < grid.ItemRenders.Count; i++)
            {
                ItemCardTag item = grid.ItemRenders[i] as ItemCardTag;
                if (!item.Selected)
                {
                    item.Gray = true;
                }
            }
        }
        else
        {
            //解锁
            for (int i = 0; i < grid.ItemRenders.Count; i++)
            {
                // Once the count drops below four, every unselected toggle becomes usable again.
                ItemCardTag item = grid.ItemRenders[i] as ItemCardTag;
                if (!item.Selected)
                {
                    item.Gray = false;
                }
            }
        }

        m_txtNum.text = string.Format("(Selected Tag {0}/4)", num);
    }




    public override void OnBack()
    {
    }

    void OkClick(GameObject target, PointerEventData eventData)
    {
        List<string> list = new List<string>();
        for (int i = 0; i < grid.ItemRenders.Count; i++)
        {
            ItemCardTag item = grid.ItemRenders[i] as ItemCardTag;
            if (item.Selected)
            {
                // Each render's bound data is the tag string it shows, so the result lists tag
                // names.
                list.Add(item.m_renderData as string);
            }
        }

        OkCallBack(list.ToArray());
        HidePanel();
    }

    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
    }

    public override void OnShow()
    {
        // Parameters are the previously chosen tags; a non-string parameter becomes null here and
        // matches no tag.
        string[] temChange = new string[m_params.Length];
        for (int i = 0; i < m_params.Length; i++)
        {
            temChange[i] = m_params[i] as string;
        }



        for (int i = 0; i < grid.ItemRenders.Count; i++)
        {
            ItemCardTag item = grid.ItemRenders[i] as ItemCardTag;
            if (Util.ArrayContain(temChange, item.m_renderData as string))
            {
                // Setting a Toggle's isOn raises onValueChanged when the value changes, so the
                // gray state and the counter refresh as a side effect.
                item.Selected = true;
            }
            else
                item.Selected = false;

        }
    }

    public override void Update()
    {

    }

    DataGrid grid;
    /// <summary>
    /// One tag toggle: Selected maps directly to the Toggle state, and every value change is
    /// forwarded to the static BtnChangeCallBack.
    /// </summary>
    public class ItemCardTag : ItemRender
    {
        public static System.Action BtnChangeCallBack;
        Toggle btn;
        Text label;

        public override void Awake()
        {
            btn = m_tran.GetComponent<Toggle>();
            label = m_tran.Find("Label").GetComponent<Text>();
            if (btn != null)
            {
                btn.onValueChanged.AddListener(BtnChange);
            }
        }

        void BtnChange(bool arg0)
        {
            if (BtnChangeCallBack != null)
            {
                BtnChangeCallBack();
            }

        }
        protected override void OnSetData(object data)
        {
            label.text = data as string;
        }

        public bool Selected
        {
            get
            {
                return btn.isOn;
            }
            set
            {
                btn.isOn = value;
            }
        }



        /// <summary>
        /// Write-only. True disables the toggle and dims the label to a gray tone; false restores
        /// interaction and a white label.
        /// </summary>
        public bool Gray
        {
            set
            {
                btn.interactable = !value;
                label.color = value?new Color(0.63f,0.62f,0.61f):Color.white;
            }
        }
    }
}
