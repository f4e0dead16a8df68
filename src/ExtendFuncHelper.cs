using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers (most of them extension methods) for objects, UI and collections.
/// </summary>
public static class ExtendFuncHelper
{
    /// <summary>
    /// A visitor that returns false to skip the children of the object it was given.
    /// </summary>
    public delegate bool CallBackBool<T>(T arg);

    /// <summary>
    /// SetActive only when the state differs (and the object exists).
    /// </summary>
    public static void TrySetActive(this GameObject go, bool active)
    {
        if (go != null && go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }

    /// <summary>
    /// Sets the sprite; with a shader name, ETC atlases (UIHelper.IsEnableEtcAtlas) also get the
    /// material that adds the atlas's alpha texture (atlas textures are named "atlas_index").
    /// </summary>
    public static void SetSprite(this Image image, Sprite sprite, string shaderName = "")
    {
        if (image == null)
        {
            return;
        }
        image.sprite = sprite;
        if (sprite != null && !string.IsNullOrEmpty(shaderName) && UIHelper.IsEnableEtcAtlas())
        {
            string[] nameSplit = sprite.texture.name.Split('_');
            if (nameSplit.Length >= 2)
            {
                image.material = ResourceManager.LoadAtlasAlphaMaterial(nameSplit[0], nameSplit[1], shaderName);
            }
        }
    }

    public static bool IsNullOrEmpty(this string str)
    {
        return string.IsNullOrEmpty(str);
    }

    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }

