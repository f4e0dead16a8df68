/*
 * A camera helper that also runs in edit mode, holding static routines that draw textured quads
 * into a render texture with immediate-mode GL. OnRenderImage only logs. Each drawing routine
 * makes the destination active, saves the GL matrices, sets a projection, draws once per material
 * pass with texture v flipped, and restores the matrices.
 */
namespace 졶 {
    using UnityEngine;
    using UnityEngine.Rendering;
    using UnityEngine.UI;

    [RequireComponent(typeof(Camera))]
    [ExecuteInEditMode]
    class RenderQuadHelper : MonoBehaviour {

        void OnRenderImage(RenderTexture source, RenderTexture destination) {
            Debug.Log("OnRenderImage in Helper called ...");
        }

        /// <summary>
        /// Draws a quad that fills the camera's view at the given distance, using the camera's own
        /// projection, so source appears as that camera would see it. The material needs a _MainTex
        /// property, and every pass is drawn.
        /// </summary>
        static void DrawFrustumQuad(float distance, RenderTexture source, RenderTexture dest, Material material, Camera camera) {
            // Leaves dest as the active render texture after returning.
            RenderTexture.active = dest;
            material.SetTexture ("_MainTex", source);

            bool invertY = true;
            // PushMatrix and PopMatrix bracket the identity and projection changes, so GL matrices
            // outside this call are left as they were.
            GL.PushMatrix ();
            GL.LoadIdentity ();
            GL.LoadProjectionMatrix (camera.projectionMatrix);

            // Compute projection parameters based on frustum height and aspect ratio
            float halfFov = camera.fieldOfView * 0.5f * Mathf.Deg2Rad;
            // cot is 1/tan(halfFov). For a 60 degree field of view, halfFov is 30 degrees and cot
            // ≈ 1.732.
            float cot = Mathf.Cos (halfFov) / Mathf.Sin (halfFov);
            float aspect = camera.aspect;
            // These are the frustum half-extents at unit depth. In the 60 degree example top ≈
            // 0.577, and with aspect 1.5, right ≈ 0.866.
            float left = aspect / -cot;
            float right = aspect / cot;
            float bottom = 1.0f / -cot;
            float top = 1.0f / cot;

            // Viewing frustum adjustment to account for camera scale and near clipping distance
            float scale = 1.0f;
            // Scaling by distance gives the extents at that depth. With distance 10 the example
            // yields top ≈ 5.77 and right ≈ 8.66.
            left *= distance * scale;
            right *= distance * scale;
            bottom *= distance * scale;
            top *= distance * scale;

            // With an identity modelview, view space looks down negative z, so the quad sits
            // distance units in front of the camera.
            float z = -distance;

            for (int pass = 0; pass < material.passCount; ++pass) {
                material.SetPass (pass);
                GL.Begin (GL.QUADS);

                float yBottom;
                float yTop;
                // invertY is set true above, so v runs from 1 at the bottom to 0 at the top,
                // flipping the texture vertically.
                if (invertY) {
                    yBottom = 1;
                    yTop = 0;
                }
                else {
                    yBottom = 0;
                    yTop = 1;
                }
                // Each TexCoord2 must come before the Vertex3 it belongs to. The corners go
                // bottom-left, bottom-right, top-right, top-left.
                GL.TexCoord2 (0.0f, yBottom);
                GL.Vertex3 (left, bottom, z);
                GL.TexCoord2 (1.0f, yBottom);
                GL.Vertex3 (right, bottom, z);
                GL.TexCoord2 (1.0f, yTop);
                GL.Vertex3 (right, top, z);
                GL.TexCoord2 (0.0f, yTop);
                GL.Vertex3 (left, top, z);
                GL.End();
            }
            GL.PopMatrix();
        }

