/*
 * Shows a hit-direction indicator. ResetData rotates the image to the given angle and plays a
 * DOTween sequence that shrinks it, bounces it slightly and fades it out. When that sequence ends,
 * the object destroys itself and removes itself from the shared beHitImgList. RefreshAngles lets a
 * caller keep turning the indicator while the sequence runs. BeHitJuJiInfo is a variant whose
 * image sits under a mask that slides during the animation, instead of using a damage-based fill.
 * IsComplete is true before the first ResetData and again once the fade ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 受击组件
/// </summary>
public class BeHitInfo : BaseGO
{
    protected Image img_beHit;
    protected Vector3 anglesVec = new Vector3(0, 0, 0);

    protected Sequence m_Sequence;

    public List<BeHitInfo> beHitImgList;

    public BeHitInfo(GameObject go) : base(go) { }
    protected override void Init()
    {
        base.Init();
        IsComplete = true;
        img_beHit = transform.Find("Image").GetComponent<Image>();
        ExtendFuncHelper.TrySetActive(transform.gameObject,false);
    }

    bool isComplete;
    public bool IsComplete
    {
        get { return isComplete; }
        protected set { isComplete = value; }
    }

    public virtual void ResetData(float angle, int damage)
    {
        Color color = img_beHit.color;
        color.a = 1;
        img_beHit.color = color;
        ExtendFuncHelper.TrySetActive(transform.gameObject,true);
        transform.localScale = Vector3.one;
        IsComplete = false;
        // The fill grows with damage: 250 gives 0.5, and 500 or more fills the image, since Unity
        // clamps fillAmount to 0..1.
        img_beHit.fillAmount = damage * 2f / 1000f;
        anglesVec.z = angle;
        transform.localEulerAngles = anglesVec;

        // A previous sequence is stopped without completing, so its OnComplete, which would
        // destroy the object, does not run when the indicator is reused.
        if (null != m_Sequence)
        {
            m_Sequence.Kill(false);
        }
        m_Sequence = DOTween.Sequence();

        // Scale goes from 1 to 0.6 in 0.2 s, then from 0.6 to 0.7 in 0.05 s, then alpha fades from
        // 1 to 0 in 0.4 s, about 0.65 s in all.
        var tween = DOTween.To(() => 1f, a => { transform.localScale = new Vector3(a, a, a); }, 0.6f, 0.2f);
        m_Sequence.Append(tween);
        var tween1 = DOTween.To(() => 0.6f, a => { transform.localScale = new Vector3(a, a, a); }, 0.7f, 0.05f);
        m_Sequence.Append(tween1);

        var tween2 = DOTween.To(() => 1f, a => { color.a = a; img_beHit.color = color; }, 0f, 0.4f).OnComplete(ResetToIdle);
        m_Sequence.Append(tween2);
    }

    public void RefreshAngles(float angleZ)
    {
        // Rotation updates are ignored once the indicator has finished.
        if (!IsComplete)
        {
            anglesVec.z = angleZ;
            transform.localEulerAngles = anglesVec;
        }
    }

    private void ResetToIdle()
    {
        IsComplete = true;
        // The owner must assign beHitImgList before the fade ends, because the entry removes
        // itself from that list right after destroying its GameObject.
        GameObject.Destroy(gameObject);
        beHitImgList.Remove(this);
    }
}

public class BeHitJuJiInfo : BeHitInfo
{
    RectTransform rt;
    float heightRatio = 1.0037524f;

    public BeHitJuJiInfo(GameObject go) : base(go) { }
    protected override void Init()
    {
        IsComplete = true;
        ExtendFuncHelper.TrySetActive(transform.gameObject,false);
        rt = transform.Find("Mask").GetComponent<RectTransform>();
        img_beHit = transform.Find("Mask/Image").GetComponent<Image>();
    }

    public override void ResetData(float angle, int damage)
    {
        if (null != m_Sequence)
        {
            m_Sequence.Kill(false);
        }
        damage = Math.Max(107, damage);
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, Math.Min(damage * heightRatio, heightRatio * 106.6f));
        Color color = img_beHit.color;
        color.a = 1;
        img_beHit.color = color;
        ExtendFuncHelper.TrySetActive(transform.gameObject, true);

        transform.localScale = Vector3.one;
        IsComplete = false;
        anglesVec.z = angle;
        transform.localEulerAngles = anglesVec;

        m_Sequence = DOTween.Sequence();
        RectTransform maskRet = rt.GetComponent<RectTransform>();
        RectTransform rRet = img_beHit.GetComponent<RectTransform>();
        Vector3 maskPos = maskRet.anchoredPosition3D;
        Vector3 rPos = rRet.anchoredPosition3D;
        float mc = maskPos.y;
        float rc = rPos.y;
        float xiShu = mc;

        // The mask slides to y -56.9 over 0.2 s while the image moves by the opposite amount, so
        // the image stays still and the moving mask edge cuts it off. For example, a mask moving
        // from 0 to -56.9 shifts the image up by 56.9.
        var tween = DOTween.To(() => mc, a =>
        {
            mc = a;
            maskRet.anchoredPosition3D = new Vector3(maskPos.x, mc, maskPos.z);
            rRet.anchoredPosition3D = new Vector3(rPos.x, rc - (mc - xiShu), rPos.z);
        }, -56.9f, 0.2f);
        m_Sequence.Append(tween);
        float scale = 0.4f;
        var tween1 = DOTween.To(() => 0.4f, a => { scale = a; transform.localScale = new Vector3(scale, scale, scale); }, 0.41f, 0.1f);
        m_Sequence.Append(tween1);
        float alpha = 1f;
        var tween2 = DOTween.To(() => 1f, a => { alpha = a; color.a = alpha; img_beHit.color = color; }, 0f, 0.4f).OnComplete(ResetToIdle);
        m_Sequence.Append(tween2);
    }

    private void ResetToIdle()
    {
        IsComplete = true;
        GameObject.Destroy(gameObject);
        beHitImgList.Remove(this);
    }
}
