/*
 * Provides several uGUI widgets driven by code: a queued pop-up tip system, a stack of sprite
 * items, a frame-flipping image, a blinking image and a minutes-and-seconds countdown. In the tip
 * system, ShowTips queues text and TryShowNext moves the oldest text into a pooled tip object
 * built by CreateTipObject. A TipsItem then animates that object and reports back through
 * OnTipFinished, which returns the object to the pool and tries the next text. The other widgets
 * are independent MonoBehaviours driven by Unity's Start and Update and by their own public
 * setters. The global alias lets the rest of the project name TipsManager without importing UIKit.
 */
global using TipsManager = UIKit.TipsManager;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UIKit
{
    /// <summary>
    /// Singleton that serializes tip display. Texts wait in pendingTexts, and at most
    /// s_maxActiveTips play at once unless a forced show skips that limit. A non-forced show waits
    /// s_showInterval seconds after the previous one. Nothing polls the queue, so waiting texts
    /// advance only when ShowTips or OnTipFinished calls TryShowNext.
    /// </summary>
    internal class TipsManager : MonoBehaviour
    {
        /// <summary>
        /// Value that pendingLimit returns to once the queue has drained back within the current
        /// limit.
        /// </summary>
        private const int DefaultPendingLimit = 3;
        private static int s_maxActiveTips = 2;
        private static TipsManager s_instance;
        /// <summary>
        /// Window in seconds in which a text equal to the newest queued text is dropped.
        /// </summary>
        private static float s_duplicateInterval = 0.5f;
        private float lastShowTime;
        private static float s_showInterval = 0.75f;
        private float lastAddTime;
        private int activeCount;
        private TipsItem currentTip;
        /// <summary>
        /// Queue length above which a new text or a finished tip forces the next show; each
        /// ShowTips call sets it from maxPending.
        /// </summary>
        private int pendingLimit;

        public static TipsManager Instance
        {
            get
            {
                // Unity's overloaded equality makes a destroyed instance compare equal to null, so
                // the singleton is rebuilt under the tip layer after being destroyed.
                if (s_instance == null)
                {
                    s_instance = new GameObject("TipsManager").AddComponent<TipsManager>();
                    // Adding RectTransform replaces the plain Transform with a UI one, so the
                    // object can hold UI children.
                    s_instance.gameObject.AddComponent<RectTransform>();
                    s_instance.gameObject.AddComponent<CanvasRenderer>();
                    s_instance.gameObject.AddComponent<SortingOrderRenderer>();
                    s_instance.gameObject.layer = LayerMask.NameToLayer("UI");
                    s_instance.transform.SetParent(UIManager.GetLayer(LayerType.Tip));
                    s_instance.transform.localScale = Vector3.one;
                    s_instance.transform.localPosition = Vector3.zero;
                    SortingOrderRenderer.RebuildAll();
                }
                return s_instance;
            }
        }

        public static TipsManager GetInstance()
        {
            return Instance;
        }

        public static TipsManager Get()
        {
            return Instance;
        }

        public void showTips(string text, Vector4 position = default(Vector4), Vector2 scale = default(Vector2), int maxPending = 3, float duration = 1f)
        {
            ShowTips(text, position, scale, maxPending, duration);
        }

        public void Show(string text, Vector4 position = default(Vector4), Vector2 scale = default(Vector2), int maxPending = 3, float duration = 1f)
        {
            ShowTips(text, position, scale, maxPending, duration);
        }

        public void ShowTip(string text)
        {
            ShowTips(text);
        }

        public void showTipsOnlyText(string text)
        {
            ShowTips(text);
        }

        public void ShowText(string text, Vector2 scale)
        {
            ShowTips(text, default(Vector4), scale);
        }

        /// <summary>
        /// Queues text unless it repeats the newest queued text within s_duplicateInterval, records
        /// any custom position or scale keyed by the text, then tries to show the head of the
        /// queue. For example, if 'A' is still waiting at t=1.3 after being queued at t=1.0, a
        /// second 'A' is dropped, while one at t=1.6 is queued. Null or empty text is ignored.
        /// </summary>
        public void ShowTips(string text, Vector4 position = default(Vector4), Vector2 scale = default(Vector2), int maxPending = 3, float duration = 1f)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            // The duration is shared: whichever tip starts next reads tips_duration, so a queued
            // text plays with the duration from the latest call, not its own.
            tips_duration = duration;
            bool isDuplicate = false;
            pendingLimit = maxPending;
            // The count is taken before the add, so the overflow test below measures the queue
            // without this text. With maxPending 3 and four texts waiting, the fifth forces a
            // show.
            int pendingCount = pendingTexts.Count;
            if ((pendingCount > 0) && (pendingTexts[pendingCount - 1] == text) && (Time.time - lastAddTime < s_duplicateInterval))
            {
                isDuplicate = true;
            }
            if (!isDuplicate)
            {
                lastAddTime = Time.time;
                pendingTexts.Add(text);
                // Options are stored only for non-zero vectors, one entry per distinct text, and a
                // later call with the same text overwrites them. The first show of that text
                // consumes the entry, so later copies use the defaults.
                if ((position != default(Vector4)) || (scale != default(Vector2)))
                {
                    if (!tipOptions.ContainsKey(text))
                    {
                        tipOptions.Add(text, new TipsOption { Position = position, Scale = scale });
                    }
                    else
                    {
                        tipOptions[text] = new TipsOption { Position = position, Scale = scale };
                    }
                }
                bool overflow = pendingCount > pendingLimit;
                // Finishing the current tip runs OnTipFinished at once, which frees its slot and
                // may itself show the next text before the forced call below.
                if (overflow && (currentTip != null))
                {
                    currentTip.Finish();
                }
                this.TryShowNext(overflow);
            }
        }

        public float tips_duration = 1f;

        /// <summary>
        /// Shows the oldest queued text when forced, or when s_showInterval has passed, fewer than
        /// s_maxActiveTips are active and the queue is not empty. A forced call bypasses the
        /// interval and active-count checks and can push activeCount above the maximum; callers
        /// force only when the queue is longer than pendingLimit.
        /// </summary>
        private void TryShowNext(bool force = false)
        {
            if (!force && (Time.time - lastShowTime < s_showInterval))
            {
                return;
            }
            int pendingCount = pendingTexts.Count;
            if (force || ((activeCount < s_maxActiveTips) && (pendingCount > 0)))
            {
                // After this removal pendingCount - 1 texts remain. Once that is within the limit,
                // a raised maxPending drops back to the default: a limit of 5 with 4 queued resets
                // it to 3.
                if ((pendingCount - 1) <= pendingLimit)
                {
                    pendingLimit = DefaultPendingLimit;
                }
                lastShowTime = Time.time;
                activeCount++;
                string text = pendingTexts[0];
                pendingTexts.RemoveAt(0);
                RectTransform tipRect = this.CreateTipObject(text);
                // On the default path x,y is the start and z,w the end, so the tip rises from
                // (0,50) to (0,100). Scale x is the start and y the change, so the tip grows from
                // 0 to 1.
                Vector4 position = new Vector4(0f, 50f, 0f, 100f);
                Vector2 scale = new Vector2(0f, 1f);
                if (tipOptions.ContainsKey(text))
                {
                    Vector4 customPosition = tipOptions[text].Position;
                    Vector2 customScale = tipOptions[text].Scale;
                    // Each custom vector overrides the default only when it is non-zero, and it
                    // replaces all of its components together.
                    if (customPosition != default(Vector4))
                    {
                        position.x = customPosition.x;
                        position.y = customPosition.y;
                        position.z = customPosition.z;
                        position.w = customPosition.w;
                    }
                    if (customScale != default(Vector2))
                    {
                        scale.x = customScale.x;
                        scale.y = customScale.y;
                    }
                    tipOptions.Remove(text);
                }
                currentTip = tipRect.gameObject.AddMissingComponent<TipsItem>();
                currentTip.Play(new TipsAnimData
                {
                    StartTime = Time.time,
                    Target = tipRect,
                    Duration = tips_duration,
                    Position = position,
                    Scale = scale,
                    OnFinished = new Action<TipsItem>(this.OnTipFinished)
                });
            }
        }
        private List<string> pendingTexts = new List<string>();
        private Dictionary<string, TipsOption> tipOptions = new Dictionary<string, TipsOption>();

        /// <summary>
        /// Called by TipsItem when its animation ends or Finish is called. It hides the object,
        /// keeps up to five hidden objects for reuse and destroys the rest. It then frees the
        /// active slot and tries the next text, forcing it when the queue is still over
        /// pendingLimit.
        /// </summary>
        private void OnTipFinished(TipsItem tip)
        {
            tip.gameObject.TrySetActive(false);
            if (tipPool.Count < 5)
            {
                tipPool.Push(tip.gameObject);
            }
            else
            {
                UnityEngine.Object.Destroy(tip.gameObject);
            }
            activeCount--;
            this.TryShowNext(pendingTexts.Count > pendingLimit);
        }
        private Stack<GameObject> tipPool = new Stack<GameObject>();

        /// <summary>
        /// Reuses a pooled tip or builds a sliced background Image with a centered Text child, then
        /// sizes both to the text. Width is at least 160 and height at least 30, and the background
        /// is 8 larger on each axis: a label whose preferred width is 100 gets 160x30 and a 168x38
        /// background.
        /// </summary>
        private RectTransform CreateTipObject(string text)
        {
            GameObject tipObject = (tipPool.Count > 0) ? tipPool.Pop() : null;
            Text label = null;
            Image background = null;
            if (tipObject == null)
            {
                tipObject = new GameObject("tips_txt");
                background = tipObject.AddComponent<Image>();
                background.gameObject.layer = LayerMask.NameToLayer("UI");
                // New tips are parented to the singleton's transform and placed first among its
                // siblings, so they draw behind the existing children.
                background.rectTransform.SetParent(s_instance.transform);
                background.rectTransform.SetAsFirstSibling();
                background.rectTransform.localScale = Vector3.one;
                background.rectTransform.localPosition = Vector3.zero;
                background.SetSprite(ResourceManager.LoadSprite("Common2", "bgSmall3"));
                background.type = Image.Type.Sliced;
                label = new GameObject("Text").AddComponent<Text>();
                label.rectTransform.SetParent(background.rectTransform);
                label.rectTransform.localScale = Vector3.one;
                label.rectTransform.localPosition = new Vector3(-2f, 0f);
                label.font = ResourceManager.LoadFont("Normal");
                label.fontSize = 22;
                label.alignment = TextAnchor.MiddleCenter;
            }
            else
            {
                tipObject.TrySetActive(true);
                background = tipObject.transform.GetComponent<Image>();
                label = tipObject.transform.GetComponentInChildren<Text>();
            }
            label.rectTransform.parent.gameObject.TrySetActive(true);
            label.text = text;
            // Width is fixed first from the new text; height is raised only if the label's
            // preferred height exceeds 30 once that width is applied.
            Vector2 size = new Vector2(Math.Max(label.preferredWidth, 160f), 30f);
            label.rectTransform.sizeDelta = size;
            if (size.y < label.preferredHeight)
            {
                size = new Vector2(size.x, Math.Max(label.preferredHeight, 30f));
                label.rectTransform.sizeDelta = size;
            }
            size.x += 8f;
            size.y += 8f;
            background.rectTransform.sizeDelta = size;
            return tipObject.transform as RectTransform;
        }
    }

    /// <summary>
    /// Runs one tip's animation from Update as a small state machine: -1 is idle or done, 0 scales
    /// in for 0.5 seconds, and 1 moves for Duration seconds while fading out over the second half.
    /// A tip therefore lives 0.5 + Duration seconds, which is 1.5 seconds with the default duration
    /// of 1.
    /// </summary>
    internal class TipsItem : MonoBehaviour
    {
        private int state = -1;
        private TipsAnimData data;
        private Image background;
        private Text label;
        /// <summary>
        /// Starts in state 0 with the start scale and position already applied. Both colors are
        /// reset to opaque white because a reused tip keeps the alpha it faded to.
        /// </summary>
        public void Play(TipsAnimData animData)
        {
            this.data = animData;
            this.state = 0;
            this.background = base.transform.GetComponent<Image>();
            this.label = base.transform.GetComponentInChildren<Text>();
            this.background.color = new Color(1f, 1f, 1f, 1f);
            this.label.color = new Color(1f, 1f, 1f, 1f);
            if (((this.data != null) && (base.transform != null)))
            {
                base.transform.localScale = new Vector2(this.data.Scale.x, this.data.Scale.x);
                base.transform.localPosition = new Vector2(this.data.Position.x, this.data.Position.y);
            }
        }

        private void Update()
        {
            if ((this.state >= 0) && (this.data != null))
            {
                float elapsed = Time.time - this.data.StartTime;
                if (this.state == 0)
                {
                    Vector3 scale = Vector3.one;
                    // EaseHelper is called with the same argument order as the position eases
                    // below (time, span, change, start), so Scale.x is the start and Scale.y the
                    // change.
                    scale.y = scale.x = EaseHelper.Ease(elapsed, 0.5f, this.data.Scale.y, this.data.Scale.x, 3.14f);
                    base.transform.localScale = scale;
                    if (elapsed >= 0.5)
                    {
                        this.state = 1;
                    }
                }
                else if (this.state == 1)
                {
                    // Time in state 1 is counted from the end of the 0.5-second scale phase.
                    elapsed -= 0.5f;
                    Vector2 position = Vector2.zero;
                    position.x = EaseHelper.Ease(elapsed, this.data.Duration, this.data.Position.z - this.data.Position.x, this.data.Position.x);
                    position.y = EaseHelper.Ease(elapsed, this.data.Duration, this.data.Position.w - this.data.Position.y, this.data.Position.y);
                    base.transform.localPosition = position;
                    if (elapsed >= (this.data.Duration / 2f))
                    {
                        // Alpha goes from 1 by a change of -1 over the second half of Duration.
                        // With Duration 1, it starts fading 0.5 seconds into the move and reaches
                        // 0 at 1 second.
                        float alpha = EaseHelper.Ease(elapsed - (this.data.Duration / 2f), this.data.Duration / 2f, -1f, 1f);
                        Color color = this.background.color;
                        color.a = alpha;
                        this.background.color = color;
                        color = this.label.color;
                        color.a = alpha;
                        this.label.color = color;
                    }
                    if (elapsed >= this.data.Duration)
                    {
                        this.state = -1;
                    }
                }
                // OnFinished runs in the same frame that the state becomes -1. After that, the
                // state check at the top skips every later frame, so the callback fires once per
                // Play.
                if ((this.state == -1) && (this.data.OnFinished != null))
                {
                    this.data.OnFinished(this);
                }
            }
        }

        /// <summary>
        /// Ends the tip at once. Calling it on a tip that has already finished does nothing.
        /// </summary>
        public void Finish()
        {
            if (this.state == -1)
            {
                return;
            }
            // Setting the state before the callback keeps Update from reporting the same tip a
            // second time.
            this.state = -1;
            if (this.data.OnFinished != null)
            {
                this.data.OnFinished(this);
            }
        }
    }
}

