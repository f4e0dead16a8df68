/*
 * Holds four display strings for one personal statistic: value, name, average and icon name. The
 * three-argument constructor leaves iconName null.
 */
using UnityEngine;

public class PersonalData
{
    public string dataValue;
    public string dataName;
    public string dataAverage;
    public string iconName;

    public PersonalData() { }
    public PersonalData(string dataValue, string dataName, string dataAverage, string iconName)
    {
        this.dataValue = dataValue;
        this.dataName = dataName;
        this.dataAverage = dataAverage;
        this.iconName = iconName;
    }

    public PersonalData(string dataValue, string dataName, string dataAverage)
    {
        this.dataValue = dataValue;
        this.dataName = dataName;
        this.dataAverage = dataAverage;
    }
}
