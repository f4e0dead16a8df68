/*
 * Plays queued text or image tips in the middle of the screen, one at a time. ShowTip and
 * ShowImageTip push CenterTipData onto a static queue, but only while the panel is open or when
 * forced. Whenever isFree is true, Update takes the next entry, resets the widgets and builds a
 * DOTween sequence from the AnimationType flags. The sequence's final callback runs the entry's
 * onComplete and sets isFree again. Hiding the panel stops the current tip and discards everything
 * still queued.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using System;

public class CenterTipData
{
    public CenterTipType type;
    public AnimationType animationType;
    public string value;
    public float duration;
    public Action onComplete;
    public string eff;

    public CenterTipData(CenterTipType type, AnimationType animationType, string value, float duration, Action onComplete, string eff)
    {
        this.type = type;
        this.animationType = animationType;
        this.value = value;
        this.duration = duration;
        this.onComplete = onComplete;
        this.eff = eff;
    }
}

/// <summary>
/// 屏幕中间弹出的动态信息提示
/// </summary>
public class PanelCenterTip : BasePanel
{
    private Transform tran_Tip;
    private RectTransform rt_TextMask;
    private Text txt_Text;
    private RectTransform rt_Text;
    private Image img_Image;
    private RectTransform rt_Image;

    private bool isFree = false; //是否空闲，没有正在播放动画
    /// <summary>
    /// Full mask width, read in Init. In widens the mask from zero to this value, Out shrinks it
    /// back to zero, and Reset restores it.
    /// </summary>
    private float width;
    private Action onComplete;
    /// <summary>
    /// Static, so a forced tip can be queued even when GetPanel returns no panel. OnHide empties
    /// it.
    /// </summary>
    private static Queue<CenterTipData> tipCache = new Queue<CenterTipData>();

    private Sequence seq;
    private UIEffect effBg;

    public PanelCenterTip()
    {
        SetPanelPrefabPath("UI/CenterTip/PanelCenterTip");
        AddPreLoadRes("UI/CenterTip/PanelCenterTip", EResType.UI);
    }
    public override void Init()
    {
        tran_Tip = m_tran.Find("Tip");
        rt_TextMask = m_tran.Find("Tip/TextMask").GetComponent<RectTransform>();
        txt_Text = m_tran.Find("Tip/TextMask/Text").GetComponent<Text>();
        rt_Text = m_tran.Find("Tip/TextMask/Text").GetComponent<RectTransform>();
        img_Image = m_tran.Find("Tip/TextMask/TextImage/Image").GetComponent<Image>();
        rt_Image = m_tran.Find("Tip/TextMask/TextImage").GetComponent<RectTransform>();
        isFree = true;
        width = rt_TextMask.rect.width;
    }
    public override void InitEvent()
    {
    }

    public override void OnShow()
    {

    }

    public override void OnHide()
    {
        Reset();
        tipCache.Clear();
        isFree = true;
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
        if (tipCache.Count > 0 && isFree)
        {
            Reset();
            CenterTipData data = tipCache.Dequeue();
            // Keeps this tip's callback for AnimationComplete; the next tip overwrites it.
            onComplete = data.onComplete;
            RectTransform rectTip = null;
            if (data.type == CenterTipType.Text)
            {
                txt_Text.text = data.value;
                txt_Text.gameObject.TrySetActive(true);

                if (!data.eff.IsNullOrEmpty())
                {
                    effBg = UIEffect.ShowEffectAfter(txt_Text.transform,data.eff,false);
                    if (effBg != null && effBg.m_goEffect != null)
                    {
                        effBg.m_goEffect.transform.localScale = Vector3.one;
                    }
                    
                }

                rectTip = rt_Text;
            }
            else
            {
                // Image tips load a sprite by name from Font and take its native size.
                img_Image.sprite = ResourceManager.LoadSprite("Font", data.value);
                img_Image.SetNativeSize();
                img_Image.gameObject.TrySetActive(true);

                rectTip = rt_Image;
            }

            // Timeline: a 0.25 s lead, a hold of data.duration, then 0.2 s for the exit, so a 2 s
            // tip finishes after 2.45 s. Each Join starts together with the interval appended just
            // before it.
            seq = DOTween.Sequence();
            seq.AppendInterval(0.25f);
            //Bounce
            if ((data.animationType & AnimationType.Bounce) == AnimationType.Bounce)
            {
                // Bounce runs during the lead: scale 2.5 to 0.8 in 0.15 s, then to 1 in 0.1 s
                // after a 0.15 s delay, ending at 0.25 s.
                tran_Tip.localScale = new Vector3(2.5f, 2.5f, 1);
                seq.Join(tran_Tip.DOScale(new Vector3(0.8f, 0.8f, 1), 0.15f));
                seq.Join(tran_Tip.DOScale(Vector3.one, 0.1f).SetDelay(0.15f));
                
            }
            //In
            if ((data.animationType & AnimationType.In) == AnimationType.In)
            {
                // In anchors the content to the mask's right edge and widens the mask from 0 to
                // width in 0.1 s.
                rectTip.SetAnchorMin(new Vector2(1, 0.5f), true);
                rectTip.SetAnchorMax(new Vector2(1, 0.5f), true);
                rt_TextMask.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
                Vector2 textMaskSize = rt_TextMask.sizeDelta;
                textMaskSize.x = width;
                seq.Join(rt_TextMask.DOSizeDelta(textMaskSize,0.1f));
            }
            seq.AppendInterval(data.duration);
            //FadeInOut
            seq.AppendInterval(0.2f);
            if ((data.animationType & AnimationType.FadeInOut) == AnimationType.FadeInOut)
            {
                if (data.type == CenterTipType.Text)
                {
                    Color color = txt_Text.color;
                    color.a = 0;
                    seq.Join(txt_Text.DOColor(color, 0.2f));
                }
                else
                {
                    Color color = img_Image.color;
                    color.a = 0;
                    seq.Join(img_Image.DOColor(color, 0.2f));
                }
            }
            //Out
            if ((data.animationType & AnimationType.Out) == AnimationType.Out)
            {
                Vector2 textMaskSize = rt_TextMask.sizeDelta;
                textMaskSize.x = 0;
                // Out anchors the content to the left edge as the collapse begins, then shrinks
                // the mask to zero width in 0.2 s.
                seq.Join(rt_TextMask.DOSizeDelta(textMaskSize, 0.2f).OnStart(()=>
                {
                    rectTip.SetAnchorMin(new Vector2(0, 0.5f), true);
                    rectTip.SetAnchorMax(new Vector2(0, 0.5f), true);
                }));
            }
            seq.AppendCallback(AnimationComplete);

            // Update starts no new tip until AnimationComplete sets this back to true.
            isFree = false;
        }
        
    }

    private void AnimationComplete()
    {
        if (onComplete != null)
        {
            onComplete();
        }
        isFree = true;
    }

    private void Reset()
    {
        // Kill(false) stops the running sequence without completing it, so its AnimationComplete
        // and onComplete never run. Reset then restores scale, mask width and full alpha and hides
        // both widgets.
        seq.Kill(false);
        tran_Tip.transform.localScale = Vector3.one;
        rt_TextMask.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        Color color = txt_Text.color;
        color.a = 1;
        txt_Text.color = color;
        txt_Text.text = "";
        txt_Text.gameObject.TrySetActive(false);
        color = img_Image.color;
        color.a = 1;
        img_Image.color = color;
        img_Image.gameObject.TrySetActive(false);
        if (effBg != null)
        {
            effBg.Destroy();
        }
    }

    public static void ShowTip(AnimationType type, string text, float duration, Action onComplete = null,bool isForce = false,string eff = "")
    {
        PanelCenterTip panel = UIManager.GetPanel<PanelCenterTip>();
        if ((panel != null && panel.IsOpen()) || isForce)
        {
            // A tip with neither FadeInOut nor Out gets FadeInOut added, so every tip has an exit
            // animation. A tip sent while the panel is closed and isForce is false is dropped.
            if ((type & AnimationType.FadeInOut) != AnimationType.FadeInOut && (type & AnimationType.Out) != AnimationType.Out)
            {
                type = type | AnimationType.FadeInOut;
            }
            CenterTipData data = new CenterTipData(CenterTipType.Text, type, text, duration, onComplete,eff);
            tipCache.Enqueue(data);
        }

    }

    public static void ShowImageTip(AnimationType type, string sprite, float duration, Action onComplete = null, bool isForce = false)
    {
        PanelCenterTip panel = UIManager.GetPanel<PanelCenterTip>();
        if ((panel != null && panel.IsOpen()) || isForce)
        {
            if ((type & AnimationType.FadeInOut) != AnimationType.FadeInOut && (type & AnimationType.Out) != AnimationType.Out)
            {
                type = type | AnimationType.FadeInOut;
            }
            CenterTipData data = new CenterTipData(CenterTipType.Image, type, sprite, duration, onComplete,"");
            tipCache.Enqueue(data);
        }
    }
}
