using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One resource path known to ResourceManager: its load state, the loaded assets (or the open
/// asset bundle) and the callbacks waiting for it.
/// </summary>
public class ResourceItem
{
    private string m_path;
    private EResType m_type = EResType.None;
    private int m_tags;
    private bool m_saveAssetBundle;
    private EResItemLoadState m_loadState = EResItemLoadState.None;
    private UnityEngine.Object m_mainAsset;
    private UnityEngine.Object[] m_assets;
    private AssetBundle m_assetBundle;
    private List<Action<ResourceItem>> m_callBacks = new List<Action<ResourceItem>>();

    public uint CRC;
    public bool NeedCRC;
    public bool IsClearAfterLoaded;
    public string StackInfo;

    public ResourceItem(string path, bool saveAssetBundle)
    {
        m_path = path;
        m_saveAssetBundle = saveAssetBundle;
    }

    public ResourceItem(string path, EResType type, int tags = 0, bool saveAssetBundle = false)
    {
        m_path = path;
        m_type = type;
        m_tags = tags;
        m_saveAssetBundle = saveAssetBundle;
    }

    public string Path { get { return m_path; } }
    public EResType Type { get { return m_type; } }
    public int Tag { get { return m_tags; } }
    public bool IsSaveAssetBundle { get { return m_saveAssetBundle; } }

    /// <summary>
    /// True once a load has started, so a second request waits for the same load.
    /// </summary>
    public bool IsLoaded { get { return m_loadState != EResItemLoadState.None; } }
    public bool IsLoading { get { return m_loadState == EResItemLoadState.Loading; } }
    /// <summary>
    /// True when the load has ended, with or without the asset.
    /// </summary>
    public bool IsCompleted { get { return m_loadState == EResItemLoadState.Completed || m_loadState == EResItemLoadState.Error; } }

    /// <summary>
    /// The main asset; for a kept asset bundle, its main asset.
    /// </summary>
    public UnityEngine.Object MainAsset
    {
        get
        {
            if (m_mainAsset == null && m_assetBundle != null)
            {
                m_mainAsset = m_assetBundle.mainAsset;
            }
            return m_mainAsset;
        }
    }

    public UnityEngine.Object[] Assets
    {
        get
        {
            if (m_assets == null && m_assetBundle != null)
            {
                m_assets = m_assetBundle.LoadAllAssets();
            }
            return m_assets;
        }
    }

    /// <summary>
    /// A request without a type (None) keeps the type already known.
    /// </summary>
    public void SetType(EResType type)
    {
        if (type != EResType.None)
        {
            m_type = type;
        }
    }

    public void AddTags(int tags)
    {
        m_tags |= tags;
    }

    public bool HasTags(int tags)
    {
        return (m_tags & tags) != 0;
    }

    public void SetLoadState(EResItemLoadState state)
    {
        m_loadState = state;
    }

    public void SetMainAsset(UnityEngine.Object obj)
    {
        m_mainAsset = obj;
    }

    public void SetAssets(UnityEngine.Object[] objs)
    {
        m_assets = objs;
        // A folder loaded as a whole has no main asset of its own; the first one stands for it.
        if (m_mainAsset == null && objs != null && objs.Length > 0)
        {
            m_mainAsset = objs[0];
        }
    }

    public void SetAssetBundle(AssetBundle bundle)
    {
        m_assetBundle = bundle;
    }

    /// <summary>
    /// A named asset of the item: from the kept bundle, else from the loaded assets.
    /// </summary>
    public UnityEngine.Object Load(string name, Type type)
    {
        if (m_assetBundle != null)
        {
            return m_assetBundle.LoadAsset(name, type);
        }
        UnityEngine.Object[] assets = Assets;
        if (assets != null)
        {
            for (int i = 0; i < assets.Length; i++)
            {
                if (assets[i] != null && assets[i].name == name && (type == null || type.IsInstanceOfType(assets[i])))
                {
                    return assets[i];
                }
            }
        }
        return null;
    }

    public void AddCallBackFunc(Action<ResourceItem> callBack)
    {
        if (callBack != null)
        {
            m_callBacks.Add(callBack);
        }
    }

    /// <summary>
    /// Runs and forgets the waiting callbacks; a callback may queue new ones.
    /// </summary>
    public void LaunchCallBack()
    {
        if (m_callBacks.Count == 0)
        {
            return;
        }
        Action<ResourceItem>[] callBacks = m_callBacks.ToArray();
        m_callBacks.Clear();
        for (int i = 0; i < callBacks.Length; i++)
        {
            callBacks[i](this);
        }
    }

    public void Clear(bool unloadAllLoadedObjects = false)
    {
        if (m_assetBundle != null)
        {
            m_assetBundle.Unload(unloadAllLoadedObjects);
            m_assetBundle = null;
        }
        m_mainAsset = null;
        m_assets = null;
        m_loadState = EResItemLoadState.None;
        m_callBacks.Clear();
    }
}
