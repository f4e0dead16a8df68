/*
 * Panel for choosing the displayed title from those the player owns, grouped by achievement
 * module. OnShow clears earlier blocks and clones one module block for each module that has titles
 * in AchieveManager.m_dicChenghaoByModule. It fills each block's grid with title cells, stacks the
 * blocks vertically and sizes the container to fit them. Clicking a cell stores its id, and OK
 * sends that id to the server and closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelViewChenghao : BasePanel
{
    static int MODULE_NAME_HEIGHT = 100;
    GameObject m_goChenghaoProto;
    GameObject m_goModuleProto;
    Transform m_tranData;
    /// <summary>
    /// Zero means nothing chosen; it is reset in Init, not in OnShow.
    /// </summary>
    private int m_selChenghao = 0;

    public PanelViewChenghao()
    {
        SetPanelPrefabPath("UI/Achievement/PanelViewChenghao");
        AddPreLoadRes("UI/Achievement/PanelViewChenghao", EResType.UI);
		AddPreLoadRes("Atlas/Achievement", EResType.Atlas);
	}

    public override void Init()
    {
        m_selChenghao = 0;
        m_goChenghaoProto = m_tran.Find("chenghao").gameObject;
        m_tranData = m_tran.Find("all_data/data").transform;
        m_goModuleProto = m_tran.Find("all_data/data/module").gameObject;
    }

    public override void Update()
    {
    }

    public override void InitEvent()
    {
        CUIEventScript.Get(m_tran.Find("close").gameObject).AddClickListener(OnClkClose);

        CUIEventScript.Get(m_tran.Find("ok").gameObject).AddClickListener(OnClkOk);
    }

    public override void OnShow()
    {
        // Without a parameter the earlier content stays as it was.
        if (!HasParams(1))
            return;
        int chenghaoID = (int)m_params[0];

        // Destroy is deferred to the end of the frame, so children can be removed while
        // enumerating; the module prototype is kept for cloning.
        for (IEnumerator it = m_tranData.GetEnumerator(); it.MoveNext(); )
        {
            Transform tran = (Transform)it.Current;
            if (tran.gameObject != m_goModuleProto)
                GameObject.Destroy(tran.gameObject);
        }

        ConfigAchieveTagName achieveTagConfig = ConfigManager.GetConfig<ConfigAchieveTagName>();
        ConfigAchievementIcon achieveConfig = ConfigManager.GetConfig<ConfigAchievementIcon>();


        int childCount = 0;
        float posY = 0;
        int moduleCellHeight = 0;

        // Modules are walked in enum order between AM_BEGIN and AM_END, both excluded.
        for (int nModule = (int)Achieve_Module.AM_BEGIN + 1; nModule < (int)Achieve_Module.AM_END; ++nModule)
        {
            if (!AchieveManager.m_dicChenghaoByModule.ContainsKey(nModule))
                continue;
            List<int> achieveLst = AchieveManager.m_dicChenghaoByModule[nModule];
            if (achieveLst.Count == 0)
                continue;
            GameObject goModuleItem = UIHelper.Instantiate(m_goModuleProto);
            Vector2 anchoredPostion = goModuleItem.GetComponent<RectTransform>().anchoredPosition;
            // The first block keeps the prefab's y. Each later block sits MODULE_NAME_HEIGHT + 10
            // * (rows * 3 - 1) below the previous one, where childCount still holds the previous
            // module's row count. Example: a previous module of 5 titles has 2 rows, so the next
            // block is 150 lower.
            if (childCount > 0)
            {
                anchoredPostion.y = posY - (MODULE_NAME_HEIGHT + 10 * (childCount*3-1));
            }
            posY = anchoredPostion.y;
            goModuleItem.GetComponent<RectTransform>().anchoredPosition = anchoredPostion;
            ExtendFuncHelper.TrySetActive(goModuleItem, true);

            ConfigAchieveTagNameLine tagLine = achieveTagConfig.GetLine(nModule);
            goModuleItem.name = tagLine.AchieveClassTitle;
            goModuleItem.transform.FindChild("module_name/name").GetComponent<Text>().text = tagLine.AchieveClassName;
            goModuleItem.transform.SetParent(m_tranData, false);



            Transform contentTran = goModuleItem.transform.FindChild("content");

            GridLayoutGroup grid1 = goModuleItem.transform.FindChild("content").GetComponent<GridLayoutGroup>();
            grid1.enabled = true;
            for (int i = 0; i < achieveLst.Count; ++i)
            {
                GameObject goNewItem = UIHelper.Instantiate(m_goChenghaoProto);
                goNewItem.transform.SetParent(contentTran, false);
                ExtendFuncHelper.TrySetActive(goNewItem, true);

                ConfigAchievementIconLine achieveLine = achieveConfig.GetLine(achieveLst[i]);
                if (achieveLine != null)
                {
                    ExtendFuncHelper.SetSprite(goNewItem.transform.FindChild("icon").GetComponent<Image>(), ResourceManager.LoadSprite("Achievement", achieveLine.Name));
                    goNewItem.transform.FindChild("icon").GetComponent<Image>().SetNativeSize();
                    // The id text is written only when an icon config line exists; clicks read the
                    // title id back from it.
                    goNewItem.transform.FindChild("id").GetComponent<Text>().text = achieveLst[i].ToString();
                }
                // Pre-ticking the current title does not set m_selChenghao; only a click does.
                if (chenghaoID == achieveLst[i]) {

                    goNewItem.GetComponent<Toggle>().isOn = true;
                }
 
                CUIEventScript.Get(goNewItem).AddClickListener(OnChenghaoClick);
            }

            // Rows of four, rounded up: 5 titles give 2 rows and 8 give 2.
            childCount = achieveLst.Count % 4 == 0 ? achieveLst.Count / 4 : (achieveLst.Count / 4) + 1;
            // The total height uses the same formula per module, so the container covers every
            // block. Example: modules of 5 and 3 titles give 150 + 120 = 270.
            moduleCellHeight += (MODULE_NAME_HEIGHT + 10 * (childCount*3 - 1));
        }
        Vector2 sizeDelta = m_tran.Find("all_data/data").GetComponent<RectTransform>().sizeDelta;
        sizeDelta.y = moduleCellHeight;
        m_tran.Find("all_data/data").GetComponent<RectTransform>().sizeDelta = sizeDelta;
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

    protected void OnClkClose(GameObject target, PointerEventData eventData)
    {
        HidePanel();
    }

    void OnChenghaoClick(GameObject target, PointerEventData eventData)
    {
        // Reads the id back from the cell's id text written in OnShow.
        m_selChenghao =  int.Parse(target.transform.FindChild("id").GetComponent<Text>().text) ;

    }

    protected void OnClkOk(GameObject target, PointerEventData eventData)
    {
        // The request is sent and the panel closed only after a title was clicked; otherwise a
        // prompt is shown.
        if (m_selChenghao != 0)
        {
            NetLayer.Send(new tos_player_set_chenghao() { chenghao = m_selChenghao });
            HidePanel();
        }
        else
        {
            TipsManager.Instance.ShowTips("Please select a title", default(Vector4), default(Vector2), 3, 1f);
        }
    }

}
