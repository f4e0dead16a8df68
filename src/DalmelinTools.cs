/// <summary>
/// Flags shared between screens: whether the credit screen was opened from the chat panel.
/// </summary>
public static class DalmelinTools
{
    public static bool isOpenCreditFromChatPanel;
}
