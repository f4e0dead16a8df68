/*
 * Defines role icon box rows and decides whether the current player owns a given box. CheckHasBox
 * branches on the row's SourceCond string and reads player state from PlayerSystem.roleData, the
 * item depot or the close friend list. A null row, an unknown condition or an unmet one all end in
 * false.
 */
using System;

[Serializable]
public class ConfigRoleIconBoxLine
{
    public int ID;//ID
    public string SourceCond;//开启条件
    public int[] SourceParam;//开启特定条件下的参数
    public string Icon;//图标
    public string Desc;//描述
    public string Name;//角色头像盒子名称
}

public class ConfigRoleIconBox : ConfigBase<ConfigRoleIconBoxLine>
{
    public ConfigRoleIconBox() : base("ID") { }
    //检查是否拥有当前角色头像盒子
    public static bool CheckHasBox(ConfigRoleIconBoxLine line)
    {
        if (line != null)
        {
            if (line.SourceCond == "vip")
            {
                // The vip and level conditions compare only SourceParam[0]; reaching the value
                // exactly counts as owning the box.
                if (PlayerSystem.roleData.vip_level >= line.SourceParam[0])
                {
                    return true;
                }
            }
            else if (line.SourceCond == "level")
            {
                if (PlayerSystem.roleData.level >= line.SourceParam[0])
                {
                    return true;
                }
            }
            else if (line.SourceCond == "item")
            {
                // Any single listed item found in the depot is enough.
                for (int i = 0; i < line.SourceParam.Length; i++)
                {
                    p_item pp = ItemDataManager.GetDepotItem(line.SourceParam[i]);
                    if (pp != null)
                    {
                        return true;
                    }
                }
            }
            //亲密度
            else if (line.SourceCond == "ideal_friend_value")
            {
                var paramList = line.SourceParam;
                var closeFriendDataList = FriendModel.GetCloseFriendInfoList();
                for (int i = 0; i < closeFriendDataList.Count; i++)
                {
                    for (int j = 0; j < paramList.Length; j++)
                    {
                        // Each parameter packs a relation ID and a tier: 123 needs a close friend
                        // with relation_id 12 whose current ConfigCloseFriend row ID ends in 3 or
                        // higher.
                        if (closeFriendDataList[i].info.relation_id == paramList[j] / 10)
                        {
                            var closeFriendCfg = ConfigManager.GetConfig<ConfigCloseFriend>().GetCurrentLine(
                                closeFriendDataList[i].info.relation_id, closeFriendDataList[i].info.value);

                            if (closeFriendCfg != null && closeFriendCfg.ID % 10 >= paramList[j] % 10)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
}
