/*
 * Maps UI objects to click sounds. GetMusic builds the object's full hierarchy path and returns
 * the Music value of the first row whose GoPath equals that path.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigMusicBtnClickLine
{
    public int ID;
    public string GoPath;
    public string Music;
}

public class ConfigMusicBtnClick : ConfigBase<ConfigMusicBtnClickLine> {
    private ConfigMusicBtnClick() : base("ID")
    {
    }

    /// <summary>
    /// Sets haveMusic to false and returns null when no row matches.
    /// </summary>
    public string GetMusic(Transform go, out bool haveMusic)
    {
        string btnPath = this.GetPath(go);
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (this.m_dataArr[i].GoPath == btnPath)
            {
                haveMusic = true;
                return this.m_dataArr[i].Music;
            }
        }
        haveMusic = false;
        return null;
    }

    /// <summary>
    /// Walks up the parent links, adding "/" and each name to the front of the path. Example: Btn
    /// under Panel under Root gives "/Root/Panel/Btn", and a null node gives "".
    /// </summary>
    private string GetPath(Transform node)
    {
        string str = "";
        while (node != null)
        {
            str = "/" + node.name + str;
            node = node.parent;
        }
        return str;
    }
}
