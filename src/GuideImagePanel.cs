/*
 * Builds a guide image with a title and body text when ResourceManager.LoadSprite passes the
 * guideTipBg sprite to MakeImage. The image goes under the canvas from GetCanvas. If there is no
 * canvas yet, it waits hidden under the root canvas, and Update reparents and shows it once the
 * canvas appears. Dispose destroys the image and clears both fields.
 */
using UnityEngine;
using UnityEngine.UI;

internal class GuideImagePanel : GuideStepBase {
    GameObject imageObj;
    Transform photoCanvas;
    protected override void Set() {
        ResourceManager.LoadSprite("Guide", "guideTipBg", MakeImage);
    }

    private void MakeImage(Sprite spr) {
        // Without an annotation nothing is built, so imageObj stays null and Update returns early.
        if (annotation == null)
            return;

        photoCanvas = GetCanvas();
        imageObj = new GameObject("imgGuide_" + annotation.GuideId);
        Image img = imageObj.AddComponent<Image>();
        ExtendFuncHelper.SetSprite(img, spr);
        CanvasGroup bg = imageObj.AddComponent<CanvasGroup>();
        // The CanvasGroup lets clicks pass through the panel and its texts to whatever lies
        // beneath.
        bg.blocksRaycasts = false;
        if (photoCanvas != null) {
            img.rectTransform.SetParent(photoCanvas, false);
        } else {
            imageObj.transform.SetParent(UIManager.m_rootCanvas, false);
            imageObj.TrySetActive(false);
        }
        img.SetNativeSize();
        img.rectTransform.anchorMin = annotation.AnchorMin;
        img.rectTransform.anchorMax = annotation.AnchorMax;
        img.rectTransform.anchoredPosition = new Vector2(annotation.Position.x, annotation.Position.y);
        var title = Util.CreateText(img.rectTransform, new Vector2 (0, -32), 18, new Color32 (180, 252, 255, 255));
        title.name = "txtTitle";
        // The title spans the full width along the top edge, at a height of 32.
        title.rectTransform.anchorMin = new Vector2 (0.0f, 1.0f);
        title.rectTransform.anchorMax = Vector2.one;
        title.rectTransform.sizeDelta = new Vector2 (0, 32);
        title.alignment = TextAnchor.MiddleCenter;
        title.text = annotation.Title;
        var content = Util.CreateText (img.rectTransform, new Vector2 (5, -5), 18);
        content.name = "txtContent";
        content.rectTransform.anchorMin = Vector2.zero;
        // From the bottom left, the body spans 98% of the width and 71% of the height, less 30 and
        // 10. For a 400x300 image that gives 362x203.
        content.rectTransform.anchorMax = new Vector2 (0.98f, 0.71f);
        content.rectTransform.sizeDelta = new Vector2 (-30, -10);
        content.alignment = TextAnchor.UpperLeft;
        content.fontSize = 20;
        content.text = annotation.Content;


    }
    protected override void Dispose() {
        if (imageObj != null)
            GameObject.Destroy(imageObj);
        imageObj = null;
        photoCanvas = null;
    }

    protected override void Update() {
        if (imageObj == null)
            return;
        // Runs only until a canvas is found; once the image is reparented, later frames skip this.
        if (photoCanvas == null) {
            photoCanvas = GetCanvas();
            if (photoCanvas != null) {
                imageObj.transform.SetParent(photoCanvas, false);
                imageObj.TrySetActive(true);
            }
        }
    }
}