/// <summary>
/// Keeps one button GameObject per sprite in m_textureArr under this transform, all at the same
/// anchored position. Each item has a frame image, a centered icon, a hidden imgBroken overlay and
/// a name label. Start and the updateStackItemList setter copy the array into itemSprites and call
/// RefreshItems to match the item count.
/// </summary>
public class DynamicStack : MonoBehaviour
{
    private const int DefaultCapacity = 3;
    public float m_fScale = 1f;
    private float frameWidth;
    public Sprite m_textureFrame;
    private float frameHeight;
    private bool isShow;
    /// <summary>
    /// Untyped lists: itemSprites holds Sprite and itemObjects holds GameObject, and after
    /// RefreshItems index i of one matches index i of the other.
    /// </summary>
    private ArrayList itemSprites;
    public int m_iSeledIndex;
    public Sprite[] m_textureArr;
    private ArrayList itemObjects;
    private GameObject templateItem;
    private Sprite selFrame;

    private void Awake()
    {
        m_iSeledIndex = 0;
    }

    private void Start()
    {
        this.Init();
        this.itemSprites.Clear();
        if (this.m_textureArr != null)
        {
            for (int index = 0; index < this.m_textureArr.Length; index++)
            {
                this.itemSprites.Add(this.m_textureArr[index]);
            }
        }
        this.RefreshItems();
        this.UpdateSelection();
    }

