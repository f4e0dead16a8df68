/*
 * Defines the layout of each battle UI control, keyed by key: anchor position, anchor min/max,
 * size and a local scale with its allowed range.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigBattleUIControlPosLine
{
	public string key;
	public float anchorX;
	public float anchorY;
	public float fLocalScale;
	public float fAnchorMinX;
	public float fAnchorMinY;
	public float fAnchorMaxX;
	public float fAnchorMaxY;
	public float fWidth;
	public float fHeight;
	public float minLocalScale;
	public float maxLocalScale;
}


public class ConfigBattleUIControlPos : ConfigBase<ConfigBattleUIControlPosLine>
{
	private ConfigBattleUIControlPos() : base("key")
	{

	}
}
