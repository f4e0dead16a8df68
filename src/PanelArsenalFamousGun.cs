/// <summary>
/// Event view of the arsenal famous gun event inside PanelEvent (no params); all it shows is in its prefab.
/// </summary>
public class PanelArsenalFamousGun : BasePanel
{
    public PanelArsenalFamousGun()
    {
        SetPanelPrefabPath("UI/Event/PanelArsenalFamousGun");
        AddPreLoadRes("UI/Event/PanelArsenalFamousGun", EResType.UI);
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
