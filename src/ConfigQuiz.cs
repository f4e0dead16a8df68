/*
 * Declares quiz rows, each holding a number and a multiplier per ID, and their table keyed by
 * "ID".
 */
using System;

[Serializable]
public class ConfigQuizLine
{
    public int ID;
    public int Num;
    public int Multiply;
}

public class ConfigQuiz : ConfigBase<ConfigQuizLine> {
    public ConfigQuiz() : base("ID")
    {
    }
}
