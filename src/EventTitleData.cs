/// <summary>
/// One title in the event list: id, view name, shown title and badge state (0 none, 1 new,
/// 2 limited time, 3 hot).
/// </summary>
public class EventTitleData
{
    public int id;
    public string name;
    public string title;
    public int state;
}
