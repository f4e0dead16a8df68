/*
 * Reads a binary table that maps an object name to a list of sprite keys, and later uses it to
 * reassign sprites to that object's Image children by position. Init must run before ResetRefer
 * finds anything. Clear drops one entry or all of them. In Editor load mode, Init and ResetRefer
 * return without doing anything.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.IO;
using System;

public static class UIImageManager
{
    /// <summary>
    /// Maps an object name, without "(Clone)", to one sprite key per Image. The keys are in the
    /// order that GetComponentsInChildren returns the Images, inactive ones included.
    /// </summary>
    private static Dictionary<string, List<string>> _temDic = new Dictionary<string, List<string>>();

    public static void Init()
    {
        if (ResourceManager.m_loadMode == ELoadMode.Editor)
        {
            return;
        }
        byte[] dataBytes = ResourceManager.LoadBytes("Text/ImageRefer");
        if (dataBytes == null)
        {
            return;
        }
        // The table is cleared only after the bytes load, so a missing file leaves any earlier
        // table in place.
        _temDic.Clear();
        MemoryStream ms = new MemoryStream(dataBytes);
        BinaryReader reader = new BinaryReader(ms);
        // Layout: an Int32 entry count, then for each entry a length-prefixed name, an Int32 key
        // count, and that many strings. A repeated name makes Add throw.
        int length = reader.ReadInt32();
        for (int i = 0; i < length; i++)
        {
            List<string> list = new List<string>();
            string goName = reader.ReadString();
            int countList = reader.ReadInt32();
            for (int j = 0; j < countList; j++)
            {
                string spriteName = reader.ReadString();
                list.Add(spriteName);
            }
            _temDic.Add(goName, list);
        }
        reader.Close();
    }

    public static void ResetRefer(GameObject go)
    {
        if (_temDic.Count == 0 || ResourceManager.m_loadMode == ELoadMode.Editor)
        {
            return;
        }
        // For example, "PanelBag(Clone)" becomes "PanelBag".
        string panelName = go.name.Replace("(Clone)", "");
        Image[] gList = go.GetComponentsInChildren<Image>(true);
        int length = gList.Length;
        if (!_temDic.ContainsKey(panelName))
        {
            return;
        }
        // If the counts differ, keys cannot be matched to Images by index, so no sprite is
        // changed.
        if (length != _temDic[panelName].Count)
        {
            Logger.Error(string.Format("{0} UI数量不匹配！！", panelName));
            return;
        }
        for (int i = 0; i < length; i++)
        {
            string keyName = _temDic[panelName][i];
            // An empty key leaves that Image as it is. A key must contain exactly one dot:
            // "Common.btn_ok" loads sprite "btn_ok" from atlas "Common".
            if (!string.IsNullOrEmpty(keyName))
            {
                string[] keyList = keyName.Split('.');
                if (keyList.Length != 2)
                {
                    Logger.Error(string.Format("key值有问题：{0}", keyName));
                    continue;
                }
                Sprite img = ResourceManager.LoadSprite(keyList[0], keyList[1]);
                if (img == null)
                {
                    Logger.Error(string.Format("{0} 不存在图片！！", keyName));
                }
                else
                {
                    gList[i].SetSprite(img, "");
                }
            }
        }
    }

    /// <summary>
    /// With no name, clears every list and then the table. With a name, removes only that entry,
    /// and an unknown name does nothing.
    /// </summary>
    public static void Clear(string fileName = "")
    {
        if (string.IsNullOrEmpty(fileName))
        {
            Dictionary<string, List<string>>.Enumerator emt = _temDic.GetEnumerator();
            while (emt.MoveNext())
            {
                List<string> dic = emt.Current.Value;
                dic.Clear();
            }
            _temDic.Clear();
            return;
        }
        else
        {
            if (_temDic.ContainsKey(fileName))
            {
                _temDic[fileName].Clear();
                _temDic.Remove(fileName);
            }
        }
    }
}
