/// <summary>
/// The red point for newly got records (hero items) on the hall buttons, under the "NewRecord"
/// bubble key (GameCore.BubbleManager); opening the list that shows them clears it.
/// </summary>
public static class NewRecordHelper
{
    public const string BUBBLE_KEY = "NewRecord";

    public static void SetNewRecordRedPoint(bool show)
    {
        RedPointMgr.Update(BUBBLE_KEY, show);
    }
}
