/*
 * Hide-mode disguise row: a map with its diamond cost and AgainSpend.
 */
using System;
using UnityEngine;

[Serializable]
public class HideDisguiseLine
{
    public int ID;
    public int Map;
    public int DiamondCost;
    public int AgainSpend;
}