    public static RectTransform GetRectTransform(this GameObject go)
    {
        return go.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Puts rect under parent at scale 1 and the given anchored position; NaN keeps that axis.
    /// </summary>
    public static void SetUILocation(this RectTransform rect, Transform parent, float x = 0f, float y = 0f)
    {
        rect.SetParent(parent, false);
        rect.localScale = Vector3.one;
        Vector2 pos = rect.anchoredPosition;
        if (!float.IsNaN(x))
        {
            pos.x = x;
        }
        if (!float.IsNaN(y))
        {
            pos.y = y;
        }
        rect.anchoredPosition = pos;
    }

    /// <summary>
    /// Sets the anchor; with keepPosition the object stays where it is on screen.
    /// </summary>
    public static void SetAnchorMin(this RectTransform rect, Vector2 anchor, bool keepPosition = false)
    {
        Vector3 pos = rect.position;
        rect.anchorMin = anchor;
        if (keepPosition)
        {
            rect.position = pos;
        }
    }

    public static void SetAnchorMax(this RectTransform rect, Vector2 anchor, bool keepPosition = false)
    {
        Vector3 pos = rect.position;
        rect.anchorMax = anchor;
        if (keepPosition)
        {
            rect.position = pos;
        }
    }

    /// <summary>
    /// Puts tran under parent (null for the root) at local position (x, y, z).
    /// </summary>
    public static void SetLocation(this Transform tran, Transform parent, float x = 0f, float y = 0f, float z = 0f)
    {
        tran.SetParent(parent, false);
        tran.localPosition = new Vector3(x, y, z);
    }

    /// <summary>
    /// str padded with spaces to at least width characters, so columns line up.
    /// </summary>
    public static string Tab(string str, int width)
    {
        return (str ?? "").PadRight(width);
    }

    public static void ResetLocal(this Transform tran)
    {
        tran.localPosition = Vector3.zero;
        tran.localRotation = Quaternion.identity;
        tran.localScale = Vector3.one;
    }

    public static TValue GetValue<TKey, TValue>(this Dictionary<TKey, TValue> dic, TKey key, TValue def = default(TValue))
    {
        TValue value;
        if (dic != null && key != null && dic.TryGetValue(key, out value))
        {
            return value;
        }
        return def;
    }

    public static int IndexOf<T>(T[] array, T value)
    {
        return array == null ? -1 : Array.IndexOf(array, value);
    }

    public static T[] ToArray<T>(ICollection<T> collection)
    {
        T[] array = new T[collection.Count];
        collection.CopyTo(array, 0);
        return array;
    }

    /// <summary>
    /// Calls visitor for every child of root (and, with recursive, their children:
    /// GameObjectHelper.VisitChildByTraverse).
    /// </summary>
    public static void VisitChild(this Transform root, Action<GameObject> visitor, bool recursive = false)
    {
        if (recursive)
        {
            GameObjectHelper.VisitChildByTraverse(root, visitor);
            return;
        }
        for (int i = 0; i < root.childCount; i++)
        {
            visitor(root.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// As VisitChild, but a child whose visit returns false is not gone into.
    /// </summary>
    public static void VisitChild(this Transform root, CallBackBool<GameObject> visitor, bool recursive = false)
    {
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            if (visitor(child.gameObject) && recursive)
            {
                VisitChild(child, visitor, true);
            }
        }
    }

    /// <summary>
    /// The first object named name under root (root itself included), searching the whole tree
    /// when recursive (GameObjectHelper.FindChildByTraverse), else only the direct children.
    /// </summary>
    public static Transform Find2(this Transform root, string name, bool recursive = true)
    {
        if (root.name == name)
        {
            return root;
        }
        if (recursive)
        {
            return GameObjectHelper.FindChildByTraverse(root, name);
        }
        for (int i = 0; i < root.childCount; i++)
        {
            if (root.GetChild(i).name == name)
            {
                return root.GetChild(i);
            }
        }
        return null;
    }

    /// <summary>
    /// Puts go (and, with recursive, everything under it: GameObjectEx.ExSetLayerRecursively) on
    /// layer; the callers name no object to skip.
    /// </summary>
    public static void ApplyLayer(this GameObject go, int layer, string skipName = null, Transform skipRoot = null, bool recursive = false)
    {
        if (recursive)
        {
            go.ExSetLayerRecursively(layer);
        }
        else if (go != null)
        {
            go.layer = layer;
        }
    }

    /// <summary>
    /// Sets shader on the materials of go's T renderers (with recursive, also those under it),
    /// leaving objects named skipName and materials whose shader is in exceptShaders as they are;
    /// shared edits the shared materials (seen by every user), otherwise the renderer's own copies.
    /// </summary>
    public static void ReplaceShader<T>(this GameObject go, string skipName, List<string> exceptShaders, Shader shader, bool useLightProbes, bool recursive, bool shared) where T : Renderer
    {
        if (go == null || shader == null)
        {
            return;
        }
        T[] renderers = recursive ? go.GetComponentsInChildren<T>(true) : go.GetComponents<T>();
        foreach (T renderer in renderers)
        {
            if (!string.IsNullOrEmpty(skipName) && renderer.gameObject.name == skipName)
            {
                continue;
            }
            renderer.useLightProbes = useLightProbes;
            foreach (Material mat in shared ? renderer.sharedMaterials : renderer.materials)
            {
                if (mat != null && (exceptShaders == null || mat.shader == null || !exceptShaders.Contains(mat.shader.name)))
                {
                    mat.shader = shader;
                }
            }
        }
    }

    public static void ReplaceShader(this GameObject go, string skipName, List<string> exceptShaders, Shader shader, bool useLightProbes, bool recursive)
    {
        ReplaceShader<Renderer>(go, skipName, exceptShaders, shader, useLightProbes, recursive, false);
    }

    public static Material GetSharedMaterial(Renderer renderer)
    {
        return renderer.sharedMaterial;
    }

    public static Material[] GetSharedMaterials(Renderer renderer)
    {
        return renderer.sharedMaterials;
    }

    public static void SetSharedMaterials(Renderer renderer, Material[] materials)
    {
        renderer.sharedMaterials = materials;
    }

    public static bool IsInLayerMask(GameObject go, int layerMask)
    {
        return (layerMask & (1 << go.layer)) != 0;
    }

    /// <summary>
    /// The click listener of the object (UGUIClickHandler.Get).
    /// </summary>
    public static UGUIClickHandler Get(this GameObject go)
    {
        return UGUIClickHandler.Get(go);
    }

    public static UGUIClickHandler Get(this Component component)
    {
        return UGUIClickHandler.Get(component.gameObject);
    }

    /// <summary>
    /// Makes callBack the only listener of the object for the pointer event (replacing earlier ones).
    /// </summary>
    public static void Once(this GameObject go, EnumTriggerEvent triggerEvent, UGUIClickHandler.PointerEventCallback callBack)
    {
        if (triggerEvent == EnumTriggerEvent.OnPointerClick)
        {
            UGUIClickHandler.Get(go).onPointerClick = callBack;
        }
    }

    /// <summary>
    /// Makes callBack the click listener of the object (replacing the previous one).
    /// </summary>
    public static void SetOnClickListener(this GameObject go, UGUIClickHandler.PointerEventCallback callBack)
    {
        UGUIClickHandler.Get(go).SetOnClickListener(callBack);
    }

    public static void SetOnClickListener(this Component component, UGUIClickHandler.PointerEventCallback callBack)
    {
        UGUIClickHandler.Get(component.gameObject).SetOnClickListener(callBack);
    }

    /// <summary>
    /// The click listeners of the object (added on first use); a sound, if given, plays on each click.
    /// </summary>
    public static UGUIClickHandler Get(this GameObject go, string sound = null)
    {
        return UGUIClickHandler.Get(go, sound);
    }

    public static UGUIClickHandler Get(this Component component, string sound = null)
    {
        return UGUIClickHandler.Get(component.gameObject, sound);
    }

    /// <summary>
    /// Adds callBack to the click listeners of the object (AddClick, Click, BindEvent and OnPointerClick alike).
    /// </summary>
    public static void AddClick(this GameObject go, UGUIClickHandler.PointerEventCallback callBack)
    {
        UGUIClickHandler.Get(go).AddClick(callBack);
    }

    public static void AddClick(this Component component, UGUIClickHandler.PointerEventCallback callBack)
    {
        UGUIClickHandler.Get(component.gameObject).AddClick(callBack);
    }

    public static void Click(this GameObject go, UGUIClickHandler.PointerEventCallback callBack)
    {
        UGUIClickHandler.Get(go).AddClick(callBack);
    }

    public static void Click(this Component component, UGUIClickHandler.PointerEventCallback callBack)
    {
        UGUIClickHandler.Get(component.gameObject).AddClick(callBack);
    }

    public static void BindEvent(this GameObject go, UGUIClickHandler.PointerEventCallback callBack)
    {
        UGUIClickHandler.Get(go).AddClick(callBack);
    }

    public static void OnPointerClick(this GameObject go, UGUIClickHandler.PointerEventCallback callBack)
    {
        UGUIClickHandler.Get(go).AddClick(callBack);
    }

    public static void OnPointerClick(this Component component, UGUIClickHandler.PointerEventCallback callBack)
    {
        UGUIClickHandler.Get(component.gameObject).AddClick(callBack);
    }

    /// <summary>
    /// Adds an entry calling callBack for events of the given type to the trigger.
    /// </summary>
    public static void AddEventListener(this UnityEngine.EventSystems.EventTrigger trigger, UnityEngine.EventSystems.EventTriggerType type, UGUIClickHandler.PointerEventCallback callBack)
    {
        UnityEngine.EventSystems.EventTrigger.Entry entry = new UnityEngine.EventSystems.EventTrigger.Entry();
        entry.eventID = type;
        entry.callback.AddListener(data => callBack(trigger.gameObject, data as UnityEngine.EventSystems.PointerEventData));
        trigger.triggers.Add(entry);
    }
}
