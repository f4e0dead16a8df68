/*
 * Shows the honor badges of a player in a grid and details of the selected badge. On show, the
 * panel fills the grid with the default config lines, so every item starts locked, then requests
 * the player's badge data. The reply matches each item's Reason against the received infos. Each
 * match swaps in the config line for that times count and unlocks the item, and then the first
 * item is selected. Selection through the grid's onItemSelected highlights the matching item and
 * fills the detail area.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemHonorInfo : ItemRender
{
    private Image img_icon;
    private Image img_iconSmall;
    private Text txt_num;
    private GameObject lockIcon;
    private GameObject selectGo;

    public override void Awake()
    {
        img_icon = m_tran.Find("img_icon").GetComponent<Image>();
        img_iconSmall = m_tran.Find("img_iconSmall").GetComponent<Image>();
        txt_num = m_tran.Find("txt_num").GetComponent<Text>();
        lockIcon = m_tran.Find("img_lock").gameObject;
        selectGo = m_tran.Find("select").gameObject;
    }

    void OnClick(GameObject item, PointerEventData eventData)
    {
        Selected = true;
    }

    /// <summary>
    /// Every item starts locked and unselected, with its progress shown as currentTime/MaxTime.
    /// </summary>
    protected override void OnSetData(object data)
    {
        ConfigHonorLine cfg = data as ConfigHonorLine;
        img_icon.SetSprite(ResourceManager.LoadSprite("PlayerInfo", cfg.Icon));
        img_iconSmall.SetSprite(ResourceManager.LoadSprite("PlayerInfo", cfg.SmallIcon));
        txt_num.text = cfg.currentTime + "/" + cfg.MaxTime;
        lockIcon.TrySetActive(true);
        selectGo.TrySetActive(false);
    }

    /// <summary>
    /// Replaces the render data, so later selection compares against this new line object, and
    /// shows the item unlocked.
    /// </summary>
    public void RefreshUnLock(ConfigHonorLine cfg)
    {
        m_renderData = cfg;
        lockIcon.TrySetActive(false);
        txt_num.text = cfg.currentTime + "/" + cfg.MaxTime;
        img_icon.SetSprite(ResourceManager.LoadSprite("PlayerInfo", cfg.Icon));
        img_iconSmall.SetSprite(ResourceManager.LoadSprite("PlayerInfo", cfg.SmallIcon));
    }

    /// <summary>
    /// Write-only; only toggles the highlight.
    /// </summary>
    public bool Selected
    {
        set
        {
            selectGo.TrySetActive(value);
        }
    }
}

/// <summary>
/// PanelCareerHonorInfo
/// </summary>
public class PanelCareerHonorInfo : BasePanel
{


    #region 组件变量
    private DataGrid grid;
    private Transform render;
    private Button useBtn;
    private Text txt_num;
    private Image img_icon;
    private Text txt_des;
    private Image img_iconSmall;
    private Image img_lock;

    #endregion

    #region 系统函数

    public PanelCareerHonorInfo()
    {
        SetPanelPrefabPath("HonorInfo");
    }

    // 当Panel初始化时调用
    public override void Init()
    {
        txt_num = m_tran.Find("render/txt_num").GetComponent<Text>();
        img_icon = m_tran.Find("render/img_icon").GetComponent<Image>();
        txt_des = m_tran.Find("render/txt_des").GetComponent<Text>();
        img_iconSmall = m_tran.Find("render/img_iconSmall").GetComponent<Image>();
        img_lock = m_tran.Find("render/img_lock").GetComponent<Image>();
        grid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        grid.SetItemRender(m_tran.Find("ScrollDataGrid/content/render"), typeof(ItemHonorInfo));
        grid.onItemSelected += this.itemSelect;

        useBtn = m_tran.Find("useBtn").GetComponent<Button>();
    }

    /// <summary>
    /// Items are matched by reference to renderData, so exactly the item holding that object is
    /// highlighted. The lock shows when currentTime is 0.
    /// </summary>
    void itemSelect(object renderData)
    {
        for (int i = 0; i < grid.ItemRenders.Count; i++)
        {
            var render = grid.ItemRenders[i] as ItemHonorInfo;
            if (render.m_renderData == renderData)
            {
                render.Selected = true;
            }
            else
            {
                render.Selected = false;
            }
        }

        var cfg = renderData as ConfigHonorLine;
        txt_num.text = cfg.Name + " " + cfg.currentTime + "/" + cfg.MaxTime;
        img_icon.SetSprite(ResourceManager.LoadSprite("PlayerInfo", cfg.Icon));
        txt_des.text = cfg.Desc;
        img_lock.gameObject.TrySetActive(cfg.currentTime == 0);
    }

    // 添加事件监听
    public override void InitEvent()
    {
        UGUIClickHandler.Get(useBtn).AddListener(useBtnClick);
    }

    private void useBtnClick(GameObject target, PointerEventData eventData)
    {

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
    }
    // 当界面显示时调用
    public override void OnShow()
    {
        // The default lines are set before the request so that item renders exist when the reply
        // is matched against them.
        grid.Data = ConfigManager.GetConfig<ConfigHonor>().GetLinesDefault();
        long playerId;
        if (HasParams(1))
        {
            playerId = (m_params[0] as toc_player_view_career_data).player_id;
        }
        else
        {
            playerId = GameManager.PlayerId;
        }
        ReqInfo(playerId);
    }

    #endregion

    #region 自定义函数
    private void ReqInfo(long playerId)
    {
        NetClient.Send(new tos_player_view_honor_badge
        {
            player_id = playerId
        });
    }

    /// <summary>
    /// Each item is checked against every info. For example, an item with Reason r and an info {r,
    /// 3} gets GetCfg(r, 3). If several infos share a reason, the last one wins.
    /// </summary>
    private void Toc_player_view_honor_badge(toc_player_view_honor_badge toc)
    {
        ConfigHonor configHonor = ConfigManager.GetConfig<ConfigHonor>();
        ConfigHonorLine cfg;
        for (int j = 0; j < grid.ItemRenders.Count; j++)
        {
            ItemHonorInfo render = grid.ItemRenders[j] as ItemHonorInfo;
            var line = render.m_renderData as ConfigHonorLine; //配置里的东西
            for (int i = 0; i < toc.infos.Length; i++)
            {
                if (line.Reason == toc.infos[i].reason)
                {
                    cfg = configHonor.GetCfg(toc.infos[i].reason, toc.infos[i].times);
                    render.RefreshUnLock(cfg);
                }
            }
        }
        // Selects the first item, which needs at least one config line in the grid.
        itemSelect(grid.ItemRenders[0].m_renderData);
    }

    #endregion

    public override void Update()
    {
    }
}
