/*
 * Makes a hierarchy's outlines blink. Init caches every child material that has _OutlineColor,
 * along with its original value. Run(true) starts Update switching between grey and cyan every
 * tenth frame, and Run(false) writes the cached originals back. Release and OnEnable drop the
 * cache, so the materials are collected again on the next run.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorFade : MonoBehaviour
{
    List<Material> matCache = new List<Material>();
    List<Vector4> colorCache = new List<Vector4>();

    bool mbRun = false;
    bool mbInit = false;

    bool bColorChanged = true;

    public void Init()
    {
        matCache.Clear();
        colorCache.Clear();

        List<Renderer> resultList = new List<Renderer>();
        GameObjectHelper.GetComponentsByTraverse<Renderer>(transform, ref resultList);

        for (int i = 0; i < resultList.Count; i++)
        {
            // Renderer.material gives each renderer its own material instance. Only materials with
            // an _OutlineColor property that are not already listed are kept, and colorCache stays
            // index-aligned with matCache.
            Material material = resultList[i].material;
            if (matCache.IndexOf(material) == -1 && material.HasProperty("_OutlineColor"))
            {
                colorCache.Add(material.GetVector("_OutlineColor"));
                matCache.Add(material);
            }
        }

        mbInit = true;
    }

    public void Run(bool bValue)
    {
        if (mbRun == bValue)
            return;

        // Restarting the counter makes the first colour switch land on the tenth Update after a
        // start.
        countDown = 0;

        if (bValue)
        {
            if (!mbInit)
                Init();

            mbRun = true;
        }
        else
        {
            mbRun = false;
            for (int i = 0; i < matCache.Count; i++)
            {
                Vector4 clolor = colorCache[i];
                matCache[i].SetVector("_OutlineColor", clolor);
            }
        }
    }

    int countDown = 0;
    void Update()
    {
        if (!mbRun)
            return;

        if (!mbInit)
            return;

        ++countDown;
        if (countDown % 10 == 0)
        {
            for (int i = 0; i < matCache.Count; i++)
            {
                matCache[i].SetVector("_OutlineColor", bColorChanged ? Color.grey : Color.cyan);
            }

            bColorChanged = !bColorChanged;
        }
    }

    public void Release()
    {
        if (mbInit)
        {
            Run(false);
            matCache.Clear();
            colorCache.Clear();

            mbInit = false;
        }
    }

    void OnEnable()
    {
        if (mbRun)
            return;

        Release();
        mbRun = false;
        mbInit = false;
    }
}
