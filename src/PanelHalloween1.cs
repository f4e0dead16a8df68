/// <summary>
/// Event view of the second Halloween event inside PanelEvent (no params); all it shows is in its prefab.
/// </summary>
public class PanelHalloween1 : BasePanel
{
    public PanelHalloween1()
    {
        SetPanelPrefabPath("UI/Event/PanelHalloween1");
        AddPreLoadRes("UI/Event/PanelHalloween1", EResType.UI);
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
