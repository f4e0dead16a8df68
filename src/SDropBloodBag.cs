/*
 * Blood-bag drop that reports the BloodBag type; its empty Update skips the base lifetime
 * countdown.
 */
using UnityEngine;
/// <summary>
/// 补充道具:血包
/// </summary>
public class SDropBloodBag : SDropBase
{
    int bloodValue = 15;
    public override SDropItemType DropItemType
    {
        get
        {
            return SDropItemType.BloodBag;
        }
    }

    public override void Update()
    {
    }
}
