/// <summary>
/// Hands an object untyped data; each implementer casts it to the type it expects.
/// </summary>
public interface IDataRender
{
    void OnSetData(object data);
}
