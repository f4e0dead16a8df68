/// <summary>
/// Lottery cost table over ConfigNewLotteryCostLine rows, built with the key name "ID" and adding
/// no queries.
/// </summary>
public class ConfigNewLotteryCost : ConfigBase<ConfigNewLotteryCostLine> {
    public ConfigNewLotteryCost() : base("ID")
    {
    }
}
