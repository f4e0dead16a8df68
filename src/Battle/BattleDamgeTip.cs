/*
 * Shows floating damage text over the point where the player was hurt. The behaviour builds a
 * non-interactive UI root under the tip layer and a fixed pool of Text units, sized by
 * DamageShowTypes from the configured show type. Each "player_be_damage" event takes the next unit
 * in rotation, fills its text and size, and restarts its DamgeTipEffect with timings and offsets
 * from PopTipsData. The effect coroutine pops the scale, keeps the tip over the hurt position
 * every frame, then hands the unit back through a callback that hides it. When more hits arrive
 * than the pool holds, the oldest tip is reused.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Battle
{
    /// <summary>
    /// 伤害提示的显示方式
    /// </summary>
    class DamageShowTypes
    {
        public const int TYPE_1 = 1;
        public const int TYPE_2 = 2;
        public const int TYPE_3 = 3;
        public const int TYPE_4 = 4;
        public const int TYPE_5 = 5;

        public static bool IsType4Or5(int type)
        {
            return type == TYPE_4 || type == TYPE_5;
        }

        public static bool IsType1Or3(int type)
        {
            return type == TYPE_1 || type == TYPE_3;
        }

        public static bool IsType2(int type)
        {
            return type == TYPE_2;
        }

        /// <summary>
        /// 根据显示方式得到提示缓存个数
        /// </summary>
        public static int GetTipCount(int type)
        {
            // Types 3 and 5 keep a single tip on screen; types 1, 2 and 4 and any unknown value
            // get three.
            switch (type)
            {
                case TYPE_3:
                case TYPE_5:
                    return 1;
            }
            return 3;
        }
    }

    class BattleDamgeTip : MonoBehaviour
    {
        static readonly Vector3 PARENT_OFFSET = new Vector3(0, 1f, 0);

        /// <summary>
        /// Next pool slot to hand out; GetTipObject wraps it back to 0 once it reaches maxTipCount.
        /// </summary>
        private int m_index = 0;

        private bool m_IsInited = false;

        private List<DamgeTipUnit> m_damgeTips = new List<DamgeTipUnit>();

        private GameObject _myGameObject;
        RectTransform _myRectTransform;
        public BattleDamgeTip()
        {
            m_IsInited = false;
        }

        int maxTipCount = 1;

        void Awake()
        {
            _myGameObject = new GameObject("BattleDamgeTip");
            // With interaction and raycast blocking off, the tips never catch clicks meant for
            // controls beneath them.
            var cg = _myGameObject.AddComponent<CanvasGroup>();
            cg.interactable = false;
            cg.blocksRaycasts = false;
            _myRectTransform = _myGameObject.AddComponent<RectTransform>();
            // The root is a zero-size point; each tip's world position is set by its effect, not
            // by layout.
            _myRectTransform.sizeDelta = Vector2.zero;

            _myGameObject.AddComponent<CanvasRenderer>();
            _myGameObject.AddComponent<SortingOrderRenderer>();
            _myGameObject.layer = LayerMask.NameToLayer("UI");
            _myGameObject.transform.SetParent(UIManager.GetLayer(LayerType.Tip));
            _myGameObject.transform.localScale = Vector3.one;
            _myGameObject.transform.localPosition = Vector3.zero;
            SortingOrderRenderer.RebuildAll();

            // The pool size is fixed here from the tips' show type.
            maxTipCount = DamageShowTypes.GetTipCount(PopTipsData.damage_show_type);

            InitProcessBar();

            m_index = 0;

            m_IsInited = true;
            GameDispatcher.AddEventListener<Vector3, string>("player_be_damage", OnDamge);
        }

        #region ui进度条初始化


        private void InitProcessBar()
        {
            // 创建UI挂接点
            m_damgeTips.Clear();

            // Every unit is built once here and afterwards only shown, hidden and refilled;
            // nothing is created per hit.
            for (int i = 0; i < maxTipCount; i++)
            {
                //创建UI
                var g = new GameObject("damge_tips_txt");
                g.transform.SetParent(_myRectTransform, false);
                g.transform.localPosition = Vector3.zero;
                g.transform.localScale = Vector3.one;

                Text txtComponet = new GameObject("Text").AddComponent<Text>();
                txtComponet.rectTransform.SetParent(g.transform);
                txtComponet.rectTransform.localScale = Vector3.one;
                txtComponet.rectTransform.localPosition = new Vector3(0f, 0, 0f);
                txtComponet.font = ResourceManager.LoadFont("Normal");
                txtComponet.fontSize = PopTipsData.message_font;
                txtComponet.alignment = TextAnchor.MiddleCenter;
                txtComponet.raycastTarget = false;
                // The effect sits on the unit root, so its scale and position changes carry the
                // child Text along.
                var dde = g.AddMissingComponent<DamgeTipEffect>();

                DamgeTipUnit unit = new DamgeTipUnit();
                unit.gameObject = g;
                unit.txtTips = txtComponet;
                unit.effect = dde;
                m_damgeTips.Add(unit);
            }
        }

        /// <summary>
        /// 循环取下一个缓存的提示对象
        /// </summary>
        /// <returns></returns>
        private DamgeTipUnit GetTipObject()
        {
            // Round robin, e.g. with three units: slots 0, 1 and 2 are handed out, then m_index
            // reaches 3, resets, and slot 0, the oldest tip, is taken again. With one unit every
            // hit reuses slot 0.
            if (m_index == maxTipCount)
            {
                m_index = 0;
            }
            return m_damgeTips[m_index++];
        }

        #endregion

        void OnDestroy()
        {
            m_IsInited = false;
            GameDispatcher.RemoveEventListener<Vector3, string>("player_be_damage", OnDamge);
            // The listener is removed first so no hit arrives during teardown; Clear then stops
            // each running effect before its object is destroyed, and the root goes last.
            Clear();
            UnityEngine.Object.Destroy(_myGameObject);
        }


        /// <summary>
        /// 清理数据
        /// </summary>
        private void Clear()
        {
            for (int i = 0, max = m_damgeTips.Count; i < max; i++)
            {
                if (m_damgeTips[i].effect != null)
                {
                    m_damgeTips[i].effect.Clear();
                }

                UnityEngine.Object.Destroy(m_damgeTips[i].gameObject);
            }
            m_damgeTips.Clear();
            m_damgeTips = null;
        }

        /// <summary>
        /// 伤害提示  Damage tips
        /// </summary>
        /// <param name="HurtTransPos">被赏受到伤害的位置 The location of the hurt</param>
        /// <param name="s">显示的伤害文本 Damage text</param>
        private void OnDamge(Vector3 HurtTransPos, string s)
        {
            var txtColor = Color.red;


            bool isTop = false;

            //获取伤亡提示对象(如果缓存最大个数都被用了 则使用最旧数据)
            var damgeTipping = GetTipObject();

            GameObject tipObj = damgeTipping.gameObject;

            // Resets the scale a previous play may have left before the unit is shown again.
            tipObj.transform.localScale = Vector3.one;
            ExtendFuncHelper.TrySetActive(tipObj, true);

            Text contentText = damgeTipping.txtTips;

            contentText.text = s;
            contentText.color = txtColor;

            //设置伤亡数值文本显示
            Vector2 vSize = new Vector2(Math.Max(contentText.preferredWidth, 160), 40);
            // Width is at least 160 and grows with the text; height starts at 40. E.g. a
            // preferredWidth of 95 gives 160 x 40, and one of 230 gives 230 x 40.
            contentText.rectTransform.sizeDelta = vSize;

            // Taller text, such as a preferredHeight of 52, raises the height to 52; the 30 floor
            // cannot bind, since this branch runs only when the preferred height is already above
            // 40.
            if (vSize.y < contentText.preferredHeight)
            {
                vSize = new Vector2(vSize.x, Math.Max(contentText.preferredHeight, 30));
                contentText.rectTransform.sizeDelta = vSize;
            }

            //伤害冒头属性值设置:
            DamageTipParam param = new DamageTipParam();
            param.animationTime = PopTipsData.animation_time;  //动画过渡时间
            param.showTime = PopTipsData.cancel_time;        // 伤亡提示显示时长
            param.hurtPos = HurtTransPos;
            if (!isTop)
            {
                // Each tip gets a random offset inside the configured x and y ranges, so hits at
                // the same spot do not sit exactly on top of each other; the Vector2 widens to a
                // Vector3 with z 0.
                param.offset = new Vector2(UnityEngine.Random.Range(PopTipsData.offset_x.x, PopTipsData.offset_x.y),
                    UnityEngine.Random.Range(PopTipsData.offset_y.x, PopTipsData.offset_y.y));
            }
            param.targetSize = PopTipsData.target_size.x;
            param.maxSize = PopTipsData.target_size.y;

            // When the effect finishes, this callback hides the unit; the unit stays in the pool
            // for reuse.
            param.dealCall = OnDealCallBack;

            var init = damgeTipping.effect;
            // Clear stops any coroutine still running on a reused unit, so only one coroutine
            // drives its transform; it does not call dealCall, so the unit stays active.
            init.Clear();
            init.Setup(param);
            init.Play();
        }

        /// <summary>
        /// 每个提示元素均处理完成的回调.
        /// </summary>
        /// <param name="de"></param>
        private void OnDealCallBack(DamgeTipEffect de)
        {
            // Only hides the object; the unit keeps its text and its place in the rotation.
            ExtendFuncHelper.TrySetActive(de.gameObject, false);
        }

        private int m_num;

        public int Num
        {
            set
            {
                m_num = value;
            }
        }
    }

    /// <summary>
    /// One pooled tip: its root object, the Text child that shows the damage, and the effect on the
    /// root.
    /// </summary>
    class DamgeTipUnit
    {
        public GameObject gameObject;
        public Text txtTips;
        public DamgeTipEffect effect;
    }

    /// <summary>
    /// Timing and placement for one play, filled fresh per hit; showTime is measured from the start
    /// of the play, so it includes animationTime.
    /// </summary>
    class DamageTipParam
    {
        public float animationTime;
        public float showTime;
        public float targetSize;
        public float maxSize;

        public Vector3 hurtPos;
        public Vector3 offset = Vector3.zero;

        public Action<DamgeTipEffect> dealCall;
    }

    /// <summary>
    /// Animates one pooled tip: Setup stores the parameters, Play restarts the timer and the
    /// coroutine, and Clear stops it.
    /// </summary>
    class DamgeTipEffect : MonoBehaviour
    {
        private Vector3 _screenPos;
        private DamageTipParam m_param;
        private float m_lastTime;
        private bool m_isPlaying;
        private Coroutine m_coroutine;

        public void Setup(DamageTipParam param)
        {
            m_param = param;
        }

        /// <summary>
        /// 开始播放动画
        /// </summary>
        public void Play()
        {
            m_isPlaying = true;
            m_lastTime = 0;
            // The handle is kept so Clear can stop this exact coroutine on reuse or teardown.
            m_coroutine = base.StartCoroutine(PlayDamgeTipEffects());
        }

        public void Clear()
        {
            m_isPlaying = false;
            if (m_coroutine != null)
            {
                base.StopCoroutine(m_coroutine);
                m_coroutine = null;
            }
        }

        /// <summary>
        ///  伤亡提示动画特效
        /// </summary>
        /// <returns>The damge tip effects.</returns>
        private IEnumerator PlayDamgeTipEffects()
        {
            // The loop also ends once the scene camera singleton is gone; the callback still runs
            // then, so the tip is hidden rather than left on screen.
            while (CameraManager.singleton != null)
            {
                // 缩放动画
                m_lastTime += Time.deltaTime;
                // For the first animationTime seconds only x and y are eased; z stays 1.
                if (m_lastTime <= m_param.animationTime)
                {
                    Vector3 scale = Vector3.one;
                    scale.y = scale.x = EaseHelper.Ease(m_lastTime, m_param.animationTime,
                        m_param.maxSize, m_param.targetSize, 3.14f);  //PI 方法可以弹性放大
                    transform.localScale = scale;
                }
                else if (m_lastTime > m_param.showTime)
                {
                    // The play ends once the elapsed time passes showTime; between the two phases
                    // the tip holds its scale and only follows the position. E.g. with
                    // animationTime 0.3 and showTime 1.5, the scale eases until 0.3 s, the tip
                    // holds until 1.5 s, then it ends. If showTime is below animationTime, the
                    // scale phase still runs in full.
                    break;
                }

                // 3d 转屏幕坐标
                _screenPos = CameraManager.singleton.WorldToScreenPoint(m_param.hurtPos);

                // 负责向上偏移
                transform.position = UIManager.m_uiCamera.ScreenToWorldPoint(_screenPos) + m_param.offset;
                // Before each frame's wait the hurt point is re-projected, from scene camera to
                // screen and then through the UI camera back to world, plus the offset, so the tip
                // stays over it while the camera moves.
                yield return null;
            }
            //处理完成回调
            if (m_param.dealCall != null)
            {
                m_param.dealCall(this);
            }
            // Cleared after the callback, as Clear also does when a play is cut short.
            m_isPlaying = false;
        }
    }
}
