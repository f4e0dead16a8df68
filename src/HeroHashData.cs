using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Role ids and a count of roles that are not on the hero's side.
/// </summary>
class HeroHashData
{
    public List<int> roleIds = new List<int>();//role iid
    public int nonAllyRoleCount;//非己方角色数量

    /// <summary>Hash of the game object these role ids share (the battle's hero lookup by object).</summary>
    public int 젬졵;

    /// <summary>The role ids under the name the battle's hero lookup uses.</summary>
    public List<int> 젬졪 { get { return roleIds; } }
}
