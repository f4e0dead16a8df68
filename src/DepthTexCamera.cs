/*
 * On start, sets the depth texture mode of a camera on this object, if there is one.
 */
using UnityEngine;

public class DepthTexCamera : MonoBehaviour
{
    public DepthTextureMode depthTextureMode = DepthTextureMode.Depth;

    void Start()
    {
        Camera cam = this.GetComponent<Camera>();
        if (cam != null)
        {
            cam.depthTextureMode = depthTextureMode;
        }
    }
}
