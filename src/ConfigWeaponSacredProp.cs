/*
 * Table of ConfigWeaponSacredPropLine rows keyed by Id, with a private constructor.
 */
using System.Xml.Serialization;
using UnityEngine;
public class ConfigWeaponSacredProp:ConfigBase<ConfigWeaponSacredPropLine>
{
	private ConfigWeaponSacredProp():base("Id")
	{
	}
}
