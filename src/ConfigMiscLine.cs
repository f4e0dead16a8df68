/*
 * Declares a row that stores an integer value and a string value under one Key.
 */
using System;

[Serializable]
public class ConfigMiscLine
{
    public string Key;
    public int ValueInt;
    public string ValueStr;
}
