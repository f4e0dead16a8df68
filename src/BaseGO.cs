/*
 * Wraps a GameObject for code that is not a MonoBehaviour, caching its Transform and RectTransform
 * and forwarding activation, parenting and sibling order to them.
 */
using UnityEngine;

public class BaseGO
{
    public GameObject gameObject;
    public Transform transform;
    public RectTransform rectTransform;

    public BaseGO(GameObject go)
    {
        gameObject = go;
        transform = go.transform;
        rectTransform = transform.GetComponent<RectTransform>();
        // Init is virtual and called from this base constructor, so an override runs before the
        // body of the derived constructor has set any of its own state.
        Init();
    }

    public virtual bool activeSelf
    {
        get
        {
            return gameObject.activeSelf;
        }
    }

    public virtual bool activeInHierarchy
    {
        get
        {
            return gameObject.activeInHierarchy;
        }
    }

    protected virtual void Init()
    {
    }

    public virtual void SetActive(bool isActive)
    {
        gameObject.TrySetActive(isActive);
    }


    public virtual void SetParent(Transform parent, bool worldPositionStays = false)
    {
        transform.SetParent(parent, worldPositionStays);
    }

    public void SetAsLastSibling()
    {
        transform.SetAsLastSibling();
    }
    public void SetAsFirstSibling()
    {
        transform.SetAsFirstSibling();
    }
}
