/*
 * Adds a child image named vipBgFrame the first time, or reactivates the existing one on later
 * calls, then resets its placement. Get returns this component, adding it to the object first if
 * it is absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoleIconVipBg : MonoBehaviour {
    public void SetVipInfo(int lv)
    {
        var vipGoName = "vipBgFrame";
        var vipBgFrame = base.gameObject.transform.Find(vipGoName);
        GameObject vipGo;
        Image image;
        if (vipBgFrame == null)
        {
            // The sprite and native size are set only when the child is created; later calls reuse
            // the child's Image as it is.
            vipGo = new GameObject(vipGoName);
            vipGo.transform.SetParent(base.gameObject.transform);

            image = vipGo.AddComponent<Image>();

            ExtendFuncHelper.SetSprite(image, ResourceManager.LoadSprite("Common", "partSubIcon"), "");
            image.SetNativeSize();
        }
        else
        {
            vipGo = vipBgFrame.gameObject;
            image = vipGo.GetComponent<Image>();
            base.gameObject.transform.Find(vipGoName).gameObject.TrySetActive(true);
        }

        // Reset on both paths, so the frame always ends at zero anchored position, unit scale and
        // no rotation.
        RectTransform rect = image.rectTransform;

        rect.anchoredPosition3D = Vector3.zero;
        rect.localScale = Vector3.one;
        
        image.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
    }

    public static UIRoleIconVipBg Get(GameObject go)
    {
        UIRoleIconVipBg vipIcon = go.GetComponent<UIRoleIconVipBg>();
        if (vipIcon == null)
        {
            vipIcon = go.AddComponent<UIRoleIconVipBg>();
        }

        return vipIcon;
    }
}
