using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI helpers: cloning UI prefabs and the ETC atlas rule (mobile atlases keep alpha in a
/// separate "AtlasAlpha/&lt;name&gt;_a" bundle).
/// </summary>
public static class UIHelper
{
    public static Object Instantiate(Object original)
    {
        if (original == null)
        {
            return null;
        }
        return Object.Instantiate(original);
    }

    public static T Instantiate<T>(T original) where T : Object
    {
        return Instantiate((Object)original) as T;
    }

    /// <summary>
    /// Shows sprite in an image object named name under parent, making the object on first use
    /// (go is kept by the caller). prop gives its size and scale; without one the image takes
    /// the sprite's size.
    /// </summary>
    public static void ShowSprite(ref GameObject go, string name, Sprite sprite, Vector2 pos, bool active, RectTransformProp prop, Transform parent, bool raycastTarget, Image.Type type, Image.FillMethod fillMethod = Image.FillMethod.Horizontal)
    {
        if (go == null)
        {
            go = new GameObject(name);
            go.AddComponent<RectTransform>().SetParent(parent, false);
            go.AddComponent<Image>();
        }
        Image image = go.GetComponent<Image>();
        image.sprite = sprite;
        image.type = type;
        image.fillMethod = fillMethod;
        image.raycastTarget = raycastTarget;
        RectTransform rect = go.GetComponent<RectTransform>();
        rect.anchoredPosition = pos;
        if (prop != null)
        {
            rect.sizeDelta = prop.size;
            rect.localScale = prop.scale;
        }
        else
        {
            image.SetNativeSize();
        }
        go.TrySetActive(active);
    }

    /// <summary>
    /// Shows msg in a text object under parent, making it on first use (go is kept by the
    /// caller); prop gives its font size and rect.
    /// </summary>
    public static void ShowText(ref GameObject go, string msg, bool active, Vector2 pos, TextProp prop, Transform parent, bool raycastTarget = true)
    {
        if (go == null)
        {
            go = new GameObject("Text");
            go.AddComponent<RectTransform>().SetParent(parent, false);
            Text newText = go.AddComponent<Text>();
            newText.font = ResourceManager.LoadFont();
            newText.alignment = TextAnchor.MiddleCenter;
        }
        Text text = go.GetComponent<Text>();
        text.text = msg;
        text.raycastTarget = raycastTarget;
        RectTransform rect = go.GetComponent<RectTransform>();
        rect.anchoredPosition = pos;
        if (prop != null)
        {
            if (prop.fontSize > 0)
            {
                text.fontSize = prop.fontSize;
            }
            if (prop.rect != null)
            {
                rect.sizeDelta = prop.rect.size;
                rect.localScale = prop.rect.scale;
            }
        }
        go.TrySetActive(active);
    }

    /// <summary>
    /// Mobile builds use ETC atlases, whose alpha comes from a separate texture.
    /// </summary>
    public static bool IsEnableEtcAtlas()
    {
        return Driver.isMobilePlatform;
    }

    /// <summary>
    /// "Atlas/Name" gives "AtlasAlpha/Name_a"; any other path gives null.
    /// </summary>
    public static string TryGetAtlasAlphaPath(string path)
    {
        const string atlasPrefix = "Atlas/";
        if (string.IsNullOrEmpty(path) || !path.StartsWith(atlasPrefix))
        {
            return null;
        }
        return "AtlasAlpha/" + path.Substring(atlasPrefix.Length) + "_a";
    }
}