    /// <summary>
    /// Creates the lists and templateItem lazily, so either Start or the setter can run first. The
    /// template is a full item under this transform but is not in itemObjects.
    /// </summary>
    private void Init()
    {
        if (this.itemSprites == null)
        {
            this.itemSprites = new ArrayList(DefaultCapacity);
        }
        if (this.itemObjects == null)
        {
            this.itemObjects = new ArrayList(DefaultCapacity);
        }
        if (this.templateItem == null)
        {
            this.templateItem = this.CreateItem("");
        }
    }

    public Sprite[] updateStackItemList
    {
        get
        {
            return this.m_textureArr;
        }
        // Unlike Start, this setter needs a non-null value, since it reads Length without a check.
        set
        {
            this.m_textureArr = value;
            this.Init();
            this.itemSprites.Clear();
            for (int i = 0; i < this.m_textureArr.Length; i++)
            {
                this.itemSprites.Add(this.m_textureArr[i]);
            }
            this.RefreshItems();
            this.UpdateSelection();
        }
    }

    /// <summary>
    /// Size and scale come from frameWidth, frameHeight and m_fScale at creation time, so
    /// SetFrameSize affects only items created afterwards. The icon's m_fScale stacks on the item's
    /// own, so 0.8 gives 0.64 on screen.
    /// </summary>
    private GameObject CreateItem(string suffix = "")
    {
        GameObject itemObject = new GameObject(("stackitem" + suffix));
        Image frameImage = itemObject.AddComponent<Image>();
        frameImage.type = Image.Type.Simple;
        RectTransform itemRect = itemObject.GetComponent<RectTransform>();
        itemObject.AddComponent<Button>();
        itemRect.SetParent(base.transform);
        itemRect.anchoredPosition = new Vector2(0f, 0f);
        itemRect.sizeDelta = new Vector2(this.frameWidth, this.frameHeight);
        itemRect.localScale = new Vector3(this.m_fScale, this.m_fScale, 1f);
        this.RegisterClick(itemObject);
        GameObject iconObject = new GameObject("item");
        Image iconImage = iconObject.AddComponent<Image>();
        iconImage.type = Image.Type.Simple;
        RectTransform iconRect = iconObject.GetComponent<RectTransform>();
        iconRect.anchorMin = new Vector2(0.5f, 0.5f);
        iconRect.anchorMax = new Vector2(0.5f, 0.5f);
        iconRect.SetParent(itemRect);
        iconRect.anchoredPosition = new Vector2(0f, 0f);
        iconRect.localScale = new Vector3(this.m_fScale, this.m_fScale, 1f);
        Image brokenImage = new GameObject("imgBroken").AddComponent<Image>();
        brokenImage.SetSprite(ResourceManager.LoadSprite("Battle", "broken"));
        brokenImage.rectTransform.SetParent(itemRect);
        brokenImage.rectTransform.anchoredPosition = new Vector2(-113f, 26f);
        brokenImage.rectTransform.localScale = new Vector3((0.7f * this.m_fScale), (0.7f * this.m_fScale), 1f);
        brokenImage.SetNativeSize();
        brokenImage.enabled = false;
        Text nameText = new GameObject("name").AddComponent<Text>();
        nameText.rectTransform.SetParent(itemRect);
        nameText.rectTransform.anchoredPosition = new Vector2(80f, -26f);
        nameText.rectTransform.localScale = Vector3.one;
        nameText.font = ResourceManager.LoadFont("Normal");
        nameText.alignment = TextAnchor.MiddleRight;
        nameText.horizontalOverflow = HorizontalWrapMode.Overflow;
        nameText.verticalOverflow = VerticalWrapMode.Overflow;
        nameText.fontSize = 24;
        return itemObject;
    }

