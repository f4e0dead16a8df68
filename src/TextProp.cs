/// <summary>
/// Font size and rect applied to a text shown by UIHelper.ShowText.
/// </summary>
public class TextProp
{
    /// <summary>
    /// 0 keeps the text's own size.
    /// </summary>
    public int fontSize;
    public RectTransformProp rect;
}
