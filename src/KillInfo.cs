/*
 * Drives one kill-feed entry. ResetData fills in killer and victim names, portraits, the weapon or
 * skill icon and camp colours, using the world manager's hero dictionary and the config tables. It
 * then drops the entry into place, shrinks it and, after a six-second hold, fades it to half
 * alpha. When that fade ends SetFinish runs: it stops every tween, slides the entry down, hides
 * it, restores its recorded position and calls the SetCallBack callback once. MoveDown shifts the
 * entry lower.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class KillInfo : BaseGO
{

    Image img;
    Text text_left;
    Image img_left_head;
    Text text_right;
    Image img_right_head;
    GameObject leftGo;
    CanvasGroup group;
    /// <summary>
    /// Resting position captured in Init; ResetData starts the entry 50 units above it and
    /// ResetToIdle returns the entry to it.
    /// </summary>
    private Vector3 initLocalPos = Vector3.zero;

    private static Color RedColor = new Color(0.965f, 0.267f, 0.251f);

    public KillInfo(GameObject go) : base(go) { }

    bool isComplete;
    public bool IsComplete { get { return isComplete; } private set { isComplete = value; } }

    Image img_left_head_bg;
    Image img_right_head_bg;

    protected override void Init()
    {
        base.Init();
        img = transform.Find("Image").GetComponent<Image>();
        text_left = transform.Find("left/killerName").GetComponent<Text>();
        img_left_head = transform.Find("left/head/playerPhoto").GetComponent<Image>();
        text_right = transform.Find("right/killerName").GetComponent<Text>();
        img_right_head = transform.Find("right/head/playerPhoto").GetComponent<Image>();
        leftGo = transform.Find("left").gameObject;
        group = transform.GetComponent<CanvasGroup>();
        img_left_head_bg = transform.Find("left/head/Image").GetComponent<Image>();
        img_right_head_bg = transform.Find("right/head/Image").GetComponent<Image>();
        IsComplete = true;
        initLocalPos = transform.localPosition;
    }

    /// <summary>
    /// Invoked from SetFinish and then cleared, so a second SetFinish without a new SetCallBack
    /// calls nothing.
    /// </summary>
    Action<KillInfo> action;
    public void SetCallBack(Action<KillInfo> cb)
    {
        IsComplete = true;
        action = cb;
    }

    Tweener tween1;
    Tweener tween2;
    Tween tween3;
    Tween tween4;
    Tweener tween5;

    public void MoveDown()
    {
        // The target is 55 units below wherever the entry is at the moment of the call, not below
        // its resting position.
        tween4 = transform.DOLocalMoveY(transform.localPosition.y - 55, 0.1f);
    }

    public void SetFinish()
    {
        Kill();
        IsComplete = true;
        tween3 = transform.DOLocalMoveY(transform.localPosition.y - 15, 0.1f).OnComplete(ResetToIdle);
        if (null != action)
        {
            action(this);
            action = null;
        }
    }

    /// <summary>
    /// Kill(false) stops each tween where it is without jumping to its end value or firing
    /// OnComplete, so the fade cannot call SetFinish a second time.
    /// </summary>
    private void Kill()
    {
        if (null != tween3)
        {

            this.tween3.Kill(false);
        }
        if (null != tween1)
        {
            this.tween1.Kill(false);
        }
        if (null != tween2)
        {
            this.tween2.Kill(false);
        }
        if (null != tween4)
        {
            this.tween4.Kill(false);
        }
        if (null != tween5)
        {
            this.tween5.Kill(false);
        }
    }

    public void ResetData(int killer, int bekiller, int atkType, bool isHead)
    {
        Kill();
        group.alpha = 1;
        transform.localPosition = new Vector3(initLocalPos.x, initLocalPos.y + 50, initLocalPos.z);
        transform.localScale = Vector3.one * 0.1f;
        // If either hero id is unknown, the method returns after resetting alpha, position and
        // scale, leaving visibility and IsComplete as they were.
        if (!global::졶.WorldManager.singleton.GetHeroDict().ContainsKey(killer) || !global::졶.WorldManager.singleton.GetHeroDict().ContainsKey(bekiller))
        {
            return;
        }
        ExtendFuncHelper.TrySetActive(transform.gameObject,true);
        IsComplete = false;
        text_left.text = global::졶.WorldManager.singleton.GetHeroDict()[killer].heroData.mRoleData.name;
        text_right.text = global::졶.WorldManager.singleton.GetHeroDict()[bekiller].heroData.mRoleData.name;
        ConfigBulletLine bulletCfg = ConfigManager.GetConfig<ConfigBullet>().GetLine(atkType);
        // A bullet tied to a skill shows that skill's icon at 39x39; otherwise the generic kill
        // icon is shown at 32x32. If the skill line is missing, the previous icon stays.
        if (null != bulletCfg && bulletCfg.SkillID > 0)
        {
            TDSSKillInfo ss = ConfigManager.GetConfig<ConfigSSkill>().GetLine(bulletCfg.SkillID);
            if (null != ss)
            {
                img.rectTransform.sizeDelta = new Vector2(39, 39);
                ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("SkillIcon", ss.SkillIcon));
            }
        }
        else
        {
            img.rectTransform.sizeDelta = new Vector2(32, 32);
            ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Battle2", "icon_kill_1"));
        }
        ExtendFuncHelper.SetSprite(img_left_head, ResourceManager.LoadSprite("Role", global::졶.WorldManager.singleton.GetHeroDict()[killer].heroCfg.Icon));
        ExtendFuncHelper.SetSprite(img_right_head, ResourceManager.LoadSprite("Role", global::졶.WorldManager.singleton.GetHeroDict()[bekiller].heroCfg.Icon));
        // Headshots tint the icon red.
        if (isHead)
        {
            img.color = RedColor;
        }
        else
        {
            img.color = Color.white;
        }
        // When killer and victim are the same hero, the left side is hidden, leaving only the
        // victim.
        if (killer == bekiller)
        {
            ExtendFuncHelper.TrySetActive(leftGo, false);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(leftGo.gameObject, true);
        }


        // Colours follow the victim's camp: a victim from the main hero's camp puts red on the
        // killer side and blue on the victim side; otherwise the sides swap.
        if (global::졶.WorldManager.singleton.GetHeroDict()[bekiller].heroData.camp == BattleDataCenter.singleton.heroMainCamp)
        {
            //diff
            //red
            text_left.color = Color.red;
            ExtendFuncHelper.SetSprite(img_left_head_bg, ResourceManager.LoadSprite("Battle2", "bg_red_kill"));
            //blue
            text_right.color = Color.blue;
            ExtendFuncHelper.SetSprite(img_right_head_bg, ResourceManager.LoadSprite("Battle2", "bg_blue_kill"));
        }
        else
        {
            //same
            //blue
            text_left.color = Color.blue;
            ExtendFuncHelper.SetSprite(img_left_head_bg, ResourceManager.LoadSprite("Battle2", "bg_blue_kill"));
            //red
            text_right.color = Color.red;
            ExtendFuncHelper.SetSprite(img_right_head_bg, ResourceManager.LoadSprite("Battle2", "bg_red_kill"));
        }
        // The entry drops to its resting y over 0.2 s and scales from 0.1 to 0.8 over 0.1 s; the
        // fade to half alpha starts after a 6 s delay and takes 0.3 s.
        tween5 = transform.DOLocalMoveY(initLocalPos.y, 0.2f).SetEase(Ease.InBack);
        tween1 = group.DOFade(0.5f, 0.3f).SetDelay(6);
        tween2 = transform.DOScale(Vector3.one * 0.8f, 0.1f);
        tween1.OnComplete(SetFinish);
    }

    void ResetToIdle()
    {
        // Restoring full alpha and the resting position readies the hidden entry for the next
        // ResetData.
        group.alpha = 1;
        ExtendFuncHelper.TrySetActive(transform.gameObject, false);
        transform.localPosition = initLocalPos;
    }
}
