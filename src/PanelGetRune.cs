/*
 * Resource-guide panel that lists ConfigResourceGuide rows of one type in a DataGrid drawn by
 * ItemResourceGuide; the gold and hero panels subclass it and change the prefab and the type.
 */
using UnityEngine;
using UnityEngine.UI;


public class PanelGetRune : BasePanel
{

    protected DataGrid grid;
        
    public PanelGetRune()
    {
        // Subclass constructors run after this one, so their SetPanelPrefabPath call comes last.
        SetPanelPrefabPath("getRune");
    }

    public override void Init()
    {
        grid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        grid.SetItemRender(m_tran.Find("ScrollDataGrid/content/render"),typeof(ItemResourceGuide));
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
        grid.Data = ConfigManager.GetConfig<ConfigResourceGuide>().GetArrByType("2").ToArray();
    }

    public override void Update()
    {
    }


}
