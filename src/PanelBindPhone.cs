/// <summary>
/// Event view of the bind-phone event inside PanelEvent (no params); all it shows is in its prefab.
/// </summary>
public class PanelBindPhone : BasePanel
{
    public PanelBindPhone()
    {
        SetPanelPrefabPath("UI/Event/PanelBindPhone");
        AddPreLoadRes("UI/Event/PanelBindPhone", EResType.UI);
    }

    public override void Init()
    {
    }

    public override void InitEvent()
    {
    }

    public override void OnShow()
    {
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
