/// <summary>
/// Empty class with only a parameterless constructor; it holds no state.
/// </summary>
public class ServantModelUnit
{
  public ServantModelUnit()
  {
  }
}
