/*
 * Plain data for an equipment loadout: p_group_equip_list holds seventeen int slots, every one
 * tagged NORVINOSerialize(0), and p_bag pairs one such list with a group_id.
 */
using 졶;

public class p_group_equip_list
{
    [NORVINOSerialize(0)]
    public int WEAPON1;
    [NORVINOSerialize(0)]
    public int WEAPON2;
    [NORVINOSerialize(0)]
    public int HELMET;
    [NORVINOSerialize(0)]
    public int ARMOR;
    [NORVINOSerialize(0)]
    public int ROLE;
    [NORVINOSerialize(0)]
    public int SKILL;
    [NORVINOSerialize(0)]
    public int EFFECT;
    [NORVINOSerialize(0)]
    public int BOOTS;
    [NORVINOSerialize(0)]
    public int DAGGER;
    [NORVINOSerialize(0)]
    public int GRENADE;
    [NORVINOSerialize(0)]
    public int FLASHBOMB;
    [NORVINOSerialize(0)]
    public int CHIP01;
    [NORVINOSerialize(0)]
    public int CHIP02;
    [NORVINOSerialize(0)]
    public int CHIP03;
    [NORVINOSerialize(0)]
    public int CHIP04;
    [NORVINOSerialize(0)]
    public int CHIP05;
    [NORVINOSerialize(0)]
    public int CHIP06;
}

public class p_bag
{
    public int group_id;
    /// <summary>
    /// This is a class reference, so it is null until assigned; code that reads a bag's slots has
    /// to check it first.
    /// </summary>
    public p_group_equip_list equip_list;
}
