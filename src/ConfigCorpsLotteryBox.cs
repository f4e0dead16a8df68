/*
 * Defines corps lottery boxes keyed by ID: a corps level and a tribute amount.
 */
using System;
using UnityEngine;

[Serializable]
internal class TDCorpsLotteryBox
{
	public int ID;

	public int CorpsLevel;

	public int Tribute;
}

class ConfigCorpsLotteryBox : ConfigBase<TDCorpsLotteryBox>
{
	public ConfigCorpsLotteryBox() : base("ID")
	{

	}
}
