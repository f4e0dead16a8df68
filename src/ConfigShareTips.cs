/*
 * Defines share tip rows with title, link, image and content, looked up by the ShareType string.
 */
using System;

[Serializable]
public class ConfigShareTipsLine
{
    public string ShareType;
    public string Title;
    public string Url;
    public string Image;
    public string Content;
    public int ParamNum;
    public string FbShare;
}

public class ConfigShareTips : ConfigBase<ConfigShareTipsLine>
{
    private ConfigShareTips() : base("ShareType") { }
}