    public void SetFrameSize(float width, float height)
    {
        this.frameWidth = width;
        this.frameHeight = height;
    }

    /// <summary>
    /// Find relies on the child name "item" set in CreateItem. A null sprite leaves the icon's
    /// previous sprite and size in place.
    /// </summary>
    private void SetupItem(GameObject itemObject, int index)
    {
        itemObject.GetComponent<Image>().SetSprite(this.m_textureFrame);
        Transform iconTransform = itemObject.transform.Find("item");
        Image iconImage = iconTransform.GetComponent<Image>();
        Sprite sprite = this.itemSprites[index] as Sprite;
        if (sprite != null)
        {
            iconImage.SetSprite(sprite);
            iconImage.SetNativeSize();
        }
    }

    /// <summary>
    /// Grows or shrinks itemObjects to the sprite count, destroying surplus items from the end,
    /// then reapplies every sprite by index. New name suffixes count from 1 within each call, so
    /// growing from 2 to 4 items adds a second stackitem1 and stackitem2.
    /// </summary>
    private void RefreshItems()
    {
        int missingCount;
        int existingCount;
        int addIndex;
        GameObject newItem;
        int removeIndex;
        int spriteCount;
        GameObject oldItem;
        if (this.itemSprites.Count > this.itemObjects.Count)
        {
            missingCount = this.itemSprites.Count - this.itemObjects.Count;
            existingCount = this.itemObjects.Count;
            for (addIndex = 0; addIndex < missingCount; addIndex++)
            {
                newItem = this.CreateItem((addIndex + 1).ToString());
                this.SetupItem(newItem, existingCount + addIndex);
                this.itemObjects.Add(newItem);
            }
        }
        else if (this.itemSprites.Count < this.itemObjects.Count)
        {
            // Walks backward so RemoveAt never shifts an index that is still to be visited.
            for (removeIndex = this.itemObjects.Count - 1, spriteCount = this.itemSprites.Count; removeIndex >= spriteCount; removeIndex--)
            {
                oldItem = this.itemObjects[removeIndex] as GameObject;
                // Destroy takes effect later in the frame, but the entry leaves the list at once.
                UnityEngine.Object.Destroy(oldItem);
                this.itemObjects.RemoveAt(removeIndex);
            }
        }
        for (int index = 0; index < this.itemSprites.Count; index++)
        {
            GameObject itemObject = this.itemObjects[index] as GameObject;
            this.SetupItem(itemObject, index);
        }
    }

