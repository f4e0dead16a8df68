/// <summary>
/// Event view of the Halloween event inside PanelEvent (no params); all it shows is in its prefab.
/// </summary>
public class PanelHalloween : BasePanel
{
    public PanelHalloween()
    {
        SetPanelPrefabPath("UI/Event/PanelHalloween");
        AddPreLoadRes("UI/Event/PanelHalloween", EResType.UI);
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
