using UnityEngine;

/// <summary>
/// Tells whether the object's renderer is seen by a camera this moment.
/// </summary>
public class GameObjectIsView : MonoBehaviour
{
    public bool isRendering;

    void OnBecameVisible()
    {
        isRendering = true;
    }

    void OnBecameInvisible()
    {
        isRendering = false;
    }
}