    public void RemoveOne(uint index)
    {
    }

    public void TailAddOne(uint index)
    {
    }

    public int selindex
    {
        get
        {
            return this.m_iSeledIndex;
        }
        set
        {
            this.m_iSeledIndex = value;
            this.UpdateSelection();
        }
    }

    public Sprite SetSelFrame
    {
        set
        {
            this.selFrame = value;
        }
    }

    private void UpdateSelection()
    {
    }

    public bool isStackShow
    {
        get
        {
            return this.isShow;
        }
    }

    public void ShowStak(bool bShow)
    {
    }

    /// <summary>
    /// Every created item, the template included, subscribes OnItemClick to pointer clicks.
    /// </summary>
    private void RegisterClick(GameObject itemObject)
    {
        UGUIClickHandler.Get(itemObject).onPointerClick += this.OnItemClick;
    }

    private void OnItemClick(GameObject itemObject, UnityEngine.EventSystems.PointerEventData eventData)
    {
    }
}


/// <summary>
/// Flips an Image through m_listAnimationSprite at m_limitFrameRate frames per second, looping.
/// </summary>
public class EasyImgAnimation : MonoBehaviour
{
    private int frameIndex;
    public Sprite[] m_listAnimationSprite;
    private Image image;
    private int frameCount;
    public int m_limitFrameRate;
    private float frameInterval;
    private float frameTimer;

