/// <summary>
/// Switches of optional battle functions: focusMode, when above 0, is the delay (seconds) before a
/// first-person beam shows.
/// </summary>
public class FuncManager
{
    public static readonly FuncManager singleton = new FuncManager();

    public float focusMode;
}
