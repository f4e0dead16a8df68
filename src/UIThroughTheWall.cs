/*
 * Shows a marker in the UI: a sprite with optional text, star row, bobbing tween and distance
 * label, all built under one "root" child. createUI builds the object, and play sets up the pieces
 * and starts it. Update then calls showView each frame while playing, and showView switches the
 * root between shown and hidden phases on an interval. stop hides the whole object and clears the
 * stored target.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 路怪标记
/// </summary>
public class UIThroughTheWall : MonoBehaviour
{
    /// <summary>
    /// Zero makes the check in Update pass on every frame.
    /// </summary>
    private const float UPDATE_INTERVAL = 0f;

    private event Action __actStopTween;
    public bool m_isPlaying;             //是否正在播放
    private float m_timeCount;              //时间计数
    private float m_interval;            //显示间隔
    private Transform m_transTargetTemp;        //当前标记对准的target
    private GameObject m_goArrowChild;

    private Transform m_transRoot;
    private GameObject m_goProChild;
    private GameObject m_goTextChild;
    private Transform m_transParent;              //父物体

    private string _atlas;                      //路径
    private Vector3 mOffset;
    private float m_targetRadius;
    private ThroughTheWallProp _prop;
    private Sprite sp;
    private TweenPosition tweenPos;
    private UnityEngine.UI.Text distanceText; // 距离文字
    private GameObject starLevelObj;
    private List<Image> listStarImg;
    private float m_updateCd;
    /// <summary>
    /// Starts true, so the first phase is the shown one.
    /// </summary>
    private bool m_isPlayInterval = true;          //显示间隔播放
    /// <summary>
    /// The CanvasGroup has blocksRaycasts off, so the marker never takes clicks. play later finds
    /// the "root" child by name and parents every piece under it.
    /// </summary>
    public static UIThroughTheWall createUI()
    {
        GameObject go = new GameObject("UIThroughTheWall");
        UIManager.SetClickEvent(go, false);
        go.AddComponent<RectTransform>();
        CanvasGroup group = go.AddMissingComponent<CanvasGroup>();
        group.interactable = false;
        group.blocksRaycasts = false;

        GameObject roott = new GameObject("root");
        roott.AddComponent<RectTransform>();
        roott.transform.SetParent(go.transform, false);

        UIThroughTheWall u = go.AddComponent<UIThroughTheWall>();
        u.AttachParent();
        return u;
    }

    public void AttachParent()
    {
    }

    /// <summary>
    /// Removes itself as a listener before attaching, so one registration triggers it only once.
    /// </summary>
    public void OnPanelBattleCreate()
    {
        GameDispatcher.RemoveEventListener("ui_create_panel_battle", OnPanelBattleCreate);

        AttachParent();
    }

    /// <summary>
    /// Skips the call when the target, the "atlas/name" key and the prop all match the last call.
    /// The fields are stored before the sprite loads, so repeated calls made while loading are
    /// skipped too. The callback passes compare false because the target and prop were already
    /// stored, and the comparison there would otherwise return early.
    /// </summary>
    public void play(string atlas, string name, Transform target, Vector3 offset = new Vector3(), 
        ThroughTheWallProp prop = null)
    {
        string newName = atlas + "/" + name;
        if (target == m_transParent && newName.CompareTo(_atlas) == 0 && 
            ThroughTheWallProp.Compare(this._prop, prop))
        {
            return;
        }
        this._atlas = newName;
        m_transParent = target;
        _prop = prop;
        ResourceManager.LoadSprite(atlas, name, (sprite) =>
        {
            play(sprite, target, offset, prop, false);
        });
    }

    public void play(Sprite sprite, Transform target, Vector3 offset = new Vector3(),
        ThroughTheWallProp prop = null, bool compare = true)
    {
        // A null sprite, for example from a failed load, leaves everything unchanged.
        if (null == sprite || null == this.gameObject)
        {
            return;
        }
        if (compare && sprite == this.sp && target == m_transParent && 
            ThroughTheWallProp.Compare(this._prop, prop))
        {
            return;
        }
        // The root is resolved lazily on the first play. It needs the "root" child made by
        // createUI; without it, Find returns null and .gameObject throws.
        if (null == m_transTargetTemp)
        {
            m_transTargetTemp = this.transform;
        }

        if (null == m_goArrowChild)
        {
            m_goArrowChild = this.m_transTargetTemp.Find("root").gameObject;
        }

        if (null == m_transRoot)
        {
            m_transRoot = this.m_goArrowChild.transform;
        }
        this.sp = sprite;
        this.mOffset = offset;
        this.m_transParent = target;
        string msg = "";
        bool isTweenPos = false;
        bool isShowDisdance = false;
        Vector2 distancePos = Vector2.zero;
        Vector2 textPos = Vector2.zero;
        TextProp textProp = null;
        RectTransformProp rectProp = null;
        // When prop is null, the text is empty and the tween, distance label and stars are off.
        // m_interval, m_distanceOffset and m_targetRadius keep their previous values.
        if (prop != null)
        {
            isTweenPos = prop.isTweenPos;
            m_distanceOffset = prop.distance;
            m_interval = prop.interval;
            textProp = prop.textProp;
            rectProp = prop.imgProp;
            textPos = prop.textPos;
            msg = prop.msg;
            isShowDisdance = prop.isShowDistance;
            distancePos = prop.distancePos;
            m_targetRadius = prop.targetRadius;
        }

        ExtendFuncHelper.TrySetActive(this.gameObject, true);
        UIHelper.ShowSprite(ref this.m_goProChild, "Sprite", sprite,
                Vector2.zero, true, rectProp,
                this.m_transRoot, true, Image.Type.Simple, Image.FillMethod.Horizontal);

        UIHelper.ShowText(ref this.m_goTextChild, msg, true, textPos,
                 textProp, this.m_transRoot, true);
        if (prop != null)
        {
            // A star level of 0 or less hides an existing star row rather than destroying it.
            ShowStarLevel(prop.starLevel, prop.starSprite, prop.starPos);
        }
        else
        {
            ShowStarLevel(0);
        }
        showTween(isTweenPos);
        ShowDistancePos(isShowDisdance, distancePos);

        // Shows the marker at once instead of waiting for the next Update.
        m_isPlaying = true;
        showView();
    }

    /// <summary>
    /// Clearing m_transParent makes a later play with the same target go through. The timer resets,
    /// but m_isPlayInterval keeps its phase.
    /// </summary>
    public void stop()
    {
        if (null == this)
        {
            return;
        }
        this.m_isPlaying = false;
        this.m_timeCount = 0;
        this.m_transParent = null;

        if (null != this.gameObject)
        {
            ExtendFuncHelper.TrySetActive(this.gameObject, false);
        }
    }

    void Update()
    {
        // The gate uses smoothDeltaTime, while showView counts time with deltaTime.
        m_updateCd += Time.smoothDeltaTime;
        if (m_updateCd >= UPDATE_INTERVAL)
        {
            m_updateCd = 0f;
            if (m_isPlaying)
            {
                showView();
            }
        }
    }

    /// <summary>
    /// 显示路怪场景
    /// </summary>
    void showView()
    {
        // With m_interval 0.5, the root shows for 0.5 s, hides for 0.5 s, and so on. With an
        // interval of 0 or less, the phase never flips and stays as it was.
        this.m_timeCount += Time.deltaTime;
        if (m_interval > 0f)
        {
            if (this.m_timeCount >= m_interval)
            {
                this.m_isPlayInterval = !this.m_isPlayInterval;
                this.m_timeCount = 0;
            }
        }
        if (m_isPlayInterval)
        {
            setPos();
        }
        else
        {
            // The hidden phase deactivates the whole root, including the sprite, text, stars and
            // distance label.
            ExtendFuncHelper.TrySetActive(m_goArrowChild, false);
        }
    }

    /// <summary>
    /// Taken from prop.distance in play.
    /// </summary>
    private float m_distanceOffset = float.MaxValue;
    /// <summary>
    /// 设置位置
    /// </summary>
    /// <returns></returns>
    bool setPos()
    {
        return true;
    }
    /// <summary>
    /// 显示隐藏上下移动的Tween
    /// </summary>
    /// <param name="isShow"></param>
    void showTween(bool isShow)
    {
        // Does nothing until play has resolved the root child.
        if(null == m_goArrowChild)
        {
            return;
        }
        //显示tween，并且 tween 为空
        if (isShow && this.tweenPos == null)
        {
            // Moves the root to (0, 40) and back over 1 second, linearly and without end. The
            // tween is created once; later calls only turn it on or off.
            this.tweenPos = TweenPosition.Begin(this.m_goArrowChild, 1, new Vector3(0, 40));
            this.tweenPos.style = UITweener.Style.PingPong;
            this.tweenPos.method = UITweener.Method.Linear;
            this.tweenPos.enabled = isShow;
        }
        //隐藏tween，并且 tween 存在
        else if (this.tweenPos != null)
        {
            this.tweenPos.enabled = isShow;
        }
    }

    private void ShowDistancePos(bool isShow, Vector2 pos)
    {
        if (null == m_goArrowChild)
        {
            return;
        }
        // The label is made once, with font size 45. pos only applies when it is created, so later
        // calls with another pos do not move it.
        if (isShow && this.distanceText == null)
        {
            GameObject go = null;
            UIHelper.ShowText(ref go, "", true, pos,
                new TextProp() { fontSize = 45 },
                m_transRoot, false);
            this.distanceText = go.GetComponent<UnityEngine.UI.Text>();
        }
        else if (this.distanceText != null)
        {
            distanceText.enabled = isShow;
        }
    }

    /// <summary>
    /// Reuses star images. If 3 exist and star is 5, the 3 are shown and 2 are added. If star is
    /// then 2, the first 2 stay shown and the third is hidden. New stars load starIcon from the
    /// "Battle" atlas, and existing stars keep their old sprite.
    /// </summary>
    private void ShowStarLevel(int star, string starIcon = "", Vector2 pos = new Vector2())
    {
        //显示星级
        if (null == m_goArrowChild)
        {
            return;
        }
        if (star > 0)
        {
            if (starLevelObj == null)
            {
                starLevelObj = new GameObject("StarLevel");
                starLevelObj.transform.SetParent(this.m_transRoot);
                starLevelObj.transform.ResetLocal();
                // Being the last sibling draws the stars over the sprite and text.
                starLevelObj.AddComponent<RectTransform>().SetAsLastSibling();
                GridLayoutGroup gridLayout = starLevelObj.AddComponent<GridLayoutGroup>();
                // Each star sits in a 24x22 cell, 2 units apart horizontally, and the cells flow
                // left to right.
                gridLayout.cellSize = new Vector2(24f, 22f);
                gridLayout.spacing = new Vector2(2, 0f);
                gridLayout.startCorner = GridLayoutGroup.Corner.UpperLeft;
                gridLayout.startAxis = GridLayoutGroup.Axis.Horizontal;
                gridLayout.childAlignment = TextAnchor.MiddleCenter;
                gridLayout.constraint = GridLayoutGroup.Constraint.Flexible;
                listStarImg = new List<Image>();
            }
            starLevelObj.GetComponent<RectTransform>().anchoredPosition = pos;
            int max = listStarImg.Count;
            if (max < star)
            {
                for (int i = 0; i < max; i++)
                {
                    ExtendFuncHelper.TrySetActive(listStarImg[i].gameObject, true);
                }
                for (int i = max; i < star; i++)
                {
                    Image img = new GameObject("star").AddComponent<Image>();
                    img.transform.SetParent(starLevelObj.transform);
                    img.transform.localScale = Vector3.one;
                    img.transform.localPosition = Vector3.zero;
                    img.SetSprite(ResourceManager.LoadSprite("Battle", starIcon), "");
                    img.SetNativeSize();
                    listStarImg.Add(img);
                }
            }
            else
            {
                for (int i = 0; i < max; i++)
                {
                    ExtendFuncHelper.TrySetActive(listStarImg[i].gameObject, i < star);
                }
            }
            ExtendFuncHelper.TrySetActive(starLevelObj, true);
        }
        else
        {
            if (starLevelObj != null)
            {
                ExtendFuncHelper.TrySetActive(starLevelObj, false);
            }
        }
    }

    /// <summary>
    /// Removes the listener in case the battle event never fired. The star GameObjects are
    /// children, so Unity destroys them along with this object.
    /// </summary>
    void OnDestroy()
    {
        GameDispatcher.RemoveEventListener("ui_create_panel_battle", OnPanelBattleCreate);
        if (listStarImg != null)
        {
            listStarImg.Clear();
        }
    }
}