    private void Start()
    {
        this.image = base.gameObject.AddMissingComponent<Image>();
        // Start halves the image's scale; SetNativeSize later changes the size, not this scale.
        this.image.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        if (this.m_listAnimationSprite != null)
        {
            this.SetImgList(this.m_listAnimationSprite, this.m_limitFrameRate);
        }
    }

    private void Update()
    {
        // The timer restarts at the full interval, discarding any overshoot from the last frame.
        this.frameTimer -= Time.deltaTime;
        if (this.frameTimer <= 0f && this.frameCount > 0)
        {
            // frameIndex keeps counting and the modulo wraps it. With 4 sprites at 10 fps, a frame
            // changes every 0.1 seconds in the order 1, 2, 3, 0, 1.
            int index = (this.frameIndex = this.frameIndex + 1) % this.frameCount;
            this.image.SetSprite(this.m_listAnimationSprite[index]);
            this.frameTimer = this.frameInterval;
        }
    }

    public void SetImgList(Sprite[] listSprite, int frameRate)
    {
        this.m_limitFrameRate = frameRate;
        // A frameRate of 0 gives an infinite interval, so frames never advance. A negative rate
        // gives a negative interval and a new frame every Update.
        this.frameInterval = 1f / frameRate;
        this.frameTimer = this.frameInterval;
        this.m_listAnimationSprite = listSprite;
        // An empty list sets frameCount to zero, so Update stops changing frames.
        if (listSprite.Length == 0)
        {
            this.frameCount = 0;
        }
        if (listSprite.Length > 0)
        {
            if (this.image == null)
            {
                this.image = base.gameObject.AddMissingComponent<Image>();
            }
            // The first sprite shows at once, and the first advance in Update moves to index 1.
            this.image.SetSprite(listSprite[0]);
            this.image.SetNativeSize();
            this.frameIndex = 0;
            this.frameCount = listSprite.Length;
        }
    }
}

