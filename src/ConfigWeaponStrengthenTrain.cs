/*
 * Table of ConfigWeaponStrengthenTrainLine rows, giving ID to the base as key.
 */
using System.Xml.Serialization;
using UnityEngine;
using Cross;
class ConfigWeaponStrengthenTrain : ConfigBase<ConfigWeaponStrengthenTrainLine>
{
	public ConfigWeaponStrengthenTrain() : base("ID")
	{
	}
}
