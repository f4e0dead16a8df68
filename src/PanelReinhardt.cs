/// <summary>
/// Shows the Reinhardt servant's shield life as a five-layer bar plus a "current / max" text.
/// OnAttachHero, reached from the servant-create event or from OnShow, binds the servant and seeds
/// both life lists through InitHp. The six-int life-change event then sets new per-layer targets,
/// and Update walks the displayed values toward them, redrawing the bar and text each frame.
/// m_ChangeHpDelta (target sum minus displayed sum) stays nonzero while an animation runs. The
/// release event hides the shield section and unbinds.
/// </summary>
internal class PanelReinhardt : BasePanel {
    private UnityEngine.GameObject m_goShieldInfo;
    private UnityEngine.UI.Text m_hpText;
    private OWHealthBar m_hpBar;
    private HeroMainReinhardt m_heroReinhardt;
    private ServantReinhardt m_servantReinhardt;
    /// <summary>
    /// Last value written to the text as current, reused when only the maximum changes.
    /// </summary>
    private int m_CurHp;
    private int m_ChangeHpDelta;
    /// <summary>
    /// Displayed life per layer; the index order follows SetBarProgress: white, yellow, add-yellow,
    /// blue, and the fifth layer.
    /// </summary>
    private System.Collections.Generic.List<int> m_CurHpList;
    /// <summary>
    /// Target life per layer, set by the life-change event.
    /// </summary>
    private System.Collections.Generic.List<int> m_ChangeHpList;
    /// <summary>
    /// Seconds since a target last changed; it ramps the per-frame step.
    /// </summary>
    private float m_HpChangeTime;
    public PanelReinhardt() {
        SetPanelPrefabPath("HeroPanel/Reinhardt");
    }
    public override void Init() {
        m_goShieldInfo = m_tran.Find("ShieldInfo").gameObject;
        m_hpText = m_tran.Find("ShieldInfo/Hp").GetComponent<UnityEngine.UI.Text>();
        m_hpBar = m_tran.Find("ShieldInfo/HpBar").GetComponent<OWHealthBar>();
        m_CurHpList = new System.Collections.Generic.List<int>();
        m_ChangeHpList = new System.Collections.Generic.List<int>();
        // Both lists are sized to five, so indexes 0 to 4 are valid before any event arrives.
        for (int i = 0; i < 5; i++) {
            m_CurHpList.Add(0);
            m_ChangeHpList.Add(0);
        }
    }
    public override void InitEvent() {
        this.AddEventListener<HeroMainReinhardt>("hero_reinhardt_servant_create", new EventCallback<HeroMainReinhardt>(OnAttachHero));
        this.AddEventListener<int, int, int, int, int, int>("reinhardt_servant_life_change", new EventCallback<int, int, int, int, int, int>(SetHpInfo));
        // This listener goes through GameDispatcher and is removed in OnDestroy.
        GameDispatcher.AddOrRemoveEventListener("hero_reinhardt_servant_release", new EventCallback(OnDetachHero), true);
    }
    private void OnAttachHero(HeroMainReinhardt heroReinhardt) {
        m_servantReinhardt = heroReinhardt.GetServant(0) as ServantReinhardt;
        m_goShieldInfo.TrySetActive(true);
        InitHp();
    }
    private void OnDetachHero() {
        m_goShieldInfo.TrySetActive(false);
        m_heroReinhardt = null;
        m_servantReinhardt = null;
    }
    /// <summary>
    /// A bound servant is refreshed from its data. Otherwise the panel binds to the main hero when
    /// that hero is a HeroMainReinhardt, and if neither applies the shield section is hidden.
    /// </summary>
    public override void OnShow() {
        if (m_servantReinhardt != null) {
            m_goShieldInfo.TrySetActive(true);
            InitHp();
            return;
        }
        if (HeroMain.singleton != null && HeroMain.singleton is HeroMainReinhardt) {
            OnAttachHero(HeroMain.singleton as HeroMainReinhardt);
            return;
        }
        m_goShieldInfo.TrySetActive(false);
    }
    public override void OnHide() {
        m_goShieldInfo.TrySetActive(false);
    }
    public override void OnBack() {
    }
    public override void OnDestroy() {
        GameDispatcher.AddOrRemoveEventListener("hero_reinhardt_servant_release", new EventCallback(OnDetachHero), false);
    }
    public override void Update() {
        if (m_servantReinhardt == null || m_ChangeHpDelta == 0) {
            return;
        }
        m_HpChangeTime += UnityEngine.Time.deltaTime;
        // The step is the whole delta scaled by elapsed time and capped after 0.1 seconds, and
        // each frame adds it again. For a +200 gain, frames at 0.02 and 0.04 seconds add 40 and
        // then 80.
        int step = (int)(UnityEngine.Mathf.Abs(m_ChangeHpDelta) * UnityEngine.Mathf.Min(m_HpChangeTime / 0.1f, 1f));
        bool isChanging = false;
        // A gain raises layers in the order 0, 2, 1, 3, 4, and each layer waits until the layers
        // before it are done.
        if (m_ChangeHpDelta > 0) {
            if (m_ChangeHpList[0] != m_CurHpList[0]) {
                isChanging = true;
                m_CurHpList[0] += step;
                if (m_CurHpList[0] > m_ChangeHpList[0]) {
                    isChanging = false;
                    // The overshoot of layer 0 carries into the next layer in the same frame. With
                    // a target of 100, a current value of 90 and a step of 30, the layer clamps at
                    // 100 and 20 carries on.
                    step = m_CurHpList[0] - m_ChangeHpList[0];
                    m_CurHpList[0] = m_ChangeHpList[0];
                }
            }
            if (m_ChangeHpList[2] != m_CurHpList[2] && !isChanging) {
                isChanging = true;
                m_CurHpList[2] += step;
                // This clamp leaves isChanging set, so layers 1, 3 and 4 wait for the next frame.
                if (m_CurHpList[2] > m_ChangeHpList[2]) {
                    m_CurHpList[2] = m_ChangeHpList[2];
                }
            }
            if (m_ChangeHpList[1] != m_CurHpList[1] && !isChanging) {
                isChanging = true;
                m_CurHpList[1] += step;
                if (m_CurHpList[1] > m_ChangeHpList[1]) {
                    // Clearing isChanging lets the next layer move in the same frame with the full
                    // step.
                    isChanging = false;
                    m_CurHpList[1] = m_ChangeHpList[1];
                }
            }
            if (m_ChangeHpList[3] != m_CurHpList[3] && !isChanging) {
                isChanging = true;
                m_CurHpList[3] += step;
                if (m_CurHpList[3] > m_ChangeHpList[3]) {
                    isChanging = false;
                    m_CurHpList[3] = m_ChangeHpList[3];
                }
            }
            if (m_ChangeHpList[4] != m_CurHpList[4] && !isChanging) {
                isChanging = true;
                m_CurHpList[4] += step;
                if (m_CurHpList[4] > m_ChangeHpList[4]) {
                    isChanging = false;
                    m_CurHpList[4] = m_ChangeHpList[4];
                }
            }
            // The animation stops once no layer is still short of its target.
            if (!isChanging) {
                m_ChangeHpDelta = 0;
            }
        } else if (m_ChangeHpDelta < 0) {
            if (m_ChangeHpList[1] != m_CurHpList[1] && !isChanging) {
                isChanging = true;
                m_CurHpList[1] -= step;
                if (m_CurHpList[1] < m_ChangeHpList[1]) {
                    isChanging = false;
                    step = m_ChangeHpList[1] - m_CurHpList[1];
                    m_CurHpList[1] = m_ChangeHpList[1];
                }
            }
            // This check also tests isChanging, so layer 2 drains only once layer 1 has reached
            // its target.
            if (m_ChangeHpList[2] != m_CurHpList[2] && !isChanging) {
                isChanging = true;
                m_CurHpList[2] -= step;
                if (m_CurHpList[2] < m_ChangeHpList[2]) {
                    isChanging = false;
                    step = m_ChangeHpList[2] - m_CurHpList[2];
                    m_CurHpList[2] = m_ChangeHpList[2];
                }
            }
            if (m_ChangeHpList[0] != m_CurHpList[0] && !isChanging) {
                isChanging = true;
                m_CurHpList[0] -= step;
                if (m_CurHpList[0] < m_ChangeHpList[0]) {
                    // Clamps on layers 0, 3 and 4 keep isChanging set, so the animation is marked
                    // finished on the following frame, when no layer differs.
                    m_CurHpList[0] = m_ChangeHpList[0];
                }
            }
            if (m_ChangeHpList[3] != m_CurHpList[3] && !isChanging) {
                isChanging = true;
                m_CurHpList[3] -= step;
                if (m_CurHpList[3] < m_ChangeHpList[3]) {
                    m_CurHpList[3] = m_ChangeHpList[3];
                }
            }
            if (m_ChangeHpList[4] != m_CurHpList[4] && !isChanging) {
                isChanging = true;
                m_CurHpList[4] -= step;
                if (m_CurHpList[4] < m_ChangeHpList[4]) {
                    m_CurHpList[4] = m_ChangeHpList[4];
                }
            }
            if (!isChanging) {
                m_ChangeHpDelta = 0;
            }
        }
        // Animated frames scale the bar against the servant's MaxLife rather than the four-layer
        // sum that InitHp uses.
        int maxLife = m_servantReinhardt.servantData.MaxLife;
        SetBarProgress(m_CurHpList[0], m_CurHpList[1], m_CurHpList[2], m_CurHpList[3], m_CurHpList[4], maxLife);
        // The text shows the displayed sum, so the number counts along with the bar.
        SetHpInfo(GetTempHp(), maxLife);
    }
    /// <summary>
    /// Snaps both lists to the servant's life with no animation, and needs at least five lifeInfo
    /// entries. The maximum sums life_max of layers 0 to 3 only, while the current value sums all
    /// five. The six-argument call sets targets equal to the displayed values, so the delta becomes
    /// 0. The text is rewritten last because that call reuses the older m_CurHp.
    /// </summary>
    private void InitHp() {
        if (m_servantReinhardt == null || m_servantReinhardt.servantData == null || m_servantReinhardt.servantData.lifeInfo == null) {
            return;
        }
        System.Collections.Generic.List<LifeInfo> lifeInfo = m_servantReinhardt.servantData.lifeInfo;
        int maxHp = (int)(lifeInfo[0].life_max + lifeInfo[1].life_max + lifeInfo[2].life_max + lifeInfo[3].life_max);
        int curHp = 0;
        for (int i = 0; i < 5; i++) {
            m_CurHpList[i] = (int)lifeInfo[i].life;
            m_ChangeHpList[i] = (int)lifeInfo[i].life;
            curHp += m_CurHpList[i];
        }
        SetHpInfo(maxHp, m_CurHpList[0], m_CurHpList[1], m_CurHpList[2], m_CurHpList[3], m_CurHpList[4]);
        SetBarProgress(m_CurHpList[0], m_CurHpList[1], m_CurHpList[2], m_CurHpList[3], m_CurHpList[4], maxHp);
        SetHpInfo(curHp, maxHp);
    }
    private void SetBarProgress(int whiteHp, int yellowHp, int addyellowHp, int blueHp, int unknownHp, int maxHp) {
        // White life is counted in segments of HpDelta. With HpDelta 100, dropping from 450 to 230
        // goes from 5 to 3 segments and plays the reduce effect for segments 5 and 4. No effect
        // plays when the new white value equals the maximum.
        int oldSegments = UnityEngine.Mathf.CeilToInt((float)m_hpBar.WhiteHp / (float)m_hpBar.HpDelta);
        int newSegments = UnityEngine.Mathf.CeilToInt((float)whiteHp / (float)m_hpBar.HpDelta);
        if (oldSegments > newSegments && whiteHp != maxHp) {
            for (int segment = oldSegments; segment > newSegments; segment--) {
                HeadHp.ShowReduceEff(segment, false, m_hpBar, 222f);
            }
        }
        m_hpBar.WhiteHp = whiteHp;
        m_hpBar.BlueHp = blueHp;
        m_hpBar.YellowHp = yellowHp;
        m_hpBar.AddYellowHp = addyellowHp;
        m_hpBar.DarkBlueHp = unknownHp;
    }
    /// <summary>
    /// Stores the current value and writes it followed by the maximum in smaller text with a
    /// coloured slash.
    /// </summary>
    private void SetHpInfo(int curHp, int maxHp) {
        m_CurHp = curHp;
        string format = "{0}<size=14> <color=#45DFA9FF>/</color> {1}</size>";
        m_hpText.text = string.Format(format, curHp, maxHp);
    }
    /// <summary>
    /// Handler for the life-change event. Any changed layer restarts the ramp timer, and the delta
    /// is the target sum minus the displayed sum. With 500 displayed and new layers summing to 350
    /// the delta is −150, so Update drains.
    /// </summary>
    private void SetHpInfo(int totalHp, int whiteHp, int yellowHp, int addyellowHp, int blueHp, int unknownHp) {
        m_hpBar.MaxHp = totalHp;
        SetHpInfo(m_CurHp, totalHp);
        if (m_ChangeHpList[0] != whiteHp) {
            m_HpChangeTime = 0f;
        }
        if (m_ChangeHpList[1] != yellowHp) {
            m_HpChangeTime = 0f;
        }
        if (m_ChangeHpList[2] != addyellowHp) {
            m_HpChangeTime = 0f;
        }
        if (m_ChangeHpList[3] != blueHp) {
            m_HpChangeTime = 0f;
        }
        if (m_ChangeHpList[4] != unknownHp) {
            m_HpChangeTime = 0f;
        }
        m_ChangeHpList[0] = whiteHp;
        m_ChangeHpList[1] = yellowHp;
        m_ChangeHpList[2] = addyellowHp;
        m_ChangeHpList[3] = blueHp;
        m_ChangeHpList[4] = unknownHp;
        m_ChangeHpDelta = GetCurHp() - GetTempHp();
    }
    /// <summary>
    /// Sum of the displayed layers.
    /// </summary>
    private int GetTempHp() {
        return m_CurHpList[0] + m_CurHpList[1] + m_CurHpList[2] + m_CurHpList[3] + m_CurHpList[4];
    }
    /// <summary>
    /// Sum of the target layers.
    /// </summary>
    private int GetCurHp() {
        return m_ChangeHpList[0] + m_ChangeHpList[1] + m_ChangeHpList[2] + m_ChangeHpList[3] + m_ChangeHpList[4];
    }
}
