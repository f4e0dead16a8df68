/*
 * Shows the linked hero's name, layered health bar, status buff icon and an auto-cast icon for the
 * heal-beam skill. The prefab holds two layouts, one for the caster's own view and one for others;
 * SetType and the prefab-load callback both route through Init, so the layout can be chosen before
 * or after loading, and the remembered hero and auto state are reapplied afterwards. Each Update
 * refreshes the bars from the hero's life data and plays a drop effect for every health segment
 * lost.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightOfCureSkillUI : SkillUIBase {

    private Transform _tran;
    private Image _buffBg;
    private Image _buffIcon;
    private Image _autoSkillImg;
    private OWHealthBar _healthBar;
    private OWHealthBar _healthBarFg;

    private Text _nameText;
    private HeroBase _heroRef;
    private bool _isSelf;
    private bool _autoState = false;

    /// <summary>
    /// Name and bar tint for heroes in the main hero's camp; EnemyColor is used for every other
    /// camp.
    /// </summary>
    private static Color FriendlyColor = new Color(0.18039216f, 0.89411765f, 1f, 1f);
    private static Color EnemyColor = new Color(0.92941177f, 0.1764706f, 0.2627451f, 1f);


    protected override void OnLoadedUIPrefab(GameObject uiGo)
    {
        base.OnLoadedUIPrefab(uiGo);
        if (m_released)
            return;

        Init();
    }

    public void SetType(bool isSelf) {
        _isSelf = isSelf;
        // Before the prefab loads only the flag is stored, and OnLoadedUIPrefab builds the chosen
        // layout later.
        if (IsNotNull())
            Init();
    }

    private void Init()
    {
        _tran = m_uiGO.transform;
        if (_isSelf)
            InitSelfUI();
        else
            InitOthersUI();
        // Reapplies a hero that was set while the prefab was still loading or before a layout
        // switch.
        if (_heroRef != null)
            SetHero(_heroRef);
    }

    private void InitSelfUI()
    {
        _tran.Find("PrivotSelf").gameObject.TrySetActive(true);
        _tran.Find("PrivotOther").gameObject.TrySetActive(false);

        _healthBarFg = _tran.Find("PrivotSelf/fbg").GetComponent<OWHealthBar>();
        _healthBar = _tran.Find("PrivotSelf/bg").GetComponent<OWHealthBar>();
        _nameText = _tran.Find("PrivotSelf/nameObj/name").GetComponent<Text>();
        _buffBg = _tran.Find("PrivotSelf/buff_bg").GetComponent<Image>();
        _buffIcon = _tran.Find("PrivotSelf/buff_icon").GetComponent<Image>();
        _autoSkillImg = _tran.Find("PrivotSelf/autoUseSkill").GetComponent<Image>();

        m_uiGO.transform.SetParent(m_basePanel.transform, false);
        m_uiGO.transform.ResetLocal();
        // Reapplies visibility requested before loading, and the auto icon state kept by
        // ShowAutoUseSkillIcon.
        Show(m_show);
        ShowAutoUseSkillIcon(_autoState);
    }

    private void InitOthersUI()
    {
        _tran.Find("PrivotSelf").gameObject.TrySetActive(false);
        _tran.Find("PrivotOther").gameObject.TrySetActive(true);

        _healthBarFg = _tran.Find("PrivotOther/fbg").GetComponent<OWHealthBar>();
        _healthBar = _tran.Find("PrivotOther/bg").GetComponent<OWHealthBar>();
        _nameText = _tran.Find("PrivotOther/nameObj/name").GetComponent<Text>();
        _buffBg = _tran.Find("PrivotOther/buff_bg").GetComponent<Image>();
        _buffIcon = _tran.Find("PrivotOther/buff_icon").GetComponent<Image>();
        // The others layout has no auto icon, so the stored state is cleared.
        _autoSkillImg = null;
        _autoState = false;

        m_uiGO.transform.SetParent(m_basePanel.transform, false);
        m_uiGO.transform.ResetLocal();
        Show(m_show);
    }

    public override void Update()
    {
        if (_heroRef != null && IsNotNull())
        {
            UpdateHP();
        }         
    }

    public void SetHero(HeroBase hero) {
        _heroRef = hero;
        if (_heroRef != null && IsNotNull())
        {
            var attr = _heroRef.heroData.mRoleData;
            SetName(attr.name);
            // Friends get a semi-transparent white primary bar and enemies a red one; in both
            // cases the five lifeInfo entries map in order to the white, yellow, added yellow,
            // blue and dark blue segments, and are skipped when fewer than five exist.
            if (_heroRef.heroData.camp == BattleDataCenter.singleton.heroMainCamp)
            {
                _nameText.color = FriendlyColor;
                _healthBarFg.Hp1Color = new Color32(255, 255, 255, 200);
                if (_heroRef.heroData.lifeInfo != null && _heroRef.heroData.lifeInfo.Count >=5)
                {
                    _healthBarFg.WhiteHp = (int)_heroRef.heroData.lifeInfo[0].life;
                    _healthBarFg.YellowHp = (int)_heroRef.heroData.lifeInfo[1].life;
                    _healthBarFg.AddYellowHp = (int)_heroRef.heroData.lifeInfo[2].life;
                    _healthBarFg.BlueHp = (int)_heroRef.heroData.lifeInfo[3].life;
                    _healthBarFg.DarkBlueHp = (int)_heroRef.heroData.lifeInfo[4].life;
                    _healthBarFg.MaxHp = _heroRef.heroData.MaxLife;
                }
            }
            else
            {
                _nameText.color = EnemyColor;
                _healthBarFg.Hp1Color = EnemyColor;
                if (_heroRef.heroData.lifeInfo != null && _heroRef.heroData.lifeInfo.Count >= 5)
                {
                    _healthBarFg.WhiteHp = (int)_heroRef.heroData.lifeInfo[0].life;
                    _healthBarFg.YellowHp = (int)_heroRef.heroData.lifeInfo[1].life;
                    _healthBarFg.AddYellowHp = (int)_heroRef.heroData.lifeInfo[2].life;
                    _healthBarFg.BlueHp = (int)_heroRef.heroData.lifeInfo[3].life;
                    _healthBarFg.DarkBlueHp = (int)_heroRef.heroData.lifeInfo[4].life;
                    _healthBarFg.MaxHp = _heroRef.heroData.MaxLife;
                }
            }
           
        }
    }

    public void SetName(string name) {
        if (IsNotNull())
            _nameText.text = name;
    }

    /// <summary>
    /// Sets current and max health on both bars directly, without the segment drop effect.
    /// </summary>
    public void UpdateHp(int curHp, int maxHp) {
        if (_healthBarFg != null) {
            _healthBarFg.WhiteHp = curHp;
            _healthBarFg.MaxHp = maxHp;
        }
        if (_healthBar != null) {
            _healthBar.WhiteHp = curHp;
            _healthBar.MaxHp = maxHp;
        }
    }

    public void UpdateHP() {
        if (_heroRef != null && _healthBarFg != null)
        {
            // A dead hero has every segment zeroed and both bars and the name disabled; they come
            // back on the next update where the hero is alive.
            if (!_heroRef.heroData.alive)
            {
                _healthBarFg.WhiteHp = 0;
                _healthBarFg.BlueHp = 0;
                _healthBarFg.YellowHp = 0;
                _healthBarFg.AddYellowHp = 0;
                _healthBarFg.DarkBlueHp = 0;
                _healthBarFg.MaxHp = _heroRef.heroData.MaxLife;

                _healthBarFg.enabled = false;
                _healthBar.enabled = false;
                _nameText.enabled = false;
                return;
            }

            this._healthBarFg.enabled = true;
            this._healthBar.enabled = true;
            this._nameText.enabled = true;
            if (BattleDataCenter.singleton != null && _heroRef.heroData.camp == BattleDataCenter.singleton.heroMainCamp)
            {
                #region  update MyHeroPlayer's life
                // Segments are counted as ceil(health / HpDelta); with HpDelta 25, a drop from 250
                // to 180 goes from 10 to 8 segments and plays the drop effect for segments 10 and
                // 9.
                int oldHpGrid = Mathf.CeilToInt((float)_healthBarFg.WhiteHp / (float)_healthBarFg.HpDelta);
                // Friendly health comes from the first lifeInfo entry; with no entries the count
                // stays unchanged and no effect plays.
                int newHpGrid = (_heroRef.heroData.lifeInfo != null && _heroRef.heroData.lifeInfo.Count > 0)
                    ? Mathf.CeilToInt((float)(int)_heroRef.heroData.lifeInfo[0].life / (float)_healthBarFg.HpDelta)
                    : oldHpGrid;

                if (oldHpGrid > newHpGrid)
                {
                    for (int i = oldHpGrid; i > newHpGrid; --i)
                        HeadHp.ShowReduceEff(i, false, _healthBarFg, -15f);
                }

                if (_heroRef.heroData.lifeInfo != null && _heroRef.heroData.lifeInfo.Count >= 5)
                {
                    _healthBarFg.WhiteHp = (int)_heroRef.heroData.lifeInfo[0].life;
                    _healthBarFg.YellowHp = (int)_heroRef.heroData.lifeInfo[1].life;
                    _healthBarFg.AddYellowHp = (int)_heroRef.heroData.lifeInfo[2].life;
                    _healthBarFg.BlueHp = (int)_heroRef.heroData.lifeInfo[3].life;
                    _healthBarFg.DarkBlueHp = (int)_heroRef.heroData.lifeInfo[4].life;
                    _healthBarFg.MaxHp = _heroRef.heroData.MaxLife;
                }
                #endregion
            }
            else
            {
                #region  update EnemyHero's life
                int oldHpGrid = Mathf.CeilToInt((float)_healthBarFg.WhiteHp / (float)_healthBarFg.HpDelta);
                // Enemy health for the segment count comes from CurLife rather than lifeInfo.
                int newHpGrid = Mathf.CeilToInt((float)_heroRef.heroData.CurLife / (float)_healthBarFg.HpDelta);

                if (oldHpGrid > newHpGrid)
                {
                    for (int i = oldHpGrid; i > newHpGrid; --i)
                        HeadHp.ShowReduceEff(i, true, _healthBarFg, -15f);
                }

                // This branch reads five lifeInfo entries once the count allows it.
                if (_heroRef.heroData.lifeInfo != null && _heroRef.heroData.lifeInfo.Count >= 5)
                {
                    _healthBarFg.WhiteHp = (int)_heroRef.heroData.lifeInfo[0].life;
                    _healthBarFg.YellowHp = (int)_heroRef.heroData.lifeInfo[1].life;
                    _healthBarFg.AddYellowHp = (int)_heroRef.heroData.lifeInfo[2].life;
                    _healthBarFg.BlueHp = (int)_heroRef.heroData.lifeInfo[3].life;
                    _healthBarFg.DarkBlueHp = (int)_heroRef.heroData.lifeInfo[4].life;
                    _healthBarFg.MaxHp = _heroRef.heroData.MaxLife;
                }
                #endregion
            }
        }
    }

    // args 0:状态背景  1:状态文字
    public void ShowBuffUI(bool isShow, string[] args = null) {
        if (_buffBg == null || _buffIcon == null)
            return;

        // Null args, fewer than two entries or isShow false hide both images; otherwise both
        // sprites are loaded from Battle2 and shown.
        if (isShow && args != null && args.Length >= 2)
        {
            _buffBg.SetSprite(ResourceManager.LoadSprite("Battle2", args[0]), "");
            _buffIcon.SetSprite(ResourceManager.LoadSprite("Battle2", args[1]), "");
            _buffBg.enabled = true;
            _buffIcon.enabled = true;
        }
        else
        {
            _buffBg.enabled = false;
            _buffIcon.enabled = false;
        }
    }

    public void ShowAutoUseSkillIcon(bool isShow)
    {
        // The state is kept even without an image so InitSelfUI can apply it after loading.
        _autoState = isShow;
        if (_autoSkillImg != null)
            _autoSkillImg.enabled = isShow;
    }

    /// <summary>
    /// SetType, SetHero, SetName and Update check this before touching widgets.
    /// </summary>
    bool IsNotNull() {
        return m_uiGO != null;
    }

}
