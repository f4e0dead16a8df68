/*
 * Draws a hero's floating health bar and name, with a layered bar fed from five life segments and
 * a per-chunk burst effect when white health falls. Update refreshes the bar from the hero every
 * frame and sets the death offset; SetHeroData picks name and bar colors by camp. When white
 * health drops, ShowReduceEff queues one effect per lost chunk, spaced in time through static
 * state keyed by bar and shared by every instance. Each effect clones the bar, stretches it
 * vertically, fades it out and destroys the clone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HeadHp : HeadBase
{
    private Image m_buff_bg;
    private Image m_buff_icon;
    /// <summary>
    /// Main bar, which holds all five segment values and is the source of the chunk effects;
    /// m_hpBar2 only gets white and max through UpdateHp and is toggled along with it.
    /// </summary>
    private OWHealthBar m_hpBar;
    private OWHealthBar m_hpBar2;
    private Text m_name;
    public Transform crosswallObj;
    /// <summary>
    /// Lift applied to the head UI while the hero is dead; copied into the base death offset each
    /// frame.
    /// </summary>
    private Vector3 m_deadOffset = new Vector3(0, 0.8f, 0);

    public static HeadHp CreateHeadHp(Transform target, Vector3 offset)
    {
        GameObject go = ResourceManager.LoadUI("UI/Head/headHp");
        HeadHp com = go.AddMissingComponent<HeadHp>();
        com.Init(target, offset);
        return com;
    }

    protected override void Init()
    {
        base.Init();
        m_hpBar = m_tran.Find("fbg").GetComponent<OWHealthBar>();
        m_hpBar2 = m_tran.Find("bg").GetComponent<OWHealthBar>();
        m_name = m_tran.Find("nameObj/name").GetComponent<Text>();
        crosswallObj = m_tran.Find("crossWallObj");
        m_buff_bg = m_tran.Find("buff_bg").GetComponent<Image>();
        m_buff_icon = m_tran.Find("buff_icon").GetComponent<Image>();
    }

    static private Color firend_name_color = new Color(46f/ 255, 228f / 255, 255f / 255, 1);
    static private Color enemy_name_color = new Color(237f / 255, 45f / 255, 67f / 255, 1);

    protected override void Update()
    {
        base.Update();
        if (m_hero != null)
        {
            UpdateHP();

            if (!m_hero.heroData.alive)
            {
                m_deathOffet = m_deadOffset;
            }
            else
            {
                m_deathOffet = Vector3.zero;
            }
        }

        // HideGoByTime is called only while no buff is shown, so an active buff skips it.
        if (m_buff_bg.enabled == false)
        {
            HideGoByTime();
        }
    }

    public void SetName(string name)
    {
        if (m_name != null)
        {
            m_name.text = name;
        }
    }

    /// <summary>
    /// Allies get the cyan name and a translucent white bar; enemies use the same red for name and
    /// bar.
    /// </summary>
    public override void SetHeroData(HeroBase hero)
    {
        base.SetHeroData(hero);
        if(m_hero != null)
        {
            SetName(m_hero.heroData.mRoleData.name);
            if (m_hero.heroData.camp == BattleDataCenter.singleton.heroMainCamp)
            {
                m_name.color = firend_name_color;
                m_hpBar.Hp1Color = new Color32(255, 255, 255, 200);
            }
            else
            {
                m_name.color = enemy_name_color;
                m_hpBar.Hp1Color = enemy_name_color;
            }
        }
    }

    //减少血量动画效果
    private static Dictionary<OWHealthBar, float> m_showTimeting = new Dictionary<OWHealthBar, float>();//下一个减血特效的开始时间。
    private static float m_showIntervalTime = 0.03f;//每个减血特效间隔时间
    /// <summary>
    /// Clones from effects still alive; being static, it is shared by every HeadHp and emptied
    /// whenever a new effect starts within 0.3 s of the previous one.
    /// </summary>
    private static List<OWHealthBar> m_effList = new List<OWHealthBar>();
 
    private static float m_lastExitTime = 0;//上一个特效退出的时间(用来防止造成上一个最后一块与当前特效第一块重叠的现象)
    /// <summary>
    /// Sets only white and max on both bars; when five segments exist, the next UpdateHP overwrites
    /// the main bar from lifeInfo.
    /// </summary>
    public void UpdateHp(int curHp, int maxHp)
    {
        if (m_hpBar != null)
        {
            m_hpBar.WhiteHp = curHp;
            m_hpBar.MaxHp = maxHp;
        }
        if (m_hpBar2 != null)
        {
            m_hpBar2.WhiteHp = curHp;
            m_hpBar2.MaxHp = maxHp;
        }
    }

    /// <summary>
    /// Dead: all segments are zeroed, max is kept, and both bars and the name are disabled. Alive:
    /// the chunk count of the displayed white value is compared with the new one, and one effect is
    /// queued per lost chunk, highest first. Example: HpDelta 100, displayed 750, new 420 gives 8
    /// and 5, so chunks 8, 7 and 6 fire.
    /// </summary>
    public void UpdateHP()
    {
        if (m_hero != null && m_hpBar != null)
        {
            if (!m_hero.heroData.alive)
            {
                m_hpBar.WhiteHp = 0;
                m_hpBar.BlueHp = 0;
                m_hpBar.YellowHp = 0;
                m_hpBar.AddYellowHp = 0;
                m_hpBar.DarkBlueHp = 0;
                m_hpBar.MaxHp = m_hero.heroData.MaxLife;

                m_hpBar.enabled = false;
                m_hpBar2.enabled = false;
                m_name.enabled = false;
                return;
            }
            else
            {
                m_hpBar.enabled = true;
                m_hpBar2.enabled = true;
                m_name.enabled = true;
            }

            
            if (BattleDataCenter.singleton != null && m_hero.heroData.camp == BattleDataCenter.singleton.heroMainCamp)
            {
                int showWhiteHpEffCountA = Mathf.CeilToInt((float)m_hpBar.WhiteHp / m_hpBar.HpDelta);
                // Allies read the new white value from lifeInfo[0]; with fewer than five segments
                // B equals A and no effect is queued.
                int showWhiteHpEffCountB = (m_hero.heroData.lifeInfo != null && m_hero.heroData.lifeInfo.Count >= 5)
                    ? Mathf.CeilToInt((int)m_hero.heroData.lifeInfo[0].life / (float)m_hpBar.HpDelta)
                    : showWhiteHpEffCountA;
                if (showWhiteHpEffCountA > showWhiteHpEffCountB)
                {
                    for (int i = showWhiteHpEffCountA; i > showWhiteHpEffCountB; i--)
                    {
                        ShowReduceEff(i, false, m_hpBar, -15);
                    }
                }
                // Bars update only when all five life segments exist, for allies and enemies alike.
                if (m_hero.heroData.lifeInfo != null && m_hero.heroData.lifeInfo.Count >= 5)
                {
                    m_hpBar.WhiteHp = (int)m_hero.heroData.lifeInfo[0].life;
                    m_hpBar.YellowHp = (int)m_hero.heroData.lifeInfo[1].life;
                    m_hpBar.AddYellowHp = (int)m_hero.heroData.lifeInfo[2].life;
                    m_hpBar.BlueHp = (int)m_hero.heroData.lifeInfo[3].life;
                    m_hpBar.DarkBlueHp = (int)m_hero.heroData.lifeInfo[4].life;
                    m_hpBar.MaxHp = m_hero.heroData.MaxLife;
                }
            }
            else
            {
                int showWhiteHpEffCountA = Mathf.CeilToInt((float)m_hpBar.WhiteHp / m_hpBar.HpDelta);
                // Enemies compare against CurLife, so their effects do not depend on lifeInfo
                // being complete.
                int showWhiteHpEffCountB = Mathf.CeilToInt((float)m_hero.heroData.CurLife / m_hpBar.HpDelta);
                if (showWhiteHpEffCountA > showWhiteHpEffCountB)
                {
                    for (int i = showWhiteHpEffCountA; i > showWhiteHpEffCountB; i--)
                    {
                        ShowReduceEff(i, true, m_hpBar, -15);
                    }
                }
                if (m_hero.heroData.lifeInfo != null && m_hero.heroData.lifeInfo.Count >= 5)
                {
                    m_hpBar.WhiteHp = (int)m_hero.heroData.lifeInfo[0].life;
                    m_hpBar.YellowHp = (int)m_hero.heroData.lifeInfo[1].life;
                    m_hpBar.AddYellowHp = (int)m_hero.heroData.lifeInfo[2].life;
                    m_hpBar.BlueHp = (int)m_hero.heroData.lifeInfo[3].life;
                    m_hpBar.DarkBlueHp = (int)m_hero.heroData.lifeInfo[4].life;
                    m_hpBar.MaxHp = m_hero.heroData.MaxLife;
                }
            }
        }
    }

    //隔一段时间降低血量
    public static void ShowReduceEff(int index, bool isEnamy, OWHealthBar hpBar, float offsetX)
    {
        // Turns the one-based chunk number into a zero-based slot. Calls for the same bar start
        // one interval apart: the first at 0, then stored time plus 0.03, so a three-chunk drop
        // fires at 0, 0.03 and 0.06.
        index -= 1;

        //下一个减血特效的开始时间
        float startTime = 0;
        if (m_showTimeting.ContainsKey(hpBar))
        {
            startTime = Mathf.Max(0, m_showTimeting[hpBar]) + m_showIntervalTime;
            m_showTimeting[hpBar] = startTime;
        }
        else
        {
            m_showTimeting.Add(hpBar, startTime);
        }
        // The callback captures the bar and returns early if it has been destroyed by then.
        TimerManager.SetTimeOut(startTime, () => _ShowReduceEff(index, isEnamy, hpBar, offsetX));
    }

    private static void _ShowReduceEff(int index, bool isEnamy, OWHealthBar hpBar, float offsetX)
    {
        if (hpBar == null)
            return;
        if (m_showTimeting.ContainsKey(hpBar))
        {
            // Releases one interval slot; after a burst has fired the stored value can go below
            // zero, and Max(0, …) in ShowReduceEff clamps it so the next burst starts at 0.03.
            m_showTimeting[hpBar] = m_showTimeting[hpBar] - m_showIntervalTime;
        }

        // If the previous effect started under 0.3 s ago, all live clones are destroyed first.
        // Each effect resets this window, so during a burst each new clone removes the one before
        // it.
        if (m_lastExitTime > Time.realtimeSinceStartup)
        {
            if (m_effList.Count > 0)
            {
                for (int i = 0; i < m_effList.Count; i++)
                {
                    if (m_effList[i] != null)
                    {
                        UnityEngine.Object.Destroy(m_effList[i].gameObject);
                    }
                }
                m_effList.Clear();
            }
        }

        // Width of one chunk is bar width over chunk count. Example: width 200, MaxHp 1000,
        // HpDelta 100 gives 20, so slot 5 sits at x = -15 + 5 * 20 = 85.
        float hp1DeltaX = hpBar.GetComponent<RectTransform>().rect.width / (hpBar.MaxHp / hpBar.HpDelta);
        var tmp = UnityEngine.Object.Instantiate(hpBar);
        m_effList.Add(tmp);
        m_lastExitTime = 0.3f + Time.realtimeSinceStartup;
        tmp.transform.SetParent(hpBar.transform.parent,false);
        tmp.transform.localScale = Vector3.one;
        tmp.transform.localPosition = hpBar.transform.localPosition;
        tmp.transform.localEulerAngles = Vector3.zero;
        tmp.WhiteTrueHp = tmp.HpDelta;
        //y方向拉伸
        float cur = 1;
        Vector3 pos = tmp.GetComponent<RectTransform>().anchoredPosition;

        //拉伸时间
        var tweener = DOTween.To(() => cur , t => {
            cur = t;
            tmp.transform.localScale = new Vector3(1, cur, 1);
            tmp.DeltaX = hpBar.DeltaX * cur;
            tmp.GetComponent<RectTransform>().anchoredPosition = new Vector3(offsetX+index * hp1DeltaX, pos.y, 0);
        }, 5, 0.15f);

        Color32 oldColor;
        //颜色不能写成静态的，分别设置
        if (!isEnamy)
        {
            oldColor = new Color(enemy_name_color.r, enemy_name_color.g, enemy_name_color.b, 0.78431372549f);
        }
        else
        {
            oldColor =  new Color32(255, 255, 255, 200);
        }
        // 0.78431372549 is 200/255, the same alpha as the other color.
        tmp.Hp1Color = oldColor;
        // After 0.1 s the alpha tweens to 0 over 0.075 s, then the clone leaves m_effList and is
        // destroyed; the null checks cover a clone already destroyed by the overlap cleanup.
        TimerManager.SetTimeOut(0.1f, () =>
        {
            DOTween.To(() => oldColor.a, t =>
            {
                oldColor.a = (byte)t;
                if (tmp != null)
                {
                    tmp.Hp1Color = oldColor;
                }
            }, 0, 0.075f).OnComplete(() =>
            {
                if (tmp != null)
                {
                    m_effList.Remove(tmp);
                    UnityEngine.Object.Destroy(tmp.gameObject);
                }
            });
        });
    }

    //buff相关信息
    public void ShowBuffUI( bool isShow, string[] args = null)
    {
        // Showing needs at least two names: args[0] is the background and args[1] the icon, both
        // from the Battle2 atlas. Any other input hides both, so Update resumes calling
        // HideGoByTime.
        if (m_buff_bg == null || m_buff_icon == null)
        {
            return;
        }
        if (isShow && args != null && args.Length >= 2)
        {
            m_buff_bg.SetSprite(ResourceManager.LoadSprite("Battle2", args[0]));
            m_buff_icon.SetSprite(ResourceManager.LoadSprite("Battle2", args[1]));
            m_buff_bg.enabled = true;
            m_buff_icon.enabled = true;
        }
        else
        {
            m_buff_bg.enabled = false;
            m_buff_icon.enabled = false;
        }
    }
}
