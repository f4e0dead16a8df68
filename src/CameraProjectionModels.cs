/*
 * Each frame after other updates, and also while editing, the main camera's projection is replaced
 * with an off-center perspective built from the scaled left/right/bottom/top bounds and the
 * camera's own clip planes; disabling the component puts Unity's default projection back.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraProjectionModels : MonoBehaviour
{
    public float offsetX = 0;
    public float offsetY = 0;
    public float left = -1;
    public float right = 1;
    public float top = 1;
    public float bottom = -1;
    public float scale = 0.1735f;
    public float offsetScale = 1;

    void OnDisable()
    {
        Camera cam = Camera.main;
        cam.ResetProjectionMatrix();
    }

    void LateUpdate()
    {
        Camera cam = Camera.main;
        // The bounds are multiplied by scale at the near plane; with the defaults the frustum
        // spans ±0.1735, so a 0.3 near plane gives a horizontal term of 0.6 / 0.347 ≈ 1.73.
        Matrix4x4 m = PerspectiveOffCenter(left * scale, right * scale, bottom * scale, top * scale, cam.nearClipPlane, cam.farClipPlane);
        cam.projectionMatrix = m;
    }

    Matrix4x4 PerspectiveOffCenter(float left, float right, float bottom, float top, float near, float far)
    {
        // offsetX and offsetY, weighted by offsetScale, are added to the diagonal scale terms, so
        // they change each axis's zoom rather than shifting the view.
        float x = 2.0F * near / (right - left) + offsetX * offsetScale;
        float y = 2.0F * near / (top - bottom) + offsetY * offsetScale;
        float a = (right + left) / (right - left);
        float b = (top + bottom) / (top - bottom);
        float c = -(far + near) / (far - near);
        float d = -(2.0F * far * near) / (far - near);
        float e = -1.0F;
        Matrix4x4 m = new Matrix4x4();
        m[0, 0] = x; m[0, 1] = 0; m[0, 2] = a; m[0, 3] = 0;
        m[1, 0] = 0; m[1, 1] = y; m[1, 2] = b; m[1, 3] = 0;
        m[2, 0] = 0; m[2, 1] = 0; m[2, 2] = c; m[2, 3] = d;
        m[3, 0] = 0; m[3, 1] = 0; m[3, 2] = e; m[3, 3] = 0;
        return m;
    }
}
