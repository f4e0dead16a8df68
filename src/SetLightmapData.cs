/*
 * When enabled, applies one lightmap index and scale-offset to every Renderer found on this object
 * and its children.
 */
using UnityEngine;

public class SetLightmapData : MonoBehaviour
{
    public int lightmapIndex;
    public Vector4 lightmapScaleOffset = Vector4.zero;

    public void Start()
    {
    }

    public void OnEnable()
    {
        Set();
    }

    void Set()
    {
        var children = GetComponentsInChildren<Renderer>();
        foreach (var child in children)
        {
            child.lightmapIndex = lightmapIndex;
            child.lightmapScaleOffset = lightmapScaleOffset;
        }
    }
}
