/// <summary>
/// Single-method contract for objects whose data can be put back through ResetData.
/// </summary>
public interface IResetData
{
    void ResetData();
}