/// <summary>
/// Blinks an Image by toggling its enabled flag every interval seconds while isPlaying. play
/// creates or updates the sprite through UIHelper.ShowSprite, and stop halts the blinking and
/// deactivates this component's own GameObject.
/// </summary>
public class FlashingSprite : MonoBehaviour
{
    public bool isPlaying;
    private float elapsed;
    private float interval;
    private Image image;
    private bool isVisible = true;

    /// <summary>
    /// Creates a new GameObject when go is null and writes it back through ref, then returns the
    /// existing or a newly added FlashingSprite.
    /// </summary>
    public static FlashingSprite AddFlashingSpriteBehaviour(ref GameObject go)
    {
        if (go == null)
        {
            go = new GameObject();
        }
        FlashingSprite flashing = go.AddMissingComponent<FlashingSprite>();
        return flashing;
    }

    public void play(ref GameObject go, string name, string atlas, string sprite, Vector2 pos, float interval = 1f, RectTransformProp prop = null, Transform parent = null, Image.Type spriteType = Image.Type.Simple, Image.FillMethod fillMethod = Image.FillMethod.Horizontal)
    {
        Sprite loadedSprite = ResourceManager.LoadSprite(atlas, sprite);
        this.play(ref go, name, loadedSprite, pos, interval, prop, parent, spriteType, fillMethod);
    }

    /// <summary>
    /// The sprite is updated on every call, but interval and the target image are taken only when
    /// not already playing. go and this component's GameObject can differ, and only go's Image
    /// blinks.
    /// </summary>
    public void play(ref GameObject go, string name, Sprite sprite, Vector2 pos, float interval = 1f, RectTransformProp prop = null, Transform parent = null, Image.Type spriteType = Image.Type.Simple, Image.FillMethod fillMethod = Image.FillMethod.Horizontal)
    {
        UIHelper.ShowSprite(ref go, name, sprite, pos, true, prop, parent, true, spriteType, fillMethod);
        if (this.isPlaying)
        {
            return;
        }
        base.gameObject.TrySetActive(true);
        this.image = go.GetComponent<Image>();
        this.interval = interval;
        this.isPlaying = true;
    }

    public void stop()
    {
        // isVisible is not reset, so a later play resumes from the last visibility, and the
        // Image's enabled flag stays as the last toggle left it.
        this.isPlaying = false;
        this.elapsed = 0f;
        if (base.gameObject != null)
        {
            base.gameObject.TrySetActive(false);
        }
    }

    private void Update()
    {
        if (this.isPlaying)
        {
            this.UpdateFlash();
        }
    }

    private void UpdateFlash()
    {
        if (((base.gameObject == null) || (this.image == null)))
        {
            return;
        }
        this.elapsed += Time.deltaTime;
        // With interval 1, the image shows for one second and hides for the next. An interval of
        // zero or less never toggles.
        if ((this.interval > 0f) && (this.elapsed >= this.interval))
        {
            this.isVisible = !this.isVisible;
            this.elapsed = 0f;
        }
        if (this.isVisible)
        {
            this.image.enabled = true;
            return;
        }
        this.image.enabled = false;
    }
}

/// <summary>
/// Counts m_fTime down in Update and draws it as mm:ss with ten digit sprites on the child images
/// sec1 and sec2, plus min1 and min2 for style 0. Other styles show seconds only.
/// </summary>
public class ImageDownWatch : MonoBehaviour
{
    private string spriteName = "watch";
    private string atlasName = "Common";
    private Image minuteTens;
    private Image minuteOnes;
    private Image secondTens;
    private Image secondOnes;
    private Sprite[] digitSprites;
    public float m_fTime;
    private int styleType;

    private void Start()
    {
        this.secondTens = base.gameObject.transform.Find("sec1").gameObject.GetComponent<Image>();
        this.secondOnes = base.gameObject.transform.Find("sec2").gameObject.GetComponent<Image>();
    }

