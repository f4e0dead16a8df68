/*
 * Sets up a preview of a player model holding a weapon, mounted on this object's Camera. On Awake
 * it registers itself as the shared instance, resets its state and calls Init, which loads the
 * "arm" player model and then the "m4a1" weapon. SetPlayModelData instantiates the player prefab,
 * creates slot objects under its hand bones and parents the model to the camera at a fixed offset.
 * SetWeaponModel instantiates the weapon, passes its Animation to the FPSAnimation helper and
 * hangs it on the right-hand slot through AttachToPlayer and SetParent. Because of this, the
 * player model must load first; if the slot is still null, the weapon is left unparented where
 * Instantiate put it.
 */
using UnityEngine;
using System.IO;


public class PreviewSceneUI : MonoBehaviour {
    public static PreviewSceneUI singleton;
    public string[] allRoles;
    private GameObject m_playerModel = null;
    private string m_curPlayModelPath;
    private Animator m_Ani = null;
    private int m_curWeaponId;
    private GameObject m_curWeaponModel = null;

    //For camera weapon
    private GameObject m_curCameraWeaponModel;

    //skin_xshotgun_soul/Mesh_xshotgun_rPlatform/Bip_RightHandCenter
    private Transform m_slotLeft; //root -> skin_xm14_evil
    /// <summary>
    /// Right-hand slot that SetPlayModelData creates under Bip_RightHandCenter; AttachToPlayer
    /// parents every weapon here, so it stays null if that bone is missing.
    /// </summary>
    private Transform m_slotRight; //root -> skin_R1897_draw

    /// <summary>
    /// The weapon's b_root child, found by name in SetWeaponModel and passed to SetParent along
    /// with the weapon.
    /// </summary>
    private Transform m_weaponRoot;     //root -> skin_R1897_draw/b_root


    private FPSAnimation m_fpsAnim;




    // Use this for initialization
    void Awake() {
        // A second instance logs an error but still replaces the shared reference, so the newest
        // instance wins.
        if (singleton != null)
            Logger.Error("PreviewScene is singleton!");
        singleton = this;
		//------------------ 修改数据 -------------------------
		m_playerModel = null;
		m_Ani = null;
		m_curWeaponModel = null;
		//--------------------------------------------------
		m_curPlayModelPath = "";
		m_curWeaponId = -1;

        // Created before Init because SetWeaponModel hands the loaded weapon's Animation to it.
        m_fpsAnim = new FPSAnimation();

		Init();
    }


	void OnGUI()
	{
		// GetStyle returns the skin's own Label style, so these settings also apply to other
		// Labels drawn with this skin afterwards.
		GUIStyle guiStyle = GUI.skin.GetStyle ("Label");
		guiStyle.alignment = TextAnchor.UpperCenter;
		guiStyle.fontSize = 30;
		guiStyle.normal.textColor = Color.green;

		// A 30x30 box centred on the screen, with its top-left corner half a box up and left of
		// the centre, e.g. (945, 525) on a 1920x1080 screen.
		Rect rect = new Rect (Screen.width/2-15, Screen.height/2-15, 30, 30);
		GUI.Label (rect, "10",guiStyle);
	}

    public void Init() {
        SetPlayModelData("arm");
        SetWeaponModel("m4a1");
    }

    void InitialRoles() {
        // Relative path, resolved against the process working directory rather than through
        // Resources.
        DirectoryInfo dir = new DirectoryInfo("Assets/Resources/Roles/");
        FileInfo[] fileInfo = dir.GetFiles("*.prefab", SearchOption.TopDirectoryOnly);

        allRoles = new string[fileInfo.Length];
        for(int i = 0; i < fileInfo.Length; i++)
        {
            // Keeps the text before the first dot, e.g. "arm.prefab" gives "arm", while
            // "a.b.prefab" gives only "a".
            allRoles[i] = fileInfo[i].Name.Substring(0, fileInfo[i].Name.IndexOf('.'));
        }
    }

