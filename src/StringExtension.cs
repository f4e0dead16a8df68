/// <summary>
/// "text {0}".F(args) is string.Format("text {0}", args).
/// </summary>
public static class StringExtension
{
    public static string F(this string format, params object[] args)
    {
        return string.Format(format, args);
    }
}
