/*
 * Describes one weapon model row: for FV, TV and Hall each, a model name, a name after loading, a
 * slot name, and a position and rotation, with Hall also scaled. A second full set carries the
 * suffix 2, and the row ends with detail position, rotation, DetailBroot, size and a hall
 * animation name. The table uses ID as its key field.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigWeaponModelLine
{
    public int ID;
    public int Index;
    public int SlotType;
    public string ModelFV;
    public string ModelTV;
    public string ModelHall;
    public string ModelPanelShow;
    public string NameAfterLoadedFV;
    public string NameAfterLoadedTV;
    public string NameAfterLoadedHall;
    public string SlotFV;
    public string SlotTV;
    public string SlotHall;
    public Vector3 PosFV;
    public Vector3 RotFV;
    public Vector3 PosTV;
    public Vector3 RotTV;
    public Vector3 PosHall;
    public Vector3 RotHall;
    public float ScaleHall;
    public string ModelFV2;
    public string ModelTV2;
    public string ModelHall2;
    public string NameAfterLoadedFV2;
    public string NameAfterLoadedTV2;
    public string NameAfterLoadedHall2;
    public string SlotFV2;
    public string SlotTV2;
    public string SlotHall2;
    public Vector3 PosFV2;
    public Vector3 RotFV2;
    public Vector3 PosTV2;
    public Vector3 RotTV2;
    public Vector3 PosHall2;
    public Vector3 RotHall2;
    public float ScaleHall2;

    public Vector3 DetailPos;
	public Vector3 DetailRotation;
	public Vector3 DetailBroot;
	public float DetailSize;
    public string AnimationHall;

}

public class ConfigWeaponModel : ConfigBase<ConfigWeaponModelLine>
{
    /// <summary>
    /// Private constructor, so only code inside this class, or reflection, can create the table.
    /// </summary>
    private ConfigWeaponModel() : base("ID") { }

}
