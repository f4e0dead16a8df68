/*
 * Editor-time repair that reassigns each material's shader to the shader found under the same
 * name, so materials shown with the error shader after a package import are bound again. The
 * parameterless RefreshShaders walks the roots of every loaded scene, then the skybox and the
 * active terrain material. The GameObject overload gathers materials from renderers and UI Images
 * beneath the object. The Material overload does the actual reassignment.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class FixBugUtil
{
    /// <summary>
    /// 修复unity编辑器下
    /// 1.导入 unitypackage 文件后，场景中某些材质显示成 error shader，选中场景中的object，然后灯光烘培就好
    /// </summary>
    public static void RefreshShaders()
    {
        {
            // 1. 刷新场景中的所有 Object的shader
            int count = SceneManager.sceneCount;
            // Loops over every loaded scene, not only the active one.
            for (int i = 0; i < count; i++)
            {
                Scene scene = SceneManager.GetSceneAt(i);
                GameObject[] roots = scene.GetRootGameObjects();
                for (int j = 0, jn = roots.Length; j < jn; j++)
                {
                    RefreshShaders(roots[j]);
                }
            }
        }
        // 2. 刷新天空球的shader
        RefreshShaders(RenderSettings.skybox);

        // 3. 刷新地形材质
        if (Terrain.activeTerrain != null)
        {
            RefreshShaders(Terrain.activeTerrain.materialTemplate);
        }
    }
    public static void RefreshShaders(GameObject go)
    {
        // Only this overload checks for the editor. The skybox and terrain materials go straight
        // to the Material overload, so they are refreshed in player builds as well.
        if (!Application.isEditor)
        {
            return;
        }

        List<Material> drityLst = new List<Material>();
        // 1. 刷新众多渲染器使用的 shader
        Renderer[] rderLst = go.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < rderLst.Length; i++)
        {
            // Inactive children are included by the true argument above. sharedMaterials can hold
            // null slots; these are kept here and skipped by the Material overload's null check.
            Material[] mats = rderLst[i].sharedMaterials;
            if (mats != null)
            {
                drityLst.AddRange(mats);
            }
            else
            {
                // Falls back to the per-instance materials only when sharedMaterials is null.
                mats = rderLst[i].materials;
                if (mats != null)
                {
                    drityLst.AddRange(mats);
                }
            }
        }
        // 2. 刷新UI元素使用的shader
        Image[] ar = go.GetComponentsInChildren<Image>(true);
        for (int i = 0, n = ar.Length; i < n; i++)
        {
            Material mat = ar[i].material;
            if (mat != null)
            {
                drityLst.Add(mat);
            }
        }
        for (int i = 0; i < drityLst.Count; i++)
        {
            RefreshShaders(drityLst[i]);
        }
    }
    /// <summary>
    /// 刷新指定材质对象的shader
    /// </summary>
    public static void RefreshShaders(Material mat)
    {
        if (mat != null)
        {
            string name = mat.shader.name;
            // Looks the shader up by the material's own shader name. When nothing is found, the
            // material keeps its current shader.
            Shader sdr = Shader.Find(name);
            if (sdr != null)
            {
                mat.shader = sdr;
            }
        }
    }

    /// <summary>什么也不做</summary>
    public static void DoNothing(params object[] args) { }
}
