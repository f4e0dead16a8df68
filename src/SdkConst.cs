/*
 * Names numeric distribution channel ids, split into PID_ and CHANNEL_ groups; the class holds
 * only constants and no logic.
 */
using UnityEngine;

class SdkConst
{
    //4399渠道编号
    public const int PID_pellador = 1;

    //应用宝渠道编号
    public const int PID_YYB2 = 166;

    //4399和易渠道编号
    public const int PID_4399HEZI = 176;

    //4399和易简名渠道编号
    public const int PID_4399JM = 274;

    //搜狗渠道编号
    public const int PID_SOUGOU = 83;

    //360渠道编号
    public const int CHANNEL_360 = 7606;

    //华为渠道编号
    public const int CHANNEL_HUAWEI = 7682;
}
