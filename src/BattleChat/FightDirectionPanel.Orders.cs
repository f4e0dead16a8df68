using System.Collections.Generic;

public partial class FightDirectionPanel
{
    /// <summary>
    /// Fills the four order labels with the orders of category type (ConfigFightDirection rows of
    /// that type usable in this game mode). Each label is named after its row ID, the command id
    /// OnFightQuit sends; labels without a row are hidden.
    /// </summary>
    private void OnToggleSportBut1(int type)
    {
        List<ConfigFightDirectionLine> lines = ConfigManager.GetConfig<ConfigFightDirection>().GetFightDirectionLineListByType(type);
        for (int i = 0; i < attackContens.Length; i++)
        {
            bool has = i < lines.Count;
            attackContens[i].gameObject.TrySetActive(has);
            if (has)
            {
                attackContens[i].text = lines[i].Content;
                attackContens[i].gameObject.name = lines[i].ID.ToString();
            }
        }
    }
}
