/*
 * Pools hero and weapon GameObjects by name so they can be reused instead of rebuilt. Cached
 * objects are deactivated and parked under one root that survives scene loads. Fetching an object
 * by name removes it from its pool and detaches it from the root. Init must run before anything is
 * cached, and Release destroys every pooled object along with the root.
 */
using System.Collections.Generic;
using UnityEngine;
public class BattleGOChche
{
    /// <summary>
    /// Separate pools, so a hero and a weapon with the same name never mix.
    /// </summary>
    static List<GameObject> cacheHeroGO;
    static List<GameObject> cacheWeaponGO;

    static Transform mRoot;
    public static void Init()
    {
        cacheHeroGO = new List<GameObject>();
        cacheWeaponGO = new List<GameObject>();

        // The root is created once and kept across Init calls; only Release destroys it.
        if (mRoot == null)
        {
            GameObject go = new GameObject("BattleGoCache");
            Object.DontDestroyOnLoad(go);
            mRoot = go.transform;
        }
    }

    public static void Release()
    {
        if (cacheHeroGO != null)
        {
            foreach (var item in cacheHeroGO)
            {
                Object.Destroy(item);
            }
            cacheHeroGO.Clear();
        }

        if (cacheWeaponGO != null)
        {
            foreach (var item in cacheWeaponGO)
            {
                Object.Destroy(item);
            }
            cacheWeaponGO.Clear();
        }

        if (mRoot != null)
        {
            Object.Destroy(mRoot.gameObject);
        }

        mRoot = null;
    }

    static void _CacheHeroGO(GameObject go,List<GameObject> goList)
    {
        if(go == null)
        {
            Logger.Error("CacheHero go is null");
            return;
        }
        // On small-memory devices objects are destroyed instead of cached.
        if(Util.IsSmallMem())
        {
            Object.Destroy(go);
            return;
        }

        // The object is deactivated and reparented before the duplicate check, so a repeated call
        // still parks it but does not add it to the list twice.
        go.TrySetActive(false);
        go.transform.SetParent(mRoot);
        int hashCode = go.GetHashCode();
        foreach (var item in goList)
        {
            if(item.GetHashCode() == hashCode)
            {
                Logger.Error("cacheHeroGO duplicated! " + go.name + " " +hashCode);
                return;
            }
        }
        goList.Add(go);
    }

    static GameObject _GetGameObject(string name, List<GameObject> goList)
    {
        // Takes the first pooled object with exactly this name. It is removed from the pool and
        // moved to the scene root but stays inactive, so the caller must activate it. Returns null
        // when no name matches.
        GameObject go = null;
        foreach (var item in goList)
        {
            if (item.name == name)
            {
                go = item;
                break;
            }
        }
        if(go != null)
        {
            goList.Remove(go);
        }

        if(go != null)
        {
            go.transform.SetParent(null);
        }

        return go;
    }

    /// <summary>The node inactive model units are parked under.</summary>
    public static Transform GetModelCacheNode()
    {
        return mRoot;
    }

    public static void CacheHeroGO(GameObject go)
    {
        _CacheHeroGO(go, cacheHeroGO);
    }

    public static GameObject GetHeroGO(string name)
    {
        return _GetGameObject(name, cacheHeroGO);
    }

    public static void CacheWeaponGO(GameObject go)
    {
        _CacheHeroGO(go, cacheWeaponGO);
    }

    public static GameObject GetWeaponGO(string name)
    {
        return _GetGameObject(name, cacheWeaponGO);
    }
    
}
