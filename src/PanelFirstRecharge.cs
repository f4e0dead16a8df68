/*
 * Shows the first-recharge offer, with a 3D weapon model drawn live into a UI image. Init creates
 * a perspective camera far out at x = m_rotationCenter that renders into the WeaponTexture render
 * texture. UpdateMode loads the model of one fixed weapon skin, places it in front of that camera
 * and swaps its materials. Update swings the model back and forth each frame. The camera and the
 * model are deactivated on hide and reactivated on show. The close button only hides the panel,
 * and the recharge button also opens the recharge view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelFirstRecharge : BasePanel
{
    GameObject m_goRenderTexture;
    Camera  m_weaponCamera;
    Transform m_tranWeapon;

    string m_lastWeaponModeName;

    float m_rotationCenter = 3000.12f;         //用一个不会撞到别的物件的值作为初始值，赋值为0会导致围绕原点旋转时与其它物件同角度
    int m_rotateDir = 1;                                //1: right, -1:left;

    UIEffect m_effect;

    public PanelFirstRecharge()
        : base()
    {
        SetPanelPrefabPath("UI/RechargeGift/PanelFirstRecharge");
        AddPreLoadRes("UI/RechargeGift/PanelFirstRecharge", EResType.UI);
        AddPreLoadRes("UI/Strengthen/WeaponTexture", EResType.RenderTexture);
        AddPreLoadRes("Materials/mat_tujian_weapon", EResType.Material);
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("Atlas/RechargeGift", EResType.Atlas);
    }

    public override void Init()
    {
        m_goRenderTexture = m_tran.Find("weaponImage").gameObject;

        //初始化道具的举着的道具
        m_weaponCamera = new GameObject("WeaponCamera").AddComponent<Camera>();
        // The camera is perspective with a 35 degree field of view, so the orthographic size set
        // next has no effect on its projection. The 5 unit far plane keeps anything beyond the
        // model out of the texture.
        m_weaponCamera.orthographic = false;
        m_weaponCamera.orthographicSize = 0.51f;
        m_weaponCamera.fieldOfView = 35;
        m_weaponCamera.farClipPlane = 5;
        m_weaponCamera.targetTexture = ResourceManager.LoadRenderTexture("UI/Strengthen/WeaponTexture");
        // The camera sits 1.4 units along z from the rotation point and is turned 180 degrees
        // about y, so it looks back toward the model placed at x 3000 by UpdateMode.
        ExtendFuncHelper.SetLocation(m_weaponCamera.transform, null, m_rotationCenter, 0, 1.4f);
        m_weaponCamera.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
    }

    public override void Update()
    {
        if (m_tranWeapon != null) {
            float curAngle = m_tranWeapon.localRotation.eulerAngles.y;
            // The yaw is kept roughly between 60 and 120 degrees: once it leaves that band, the
            // direction flips and the model swings back.
            if (curAngle > 120 || curAngle < 60) {
                m_rotateDir *= -1;
            }
            // The model turns 5 degrees per second about a vertical axis through
            // (m_rotationCenter, 0, 0).
            m_tranWeapon.RotateAround(new Vector3(m_rotationCenter, 0, 0), Vector3.up * m_rotateDir, Time.deltaTime * 5);
        }
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("close")).onClick = OnClkClose;
        UGUIClickHandler.Get(m_tran.Find("btn_recharge")).onClick = OnClkRecharge;
    }

    public override void OnShow()
    {
        // UpdateMode runs first, so a newly loaded model arrives from its callback already active.
        // The activation calls after it then bring back the camera and the existing model that
        // OnHide switched off.
        UpdateMode();
        if (m_weaponCamera) {
            ExtendFuncHelper.TrySetActive(m_weaponCamera.gameObject, true);
        }
        if (m_tranWeapon) {
            ExtendFuncHelper.TrySetActive(m_tranWeapon.gameObject, true);
        }
    }

    public override void OnHide()
    {
        if (m_effect != null) {
            m_effect.Destroy();
            m_effect = null;
        }
        if (m_weaponCamera) {
            ExtendFuncHelper.TrySetActive(m_weaponCamera.gameObject, false);
        }
        if (m_tranWeapon) {
            ExtendFuncHelper.TrySetActive(m_tranWeapon.gameObject, false);
        }
    }

    public override void OnBack()
    { }

    public override void OnDestroy()
    { }

    protected void OnClkClose(GameObject target, PointerEventData eventData)
    {
        HidePanel();
    }

    protected void OnClkRecharge(GameObject target, PointerEventData eventData)
    {
        HidePanel();
        PanelRechargeMember.OpenView(PanelRechargeMember.VIEW_RECHARGE);
    }

    /// <summary>
    /// 立即刷新武器的显示
    /// </summary>
    void UpdateMode()
    {
        // The skin entry is looked up by the fixed id 1004. If it is missing, nothing is loaded or
        // shown.
        ConfigItemWeaponSkinLine weaponSkinItem1 = ItemDataManager.GetItemWeapon(1004);
        if (weaponSkinItem1 != null) {
            // The model is reloaded only when the skin's model name differs from the last one
            // loaded. Otherwise the existing model is reused and only the render-texture image is
            // switched on.
            if (m_lastWeaponModeName != weaponSkinItem1.MPModel) {
                m_lastWeaponModeName = weaponSkinItem1.MPModel;
                string relativePath = "Weapons/" + m_lastWeaponModeName;
                ResourceManager.LoadModel(relativePath, delegate (GameObject go) {
                    // If the panel's GameObject was destroyed before the async load finished, the
                    // new model is destroyed and nothing else is touched.
                    if (!m_go) {
                        GameObject.Destroy(go);
                        return;
                    }

                    if (m_tranWeapon) {
                        // DestroyImmediate removes the old model in the same frame, so it never
                        // renders next to the new one.
                        GameObject.DestroyImmediate(m_tranWeapon.gameObject);
                    }
                    ExtendFuncHelper.TrySetActive(m_goRenderTexture, true);

                    m_tranWeapon = go.transform;
                    // The model sits 0.12 units short of the rotation point and starts at yaw 90,
                    // the middle of the swing band in Update.
                    m_tranWeapon.localPosition = new Vector3(3000f, 0, 0);
                    m_tranWeapon.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));

                    ExtendFuncHelper.CallBackBool<GameObject> childVistor = delegate (GameObject child) {
                        string name = child.name.ToLower();
                        // Children whose names start with "effect" return false and keep their own
                        // materials.
                        if (name.ToLower().StartsWith("effect")) {
                            return false;
                        }
                        Renderer renderer = child.GetComponent<Renderer>();
                        if (renderer != null) {
                            // The texture is read from the shared material before the swap, so the
                            // replacement material still shows the weapon's own texture.
                            Texture tex0 = renderer.sharedMaterial.mainTexture;
                            // The crystal material is chosen from the root model's name, matched
                            // ignoring case, so every child of a crystal model gets it.
                            if (m_tranWeapon.name.IndexOf("Crystal", StringComparison.CurrentCultureIgnoreCase) != -1) {
                                renderer.material = ResourceManager.LoadMaterial("mat_tujian_weapon_crystal");
                            } else {
                                renderer.material = ResourceManager.LoadMaterial("mat_tujian_weapon");
                            }
                            renderer.material.mainTexture = tex0;
                        }
                        return true;
                    };
                    ExtendFuncHelper.VisitChild(m_tranWeapon, childVistor, true);
                }, true);
            } else {
                if (m_goRenderTexture) {
                    ExtendFuncHelper.TrySetActive(m_goRenderTexture, true);
                }
            }
        }
    }     
}
