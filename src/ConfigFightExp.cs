/*
 * In-battle level table where each row's Exp is the total experience needed to finish that level.
 */
using System;
/// <summary>
/// 战斗经验
/// </summary>
[Serializable]
public class ConfigFightExpLine {

    public int Id;
    public int Exp;
    public int KilledExp;
    public int CampKilledExp;
    public int Buff;
}
/// <summary>
/// 战斗中人物升级的经验值
/// </summary>
public class ConfigFightExp : ConfigBase<ConfigFightExpLine> {

	private ConfigFightExp() : base("Id") {}

    public void GetExp(float totalCurExp, int curLv, out float curLvExp, out int curLvMaxExp)
    {
        // E.g. with previous level Exp 100, current level Exp 250 and total 180, this gives
        // curLvExp 80 and curLvMaxExp 150. When there is no previous row, 0 is used.
        ConfigFightExpLine curLine = GetLine(curLv);
        ConfigFightExpLine preLine = GetLine(curLv - 1);

        int PrePlayLvExp = (preLine != null) ? preLine.Exp : 0;

        curLvExp = totalCurExp - PrePlayLvExp;
        curLvMaxExp = curLine.Exp - PrePlayLvExp;
    }

  

}
