/*
 * Declares the serializable per-ID map item row and its table, which is built with the key name
 * "ID". Each row holds placement arrays of Unity vectors, game rule names, area bounds, a radius,
 * and blood bag ids and positions.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigMapItemLine
{
    public int ID;
    public int[] DMMItemID;
    public Vector3[] DMMItemPos;
    public Vector3[] DMMItemRot;
    public Vector3[] DMMItemScale;
    public string[] GameRules;
    public Vector2 posMin;
    public Vector2 posMax;
    public Vector2 size;
    public float maxY;
    public Vector3 Pos;
    public Vector3 Rect;
    public float Radius;
    public int[] BloodBagID;
    public Vector3[] BloodBagPos;
}

public class ConfigMapItem : ConfigBase<ConfigMapItemLine> {
    private ConfigMapItem() : base("ID")
    {
    }
}
