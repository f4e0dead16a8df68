/*
 * Defines corps mall boxes keyed by ID, with corps level and tribute.
 */
using System;
using UnityEngine;

[Serializable]
internal class TDCorpsMallBox
{
	public int ID;

	public int CorpsLevel;

	public int Tribute;
}

class ConfigCorpsMallBox : ConfigBase<TDCorpsMallBox>
{
	public ConfigCorpsMallBox() : base("ID")
	{

	}
}
