// Stand-in for the game's server: the wire part of the game's ItemInfo (src/GameData.cs), whose
// helpers need the client's clock; the reward lists of some replies are made of it.
public class ItemInfo
{
    public int ID;
    public int cnt;
    public float day;
}
