/*
 * Shows a tip over this object's world position by projecting it through CameraManager and
 * converting the result back through the UI camera every frame. When the point is on screen, the
 * tip bobs with a tween and scales down with distance from the hero. When it is off screen and
 * AroundScreen is set, the tip is pinned to an inset screen border instead, and mirrored when the
 * point lies behind the camera. The setters only store values; Update applies them, and it also
 * builds a countdown display on first need after ShowDownTimer has been called. A lifetime from
 * SetLiveTime, or a ForceHide flag, hides the tip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIRescueTip : MonoBehaviour
{
    /// <summary>
    /// Defaults to -1, so a tip that never gets SetLiveTime stays alive indefinitely.
    /// </summary>
    private float mAliveTime = -1;

    /// <summary>
    /// Margins, in screen pixels, that keep a pinned tip this far inside the screen border.
    /// </summary>
    private float EDGE_LEFT = 44f;
    private float EDGE_BOT = 44f;
    private bool mInMainCity = true;
    private string mTipHelp;
    private GameObject mTips;
    private GameObject mTipFrame;
    private GameObject mTipSprite;
    private GameObject mTipFire_1;
    private GameObject mTip_UI;
    private UnityEngine.Sprite mTipSpriteName;
    private ImageDownWatch nImgDown;
    private int nDownSec;
    private bool bDownImg;
    private bool bForceHide;
    private bool bAroundScreen;
    private bool bTween;
    private TweenPosition mTween;

    /// <summary>
    /// mPos is the local position of mTipFrame while on screen; mPos1, mPos2 and mScale1 place the
    /// two countdown children; mOffsetVec shifts the tracked world point.
    /// </summary>
    private Vector3 mPos = Vector3.zero;
    private Vector3 mScale = Vector3.one;
    private Vector3 mPos1 = Vector3.zero;
    private Vector3 mPos2 = Vector3.zero;
    private Vector3 mScale1 = Vector3.one;

    private Vector3 mOffsetVec = Vector3.zero;

    /// <summary>
    /// isTween decides whether the on-screen display runs the bobbing tween.
    /// </summary>
    public void SetTipSprite(UnityEngine.Sprite sprite, bool isTween = false, string tips = null)
    {
        mTipSpriteName = sprite;
        mTipHelp = tips;
        bTween = isTween;
    }

    public void SetPosAndScale(Vector3 pos, Vector3 scale, Vector3 offsetVec = new Vector3())
    {
        mPos = pos;
        mScale = scale;
        mOffsetVec = offsetVec;
    }

    public void SetPosAndScale2(Vector3 pos, Vector3 pos2, Vector3 scale)
    {
        mPos1 = pos;
        mPos2 = pos2;
        mScale1 = scale;
    }

    /// <summary>
    /// 设置指引存在时间
    /// -1表示一直存在
    /// </summary>
    public void SetLiveTime(float fLiveTime)
    {
        // Passing -1 keeps the tip alive forever; any other value becomes an absolute end time.
        if (fLiveTime == -1)
        {
            mAliveTime = -1;
            return;
        }
        mAliveTime = Time.time + fLiveTime;        
    }


    void Update()
    {
        // Once the lifetime ends, the tip is hidden and nothing else is updated.
        if (!beAlive || transform == null)
        {
            if (null != mTips && mTips.activeSelf)
            {
                mTips.TrySetActive(false);
            }
            return;
        }
        if (CameraManager.singleton == null)
        {
            return;
        }
        // Builds the countdown only once, because nImgDown is non-null afterwards: two Image
        // children go under mTipSprite, and an ImageDownWatch receives the seconds that
        // ShowDownTimer stored.
        if (bDownImg && nImgDown == null)
        {
            mTip_UI = new GameObject("sec1");
            mTipFire_1 = new GameObject("sec2");
            mTip_UI.transform.SetParent(mTipSprite.transform, false);
            mTipFire_1.transform.SetParent(mTipSprite.transform, false);
            mTip_UI.transform.localPosition = mPos1;
            mTipFire_1.transform.localPosition = mPos2;
            mTip_UI.transform.localScale = mScale1;
            mTipFire_1.transform.localScale = mScale1;
            mTip_UI.AddComponent<Image>();
            mTipFire_1.AddComponent<Image>();
            nImgDown = mTipSprite.AddComponent<ImageDownWatch>();
            nImgDown.setNumStyle("Battle", "time", 1);
            nImgDown.SetTime = nDownSec;
        }
       
        // The z of screenpos is depth, and a negative value means the point is behind the camera.
        Vector3 screenpos = CameraManager.singleton.WorldToScreenPoint(transform.position + mOffsetVec);
        int screenHeight = Screen.height;
        int screenWidth = Screen.width;
       
        if(!bForceHide && screenpos.x >= 0 && screenpos.x <= screenWidth && screenpos.y >= 0 && screenpos.y <= screenHeight && screenpos.z >= 0) // 内框
        {
            // Depth is zeroed before converting back through the UI camera.
            screenpos.z = 0;
            showMyTween(bTween);
            mTipFrame.transform.localPosition = mPos;
            mTips.transform.position = UIManager.m_uiCamera.ScreenToWorldPoint(screenpos);

            mTips.TrySetActive(true);
            ShowSprites(true);
            // Scale falls linearly with hero distance and is floored at 0.35: distance 0 gives 1,
            // distance 25 gives 0.5, and anything beyond 32.5 (capped at 50) gives 0.35. With no
            // hero, the distance is 0 and the scale is 1.
            float dis = HeroMain.singleton != null ? System.Math.Min((transform.position - HeroMain.singleton.position).magnitude, 50) : 0;
            float scale = System.Math.Max(1 - dis / 50, 0.35f);
            mTips.transform.localScale = new Vector3(scale, scale, 1);
        }
        else if(!bForceHide && bAroundScreen)
        {
            // In edge mode the tween stops, the countdown children are hidden, and sprite and
            // frame return to their local origins.
            showMyTween(false);
            mTip_UI.TrySetActive(false);
            mTipFire_1.TrySetActive(false);
            mTipFrame.TrySetActive(true);
            mTipSprite.transform.localPosition = Vector3.zero;
            mTipFrame.transform.localPosition = Vector3.zero;
            if (screenpos.z >= 0)
            {
                // In front of the camera, the point is clamped into the inset border: with a width
                // of 1280, x = 1300 becomes 1236 and x = -10 becomes 44.
                screenpos.x = screenpos.x < EDGE_LEFT ? EDGE_LEFT : screenpos.x > screenWidth - EDGE_LEFT ? screenWidth - EDGE_LEFT : screenpos.x;
                screenpos.y = screenpos.y < EDGE_BOT ? EDGE_BOT : screenpos.y > screenHeight - EDGE_BOT ? screenHeight - EDGE_BOT : screenpos.y;
            }
            else
            {
                // Behind the camera the projection is mirrored, so x is flipped across the width
                // and y is pushed to the opposite horizontal edge. Example with 1280x720: a point
                // at (300, 200) inside the margins becomes x = 980, and because 200 < 360, y =
                // 676. screenHeight / 2 is integer division.
                if(screenpos.y < EDGE_BOT || screenpos.y > screenHeight - EDGE_BOT || screenpos.x < EDGE_LEFT || screenpos.x > screenWidth - EDGE_LEFT)
                {
                    screenpos.x = screenpos.x < EDGE_LEFT ? screenWidth - EDGE_LEFT : screenpos.x > screenWidth - EDGE_LEFT ? EDGE_LEFT : screenWidth - screenpos.x;
                    screenpos.y = screenpos.y < EDGE_BOT ? screenHeight - EDGE_BOT : screenpos.y > screenHeight - EDGE_BOT ? EDGE_BOT : screenpos.y < screenHeight / 2 ? screenHeight - EDGE_BOT : EDGE_BOT;
                }
                else
                {
                    screenpos.x = screenWidth - screenpos.x;
                    screenpos.y = screenpos.y < screenHeight / 2 ? screenHeight - EDGE_BOT : EDGE_BOT;
                }
                screenpos.z = 0;

            }
            mTips.transform.position = UIManager.m_uiCamera.ScreenToWorldPoint(screenpos);

            mTips.TrySetActive(true);
            // Pinned tips use a fixed 0.8 scale instead of the distance scale.
            mTips.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        }
        else if (null != mTips && !bDownImg)
        {
            mTips.TrySetActive(false);
        }
        else if(null != mTips)
        {
            ShowSprites(false);
        }
    }

    public void ShowSprites(bool isShow)
    {
        if (mTip_UI != null)
        {
            mTip_UI.TrySetActive(isShow);
        }
        if (mTipFire_1 != null)
        {
            mTipFire_1.TrySetActive(isShow);
        }
        if (mTipFrame != null)
        {
            mTipFrame.TrySetActive(isShow);
        }
    }


    public void ForceHide(bool force)
    {
        bForceHide = force;
    }

    public void AroundScreen(bool isRound)
    {
        bAroundScreen = isRound;
    }

    /// <summary>
    /// The tween is created once, on the first call that asks to show it: a 1-second linear
    /// ping-pong on mTipSprite toward local (0,40,0). Later calls only enable or disable it.
    /// </summary>
    private void showMyTween(bool isShow)
    {
        if (mTipSprite == null)
        {
            return;           
        }
        if (isShow && mTween == null)
        {
            mTween = TweenPosition.Begin(mTipSprite, 1f, new Vector3(0, 40, 0));
            mTween.style = UITweener.Style.PingPong;
            mTween.method = UITweener.Method.Linear;
            mTween.enabled = isShow;
        }
        else if (mTween != null)
        {
            mTween.enabled = isShow;
        }
    }

    /// <summary>
    /// Before the watcher exists, only the seconds and a flag are stored, and Update builds the
    /// watcher on the next frame; after that, the time is set directly and the tween state is
    /// applied again.
    /// </summary>
    public void ShowDownTimer(int sec)
    {
        if (nImgDown == null)
        {
            bDownImg = true;
            nDownSec = sec;
        }
        else
        {
            nImgDown.SetTime = sec;
            showMyTween(bTween);
        }
        
    }

    public bool beAlive
    {
        get
        {
            // This compares floats for exact equality, so only a value of exactly -1 counts
            // as living forever.
            return mAliveTime == -1 || Time.time < mAliveTime;
        }
    }

    /// <summary>
    /// Re-enabling shows the tip only while its lifetime has not run out.
    /// </summary>
    void OnEnable()
    {
        if (mTips != null)
        {
            mTips.TrySetActive(beAlive);
        }
    }

    void OnDisable()
    {
        if (mTips != null)
        {
            mTips.TrySetActive(false);
        }
    }

    /// <summary>
    /// Uses DestroyImmediate and clears the reference, so the null checks in Update, OnEnable and
    /// OnDisable skip the tip afterwards.
    /// </summary>
    public void Destroy()
    {
        if (mTips != null)
        {
            GameObject.DestroyImmediate(mTips);
            mTips = null;
        }
    }
}
