/*
 * Hero broadcast rows keyed by the BroadCastInfo text itself, each with a priority and a title.
 */
using System;

//这个类做英雄广播的结构用的
[Serializable]
public class ConfigHeroBroadCastLine
{
    public string BroadCastInfo;

    public int Priority;

    public string title;
}

//这个表是英雄动画广播的逻辑表，定义了什么类型播什么内容，其他字段是描述策划自己看的，代码没用
public class ConfigHeroBroadCast : ConfigBase<ConfigHeroBroadCastLine>
{
    public ConfigHeroBroadCast() : base("BroadCastInfo") { }
}
