/*
 * Static helpers for Unity transform hierarchies: depth-first searches and visits over a
 * transform's descendants, get-or-create lookups for components and children, path and clone-name
 * string helpers, and a mesh combiner. The recursive helpers walk children in index order and
 * descend into each child before its next sibling, so results come out in pre-order. CombineMesh
 * first fills a dictionary of renderers grouped by material through a visitor callback, and only
 * then builds meshes and disables the sources.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class GameObjectHelper
{
    /// <summary>
    /// Depth-first search below transFrom, which itself is never compared. A child's name is
    /// checked before its subtree, and the first match ends the walk, so a deep match under child 0
    /// beats a direct child 1 of the same name. With ignoreCase both names are lower-cased first,
    /// so "Hand" matches "hand"; null when nothing matches.
    /// </summary>
    public static Transform FindChildByTraverse(Transform transFrom, string strName, bool ignoreCase = false)
    {
        if (transFrom == null)
        {
            return null;
        }

        Transform transRet = null;

        Transform childTrans = null;
        for (int i = 0, imax = transFrom.childCount; i < imax; i++)
        {
            childTrans = transFrom.GetChild(i);

            if (false == ignoreCase)
            {
                if (childTrans.name == strName)
                {
                    transRet = childTrans;
                    break;
                }
            }
            else
            {
                if (childTrans.name.ToLower() == strName.ToLower())
                {
                    transRet = childTrans;
                    break;
                }
            }

            //recursive
            Transform transTemp = FindChildByTraverse(childTrans, strName, ignoreCase);
            if (transTemp != null)
            {
                transRet = transTemp;
                break;
            }
        }

        return transRet;
    }

    private static void VisitChild(Transform parentTrans, Action<GameObject> funCallBack)
    {
        if (parentTrans == null)
        {
            return;
        }

        Transform childTrans = null;
        for (int i = 0, imax = parentTrans.transform.childCount; i < imax; i++)
        {
            childTrans = parentTrans.transform.GetChild(i);
            funCallBack(childTrans.gameObject);

            VisitChild(childTrans, funCallBack);
        }
    }

    /// <summary>
    /// With includeSelf the root reaches funCallBack first, then every descendant in pre-order.
    /// </summary>
    public static void VisitChildByTraverse(Transform transform, Action<GameObject> funCallBack, bool includeSelf = false)
    {
        if (includeSelf)
        {
            funCallBack(transform.gameObject);
        }
        VisitChild(transform, funCallBack);
    }

    /// <summary>
    /// listRet is always a fresh list, empty for a null parent; transParent itself is not tested,
    /// and each level's sub-list is appended in pre-order.
    /// </summary>
    public static void FindChildrenByComponent<T>(Transform transParent, out List<GameObject> listRet) where T : Component
    {
        listRet = new List<GameObject>();
        if (transParent == null)
        {
            return;
        }

        Transform childTrans = null;
        for (int i = 0, imax = transParent.childCount; i < imax; i++)
        {
            childTrans = transParent.GetChild(i);
            T cpt = childTrans.gameObject.GetComponent<T>();
            if (cpt != null)
            {
                listRet.Add(childTrans.gameObject);
            }

            List<GameObject> listTemp;
            FindChildrenByComponent<T>(childTrans, out listTemp);
            listRet.AddRange(listTemp);
        }
    }

    /// <summary>
    /// Unlike FindChildrenByComponent, transParent itself is tested and components are collected;
    /// results are appended without clearing, so the caller passes an existing list and may
    /// accumulate over several roots.
    /// </summary>
    public static void GetComponentsByTraverse<T>(Transform transParent, ref List<T> listRet) where T : Component
    {
        if (transParent == null)
        {
            return;
        }

        T cpt = default(T);
        cpt = transParent.gameObject.GetComponent<T>();
        if (cpt != null)
        {
            listRet.Add(cpt);
        }

        Transform childTrans = null;
        for (int i = 0, imax = transParent.childCount; i < imax; i++)
        {
            childTrans = transParent.GetChild(i);
            GetComponentsByTraverse<T>(childTrans, ref listRet);
        }
    }

    /// <summary>
    /// Returns the first T in pre-order, starting with go itself, or null when go is null or
    /// nothing in its subtree has one.
    /// </summary>
    public static T GetComponentsByTraverse<T>(GameObject go) where T:Component
    {
        if(go == null)
        {
            return null;
        }

        T t = default(T);
        t = go.GetComponent<T>();
        if(t != null)
        {
            return t;
        }

        Transform transform = go.transform;
        for (int i = 0, imax = transform.childCount; i < imax; i++)
        {
            GameObject childGo = transform.GetChild(i).gameObject;

            t = childGo.GetComponent<T>();
            if (t != null)
            {
                return t;
            }

            T childRet;
            childRet = GetComponentsByTraverse<T>(childGo);
            if (childRet != null)
            {
                return childRet;
            }
        }

        return null;
    }

    /// <summary>
    /// Get-or-add: a new T is added only when go has none, so repeated calls do not stack copies.
    /// </summary>
    public static T GetComponent<T>(GameObject go) where T : Component
    {
        if(go == null)
        {
            return null;
        }

        T cpt = go.GetComponent<T>();
        if (cpt == null)
        {
            cpt = go.AddComponent<T>();
        }

        return cpt;
    }

    /// <summary>
    /// Found or created, the child's local position, rotation and scale are reset, so an existing
    /// child loses any local offset. Null when missing and bCreateIfNotFound is false.
    /// </summary>
    public static GameObject GetChildGameObjectFirstLayer(Transform transParent, string strChildName,bool bCreateIfNotFound = false)
    {
        if(transParent == null)
        {
            return null;
        }

        Transform transform = transParent.FindChild(strChildName);
        if (transform == null)
        {
            if (bCreateIfNotFound)
            {
                GameObject goTemp = new GameObject();
                goTemp.name = strChildName;
                // SetParent keeps the world pose, so the reset below is what moves the child onto
                // the parent's origin.
                goTemp.transform.SetParent(transParent);
                transform = goTemp.transform;
            }
        }

        if (transform == null)
        {
            return null;
        }

        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        transform.localScale = Vector3.one;

        return transform.gameObject;
    }

    /// <summary>
    /// No reset here: a new child keeps its world-origin pose after SetParent, so under a parent at
    /// (5,0,0) with no rotation or scale its local position is (-5,0,0).
    /// </summary>
    public static GameObject CreateChildIfNotExisted(Transform transParent, string strChildName)
    {
        if (transParent == null)
        {
            return null;
        }

        GameObject goRet;
        Transform transform = transParent.Find(strChildName);
        if (transform == null)
        {
            goRet = new GameObject(strChildName);
            goRet.transform.SetParent(transParent);
        }
        else
        {
            goRet = transform.gameObject;
        }

        return goRet;
    }

    /// <summary>
    /// Prepends each ancestor's name: Hand under Arm under Root gives "Root/Arm/Hand"; a null
    /// object gives an empty string.
    /// </summary>
    public static string GetHierarchyPath(GameObject go)
    {
        if (go == null)
        {
            return "";
        }

        string path = go.name;
        Transform parent = go.transform.parent;
        while (parent != null)
        {
            path = string.Format("{0}/{1}", parent.name, path);
            parent = parent.parent;
        }
        return path;
    }

    /// <summary>
    /// Cuts at the last "(Clone)" and drops what follows: "Tree(Clone)(Clone)" gives "Tree(Clone)",
    /// "Tree(Clone) 1" gives "Tree".
    /// </summary>
    public static string GetNameWithoutClone(string clonePrefabName)
    {
        if(string.IsNullOrEmpty(clonePrefabName))
        {
            return "";
        }

        int index = clonePrefabName.LastIndexOf("(Clone)");
        if(index >= 0)
        {
            return clonePrefabName.Substring(0, index);
        }

        return clonePrefabName;
    }

    //SharedMaterial不尽相同的情况下，不合批，注意批次数量的情况
    class CMeshCombineElem
    {
        /// <summary>
        /// One renderer's share of a merge: its mesh with world matrix, plus the renderer hidden
        /// once its group merges.
        /// </summary>
        public CombineInstance combineInstance;
        public MeshFilter meshFilter;
        public MeshRenderer meshRenderer;
    }

    /// <summary>
    /// Groups qualifying renderers by sharedMaterial and merges each group of two or more into a
    /// child of root named "CombineMesh_" plus the material name; a group of one stays as it was.
    /// Returns the new objects, or null for a null root.
    /// </summary>
    public static List<GameObject> CombineMesh(Transform root)
    {
        if (root == null)
        {
            return null;
        }

        List<GameObject> ret = new List<GameObject>();

        Dictionary<Material, List<CMeshCombineElem>> matCombinedInstance = new Dictionary<Material, List<CMeshCombineElem>>();

        ExtendFuncHelper.VisitChild(root, (go) =>
        {
            if (!go.activeInHierarchy)
            {
                return;
            }

            // Skips objects an earlier run created, so a second call does not merge the merged
            // meshes again.
            if (go.name.StartsWith("CombineMesh_"))
            {
                return;
            }

            MeshFilter mf = go.GetComponent<MeshFilter>();
            MeshRenderer mr = go.GetComponent<MeshRenderer>();
            // Disabled renderers do not qualify, so sources hidden by an earlier merge are not
            // collected twice.
            if (mf != null && mr != null && mr.enabled)
            {
                CMeshCombineElem elem = new CMeshCombineElem();
                elem.meshFilter = mf;
                elem.meshRenderer = mr;

                elem.combineInstance = new CombineInstance();
                elem.combineInstance.mesh = mf.sharedMesh;
                elem.combineInstance.transform = mf.transform.localToWorldMatrix;

                List<CMeshCombineElem> lstMeshInstance = null;
                Material mat = mr.sharedMaterial;
                matCombinedInstance.TryGetValue(mat, out lstMeshInstance);
                if (lstMeshInstance == null)
                {
                    lstMeshInstance = new List<CMeshCombineElem>();
                    matCombinedInstance.Add(mat, lstMeshInstance);
                }
                lstMeshInstance.Add(elem);
            }

        }, true);

        foreach (KeyValuePair<Material, List<CMeshCombineElem>> iter in matCombinedInstance)
        {
            List<CMeshCombineElem> lst = iter.Value;

            if (lst.Count <= 1)
            {
                continue;
            }

            CombineInstance[] instance = new CombineInstance[lst.Count];

            for (int i = 0; i < lst.Count; i++)
            {
                instance[i] = lst[i].combineInstance;
            }

            Mesh mergerMesh = new Mesh();
            mergerMesh.name = "CombineMesh_" + iter.Key.name;
            mergerMesh.CombineMeshes(instance);

            for (int i = 0; i < lst.Count; i++)
            {
                lst[i].meshRenderer.enabled = false;
            }

            GameObject go = new GameObject();
            go.name = "CombineMesh_" + iter.Key.name;
            MeshFilter mf = go.AddComponent<MeshFilter>();
            MeshRenderer mr = go.AddComponent<MeshRenderer>();

            mf.sharedMesh = mergerMesh;
            mr.sharedMaterial = iter.Key;
            mr.useLightProbes = true;

            Transform goTransform = go.transform;
            goTransform.SetParent(root);
            // The combined vertices are already in world space from each localToWorldMatrix, so
            // world position and rotation are zeroed rather than inherited from root.
            goTransform.position = Vector3.zero;
            goTransform.eulerAngles = Vector3.zero;

            ret.Add(go);
        }
        return ret;
    }

    /// <summary>
    /// pos needs six values, world position in 0-2 and Euler angles in degrees in 3-5; scale needs
    /// three, applied as local scale.
    /// </summary>
    public static void SetSceneItemPos(GameObject go, float[] pos, float[] scale)
    {
        if (go == null)
        {
            return;
        }

        Transform transform = go.transform;
        transform.position = new Vector3(pos[0], pos[1], pos[2]);
        transform.eulerAngles = new Vector3(pos[3], pos[4], pos[5]);
        transform.localScale = new Vector3(scale[0], scale[1], scale[2]);
    }

    public static void RefreshMaterial(Transform root)
    {
    }

    /// <summary>
    /// Covers renderers on root and its active descendants, turning light probes on and shadow
    /// casting and receiving off.
    /// </summary>
    public static void UseLightProbe(Transform root)
    {
        if(root == null)
        {
            return;
        }

        Renderer[] renderers = root.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].useLightProbes = true;
            renderers[i].castShadows = false;
            renderers[i].receiveShadows = false;
        }
    }
}
