/// <summary>
/// How a center tip comes and goes (flags): In reveals it from the right, Out covers it again,
/// FadeInOut fades it out at the end, Bounce scales it down from large.
/// </summary>
[System.Flags]
public enum AnimationType
{
    None = 0,
    In = 1,
    Out = 2,
    type3 = In | Out,
    FadeInOut = 4,
    Bounce = 8,
    ScaleIn = Bounce,
}
