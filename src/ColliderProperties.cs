/*
 * Treats a collider as sliding only when both slide values are positive, and logs an error at
 * start if the object has no Collider.
 */
using UnityEngine;

public class ColliderProperties : MonoBehaviour
{
    public float slideAngle;
    public float slideSpeed;

    public bool isSlideCollider()
    {
        return slideAngle > 0 && slideSpeed > 0;
    }	

    void Start ()
    {
        if (GetComponent<Collider>() == null)
        {
            Logger.Error("错误，该对象没有 Collider：" + gameObject);
        }
	}
}
