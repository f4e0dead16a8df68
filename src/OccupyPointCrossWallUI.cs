/*
 * Keeps a marker over a capture point, or over the car in AD mode when the point type is car. Each
 * frame, Update places it over the target when the target is on screen and in front of the hero.
 * Otherwise it pins the marker to the screen margins and turns an arrow toward the target.
 * Dispatcher events drive the rest: a point change re-binds the marker through Init(target,
 * offset), and a state change runs a pulse-and-effect sequence. During that sequence, isTweening
 * and isPlayEffectFinished hold the marker near screen center until EffectFinished moves it back
 * to oldTarPos. Sprite swaps go through SetSprite's per-image cache, and the listeners added in
 * Init() are removed in Destory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using 졶;
using 졟;
/// <summary>
/// 占领点的Cross Wall
/// </summary>
public class OccupyPointCrossWallUI : CrossWallUIBase
{
    /// <summary>
    /// Static, so it covers every instance at once; when false, Update hides the icons, text and
    /// arrow and returns before any positioning.
    /// </summary>
    public static bool showOccupyPointUI = true;

    private Image mImgMask;                //头像倒计时遮罩
    private Image mImgPercent;              //头像倒计时遮罩
    private Text mTxtDesc;                  //文本
    private Image mImgDesc;

    private Image mImgTargetName;                //游戏目标名字
    private Image mImgCamp;                 //头像阵营
    private Image mImgLock;                //头像锁状态
    private Image mOccupyValue;                //占领度
    private Image mTimeValue;                   //解锁进度
    private Image mImgDirAndDescBG;           //方向和文字的UI
    /// <summary>
    /// The "root/percent" node, toggled as a whole by Update and used as the parent of both UI
    /// effects.
    /// </summary>
    private GameObject mGoShowIcons = null;
    
    private Transform mDir;                      //方向

    /// <summary>
    /// Attached to the target in Init(target, offset); Update only checks that it is non-null, so
    /// the marker stays hidden until a target has been bound.
    /// </summary>
    private GameObjectIsView mWatchObject;
    /// <summary>
    /// Null when the play model is not an OwPlayModel; then Init(target, offset) returns early and
    /// Update hides everything.
    /// </summary>
    private OwPlayModel mOwModel;

    // Ratio 比率，越小越靠近场景边缘
    public float factor = 3500f;
    // 目标靠近画面多少多就会出现箭头
    public float minDis = 6;
    // 下边界
    private float DownLine = 100f;
    // 头像距离箭头图片高度
    private float topFix = 200f;
    // 左右边界距离
    private float SideEdge = 100f;
    /// <summary>
    /// The four keys are seeded with null in Init(), and SetSprite indexes this map directly, so it
    /// may only be called with those four images.
    /// </summary>
    private Dictionary<Image, Sprite> imageSpriteMap = new Dictionary<Image, Sprite>();

    Sprite mSpriteCampBlue;
    Sprite mSpriteCampRed;
    Sprite mSpriteBGWhite;
    Sprite mPercentBlue;
    Sprite mPercentRed;
    Sprite mDirBlue;
    Sprite mDirRed;

    //锚点图片
    Sprite mSpriteAnchor;
    //游戏目标点文本图
    Sprite mSpriteA_R;
    Sprite mSpriteA_B;
    Sprite mSpriteB_R;
    Sprite mSpriteB_B;
    //进攻，防守，占领中的文本的图片资源
    Sprite mSpriteTxtAttack;
    Sprite mSpriteTxtRedAttack;
    Sprite mSpriteTxtDefensive;
    Sprite mSpriteTxtBlueDefensive;

    /// <summary>
    /// Set by OnChangeState and cleared by OnRefreshFinished; while it is set, Update stops
    /// following the target.
    /// </summary>
    bool isTweening = false;
    /// <summary>
    /// Set by EffectFinished; once it is set, Update no longer holds the marker at center and
    /// leaves the position to the DOMove tween.
    /// </summary>
    bool isPlayEffectFinished = false;

    /// <summary>
    /// Refreshed by every Update that gets past the hide checks, even while tweening, so the return
    /// tween in EffectFinished lands on the target's current spot.
    /// </summary>
    Vector3 oldTarPos = Vector3.zero;

    /// <summary>
    /// Starts at 0, so a first rate of 0 never writes fillAmount.
    /// </summary>
    private float mSavedFillAmount;
    /// <summary>
    /// Checked by EffectFinished, which the 2-second timeout from OnChangeState can fire after
    /// Destory.
    /// </summary>
    private bool isDestorying = false;

    /// <summary>
    /// Screen center taken when the component is created, e.g. (960, 540) on 1920x1080; Update
    /// measures marker offsets from it.
    /// </summary>
    Vector2 mUIScreenVec = new Vector3(Screen.width / 2f, Screen.height / 2f);

    /// <summary>
    /// Loads the prefab, gets the component through AddMissingComponent and binds it to the target
    /// with the given world offset.
    /// </summary>
    public static OccupyPointCrossWallUI CreateCossWallUI(Transform target, Vector3 offset)
    {
        GameObject crosswall = ResourceManager.LoadUI("UI/Head/headOccupyPointCrossWall");
        OccupyPointCrossWallUI ret = crosswall.AddMissingComponent<OccupyPointCrossWallUI>();
        ret.Init(target, offset);
        return ret;
    }

    /// <summary>
    /// Finds children by hierarchy path, so a renamed node makes Find return null and this method
    /// throw. mImgPercent and mOccupyValue resolve to the same Image, and mGoShowIcons and mImgMask
    /// come from the same node.
    /// </summary>
    protected override void Init()
    {
        mGoShowIcons = m_tran.Find("root/percent").gameObject;
        mImgMask = m_tran.Find("root/percent").GetComponent<Image>();
        mImgPercent = m_tran.Find("root/percent/campOccupyValue").GetComponent<Image>();
        mImgDirAndDescBG = m_tran.Find("root/img_arrow").GetComponent<Image>();
        mImgDesc = m_tran.Find("root/dirAndDesc/imgDesc").GetComponent<Image>();
        mOccupyValue = m_tran.Find("root/percent/campOccupyValue").GetComponent<Image>();
        mTxtDesc = m_tran.Find("root/desc").GetComponent<Text>();
        mDir = m_tran.Find("root/dirAndDesc/dir");
        mDirAndDesc = m_tran.Find("root/dirAndDesc").gameObject;

        mDirIMG = m_tran.Find("root/dirAndDesc/dir/GameObject/dir").GetComponent<Image>();
		mImgTargetName = m_tran.Find("root/percent/TargetName").GetComponent<Image>();
        mImgCamp = m_tran.Find("root/percent/imgcamp").GetComponent<Image>();
        mImgLock = m_tran.Find("root/percent/lock").GetComponent<Image>();

        // The "as" cast gives null outside OW play, which disables this marker.
        mOwModel = global::졶.WorldManager.singleton.GetPlayModel() as OwPlayModel;


        mSpriteCampBlue = ResourceManager.LoadSprite("Battle2", "occupy_blue_circle");
        mSpriteCampRed = ResourceManager.LoadSprite("Battle2", "occupy_red_circle");
        mPercentBlue = ResourceManager.LoadSprite("Battle2", "BlueCamp");
        mPercentRed = ResourceManager.LoadSprite("Battle2", "RedCamp");
        mSpriteBGWhite = ResourceManager.LoadSprite("Battle2", "occupy_white_bg");
        mDirBlue = ResourceManager.LoadSprite("Battle2", "occupy_blue_arrow");
        mDirRed = ResourceManager.LoadSprite("Battle2", "occupy_red_arrow");


        mSpriteA_R = ResourceManager.LoadSprite("Occupy", "ad_point_a_red");
        mSpriteA_B = ResourceManager.LoadSprite("Occupy", "ad_point_a_blue");
        mSpriteB_R = ResourceManager.LoadSprite("Occupy", "ad_point_b_red");
        mSpriteB_B = ResourceManager.LoadSprite("Occupy", "ad_point_b_blue");

        mSpriteAnchor = ResourceManager.LoadSprite("Battle2", "pointA");//占领点锚点的图

        mSpriteTxtAttack = ResourceManager.LoadSprite("Battle2", "txt_attack");
        mSpriteTxtRedAttack = ResourceManager.LoadSprite("Battle2", "txt_red_attack");
        mSpriteTxtDefensive = ResourceManager.LoadSprite("Battle2", "txt_defensive");
        mSpriteTxtBlueDefensive = ResourceManager.LoadSprite("Battle2", "txt_bule_defensive");
        // Registers each image SetSprite is used on, before the first Update call reaches
        // SetSprite.
        imageSpriteMap.Add(mImgDesc, null);
        imageSpriteMap.Add(mImgPercent, null);
        imageSpriteMap.Add(mImgCamp, null);

		imageSpriteMap.Add(mDirIMG, null);
        AddEvent();
    }

    /// <summary>
    /// Unregisters the dispatcher listeners before base teardown, then flags the instance so a
    /// pending EffectFinished does nothing.
    /// </summary>
    public override void Destory()
    {
        RemoveEvent();
        base.Destory();

        isDestorying = true;
    }

	/// <summary>
	/// Also called by OnChanged whenever the point moves. In AD mode a targetId of 0 or less counts
	/// as point 1. Point 1 uses the A sprites and any other uses the B sprites, with the red
	/// variant when my team attacks; e.g. targetId 0 while attacking gives mSpriteA_R.
	/// </summary>
	public override void Init(Transform target, Vector3 offset)
    {
        base.Init(target, offset);
        if (mOwModel == null)
        {
            return;
        }

        mWatchObject = m_target.gameObject.AddMissingComponent<GameObjectIsView>();
        if (mOwModel.curRuleModel == RuleModel.AD)
        {
            mImgTargetName.sprite = (mOwModel.targetId > 0 ? mOwModel.targetId : 1) == 1 ? (mOwModel.IsMyTeamAttack ? mSpriteA_R : mSpriteA_B) : (mOwModel.IsMyTeamAttack ? mSpriteB_R : mSpriteB_B);
            mImgTargetName.SetNativeSize();
        }
    }

	/// <summary>
	/// Subscribes to three dispatcher events: point change, state change and show/hide.
	/// </summary>
	protected void AddEvent()
    {
        GameDispatcher.AddEventListener<int>("occupy_point_change", OnChanged);
        GameDispatcher.AddEventListener("occupy_state_change", OnChangeState);
        GameDispatcher.AddEventListener<bool>("ui_occupy_point_show", OnSetShow);
    }

    protected void RemoveEvent()
    {
        GameDispatcher.RemoveEventListener<int>("occupy_point_change", OnChanged);
        GameDispatcher.RemoveEventListener("occupy_state_change", OnChangeState);
        GameDispatcher.RemoveEventListener<bool>("ui_occupy_point_show", OnSetShow);
    }

    /// <summary>
    /// Toggles the whole marker root on the show event.
    /// </summary>
    void OnSetShow(bool show)
    {
        if (m_tran != null)
        {
            m_tran.gameObject.TrySetActive(show);
        }
    }

    /// <summary>
    /// Looks up "Config/TargetPoints/TargetPoint" plus the point number, e.g. point 2 gives
    /// "TargetPoint2". In AD car mode the car's transform replaces that lookup. A missing target
    /// logs an error and keeps the previous binding.
    /// </summary>
    void OnChanged(int point)
    {
        if (global::졶.SceneManager.singleton.m_sceneInst != null)
        {
            Transform target = global::졶.SceneManager.singleton.m_sceneInst.transform.Find("Config/TargetPoints/TargetPoint" + point);

            if (mOwModel.curRuleModel == RuleModel.AD)
            {
                if (mOwModel.GetCurPointType() == ADPointType.car)
                {
                    target = RoadDataManager.singleton.m_car.m_transform;
                }
                // Unlike Init(target, offset), this uses the event's point directly, with no
                // fallback for values of 0 or less.
                mImgTargetName.sprite = point == 1 ? (mOwModel.IsMyTeamAttack ? mSpriteA_R : mSpriteA_B) : (mOwModel.IsMyTeamAttack ? mSpriteB_R : mSpriteB_B);
                mImgTargetName.SetNativeSize();
            }
            else
            {
                mImgTargetName.sprite = mSpriteAnchor;
                mImgTargetName.SetNativeSize();
            }

            if (target != null)
            {
                // Re-binds one unit above the new target.
                Init(target, new Vector3(0, 1, 0));
            }
            else
            {
                Logger.Error("占领点" + point + "不存在");
            }
        }
    }

    /// <summary>
    /// Adds 0.005 per axis over each of eight 0.25-second loops, 2 seconds in total, which matches
    /// the timeout that triggers EffectFinished. The attack effect is created on first use and
    /// replayed afterwards.
    /// </summary>
    void OnChangeState()
    {
        isTweening = true;
        if (effectAttack == null)
        {
            effectAttack = UIEffect.ShowEffectAfter(mGoShowIcons.transform, "UI_mubiaodian1");
        }
        else
        {
            effectAttack.Play();
        }
        m_tran.DOBlendableScaleBy(new Vector3(0.005f, 0.005f), 0.25f).SetLoops(8).OnComplete(OnMarkOccupyAttackComplete);

        TimerManager.SetTimeOut(2, EffectFinished);
    }

    private void OnMarkOccupyAttackComplete()
    {
        // Sets an absolute scale, so the relative pulse additions don't build up over repeated
        // state changes.
        m_tran.localScale = new Vector3(0.02f, 0.02f, 0.02f);
    }

    private UIEffect effectAttack;

    /// <summary>
    /// Ends the attack pulse by hiding its effect, showing or replaying the reveal effect, and
    /// tweening the marker back to oldTarPos over 0.1 s. OnRefreshFinished then clears both tween
    /// flags.
    /// </summary>
    void EffectFinished()
    {
        if (isDestorying)
        {
            return;
        }
        effectAttack.Hide();
        isPlayEffectFinished = true;
        if (effectShow == null)
        {
            effectShow = UIEffect.ShowEffect(mGoShowIcons.transform, UIEffectShowType.SiblingBefore, "UI_mubiaodian", 0f, false, Vector3.zero, true, OnEffectFinished);
        }
        else
        {
            effectShow.Play();
        }
        m_tran.DOMove(oldTarPos, 0.1f).OnComplete(OnRefreshFinished);
    }

    /// <summary>
    /// Completion callback passed to ShowEffect; it hides the reveal effect again.
    /// </summary>
    void OnEffectFinished(object obj)
    {
        effectShow.Hide();
    }

    private UIEffect effectShow;

    void OnRefreshFinished()
    {
        isTweening = false;
        isPlayEffectFinished = false;
    }

    /// <summary>
    /// Uses the local hero normally and the watched hero when spectating.
    /// </summary>
    protected override void Update()
    {
        if (GMPanel.singleton != null && !GMPanel.singleton.EnableScriptCrossWallUpdate) return;
        HeroBase mainHero = null;
        if (!global::졶.WorldManager.singleton.IsWatch())
        {
            mainHero = HeroMain.singleton;
        }
        else
        {
            mainHero = WatchManager.singleton.watchHero;
        }

        // Also hides the marker once occupyRate reaches 100, or while two or more teams are in the
        // point and the hero is inside it.
        if (m_target == null || mainHero == null || mainHero.modelUnit == null || mainHero.modelUnit.transform == null || mWatchObject == null || mOwModel == null || mOwModel.occupyRate == 100 || (mOwModel.teamCntInPoint >= 2 && mOwModel.isInPoint == true))
        {
            mGoShowIcons.gameObject.TrySetActive(false);
            mTxtDesc.gameObject.TrySetActive(false);
            mDirAndDesc.TrySetActive(false);
            mImgDirAndDescBG.enabled = false;
            return;
        }
        if (!showOccupyPointUI)
        {
            mGoShowIcons.gameObject.TrySetActive(false);
            mTxtDesc.gameObject.TrySetActive(false);
            mDir.gameObject.TrySetActive(false);
            mDirAndDesc.TrySetActive(false);
            return;
        }

        bool isOnScreen = false;
        // On screen means within the side margins, y between topFix and height minus DownLine, and
        // z at or above 0; on 1920x1080 that is x 100–1820 and y 200–980.
        Vector3 positionInScreen = CameraManager.singleton.WorldToScreenPoint(m_target.position);

        int height = Screen.height;
        int width = Screen.width;
        if (positionInScreen.x >= SideEdge && positionInScreen.x <= width - SideEdge && positionInScreen.y >= topFix
                && positionInScreen.y <= height - DownLine && positionInScreen.z >= 0)
        {
            isOnScreen = true;
        }
        else
        {
            isOnScreen = false;
        }

        bool isBehindBody = false;
        //计算向量
        Vector3 mForward = mainHero.modelUnit.transform.forward;
        //点坐标
        Vector3 heroPos = mainHero.modelUnit.transform.position;
        float _heroDis = Vector3.Distance(heroPos, m_target.position);
        // Flattened to the horizontal plane so camera or model pitch does not change the
        // front/back and left/right tests.
        Vector3 mOccuDirection = m_target.position - heroPos;
        mOccuDirection.y = 0;
        mForward.y = 0;
        mOccuDirection.Normalize();

        // Splits the target's distance from screen center into x and y using the angle from up.
        // The angle is 0–180, so x is never negative and its sign is chosen later by screen half.
        // Example, with the UI camera's axes following the screen: a target at (1260, 940) gives
        // disAB 500, angle 143.13°, x 300 and y −400, so tempDir comes back to (1260, 940).
        Vector3 AnchorPos = UIManager.m_uiCamera.ScreenToWorldPoint(mUIScreenVec) - UIManager.m_uiCamera.ScreenToWorldPoint(positionInScreen);
        float disAB = Vector3.Distance(new Vector3(positionInScreen.x, positionInScreen.y), mUIScreenVec);
        AnchorPos.z = 0;
        AnchorPos.Normalize();
        float angleAB = Vector3.Angle(Vector3.up, AnchorPos);

        float x = (Mathf.Sin((Mathf.PI * angleAB) / 180)) * disAB;

        float y = (Mathf.Cos((Mathf.PI * angleAB) / 180)) * disAB;
        // A target at 90° or more from the hero's facing counts as behind.
        isBehindBody = (Vector3.Dot(mOccuDirection, mForward)) > 0 ? false : true;
        float angle = (Vector3.Angle(mForward, mOccuDirection));
        // With Unity's Cross, a negative y here means the target lies to the hero's left.
        isLeftDir = (Vector3.Cross(mForward, mOccuDirection).y < 0 ? true : false);
        // While the pulse runs and before EffectFinished, the marker sits 150 px above screen
        // center instead.
        if (isOnScreen == true && isBehindBody == false)
        {//目标点在屏幕内，人正面
            oldTarPos = UIManager.m_uiCamera.ScreenToWorldPoint(positionInScreen);
            if (!isTweening)
                m_tran.position = oldTarPos;
            else if (!isPlayEffectFinished)
                m_tran.position = UIManager.m_uiCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height / 2f + 150));
        }
        else
        {
            if (Vector3.Dot(Vector3.up, Vector3.Cross(mForward, mOccuDirection)) < 0)
            {
                angle *= -1;
            }

            angle = Mathf.PI * angle / 180;

            Vector2 offset;
            // Mirrors x by screen half so the marker stays on the target's side.
            if (positionInScreen.x < width / 2f)
            {
                offset = new Vector2(-x, -y);
            }
            else
            {
                offset = new Vector2(x, -y);
            }

            Vector3 tempDir = offset + mUIScreenVec;
            // A target behind the hero is forced to the margin on its turning side and to y =
            // topFix, e.g. (100, 200) for a left target on a 1920-wide screen.
            if (tempDir.x > Screen.width - SideEdge || tempDir.x <= SideEdge || isBehindBody == true)
            {
                if (isLeftDir)
                {
                    tempDir.x = SideEdge;
                }
                else
                {
                    tempDir.x = Screen.width - SideEdge;
                }

            }
            if (tempDir.y > Screen.height - DownLine)
            {
                tempDir.y = Screen.height - DownLine;
            }
            if (tempDir.y <= topFix || isBehindBody == true)
            {
                tempDir.y = topFix;
            }
            oldTarPos = UIManager.m_uiCamera.ScreenToWorldPoint(tempDir);
            // During the pulse, off-screen targets park the marker 120 px above center.
            if (!isTweening)
                m_tran.position = UIManager.m_uiCamera.ScreenToWorldPoint(tempDir);
            else if (!isPlayEffectFinished)
                m_tran.position = UIManager.m_uiCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height / 2f + 120));
        }

        Vector3 target = m_target.position;
        Vector3 pos;
        if (isBehindBody)
        {
            float backAngle = Vector3.Angle(mainHero.modelUnit.transform.right, (m_target.position - heroPos).normalized);
            pos = m_target.position;
            m_target.position = target;
            target = pos;
        }
        // Rotates the arrow from the marker toward the target's projected point, measured from up
        // and negated for left targets. The result is mapped to a rotation: positive a becomes 360
        // − a, and anything else becomes −a. For example, 30° on the right gives 330, and on the
        // left it gives 30.
        target = CameraManager.singleton.WorldToScreenPoint(target);
        mOccuDirection = UIManager.m_uiCamera.ScreenToWorldPoint(target) - m_tran.position;
        mOccuDirection.z = 0;
        mOccuDirection.Normalize();
        float ang = Vector3.Angle(Vector3.up, mOccuDirection);
        // An exactly vertical direction takes 0 or 180 directly.
        if (mOccuDirection.x == 0)
        {
            if (mOccuDirection.y >= 0)
            {
                ang = 0;
            }
            else
            {
                ang = 180;
            }
        }
        else if (isLeftDir)
            ang *= -1;
        // Behind targets use fixed sideways angles. After the remapping and the 180° flip, the
        // left side ends at 450, equal to 90, and the right side at 270.
        if (isBehindBody)
        {
            ang = isLeftDir ? 90 : 270;
        }
        if (ang > 0)
        {
            ang = 360 - ang;
        }
        else
        {
            ang *= -1;
        }
        if (isBehindBody)
        {
            if (ang > 90 && ang < 270)
                ang = ang - 180;
            else
                ang = ang + 180;
        }
        mDir.transform.localEulerAngles = new Vector3(0, 0, ang);
        // Fill is the rate as a fraction, written only when it changes.
        setOccupyPercentRate(mOwModel.occupyRate / 100);
        // Enlarges the arrow group and lowers the description while capture is in progress.
        if (mOwModel.occupyRate > 0)
        {
            mDirAndDesc.transform.localScale = new Vector3(1.2f, 1.2f, 0);
            mImgDesc.transform.localPosition = new Vector3(0, -70, 0);
        }
        else
        {
            mDirAndDesc.transform.localScale = Vector3.one;
            mImgDesc.transform.localPosition = new Vector3(0, -65, 0);
        }

        // AD mode shows only the target name. Other modes show camp, fill and mask, and the lock
        // replaces the name while unlockCD runs or before GameState.Play.
        if (mOwModel.curRuleModel == RuleModel.AD)
        {
            mImgLock.enabled = false;
            mImgTargetName.enabled = true;
            mImgCamp.enabled = false;
            mOccupyValue.enabled = false;
            mImgMask.enabled = false;
        }
        else
        {
            mImgCamp.enabled = true;
            mOccupyValue.enabled = true;
            mImgMask.enabled = true;
            if (mOwModel.unlockCD > 0 || BattleDataCenter.singleton.gameState < GameState.Play)
            {
                mImgLock.enabled = true;
                mImgTargetName.enabled = false;
            }
            else
            {
                mImgLock.enabled = false;
                mImgTargetName.enabled = true;
            }
        }

        // Colours the shared fill Image by which team is occupying.
        if (mOwModel.IsMyTeamOccupy == true)
        {
            SetSprite(mImgPercent, mSpriteCampBlue);
        }
        else
        {
            SetSprite(mImgPercent, mSpriteCampRed);
        }

        // No defending camp gives white and red, my team in control gives blue, and otherwise red;
        // the background arrow image stays disabled in all three cases.
        if (mOwModel.defCampData == null)
        {
            SetSprite(mImgCamp, mSpriteBGWhite);
            SetSprite(mDirIMG, mDirRed);
            mImgDirAndDescBG.enabled = false;
        }
        else if (mOwModel.IsMyTeamControl == true)
        {
            SetSprite(mImgCamp, mPercentBlue);
            SetSprite(mDirIMG, mDirBlue);
            mImgDirAndDescBG.enabled = false;
        }
        else
        {
            SetSprite(mImgCamp, mPercentRed);
            SetSprite(mDirIMG, mDirRed);
            mImgDirAndDescBG.enabled = false;
        }


        // Hidden while the hero stands in the point for the attacking camp. On screen it shows
        // icon and text without the arrow. Off screen the arrow shows unless a pulse is running.
        if (mOwModel.isInPoint == true && mOwModel.attCampData != null && mOwModel.attCampData.camp == BattleDataCenter.singleton.heroMainCamp)
        {
            mGoShowIcons.gameObject.TrySetActive(false);
            mTxtDesc.gameObject.TrySetActive(false);
            mDir.gameObject.TrySetActive(false);
            mDirAndDesc.TrySetActive(false);
        }
        else if (isOnScreen == true)
        {
            mGoShowIcons.gameObject.TrySetActive(true);
            mTxtDesc.gameObject.TrySetActive(true);
			mDirAndDesc.TrySetActive(true);
            mDir.gameObject.TrySetActive(false);
        }
        else
        {
            mGoShowIcons.gameObject.TrySetActive(true);
            mTxtDesc.gameObject.TrySetActive(true);
            mDirAndDesc.TrySetActive(true);
            if (isOnScreen == true || isTweening == true)
            {
                mDir.gameObject.TrySetActive(false);
            }
            else
            {
                mDir.gameObject.TrySetActive(true);
            }
        }
        // Attack or defend follows the attacking team in AD and the defender's camp otherwise; a
        // rate above 0 picks the plain text sprite and 0 the coloured one.
        if (mOwModel.curRuleModel == RuleModel.AD)
        {
            if (mOwModel.IsMyTeamAttack)
                SetSprite(mImgDesc, mOwModel.occupyRate > 0 ? mSpriteTxtAttack : mSpriteTxtRedAttack);
            else
                SetSprite(mImgDesc, mOwModel.occupyRate > 0 ? mSpriteTxtDefensive : mSpriteTxtBlueDefensive);
        }
        else
        {
            if (mOwModel.defCampData != null)
            {
                if (mOwModel.defCampData.camp == BattleDataCenter.singleton.heroMainCamp)
                {
                    SetSprite(mImgDesc, mOwModel.occupyRate > 0 ? mSpriteTxtDefensive : mSpriteTxtBlueDefensive);
                }
                else
                {
                    SetSprite(mImgDesc, mOwModel.occupyRate > 0 ? mSpriteTxtAttack : mSpriteTxtRedAttack);
                }
            }
            else
            {
                SetSprite(mImgDesc, mOwModel.occupyRate > 0 ? mSpriteTxtAttack : mSpriteTxtRedAttack);
            }
        }
    }

    /// <summary>
    /// Skips the swap when the cached sprite is already set, avoiding a redundant assignment each
    /// frame.
    /// </summary>
    private void SetSprite(Image image, Sprite sprite)
    {
        if (imageSpriteMap[image] == sprite)
        {
            return;
        }
        image.SetSprite(sprite);
        imageSpriteMap[image] = sprite;
    }

    /// <summary>
    /// The exact float comparison stops repeated writes of an unchanged rate.
    /// </summary>
    private void setOccupyPercentRate(float p)
    {
        if (mSavedFillAmount == p)
        {
            return;
        }

        mSavedFillAmount = p;
        mOccupyValue.fillAmount = p;

    }

    /// <summary>
    /// Parent group of the arrow and description image; it is toggled separately from mDir inside
    /// it.
    /// </summary>
    private GameObject mDirAndDesc;                  //文本
    private Image mDirIMG;

    //程序动画
    private Sequence mBackPointSeq;

    /// <summary>
    /// Recomputed each Update from the cross product; read by the edge clamping and the arrow
    /// rotation.
    /// </summary>
    private Boolean isLeftDir = false;
}
