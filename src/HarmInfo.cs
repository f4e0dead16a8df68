using UnityEngine;

public class HarmInfo
{
    public int beActorId;
    public long pid;
    public int harm;
    public int nearestHarm;
    public string beActorName;
    public bool die;

    /// <summary>
    /// -2 means not yet set.
    /// </summary>
    public int part = -2;//替换原来die  0身体 1头部  -1不显示

    /// <summary>
    /// 是否自杀 从服务器获得的数值取反 ：0自杀  1杀死敌人
    /// </summary>
    public int killByMyself = -1;

    
}
