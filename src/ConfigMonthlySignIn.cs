/*
 * Declares the monthly sign-in row, holding reward and VIP double icon strings, and its table
 * keyed by "ID".
 */
using System;

[Serializable]
public class ConfigMonthlySignInLine
{
    public int ID;
    public string Reward;
    public string VipDoubleIcon;
}

public class ConfigMonthlySignIn : ConfigBase<ConfigMonthlySignInLine> {
    private ConfigMonthlySignIn() : base("ID")
    {
    }
}
