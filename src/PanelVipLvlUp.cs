/*
 * Pop-up shown when the VIP level rises. The constructor sets the prefab and the atlases to
 * preload, and Init finds the widgets and creates two DataGrids. OnShow reads a ConfigVipLine from
 * the first parameter and shows its level sprites and reward items. It also splits the privilege
 * texts into a first page of three and a second page with the rest. Finally it plays an effect and
 * starts a timer that Update uses to scale the big level number down from 8 to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelVipLvlUp : BasePanel
{
    public PanelVipLvlUp()
    {
        SetPanelPrefabPath("UI/Member/PanelVipLvlUp");
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("UI/Member/PanelVipLvlUp", EResType.UI);
    }

    private Image biglvl;
    private Image smallLvl;
    private Text m_desc;
    private DataGrid m_datagrid;
    private DataGrid m_tequanGrid;
    private GameObject m_next;
    private GameObject m_pre;
    private ConfigVipLine data;
    private string[] firstgrid;
    private string[] secondgrid;
    private UIEffect lvlupeffect;

    public override void Init()
    {
        biglvl = m_tran.Find("bg/vipbig/lvl").GetComponent<Image>();
        smallLvl = m_tran.Find("bg/viplvl/VIP/LVL").GetComponent<Image>();
        m_desc = m_tran.Find("bg/vipinfo/desc").GetComponent<Text>();
        // DataGrid components are added in Init; rows use itemReward for ItemInfo rewards and
        // itemVipDesc for privilege strings.
        m_datagrid = m_tran.Find("bg/vipinfo/giftGrid/content").gameObject.AddComponent<DataGrid>();
        m_datagrid.SetItemRender(m_tran.Find("bg/vipinfo/giftGrid/content/ItemGift").gameObject, typeof(itemReward));
        m_tequanGrid = m_tran.Find("bg/vipinfo/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_tequanGrid.SetItemRender(m_tran.Find("bg/vipinfo/ScrollDataGrid/content/ItemTequan").gameObject, typeof(itemVipDesc));
        m_next = m_tran.Find("bg/vipinfo/next").gameObject;
        m_pre = m_tran.Find("bg/vipinfo/pre").gameObject;
    }

    public override void InitEvent()
    {
        // Hides the panel, then shows the rewards of the VipReward line stored in data by the last
        // OnShow.
        UGUIClickHandler.Get(m_tran.Find("bg/Button").gameObject).onPointerClick += (go, evd) =>
            {
                this.HidePanel();
                PanelRewardItemTipsWithEffect.DoShow(ConfigManager.GetConfig<ConfigReward>().GetLine(data.VipReward).ItemList, false, LayerType.Tip);
            };
        UGUIClickHandler.Get(m_next).onPointerClick += (go, evd) =>
            {
                next();
            };
        UGUIClickHandler.Get(m_pre).onPointerClick += (go, evd) =>
            {
                pre();
            };
    }

    /// <summary>
    /// Shows the second page and swaps which arrow is visible; pre does the reverse.
    /// </summary>
    void next()
    {
        m_tequanGrid.Data = secondgrid;
        ExtendFuncHelper.TrySetActive(m_next, false);
        ExtendFuncHelper.TrySetActive(m_pre, true);
    }

    void pre()
    {
        m_tequanGrid.Data = firstgrid;
        ExtendFuncHelper.TrySetActive(m_next, true);
        ExtendFuncHelper.TrySetActive(m_pre, false);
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
        // All of the setup below needs a first parameter; without one the panel keeps whatever it
        // showed before.
        if (HasParams(1))
        {
            data = m_params[0] as ConfigVipLine;
            // Sprite names are built from the level ID, e.g. ID 5 gives "vip_5" and "vip_lvl_5".
            ExtendFuncHelper.SetSprite(smallLvl, ResourceManager.LoadSprite("Common2", string.Format("vip_{0}", data.ID)));
            ExtendFuncHelper.SetSprite(biglvl, ResourceManager.LoadSprite("Common2", string.Format("vip_lvl_{0}", data.ID)));
            m_datagrid.Data = ConfigManager.GetConfig<ConfigReward>().GetLine(data.VipReward).ItemList;
            // Example: five texts give a first page of 3 and a second page of 2, with the next
            // arrow shown. Three or fewer texts make a single page with both arrows hidden.
            if (data.Desc.Length > 3)
            {
                firstgrid = new string[3];
                secondgrid = new string[data.Desc.Length - 3];
                for (int i = 0; i < 3; i++)
                {
                    firstgrid[i] = data.Desc[i];
                }
                for (int i = 0; i < data.Desc.Length - 3; i++)
                {
                    secondgrid[i] = data.Desc[3 + i];
                }
                ExtendFuncHelper.TrySetActive(m_next, true);
                ExtendFuncHelper.TrySetActive(m_pre, false);
            }
            else
            {
                firstgrid = new string[data.Desc.Length];
                secondgrid = new string[0];
                for (int i = 0; i < data.Desc.Length; i++)
                {
                    firstgrid[i] = data.Desc[i];
                }
                ExtendFuncHelper.TrySetActive(m_next, false);
                ExtendFuncHelper.TrySetActive(m_pre, false);
            }
            m_tequanGrid.Data = firstgrid;


            // The effect is created once and replayed on later shows.
            if(lvlupeffect == null){
                lvlupeffect = UIEffect.ShowEffectAfter(m_tran.Find("bg/vipbig"), "UI4_guizushengji", new Vector3(-226, -1, 0));
            }
            lvlupeffect.Play();

            // The big number stays hidden until Update reveals it 0.5 s after this timestamp.
            ExtendFuncHelper.TrySetActive(biglvl.gameObject, false);
            // Resets the clock and any running animation so every show starts the reveal again.
            startTime = Time.timeSinceLevelLoad;
            startAni = false;
        }
    }
    bool startAni = false;
    float startTime = -1;
    public override void Update()
    {
        if (Time.timeSinceLevelLoad - startTime > 0.5f && !startAni)
        {
            startAni = true;
            biglvl.transform.localScale = new Vector3(8, 8, 0);
            ExtendFuncHelper.TrySetActive(biglvl.gameObject, true);
        }
        if (startAni)
        {
            // Falls linearly from 8 at 84 units per second, so it reaches 1 after 7 / 84 ≈ 0.083
            // s, about 0.58 s after OnShow.
            float a = 8f - 84f * (Time.timeSinceLevelLoad - startTime - 0.5f);
            biglvl.transform.localScale = new Vector3(a, a, 1);
            if (a <= 1)
            {
                // Snapped to exactly 1 because the last step usually goes below 1.
                biglvl.transform.localScale = new Vector3(1, 1, 1);
                startAni = false;
                startTime = -1f;
            }
        }
    }
    /// <summary>
    /// Reward row for one ItemInfo: count, icon from the Icon atlas, and display name, all looked
    /// up by item ID.
    /// </summary>
    public class itemReward : ItemRender
    {
        private Image icon;
        private Text name;
        private Text num;
        public override void Awake()
        {
            icon = m_tran.Find("bg/icon").GetComponent<Image>();
            name = m_tran.Find("bg/Text").GetComponent<Text>();
            num = m_tran.Find("bg/num").GetComponent<Text>();
        }

        protected override void OnSetData(object data)
        {
            ItemInfo item = data as ItemInfo;
            num.text = item.cnt.ToString();
            ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadSprite("Icon", ItemDataManager.GetItem(item.ID).Icon));
            icon.SetNativeSize();
            name.text = ItemDataManager.GetItem(item.ID).DispName;
        }
    }
}
