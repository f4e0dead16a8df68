/*
 * Combat prompt rows keyed by ID, with a query that filters them by prompt type and by the game
 * mode now running.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// 提示配置行结构
/// </summary>
[Serializable]
public class ConfigFightDirectionLine {
    public int ID;
    public int type;
    public string Content;
    public string Sound;
    public string[] CanUsingMode;
}
/// <summary>
/// 战斗提示配置
/// </summary>
public class ConfigFightDirection : ConfigBase<ConfigFightDirectionLine> {

    /// <summary>
    /// One buffer is shared by every call: each query clears and refills it, so a list returned
    /// earlier changes on the next call.
    /// </summary>
    private List<ConfigFightDirectionLine> contentList = new List<ConfigFightDirectionLine>();

    private ConfigFightDirection() : base("ID") { }

    public List<ConfigFightDirectionLine> GetFightDirectionLineListByType(int type)
    {
        this.contentList.Clear();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            // A row must match type and list GameType.Current.Type in CanUsingMode; with no
            // current game mode nothing matches and the result is empty.
            if (type == this.m_dataArr[i].type && GameType.Current != null &&
                ExtendFuncHelper.IndexOf(this.m_dataArr[i].CanUsingMode, GameType.Current.Type) > -1)
            {
                this.contentList.Add(this.m_dataArr[i]);
            }
        }
        return this.contentList;
    }
}
