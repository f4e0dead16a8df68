/// <summary>
/// Colour of a rune slot; the slot number mod 3 gives it (1 blue, 2 red, 0 green).
/// </summary>
public enum RuneType
{
    NONE,
    BLUE,
    RED,
    GREEN,
}
