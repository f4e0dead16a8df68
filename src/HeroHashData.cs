using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Role ids and a count of roles that are not on the hero's side.
/// </summary>
class HeroHashData
{
    public List<int> roleIds = new List<int>();//role iid
    public int nonAllyRoleCount;//非己方角色数量
}
