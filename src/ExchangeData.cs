/// <summary>
/// One exchange offer of the list: its ConfigExchange id and state.
/// </summary>
public class ExchangeData
{
    public int Id;
    public Exchange_State State;
}