    void SetPlayModelData(string path) {
        // Empty paths and a repeat of the current path are ignored, so calling again with the same
        // name does not rebuild the model.
        if (string.IsNullOrEmpty(path) || m_curPlayModelPath == path) return;

        m_curPlayModelPath = path;
        UnityEngine.Object prefab = Resources.Load(PathHelper.GetRolePrefabPath(path)) as GameObject;
        if (prefab == null) {
            Logger.Error("Player model load failed, path: " + path);
            return;
        }

        // The old model is destroyed only after the new prefab has loaded, so a failed load leaves
        // the previous model on screen.
        if (m_playerModel != null)
            Object.DestroyImmediate(m_playerModel);

        m_playerModel = Object.Instantiate(prefab) as GameObject;

        //左手视角设置
        {
            // Slots are made children of the hand bones so that whatever is parented to them
            // follows the bone's animation.
            Transform line = GameObjectHelper.FindChildByTraverse(m_playerModel.transform, "Bip_RightHandCenter");
            if (line == null) {
                Logger.Error("Can't find Player Bip : Bip_RightHandCenter");
            } else {
                m_slotRight = GameObjectHelper.CreateChildIfNotExisted(line, "Slot_RightHand").transform;
                m_slotRight.ResetLocal();
            }

            Transform line1 = GameObjectHelper.FindChildByTraverse(m_playerModel.transform, "Bip_LeftHandCenter");
            if (line1 == null) {
                Logger.Error("Can't find Player Bip : Bip_LeftHandCenter");
            } else {
                m_slotLeft = GameObjectHelper.CreateChildIfNotExisted(line1, "Slot_LeftHand").transform;
                m_slotLeft.ResetLocal();
            }

            // Zeroed while the model has no parent yet, so local and world values are the same at
            // this point.
            m_playerModel.transform.localPosition = Vector3.zero;
            m_playerModel.transform.localEulerAngles = Vector3.zero;
        }

        #region 初始化视角角色
        {
            //摄像机屏幕坐标
            Vector3 lookModelPos = new Vector3(500, -650, GetComponent<Camera>().nearClipPlane + 0.094f);
            //laod Model to preview
            m_playerModel.transform.position = this.GetComponent<Camera>().ScreenToWorldPoint(lookModelPos);
            // Parented to the camera so the model moves with it; the local position set below is
            // measured from the camera.
            m_playerModel.transform.SetParent(GetComponent<Camera>().transform);

            Vector3 m_playerModelLocalPosition = new Vector3(0.08f, -1.67f, 0.5f);
            Vector3 m_playerModelLocalRotation = new Vector3(354.25f, 354.01f, 359.398f);

            m_playerModel.transform.localPosition = m_playerModelLocalPosition;
            // Set as a world rotation, not relative to the camera, so the model's facing does not
            // depend on how the camera is turned when this runs.
            m_playerModel.transform.rotation = Quaternion.Euler(m_playerModelLocalRotation);

            // Null if the prefab root has no Animator.
            m_Ani = m_playerModel.GetComponent<Animator>();
        }
        #endregion
    }

    void SetWeaponModel(string path) {
        UnityEngine.Object prefab = Resources.Load(PathHelper.GetWeaponPrefabPath(path)) as GameObject;
        // Unlike the player model, a missing weapon prefab returns without logging.
        if (prefab == null)
            return;

        m_curWeaponModel = Object.Instantiate(prefab) as GameObject;
        m_weaponRoot = GameObjectHelper.FindChildByTraverse(m_curWeaponModel.transform, "b_root");

        Animation anim = GameObjectHelper.GetComponent<Animation>(m_curWeaponModel);
        m_fpsAnim.SetAnimation(anim);

        if (m_curCameraWeaponModel != null)
            Object.DestroyImmediate(m_curCameraWeaponModel);

        AttachToPlayer();
    }

    /// <summary>
    /// Overridable; this version always uses the right-hand slot and connect type 0.
    /// </summary>
    public virtual void AttachToPlayer() {

        Transform weapon = m_curWeaponModel.transform;

        Transform parent =null;
        parent = m_slotRight;

        SetParent(weapon, m_weaponRoot, parent, 0);

    }

    /// <summary>
    /// 设置武器挂载节点
    /// </summary>
    /// <param name="node">挂载节点</param>
    void SetParent(Transform weapon, Transform weaponRoot, Transform node, int connectType) {
        // A weapon already under this node is left untouched; with a null node and an unparented
        // weapon this also returns at once.
        if (weapon.parent == node)
            return;
        Vector3 localPostion = Vector3.zero;
        Vector3 localRotation = Vector3.zero;

        // Fixed offset and rotation relative to the slot, the same for every weapon.
        localPostion = new Vector3(-0.001f, -0.019f, 0.01f);
        localRotation = new Vector3(356.645f, 0.109f, 266.279f);

        weapon.SetParent(node);
        if (weaponRoot != null)
            weaponRoot.ResetLocal();

        weapon.localPosition = localPostion;
        weapon.localEulerAngles = localRotation;
    }


    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
