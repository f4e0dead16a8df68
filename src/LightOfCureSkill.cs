/*
 * Runs a heal-beam skill that links the hero to one ally: buff events from the dispatcher start
 * and end the link, and while it lasts each frame redraws the beam as a Bezier curve through the
 * effect's line renderers. For the local main hero it also ends the link when the target stays
 * hidden too long or moves out of range, and every two seconds, while auto-targeting is on, it
 * casts onto the visible ally within MaxDistance with the lowest life rate. A manual cast onto the
 * assist-selected friend turns auto-targeting off, and losing that link turns it back on. The
 * effect lookup needs the hero model, so InitEffect runs at Init, on model load and on view
 * switches.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightOfCureSkill : SkillBase
{
    public const float MaxDistance = 15.0f;
    public const int LightOfCureBuff = 10143;

    public const string AddLightOfCureBuffEvent = "add_light_of_cure_buff_event";
    public const string DelLightOfCureBuffEvent = "del_light_of_cure_buff_event";
    private const string LightOfCureEffeftName = "tianshi_zhiyuzhiguang";
    private const float AutoTargetCd = 2.0f;
    /// <summary>
    /// Seconds the target may stay blocked from view before the main hero's link is stopped; the
    /// timer resets whenever the target is seen again.
    /// </summary>
    private float MaxOutOfRangeTime = 3.0f;
    private const int BezierPointCount = 100;

    private HeroMainAngel angelMainHero = null;
    private HeroBase _targetHero = null;
    private bool _forceTarget = false;
    private Transform _startTran = null;
    private LineRenderer[] _lrArray = null;
    /// <summary>
    /// Shared buffer of BezierPointCount samples, refilled for each line renderer in
    /// UpdateLightOfCureTargetPos.
    /// </summary>
    private Vector3[] _pointPosArray;
    private Vector3 _middlePos = Vector3.zero;
    private float _outOfRangeTime = 0.0f;
    private Bezier _bezier;
    private LightOfCureSkillUI _ui;

    /// <summary>
    /// Id of the friend chosen by the last manual cast; OnRemoveFollowBuff compares it with the
    /// current target to decide whether auto-targeting resumes.
    /// </summary>
    private int _targetHeroId;
    private bool _autoTargetState = false;
    private float _autoTargetLastTime = 0.0f;

    /// <summary>
    /// Auto-targeting counts as on only while the flag is set, the hero is a HeroMainAngel and its
    /// ForbidSkill5 is false; setting it also toggles the auto icon in the UI.
    /// </summary>
    private bool _autoTargetState2
    {
        get { return _autoTargetState && angelMainHero != null && !angelMainHero.ForbidSkill5; }
        set
        {
            _autoTargetState = value;
            if (_ui != null)
                _ui.ShowAutoUseSkillIcon(value);
        }
    }

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        angelMainHero = hero as HeroMainAngel;
        _pointPosArray = new UnityEngine.Vector3[BezierPointCount];
        _bezier = new Bezier();

        if (heroModelUnit.modelLoaded)
        {
            InitEffect();
        }

        _ui = new LightOfCureSkillUI();
        _ui.Init("UI/SkillUI/LightOfCureSkillUI");

        // Only the local main hero auto-targets; its cooldown starts now, so the first auto cast
        // comes no sooner than two seconds after Init.
        if (m_hero.isHeroMain)
        {
            _ui.SetType(true);
            _autoTargetLastTime = Time.realtimeSinceStartup;
            _autoTargetState2 = true;
        }
        else
        {
            _ui.SetType(false);
            SwitchView();
        }
    }

    public override void Release()
    {
        base.Release();
        _forceTarget = false;
        _lrArray = null;
        if (_ui != null)
            _ui.Release();
        _ui = null;
    }

    protected override void AddOrRemoveEvent(bool isAddOrRemove)
    {
        GameDispatcher.AddOrRemoveEventListener<int, int>(AddLightOfCureBuffEvent, OnAddFollowBuff, isAddOrRemove);
        GameDispatcher.AddOrRemoveEventListener<int>(DelLightOfCureBuffEvent, OnRemoveFollowBuff, isAddOrRemove);
        GameDispatcher.AddOrRemoveEventListener<SkillBase>("skill_heromain_useskill", OnCancelLightOfCure, isAddOrRemove);
        GameDispatcher.AddOrRemoveEventListener<HeroBase, bool, string[]>("buff_show_hp_ui", SetBuffIcon, isAddOrRemove);
    }

    public override void Update()
    {
        base.Update();
        if (_forceTarget && _targetHero != null)
        {
            // Drawing needs both models and the effect's line renderers; until then the frame is
            // skipped, which also pauses the range checks.
            if ( !(_targetHero.modelUnit.modelLoaded && heroModelUnit.modelLoaded && _lrArray != null) )
                return;

            if ( m_hero.isHeroMain )
            {
                if ( !CanSeeHero(_targetHero) )
                {
                    _outOfRangeTime += Time.deltaTime;
                    if ( _outOfRangeTime >= MaxOutOfRangeTime )
                    {
                        StopSkill();
                        GameDispatcher.Dispatch ("ui_show_tip", "Target is blocked");
                        return;
                    }
                }
                else
                {
                    _outOfRangeTime = 0.0f;
                }
                // Squared distance is compared with 15 squared, the same limit as MaxDistance, so
                // no square root is taken.
                if (  (heroModelUnit.position - _targetHero.position) .sqrMagnitude > 15.0f * 15.0f )
                {
                    StopSkill();
                    GameDispatcher.Dispatch("ui_show_tip", "Target is too far");
                    return;
                }
                
            }
            UpdateLightOfCureTargetPos();
            if (_ui != null)
                _ui.Update();
        }

        if (m_hero.isHeroMain && _autoTargetState2 && Time.realtimeSinceStartup - _autoTargetLastTime >= AutoTargetCd)
        {
            // Seeded with the current target's life rate, so another ally replaces it only with a
            // strictly lower rate; with no target the first qualifying ally wins, and -1 means
            // none qualified.
            float life = float.MaxValue;
            int targetId = -1;
            List<HeroBase> allPlayers = global::졶.WorldManager.singleton.GetHeroList();
            if (allPlayers.Count > 0)
            {
                if (_targetHero != null)
                {
                    targetId = _targetHero.id;
                    life = _targetHero.heroData.lifeRate;
                }

                for (int i = 0; i < allPlayers.Count; ++i)
                {
                    var hero = allPlayers[i];
                    if (hero == null)
                        continue;
                    if (hero.isServant || hero.isEnemy)
                        continue;
                    if (!hero.heroData.heroSelected)
                        continue;
                    if (hero == m_hero)
                        continue;
                    if ( (heroModelUnit.position - hero.position) .sqrMagnitude >= MaxDistance * MaxDistance)
                        continue; // 和天使距离 太远不会纳入 队友选择方案
                    // Among visible allies without LightOfCureBuff the lowest lifeRate wins; rates
                    // 0.8, 0.4 and 0.6 pick the 0.4 hero.
                    if (CanSeeHero(hero) && !hero.HasBuff(LightOfCureBuff))
                    {
                        if (life > hero.heroData.lifeRate)
                        {
                            targetId = allPlayers[i].id;
                            life = allPlayers[i].heroData.lifeRate;
                        }
                    }
                }

                // 自动技能会打断手动技能
                if (targetId != -1)
                {
                    // Casting only when the pick differs from the current target keeps a running
                    // link from being recast every cooldown.
                    if(_targetHero == null || targetId != _targetHero.id)
                    {
                        Logger.Log("Cure id:{0} name:{1}  distance:{2}", targetId, 
                            BattleDataCenter.singleton.playerDic[targetId].name, (heroModelUnit.position-
                                global::졶.WorldManager.singleton.GetHero(targetId).position) .magnitude);
                        base.CastSkill(new int[]{targetId});
                    }
                   
                }
            }
               
            // The cooldown restarts even when nothing was cast, so the next scan comes two seconds
            // later.
            _autoTargetLastTime = Time.realtimeSinceStartup;
        }
    }

    private void UpdateLightOfCureTargetPos()
    {
        Vector3 startPos = _startTran.position;
        Vector3 endPos = _targetHero.chestPos;
        Vector3 controlPos = Vector3.zero;

        // In first-person view the start point is mapped from the first-person camera through
        // screen space into the main camera's world, and the curve bends toward a point 1.5 units
        // along the camera ray; in third person the control point sits a tenth of the way toward
        // the target's chest.
        if (m_hero.isFV)
        {
            startPos = m_hero.fvCamera.WorldToScreenPoint(startPos);
            startPos = CameraManager.singleton.ScreenToWorldPoint(startPos);
            Ray ray = CameraManager.singleton.ray;
            controlPos = ray.origin + CameraManager.singleton.ray.direction * 1.5f;
        }
        else
        {
            controlPos = startPos + (endPos - startPos) * 0.1f;
        }
        _bezier.SetBezier(startPos, endPos, controlPos, UnityEngine.Vector3.zero);

        for (int i = 0; i < _lrArray.Length; ++i)
        {
            Vector3 offset = _lrArray[i].transform.localPosition;
            for (int j = 0; j < BezierPointCount; j++)
                _pointPosArray[j] = _bezier.GetPointAtTime(1f * j / (BezierPointCount - 1)) + offset;

            _lrArray[i].SetVertexCount(BezierPointCount);
            _lrArray[i].SetPositions(_pointPosArray);
        }
    }

    /// <summary>
    /// Casts lines from the main camera position to the head slot, then the hips slot, against the
    /// ground mask; the hero counts as visible if either line is clear, and a missing slot counts
    /// as blocked.
    /// </summary>
    private bool CanSeeHero(HeroBase hero)
    {
        Vector3 myPos = CameraManager.singleton.position;
        int mask = MapLayerMask.groundMask;

        Transform tran = null;
        tran = hero.modelUnit.GetSlot("Bip_Head");
        if (tran != null && Physics.Linecast(myPos, tran.position, mask) == false)
            return true;
        tran = hero.modelUnit.GetSlot("Bip_Hips");
        if (tran != null && Physics.Linecast(myPos, tran.position, mask) == false)
            return true;

        return false;
    }

    internal override void OnModelResLoaded(HeroModelUnit heroModelUnit)
    {
        // Model-load notifications for other units are ignored.
        if (this.heroModelUnit != heroModelUnit) return;

        InitEffect();
        if ( _forceTarget)
        {
            UpdateLightOfCureTargetPos();
            heroModelUnit.aniCtrl.SetBool("heal", true);
        }
        else
        {
            heroModelUnit.aniCtrl.SetBool("heal", false);
        }
    }

    public override void CastSkill(int[] target = null, CDict param=null)
    {
        // A manual cast needs the angel's assist-selected friend; it records that friend's id,
        // restarts the auto cooldown and turns auto-targeting off so the auto scan stops choosing
        // targets.
        if (angelMainHero.AssistSelectFriend2 != null)
        {
            _targetHeroId = angelMainHero.AssistSelectFriend2.id;
            target = new int[] { _targetHeroId };
            base.CastSkill(target,param);
            _autoTargetLastTime = Time.realtimeSinceStartup;
            _autoTargetState2 = false;
        }
        else if ( _forceTarget ==false)
        {
            GameDispatcher.Dispatch ( "ui_show_tip" , "Not locked on friendly target" );
        }
    }

    private void OnAddFollowBuff(int heroId, int buffId)
    {
        // The event carries the caster's id first; the second argument is looked up as the target
        // hero's id.
        if (heroId != m_hero.id)
            return;
        _targetHero = global::졶.WorldManager.singleton.GetHero(buffId);
        if(_targetHero==null)
        {
            Logger.Error("TargetHero is Null! heroId:" + buffId);
            return;
        }

        _forceTarget = true;
        if (_ui != null)
        {
            // The status UI appears when the caster is the first-person hero, showing the target,
            // or when the target is, showing the caster; other observers get no UI.
            if (m_hero.isFV)
            {
                _ui.SetHero(_targetHero);
                _ui.Show(true);
                _outOfRangeTime = 0.0f;
            }
            else if (_targetHero.isFV)
            {
                _ui.SetHero(m_hero);
                _ui.Show(true);
            }
        }
        if (heroModelUnit.modelLoaded)
        {
            heroModelUnit.aniCtrl.SetBool("heal", true);
        }

        // Drawing and effect playback wait for both models and the effect; otherwise InitEffect
        // and Update pick them up once loaded.
        if (_startTran != null && _targetHero.modelUnit.modelLoaded && heroModelUnit.modelLoaded &&
            _lrArray != null)
        {
            UpdateLightOfCureTargetPos();
            SEffectManager.PlayEffect(_startTran, true);
        }
        m_hero.PlaySoundFx("hero/angel/light_of_cure_skill", false, -1, 2, true);
    }

    private void OnRemoveFollowBuff(int heroId)
    {
        if (heroId != m_hero.id)
            return;
        if (!_forceTarget)
            return;

        if (m_hero.isHeroMain)
        {
            // Auto-targeting resumes only if the ending link was to the manually chosen friend, or
            // no target is known.
            if(_targetHero == null || _targetHeroId == _targetHero.id)
            {
                _autoTargetLastTime =Time.realtimeSinceStartup;
                _autoTargetState2 = true;
            }     
        }
        _targetHero = null;
        _forceTarget = false;
        if (_ui != null)
        {
            _ui.SetHero(null);
            _ui.Show(false);
        }

        if (_startTran != null)
        {
            SEffectManager.PlayEffect(_startTran, false);
        }
        if (heroModelUnit.modelLoaded)
        {
            heroModelUnit.aniCtrl.SetBool("heal", false);
        }
        m_hero.StopSoundFx(2);
    }

    private void InitEffect()
    {
        // Stops the previous effect before the lookup, since a view switch may select a different
        // effect object.
        if (_startTran != null)
        {
            SEffectManager.PlayEffect(_startTran, false);
        }
        // First-person view uses the base effect name; otherwise the name is passed through
        // StringEx.ExGetCampEffect with the hero.
        string effecName = isFV ? LightOfCureEffeftName : StringEx.ExGetCampEffect(LightOfCureEffeftName, m_hero);

        _startTran = ExtendFuncHelper.Find2( heroModelUnit.transform , effecName, true);
        if (_startTran == null)
        {
            Logger.Error("LightOfCure InitEffect Error! Can't find Effect:" + effecName);
            return;
        }
        _lrArray = _startTran.GetComponentsInChildren<LineRenderer>();
        for (int i = 0; i < _lrArray.Length; i++)
        {
            // World space is needed because UpdateLightOfCureTargetPos writes world coordinates.
            _lrArray[i].useWorldSpace = true;
            if (m_hero.isFV)
                _lrArray[i].gameObject.ExSetLayerRecursively(LayerMask.NameToLayer("TransparentFX"));
        }
        // Plays only while a link is active, so a rebuild in the middle of a link keeps the beam
        // visible.
        SEffectManager.PlayEffect(_startTran, _forceTarget);
    }

    /// <summary>
    /// Calls the base cast with no target; range, visibility and card-array cancellations all end
    /// the link this way.
    /// </summary>
    private void StopSkill()
    {
        base.CastSkill();
    }
    private void OnCancelLightOfCure(SkillBase skillBase)
    {
        if (_forceTarget && skillBase is CardArraySkill)
            StopSkill();
    }

    private void SetBuffIcon(HeroBase hero,bool isShow, string[] args)
    {
        if (_ui == null || hero != m_hero)
            return;

        _ui.ShowBuffUI(isShow, args);
    }

    public override void SwitchView()
    {
        base.SwitchView();
        if (_ui != null)
        {
            _ui.SetType(m_hero.isFV);
            _ui.Show(false);
        }

        if (heroModelUnit.modelLoaded)
            InitEffect();

        // Replays the add handler with the current target to restore the UI and beam for the new
        // view.
        if (_forceTarget && _targetHero!=null)
            OnAddFollowBuff(m_hero.id, _targetHero.id);
    }
}