    /// <summary>
    /// Ignored unless both names are non-empty. Clearing digitSprites makes the next Update load
    /// the digits from the new atlas.
    /// </summary>
    public void setNumStyle(string atlas, string name, int type = 0)
    {
        if (string.IsNullOrEmpty(atlas) || string.IsNullOrEmpty(name))
        {
            return;
        }
        this.atlasName = atlas;
        this.spriteName = name;
        this.styleType = type;
        this.digitSprites = null;
    }

    /// <summary>
    /// Arrays with fewer than ten sprites are ignored; index d must hold digit d.
    /// </summary>
    public void SetNumSpriteList(Sprite[] spriteList)
    {
        if (spriteList.Length < 10)
        {
            return;
        }
        this.digitSprites = spriteList;
    }

    /// <summary>
    /// Requests the sprites named spriteName plus 0 to 9 from atlasName. Copying the loop variable
    /// into digit makes each callback fill its own slot.
    /// </summary>
    private void LoadDigitSprites()
    {
        this.digitSprites = new Sprite[10];
        for (int i = 0; i < 10; i++)
        {
            int digit = i;
            ResourceManager.LoadSprite(this.atlasName, (this.spriteName + i), (Sprite sprite) => { this.digitSprites[digit] = sprite; });
        }
    }

    public float SetTime
    {
        set
        {
            this.m_fTime = value;
        }
    }

    /// <summary>
    /// True at zero or below, including the -1 set after the zero frame.
    /// </summary>
    public bool IsFinish
    {
        get
        {
            return this.m_fTime <= 0f;
        }
    }

    private void Update()
    {
        if (this.styleType == 0)
        {
            // Minute images are looked up lazily here, so a style set after Start still finds
            // them.
            if ((this.minuteTens == null) || (this.minuteOnes == null))
            {
                this.minuteTens = base.gameObject.transform.Find("min1").gameObject.GetComponent<Image>();
                this.minuteOnes = base.gameObject.transform.Find("min2").gameObject.GetComponent<Image>();
            }
        }
        if (this.digitSprites == null)
        {
            this.LoadDigitSprites();
        }
        // Three cases: positive time draws and counts down, exactly zero draws 00:00 and moves to
        // -1, and negative time leaves the display unchanged. A countdown stepping from 0.01 to
        // below zero skips the zero branch, but its last drawn value already reads 00:00.
        if (this.m_fTime >= 0f)
        {
            if (this.m_fTime > 0f)
            {
                // 125.7 seconds gives 2 minutes and 5 seconds, so the digits are 0 2 and 0 5. Each
                // digit stays within 0 to 9 only while the time is under 6000 seconds.
                int minutes = (int)(this.m_fTime / 60f);
                int seconds = (int)(this.m_fTime % 60f);
                int minuteTensDigit = minutes / 10;
                int minuteOnesDigit = minutes % 10;
                int secondTensDigit = seconds / 10;
                int secondOnesDigit = seconds % 10;
                if (this.styleType == 0)
                {
                    this.minuteTens.SetSprite(this.digitSprites[minuteTensDigit]);
                    this.minuteTens.SetNativeSize();
                    this.minuteOnes.SetSprite(this.digitSprites[minuteOnesDigit]);
                    this.minuteOnes.SetNativeSize();
                }
                this.secondTens.SetSprite(this.digitSprites[secondTensDigit]);
                this.secondTens.SetNativeSize();
                this.secondOnes.SetSprite(this.digitSprites[secondOnesDigit]);
                this.secondOnes.SetNativeSize();
                // Time is reduced after drawing, so each frame shows the value from before that
                // frame's delta.
                this.m_fTime -= Time.deltaTime;
                return;
            }
            this.m_fTime = -1f;
            if (this.styleType == 0)
            {
                this.minuteTens.SetSprite(this.digitSprites[0]);
                this.minuteTens.SetNativeSize();
                this.minuteOnes.SetSprite(this.digitSprites[0]);
                this.minuteOnes.SetNativeSize();
            }
            this.secondTens.SetSprite(this.digitSprites[0]);
            this.secondTens.SetNativeSize();
            this.secondOnes.SetSprite(this.digitSprites[0]);
            this.secondOnes.SetNativeSize();
        }
    }
}