        /// <summary>
        /// Draws a one-texel-wide bar along each of the four edges of dest in 0..1 orthographic
        /// coordinates. No texture is set here, so whatever the material already holds is sampled.
        /// </summary>
        static void DrawBorders(RenderTexture dest, Material material) {
            RenderTexture.active = dest;
            float x1;
            float x2;
            float y1;
            float y2;

            bool invertY = true;
            GL.PushMatrix ();
            GL.LoadOrtho();

            for (int pass = 0; pass < material.passCount; ++pass) {
                material.SetPass (pass);

                float yBottom;
                float yTop;
                if (invertY) {
                    yBottom = 1;
                    yTop = 0;
                }
                else {
                    yBottom = 0;
                    yTop = 1;
                }

                // Left bar
                x1 = 0.0f;
                // One pixel in normalized units; for a 512-wide target this is 1/512 ≈ 0.00195.
                x2 = 0.0f + 1.0f / (dest.width * 1.0f);
                y1 = 0.0f;
                y2 = 1.0f;
                // All four bars share one GL.Begin/End batch, giving 16 vertices per pass.
                GL.Begin (GL.QUADS);
                GL.TexCoord2 (0.0f, yBottom);  GL.Vertex3 (x1, y1, 0.1f);
                GL.TexCoord2 (1.0f, yBottom);  GL.Vertex3 (x2, y1, 0.1f);
                GL.TexCoord2 (1.0f, yTop);  GL.Vertex3 (x2, y2, 0.1f);
                GL.TexCoord2 (0.0f, yTop);  GL.Vertex3 (x1, y2, 0.1f);

                // Right bar
                x1 = 1.0f - 1.0f / (dest.width * 1.0f);
                x2 = 1.0f;
                y1 = 0.0f;
                y2 = 1.0f;
                GL.TexCoord2 (0.0f, yBottom);  GL.Vertex3 (x1, y1, 0.1f);
                GL.TexCoord2 (1.0f, yBottom);  GL.Vertex3 (x2, y1, 0.1f);
                GL.TexCoord2 (1.0f, yTop);  GL.Vertex3 (x2, y2, 0.1f);
                GL.TexCoord2 (0.0f, yTop);  GL.Vertex3 (x1, y2, 0.1f);

                // Bar along y = 0
                x1 = 0.0f;
                x2 = 1.0f;
                y1 = 0.0f;
                // Horizontal bars use the height for their thickness, so a 256-high target gives
                // 1/256 ≈ 0.0039.
                y2 = 0.0f + 1.0f / (dest.height * 1.0f);
                GL.TexCoord2 (0.0f, yBottom);  GL.Vertex3 (x1, y1, 0.1f);
                GL.TexCoord2 (1.0f, yBottom);  GL.Vertex3 (x2, y1, 0.1f);
                GL.TexCoord2 (1.0f, yTop);  GL.Vertex3 (x2, y2, 0.1f);
                GL.TexCoord2 (0.0f, yTop);  GL.Vertex3 (x1, y2, 0.1f);

                // Bar along y = 1
                x1 = 0.0f;
                x2 = 1.0f;
                y1 = 1.0f - 1.0f / (dest.height * 1.0f);
                y2 = 1.0f;
                GL.TexCoord2 (0.0f, yBottom);  GL.Vertex3 (x1, y1, 0.1f);
                GL.TexCoord2 (1.0f, yBottom);  GL.Vertex3 (x2, y1, 0.1f);
                GL.TexCoord2 (1.0f, yTop);  GL.Vertex3 (x2, y2, 0.1f);
                GL.TexCoord2 (0.0f, yTop);  GL.Vertex3 (x1, y2, 0.1f);
                GL.End();
            }

            GL.PopMatrix();
        }

        /// <summary>
        /// Draws source over the rectangle x1..x2, y1..y2 in dest's 0..1 space with (0,0) at the
        /// bottom left. For example, 0, 0.5, 0, 1 covers the left half.
        /// </summary>
        static void DrawQuad(float x1, float x2, float y1, float y2, RenderTexture source, RenderTexture dest, Material material) {
            RenderTexture.active = dest;
            material.SetTexture ("_MainTex", source);

            bool invertY = true;
            GL.PushMatrix ();
            GL.LoadOrtho();

            for (int pass = 0; pass < material.passCount; ++pass) {
                material.SetPass (pass);

                float yBottom;
                float yTop;
                if (invertY) {
                    yBottom = 1;
                    yTop = 0;
                }
                else {
                    yBottom = 0;
                    yTop = 1;
                }
                GL.Begin (GL.QUADS);
                GL.TexCoord2 (0.0f, yBottom);  GL.Vertex3 (x1, y1, 0.1f);
                GL.TexCoord2 (1.0f, yBottom);  GL.Vertex3 (x2, y1, 0.1f);
                GL.TexCoord2 (1.0f, yTop);  GL.Vertex3 (x2, y2, 0.1f);
                GL.TexCoord2 (0.0f, yTop);  GL.Vertex3 (x1, y2, 0.1f);
                GL.End();
            }

            GL.PopMatrix();
        }

    }

}
