using UnityEngine;

/// <summary>
/// Constants the battle code shares: item kinds and ids as the config tables number them.
/// </summary>
public static class GlobalConst
{
    /// <summary>A position no actor holds: marks a queued action or remembered position as unset.</summary>
    public static readonly Vector3 vec3Invalid = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);

    /// <summary>Item subtypes (SubType column) of the items a hero can pick up in a battle.</summary>
    public static class HaloItemType
    {
        public const string Area = "AREA";
    }

    /// <summary>Drop ids (DropId column of the drop table) the battle code handles itself.</summary>
    public enum DropType
    {
        Bomb = 1,
    }

    /// <summary>Scene item kinds (ItemType column of the scene item table).</summary>
    public enum SceneItemType
    {
        HPBag = 1,
        Attr_Boost = 2,
    }
}
