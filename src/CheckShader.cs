/*
 * Renders this object's camera into a 512x512 texture and, about every 9 seconds of level time,
 * takes the next qualifying enemy hero in the returned list. It copies that hero's first renderer
 * material's shader onto two child test renderers. It then pulls the next check to about 1 second
 * later, and that check reads the texture back and tests six fixed pixels for red or black. The
 * first wrong pixel is logged as an error and sent to the server with an error code through 졶.my.
 * heroIndex keeps its place between passes, so heroes are taken in turn.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CheckShader : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it; it is set in Start from this object's Camera.
    /// </summary>
    private static Camera checkCamera;
    private Texture2D readbackTexture;
    private RenderTexture renderTarget;
    private Color referenceColor;
    private Texture referenceTexture;
    private Material markerMaterial;
    private Material enemyMaterial;
    private int heroIndex;
    private Renderer zWriteTestRenderer;
    private Renderer cullTestRenderer;
    private float lastCheckTime;

    public static CheckShader singleton;
    private bool pendingVerify;

    void Awake()
    {
        // The last instance to wake becomes the singleton, and OnDestroy clears it.
        singleton = this; 
    }

    public bool IsActive()
    {
        // True only when this object and each direct child are active in the hierarchy;
        // grandchildren are not checked.
        var isActive = gameObject.activeInHierarchy;
        for (int i = 0; i < transform.childCount; ++i)
            isActive = isActive && transform.GetChild(i).gameObject.activeInHierarchy;

        return isActive;
    }

    void Start()
    {
        checkCamera = GetComponent<Camera>();
        // It has a 16-bit depth buffer, and readbackTexture is given the same size so ReadPixels
        // can copy the whole target.
        renderTarget = new RenderTexture(512, 512, 16);
        readbackTexture = new Texture2D(renderTarget.width, renderTarget.height);
        checkCamera.targetTexture = renderTarget;
        // Takes the first MeshRenderer found on this object or its children; Renderer.material
        // gives that renderer its own material instance.
        markerMaterial = gameObject.GetComponentInChildren<MeshRenderer>().material;
        markerMaterial.SetInt("_FuckKC", 0);
        // Both named children must exist, or GetComponent on the null result throws and the rest
        // of Start does not run.
        zWriteTestRenderer = transform.Find("CheckZWriteRoleTest").GetComponent<Renderer>();
        cullTestRenderer = transform.Find("CheckCullRoleTest").GetComponent<Renderer>();
        Debug.LogWarning("CheckShader SetInt " + markerMaterial.GetInt("_FuckKC"));
        heroIndex = 0;
    }

    void OnDestroy()
    {
        Destroy(readbackTexture);
        Destroy(renderTarget);
        singleton = null;
    }

    public void CheckShaderTest(bool isShow)
    {
        // Shown true sends the camera to the screen; false renders it back into the texture that
        // the check reads.
        if (singleton.GetComponent<Camera>() != null)
        {
            if (isShow)
            {
                singleton.GetComponent<Camera>().targetTexture = null;
            }
            else
            {
                singleton.GetComponent<Camera>().targetTexture = renderTarget;
            }
        }
        Debug.LogWarning("CheckShaderTest " + markerMaterial.GetInt("_FuckKC"));
    }

    void Update()
    {
        Check();
    }

    void Check()
    {
        // Runs at most once per 9 seconds of level time.
        if (Time.timeSinceLevelLoad - lastCheckTime < 9f)
        {
            return;
        }
        lastCheckTime = Time.timeSinceLevelLoad;
        // The verify pass clears the flag and returns, so the next pass looks for a hero again.
        if (pendingVerify)
        {
            pendingVerify = false;
            this.VerifyPixels();
            return;
        }
        // Skips until the render texture exists on the GPU, since reading it earlier would give
        // nothing useful.
        if (!renderTarget.IsCreated())
        {
            return;
        }
        if (HeroMain.singleton != null)
        {
            List<HeroBase> bases = global::졶.젗.졒졆.졁();
            while (heroIndex < bases.Count)
            {
                HeroBase hero = bases[heroIndex];

                // The index moves past the hero before the test, so a matched hero is not picked
                // again on the next pass.
                heroIndex++;
                if (hero != null && hero is HeroOther && !hero.isAI && hero.isEnemy && !hero.isFV && hero.modelUnit != null && !hero.modelUnit.canESP && hero.modelUnit.smr != null && hero.modelUnit.smr.Count > 0)
                {
                    enemyMaterial = hero.modelUnit.smr[0].material;
                    if (enemyMaterial != null)
                    {
                        zWriteTestRenderer.material.shader = enemyMaterial.shader;
                        cullTestRenderer.material.shader = enemyMaterial.shader;
                        pendingVerify = true;
                        // Moves the timer back so the verify pass comes 1 second later, not 9: a
                        // check at 90 stores 82, and 91 - 82 reaches 9.
                        lastCheckTime -= 8f;
                    }
                    if (heroIndex == bases.Count)
                    {
                        // Wraps to the start when the matched hero was the last in the list.
                        heroIndex = 0;
                    }
                    return; 
                }
            }
            // No hero matched this pass, so the next search starts from the first entry.
            heroIndex = 0;
        }
    }

    void VerifyPixels()
    {
        // ReadPixels reads from RenderTexture.active, so the active target is swapped in and then
        // restored for other rendering.
        var current = RenderTexture.active;
        RenderTexture.active = renderTarget;
        readbackTexture.ReadPixels(new Rect(0, 0, readbackTexture.width, readbackTexture.height), 0, 0);
        // For 512: leftX=168 and rightX=344. Rows are 426 and 256, and the lower pair is sampled at
        // x=86 and x=426 on row 85.
        int leftX = readbackTexture.width / 4 + 40;
        int rightX = readbackTexture.width - leftX;
        Color pixel = readbackTexture.GetPixel(leftX, readbackTexture.height * 5 / 6);
        Color pixel2 = readbackTexture.GetPixel(rightX, readbackTexture.height * 5 / 6);
        Color pixel3 = readbackTexture.GetPixel(leftX, readbackTexture.height / 2);
        Color pixel4 = readbackTexture.GetPixel(rightX, readbackTexture.height / 2);
        Color pixel5 = readbackTexture.GetPixel(readbackTexture.width / 8 + 22, readbackTexture.height / 6);
        Color pixel6 = readbackTexture.GetPixel(readbackTexture.width - (readbackTexture.width / 8 + 22), readbackTexture.height / 6);
        RenderTexture.active = current;
        // Checks run in a fixed order, and the first failure reports and stops. The upper and
        // middle pairs must be red, and the lower pair must be black.
        if (pixel != Color.red)
        {
            global::졶.졶.my(AntiCheatErrorCode.ErrorCode_CheckShader_ROLE_ZWRITE, "ZO!!!", false, false);
            return;
        }
        if (pixel2 != Color.red)
        {
            global::졶.졶.my(AntiCheatErrorCode.ErrorCode_CheckShader_ROLE_CULL, "CULL!!!", false, false);
            return;
        }
        if (pixel4 != Color.red)
        {
            global::졶.졶.my(AntiCheatErrorCode.ErrorCode_CheckShader_ROLE_CULL, "ROLE CULL!!!", false, false);
            return;
        }
        if (pixel3 != Color.red)
        {
            global::졶.졶.my(AntiCheatErrorCode.ErrorCode_CheckShader_ROLE_ZWRITE, "ROLE ZWRITE!!!", false, false);
            return;
        }
        if (pixel6 != Color.black)
        {
            // Both test renderers were given the enemy shader, so either shader name reported here
            // is the same. The last flag is true, so the sent flag value is 2.
            global::졶.졶.my(AntiCheatErrorCode.ErrorCode_CheckShader_ROLE_CULL, "ROLE TEST CULL! shader:" + zWriteTestRenderer.material.shader.name, false, true);
            return;
        }
        if (pixel5 != Color.black)
        {
            global::졶.졶.my(AntiCheatErrorCode.ErrorCode_CheckShader_ROLE_ZWRITE, "ROLE TEST ZWRITE! shader:" + cullTestRenderer.material.shader.name, false, true);
        }
    }
}
