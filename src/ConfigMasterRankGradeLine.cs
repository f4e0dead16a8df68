/*
 * Declares a serializable row that pairs an Id with a score, a grade string and a gift value.
 */
using System;

[Serializable]
public class ConfigMasterRankGradeLine
{
    public int Id;
    public int Score;
    public string Grade;
    public int Gift;
}
