/// <summary>
/// 类型: 小提示面板
/// 决定小提示显示范围的锚点属性，anchorMin和anchorMax
/// 参考文档: https://docs.unity3d.com/cn/current/Manual/UIBasicLayout.html
/// 需要注意格式问题：如换行和字体
/// </summary>
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a small tip box with one text once the guideSmallPanelBg sprite reaches MakeImage. Unlike
/// GuideImagePanel, it has no title and adds no CanvasGroup to let clicks through.
/// </summary>
internal class GuideTipPanel : GuideStepBase {
    GameObject imageObj;
    Transform photoCanvas;
    protected override void Set() {
        ResourceManager.LoadSprite("Guide", "guideSmallPanelBg", MakeImage);
    }

    private void MakeImage(Sprite spr) {
        // Without an annotation nothing is built, so imageObj stays null and Update and Dispose do
        // nothing.
        if (annotation == null)
            return;

        photoCanvas = GetCanvas();
        imageObj = new GameObject("imgGuide_" + annotation.GuideId);
        Image img = imageObj.AddComponent<Image>();
        ExtendFuncHelper.SetSprite(img, spr);
        if (photoCanvas != null) {
            img.rectTransform.SetParent(photoCanvas, false);
        } else {
            imageObj.transform.SetParent(UIManager.m_rootCanvas, false);
            // Kept hidden under the root canvas until Update finds the step's canvas, reparents it
            // and shows it.
            imageObj.TrySetActive(false);
        }
        img.SetNativeSize();
        img.rectTransform.anchorMin = annotation.AnchorMin;
        img.rectTransform.anchorMax = annotation.AnchorMax;
        img.rectTransform.anchoredPosition = new Vector2(annotation.Position.x, annotation.Position.y);
        var content = Util.CreateText (img.rectTransform, new Vector2 (80, -20), 20);
        content.name = "txtContent";
        content.rectTransform.anchorMin = Vector2.zero;
        content.rectTransform.anchorMax = Vector2.one;
        // With anchors spanning the whole box, the text is the box size plus sizeDelta, so a
        // 500x250 box leaves 301x149.
        content.rectTransform.sizeDelta = new Vector2 (-199, -101);
        content.alignment = TextAnchor.MiddleLeft;
        // Each two-character backslash and n sequence becomes a newline.
        content.text = annotation.Content.Replace("\\n", "\n");


    }
    protected override void Dispose() {
        if (imageObj != null)
            GameObject.Destroy(imageObj);
        // With imageObj null, later Update calls return at once instead of touching the destroyed
        // object.
        imageObj = null;
        photoCanvas = null;
    }

    protected override void Update() {
        if (imageObj == null)
            return;
        // Runs only until a canvas is found; once the box is reparented, later frames skip this.
        if (photoCanvas == null) {
            photoCanvas = GetCanvas();
            if (photoCanvas != null) {
                imageObj.transform.SetParent(photoCanvas, false);
                imageObj.TrySetActive(true);
            }
        }
    }
}
