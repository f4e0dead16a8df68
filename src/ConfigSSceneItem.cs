/*
 * Defines scene item rows with model, validity time, cooldown, type, effect text and sounds, held
 * in a ConfigBase table keyed by ItemId through a private constructor.
 */
using System;

[Serializable]
public class ConfigSSceneItemLine
{
    public int ItemId;												// 场景物件ID
    public float ValidTime;											// 生效时间
    public string ItemModel;										// 模型
    public int CD;													// 效果CD
    public int ItemType;											// 道具类型
    public string Effect;											// 效果说明
    public string CDModel;                                         // CD模型
    public string SkillSound;                                      // 初始音效
}


public class ConfigSSceneItem : ConfigBase<ConfigSSceneItemLine>
{
    private ConfigSSceneItem() : base("ItemId") {}
}
