/*
 * Keeps two static name-to-string-list tables and empties them on request; Init and ResetRefer do
 * nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class TextureManager
{
    static Dictionary<string, List<string>> atlasDic = new Dictionary<string, List<string>>();
    static Dictionary<string, List<string>> fileDic = new Dictionary<string, List<string>>();
    static List<Material>  matDic  =new List<Material>();

    public static void Init()
    {
        
    }

    public static void ResetRefer(GameObject go)
    {
        
    }

    /// <summary>
    /// With no name, every list is emptied and both tables are cleared; with a name, only that key
    /// is emptied and removed from each table, and a missing key is ignored.
    /// </summary>
    public static void Clear(string fileName = "")
    {
        if (string.IsNullOrEmpty(fileName))
        {
            foreach (var v in atlasDic)
            {
                List<string> spriteNameList = v.Value;
                // Each list is emptied before the table is cleared, so any caller still holding
                // one sees it empty.
                spriteNameList.Clear();
            }

            atlasDic.Clear();

            foreach (var v in fileDic)
            {
                List<string> atlasName = v.Value;
                atlasName.Clear();
            }

            fileDic.Clear();
        }
        else
        {
            if (atlasDic.ContainsKey(fileName) == true)
            {
                atlasDic[fileName].Clear();
                atlasDic.Remove(fileName);
            }

            if (fileDic.ContainsKey(fileName) == true)
            {
                fileDic[fileName].Clear();
                fileDic.Remove(fileName);
            }
        }
    }
}
