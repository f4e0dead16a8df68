/*
 * Shows the auto-aim settings panel: a grid with one ItemAutoAimSettingRender row per hero, and an
 * OK button that closes it. The static count and heroNumber are shared with the rows, which use
 * them to tell when every hero has auto-aim closed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EventTrigger = 졶.EventTrigger;

public class PanelAutoAimSetting : BasePanel
{
    private Button btnOk;

    private GameObject render;

    private DataGrid grid;

    /// <summary>
    /// Number of heroes with auto-aim closed, changed by the rows.
    /// </summary>
    public static int count;

    public static int heroNumber;

    public PanelAutoAimSetting()
    {
        SetPanelPrefabPath("UI/Setting/PanelAutoAimSetting");
        AddPreLoadRes("UI/Setting/PanelAutoAimSetting", EResType.UI);
    }

    public override void Init()
    {
        btnOk = m_tran.Find("frame/background/btnlist/btnOk").GetComponent<Button>();

        render = m_tran.Find("frame/ScrollDataGrid/content/render").gameObject;
        grid = m_tran.Find("frame/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        grid.SetItemRender(render, typeof(ItemAutoAimSettingRender));
    }

    public override void InitEvent()
    {
        EventTrigger.Get(btnOk.gameObject).AddListener(OnBtnClick);
    }

    public override void OnShow()
    {
        grid.Data = ConfigManager.GetConfig<ConfigHero>().GetHeroList();
        // Total hero count that the rows compare count against.
        heroNumber = ConfigManager.GetConfig<ConfigHero>().GetHeroNumber();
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

    private void OnBtnClick(GameObject target, PointerEventData eventData)
    {
        HidePanel();
        // Both statics are reset on close so the next show starts counting from zero.
        count = 0;
        heroNumber = 0;
    }

}
