/*
 * Field attribute holding a range text for the generated config; strings get quotes unless raw,
 * other values use ToString.
 */
using System;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
internal class TableRangeAttribute : Attribute
{
  string mRange;

  public TableRangeAttribute(object value, bool raw = false)
  {
    if (!raw && value is string)
    {
      mRange = "\"" + value + "\"";
      return;
    }

    mRange = value.ToString();
  }

  public string Range
  {
    get { return mRange; }
  }
}
