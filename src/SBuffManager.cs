/*
 * Tracks the buffs on one hero, keyed by buff id, and keeps them in step with buff lists sent by
 * the server. New ids get a record and existing records get fresh times; ids missing from a full
 * list are deactivated. An active buff either gets a visual effect, placed on a model transform or
 * on the battle panel and stored under its effect name with the buff id appended, or gets a plain
 * timeout timer instead. Adding and removing a buff also toggles the hero's buff property flag,
 * plays or stops its sound for the main player, and dispatches events for HP-bar UI, the revive
 * camera, light-of-cure links and main-hero buff changes. Release clears everything and sets a
 * flag that makes later effect-completion callbacks do nothing.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SBuffManager
{
  /// <summary>
  /// Used by AddBuffList to put incoming buffs in ascending start_time order.
  /// </summary>
  private SBuffManager.BuffComparer m_comparer = new SBuffManager.BuffComparer();
  private HeroBase m_hero;
  /// <summary>
  /// True when the hero is a HeroMain; gates buff sounds, the main-hero change event and the source
  /// checks for buff 10053 and EffectOther buffs.
  /// </summary>
  private bool m_isMainPlayer;
  /// <summary>
  /// Effect objects keyed by effect name followed by buff id, e.g. name "fxA" with buff 10053 gives
  /// the key "fxA10053".
  /// </summary>
  private Dictionary<string, SBuffManager.BuffEffect> m_buffEffects;
  /// <summary>
  /// Records keyed by buff id. RemoveBuff only marks a record inactive, so it stays here and a
  /// later AddBuff reuses it; only RemoveAllBuff empties this map.
  /// </summary>
  private Dictionary<int, SBuffManager.BuffData> m_buffDataList;
  /// <summary>
  /// Set by Release; the completion callback registered in AttachEffect checks it and returns
  /// early.
  /// </summary>
  private bool m_bReleased;

  public SBuffManager(HeroBase player)
  {
    this.m_hero = player;
    this.m_isMainPlayer = player is HeroMain;
    this.m_buffEffects = new Dictionary<string, SBuffManager.BuffEffect>();
    this.m_buffDataList = new Dictionary<int, SBuffManager.BuffData>();
  }

  /// <summary>
  /// Effects and records are removed before the flag is set, so RemoveBuff still runs its full
  /// teardown for each buff.
  /// </summary>
  public void Release()
  {
    this.RemoveAllBuff();
    this.m_bReleased = true;
  }

  /// <summary>
  /// Hands out the live dictionary rather than a copy, so changes made by the caller change this
  /// manager's state.
  /// </summary>
  public Dictionary<int, SBuffManager.BuffData> GetBuffDataList()
  {
    return this.m_buffDataList;
  }

  /// <summary>
  /// Tears down the effect or timer first, then clears the property flag only if the record was
  /// active, so a repeated call does not clear it twice. The record stays in m_buffDataList as
  /// inactive.
  /// </summary>
  public void RemoveBuff(SBuffManager.BuffData bi)
  {
    this.RemoveBuffEffect(bi);
    if (bi.active)
      this.m_hero.heroProperty.SetBuffProperty(bi.id, false);
    bi.active = false;
    TDBuffInfo data = (TDBuffInfo) null;
    data = ConfigManager.GetConfig<ConfigBuff>().GetLine(bi.id);
    if (data != null)
    {
      // Channel 5 is the same channel AddBuff plays buff sounds on.
      if (this.m_isMainPlayer && !string.IsNullOrEmpty(data.Sound))
        this.m_hero.StopSoundFx(5);
      this.HandleHeroBuff(data, false);
      this.HandleCameraBuffChanged(bi, false);
      // Tells listeners the light-of-cure link from the first source id has ended, mirroring the
      // add event sent in AttachEffect.
      if (bi.buffType == SBuffManager.BuffType.AngleLightOfCure && bi.from_ids != null && bi.from_ids.Length > 0)
        GameDispatcher.Dispatch<int>("del_light_of_cure_buff_event", bi.from_ids[0]);
    }
    if (!(this.m_hero is HeroMain))
      return;
    // Buff 10124 zeroes gravity in HandleHeroBuff; resetting it here restores normal gravity.
    if (data != null && data.ID == 10124)
      (this.m_hero as HeroMain).modelUnit.gravity.Reset();
    GameDispatcher.Dispatch<int, bool>("hero_main_buff_change", bi.id, false);
  }

  /// <summary>
  /// Cancels any pending timeout (-1 means no timer) and, for effect-type buffs, removes the
  /// visuals and drops the m_buffEffects entry under the effect's name, which is already the
  /// name-plus-id key.
  /// </summary>
  public void RemoveBuffEffect(SBuffManager.BuffData bi)
  {
    if (bi.timer != -1)
    {
      TimerManager.RemoveTimeOut(bi.timer);
      bi.timer = -1;
    }
    switch (bi.buffType)
    {
      case SBuffManager.BuffType.Effect:
      case SBuffManager.BuffType.EffectOther:
      case SBuffManager.BuffType.AngleLightOfCure:
        if (bi.effect == null)
          break;
        bi.effect.RemoveEffect();
        this.m_buffEffects.Remove(bi.effect.name);
        break;
    }
  }

  /// <summary>
  /// An empty or null list means the hero has no buffs left, so everything is removed. Otherwise
  /// every listed buff is added or refreshed, and then each stored record is kept only if it is
  /// both listed and active.
  /// </summary>
  public void AddBuffList(p_actor_buff_toc[] buffList)
  {
    if (buffList == null || buffList.Length == 0)
    {
      this.RemoveAllBuff();
    }
    else
    {
      // Sorts the caller's array in place, earliest start first.
      Array.Sort((Array) buffList, 0, buffList.Length, (IComparer) this.m_comparer);
      for (int index = 0; index < buffList.Length; ++index)
        this.AddBuff(buffList[index]);
      // RemoveBuff only changes record fields and does not add or remove keys of m_buffDataList,
      // so calling it while enumerating is allowed.
      Dictionary<int, SBuffManager.BuffData>.Enumerator enumerator = this.m_buffDataList.GetEnumerator();
      while (enumerator.MoveNext())
      {
        bool flag = false;
        for (int index = 0; index < buffList.Length; ++index)
        {
          p_actor_buff_toc pActorBuffToc = buffList[index];
          KeyValuePair<int, SBuffManager.BuffData> current = enumerator.Current;
          if (current.Key == pActorBuffToc.buff_id)
          {
            KeyValuePair<int, SBuffManager.BuffData> keyValuePair = enumerator.Current;
            if (keyValuePair.Value.active)
            {
              flag = true;
              break;
            }
          }
        }
        // Example: the list holds {101, 102} and the stored ids are {101, 103}; 103 is not listed,
        // so it is removed.
        if (!flag)
          this.RemoveBuff(enumerator.Current.Value);
      }
    }
  }

  /// <summary>
  /// While the model is not loaded, only the property flag is set: no record, effect or sound is
  /// created. With no heroProperty, an error is logged instead.
  /// </summary>
  public void AddBuff(p_actor_buff_toc buff)
  {
    if (this.m_hero == null)
      return;
    if (this.m_hero.modelUnit == null || !this.m_hero.modelUnit.modelLoaded)
    {
      if (this.m_hero.heroProperty != null)
      {
        this.m_hero.heroProperty.SetBuffProperty(buff.buff_id, true);
        return;
      }
      Logger.Error("m_hero.heroProperty is null, hero not init! heroId:" + (object) this.m_hero.id + "   cfgId:" + (object) (this.m_hero.heroData == null ? 0 : this.m_hero.heroData.heroCfgID));
    }
    else
    {
      int buffId = buff.buff_id;
      TDBuffInfo data = (TDBuffInfo) null;
      data = ConfigManager.GetConfig<ConfigBuff>().GetLine(buffId);
      if (data == null)
      {
        Logger.Error("Buff Config id = " + (object) buffId + " is null!!");
      }
      else
      {
        bool flag = false;
        // For hero config 1013, buffs 10133 and 10134 get no sound. The flag is also passed to
        // AttachEffect, which then leaves the effect name empty so nothing visible is attached.
        if (this.m_hero.heroCfg.ID == 1013 && (data.ID == 10133 || data.ID == 10134))
          flag = true;
        SBuffManager.BuffData bi = (SBuffManager.BuffData) null;
        // An active record only has its times refreshed and keeps its current effect. An inactive
        // record is reactivated and its old effect or timer is cleared so it can be attached again
        // below.
        if (this.m_buffDataList.TryGetValue(buffId, out bi))
        {
          if (this.m_buffDataList[buffId].active)
          {
            bi.startTime = buff.start_time;
            bi.endTime = buff.end_time;
            return;
          }
          if (!bi.active)
            this.m_hero.heroProperty.SetBuffProperty(buff.buff_id, true);
          // The sound plays again only when the new start is more than SoundGap after the previous
          // start. Example: previous start 1000, new start 1500, gap 300; 500 > 300, so it plays.
          if (this.m_isMainPlayer && !string.IsNullOrEmpty(data.Sound) && (double) (buff.start_time - bi.startTime) > (double) data.SoundGap && !flag)
            this.m_hero.PlaySoundFx(data.Sound, !this.m_hero.heroData.alive, -1, 5, data.LoopSound);
          bi.active = true;
          bi.startTime = buff.start_time;
          bi.endTime = buff.end_time;
          this.RemoveBuffEffect(bi);
        }
        else
        {
          bi = new SBuffManager.BuffData();
          bi.id = buffId;
          bi.buffType = (SBuffManager.BuffType) data.EffectType;
          bi.startTime = buff.start_time;
          bi.endTime = buff.end_time;
          // -1 marks "no timer" for RemoveBuffEffect; the empty effect name keeps
          // getOnlyMPEffectScene false until an effect is attached.
          bi.timer = -1;
          bi.effect = (SBuffManager.BuffEffect) null;
          bi.active = true;
          bi.scale = -1f;
          bi.visableDegree = -1f;
          bi.fov = -1f;
          bi.bigHead = -1f;
          bi.effectName = "";
          bi.MPEffectSceneName = "";
          bi.isCancelHitBack = false;
          this.m_buffDataList.Add(buffId, bi);
          this.m_hero.heroProperty.SetBuffProperty(buff.buff_id, true);
          if (this.m_isMainPlayer && !string.IsNullOrEmpty(data.Sound) && !flag)
            this.m_hero.PlaySoundFx(data.Sound, !this.m_hero.heroData.alive, -1, 5, data.LoopSound);
        }
        // Remaining seconds equal end_time in milliseconds, converted to seconds, minus
        // (realtimeSinceStartup − server time delta). Example: end 125000, realtime 100, delta
        // −20; 125 − 120 = 5 s. If the buff has already expired, the record stays active but gets
        // no effect, UI or event.
        float num = (float) buff.end_time / 1000f - (Time.realtimeSinceStartup - global::졶.WorldManager.singleton.GetServerTimeDelta());
        if ((double) num <= 0.0)
          return;
        SBuffManager.BuffData buffData = this.m_buffDataList[buffId];
        buffData.buffTime = num;
        // from_ids must be stored before the HasMyBuff check on the next lines, because that check
        // reads it.
        buffData.from_ids = buff.from_ids;
        this.HandleHeroBuff(data);
        // For the main player, buff 10053 is attached only when this hero is one of the buff's
        // sources.
        if (buffData.id != 10053 || !this.m_isMainPlayer || this.HasMyBuff(buffData.id, this.m_hero.id))
          this.AttachEffect(buffData, flag);
        this.HandleHeroBuff(data, true);
        this.HandleCameraBuffChanged(buffData, true);
        if (!this.m_isMainPlayer)
          return;
        GameDispatcher.Dispatch<int, bool>("hero_main_buff_change", buffId, true);
      }
    }
  }

  /// <summary>
  /// Main hero only: buff 10124 sets gravity to 0, and every skill listed in BreakSkillArr is
  /// cancelled.
  /// </summary>
  private void HandleHeroBuff(TDBuffInfo buffCfg)
  {
    if (!this.m_hero.isHeroMain)
      return;
    if (buffCfg.ID == 10124)
      (this.m_hero as HeroMain).modelUnit.gravity.SetGravity(0.0f);
    foreach (int breakSkill in buffCfg.BreakSkillArr)
      this.m_hero.skillMgr.MPCancelSkill(breakSkill);
  }

  /// <summary>
  /// The hero counts as "own view" when it is not a servant and is not in third-person view. Own
  /// view uses MPEffectArg; otherwise the camp-specific OPEffectArg for this hero id is used. With
  /// isCancelEffect the name stays empty, so Effect and EffectOther buffs attach nothing, not even
  /// a timer.
  /// </summary>
  private void AttachEffect(SBuffManager.BuffData buffInfo, bool isCancelEffect)
  {
    TDBuffInfo data = ConfigManager.GetConfig<ConfigBuff>().GetLine(buffInfo.id);
    bool flag = !this.m_hero.isServant && !this.m_hero.modelUnit.InThirdViewMode();
    string str = "";
    if (!isCancelEffect)
    {
      str = flag ? data.MPEffectArg : data.OPEffectArg;
      if (!flag)
        str = StringEx.ExGetCampEffect(str, this.m_hero.id);
    }
    buffInfo.MPEffectSceneName = data.MPEffectScene;
    if (buffInfo.buffType == SBuffManager.BuffType.AngleLightOfCure && buffInfo.from_ids != null && buffInfo.from_ids.Length > 0)
      GameDispatcher.Dispatch<int, int>("add_light_of_cure_buff_event", buffInfo.from_ids[0], this.m_hero.id);
    // The buff's config EffectType decides the branch; None and any other value attach nothing.
    switch (buffInfo.buffType)
    {
      case SBuffManager.BuffType.Effect:
      case SBuffManager.BuffType.AngleLightOfCure:
        buffInfo.effectName = str;
        if (str.Length == 0)
          break;
        // Returns before attaching anything if the model transform is gone.
        if (this.m_hero == null || this.m_hero.modelUnit == null || (UnityEngine.Object) this.m_hero.modelUnit.transform == (UnityEngine.Object) null)
          return;
        // A child named after the buff id plus "Pos" (e.g. "10053Pos") takes priority and uses the
        // configured position type. Otherwise a non-own view uses the slot (or the model's parent
        // when IsRotateByPlayer is false) at foot height. The last fallback is the model
        // transform.
        Transform transform1 = this.m_hero.modelUnit.transform.Find(buffInfo.id.ToString() + "Pos");
        Transform transform2 = this.m_hero.modelUnit.GetSlot(data.OPEffectSlot.ToLower());
        if (!data.IsRotateByPlayer)
          transform2 = this.m_hero.modelUnit.transform.parent;
        if ((UnityEngine.Object) transform1 != (UnityEngine.Object) null)
        {
          this.AttachEffect(buffInfo, transform1, (SBuffManager.PosType) data.BuffPosType);
          break;
        }
        if ((UnityEngine.Object) transform2 != (UnityEngine.Object) null && !flag)
        {
          this.AttachEffect(buffInfo, transform2, SBuffManager.PosType.Foot);
          break;
        }
        if ((UnityEngine.Object) transform2 == (UnityEngine.Object) null && !data.IsRotateByPlayer)
        {
          this.AttachEffect(buffInfo, transform2, SBuffManager.PosType.Foot);
          break;
        }
        this.AttachEffect(buffInfo, this.m_hero.modelUnit.transform, (SBuffManager.PosType) data.BuffPosType);
        break;
      case SBuffManager.BuffType.EffectOther:
        // On non-main heroes, an EffectOther buff is skipped when the hero itself is a source, so
        // it is shown only on others. from_ids must be non-null here.
        if (!this.m_isMainPlayer)
        {
          for (int index = 0; index < buffInfo.from_ids.Length; ++index)
          {
            if (buffInfo.from_ids[index] == this.m_hero.id)
              return;
          }
        }
        Transform slot = this.m_hero.modelUnit.GetSlot(data.OPEffectSlot.ToLower());
        buffInfo.effectName = str;
        if (str.Length == 0)
          break;
        if ((UnityEngine.Object) slot != (UnityEngine.Object) null && !flag)
          this.AttachEffect(buffInfo, slot, SBuffManager.PosType.Foot);
        else
          this.AttachEffect(buffInfo, this.m_hero.modelUnit.transform, (SBuffManager.PosType) data.BuffPosType);
        break;
    }
  }

  /// <summary>
  /// Applies only when the config lists HP-bar UI entries: a show or hide event is dispatched, and
  /// for a HeroOther its head HP bar is toggled directly as well.
  /// </summary>
  private void HandleHeroBuff(TDBuffInfo buffCfg, bool isStart)
  {
    if (buffCfg.HpBarUIArr != null && buffCfg.HpBarUIArr.Length > 0)
    {
      GameDispatcher.Dispatch<HeroBase, bool, string[]>("buff_show_hp_ui", this.m_hero, isStart, buffCfg.HpBarUIArr);
      if (this.m_hero is HeroOther && this.m_hero.modelUnit != null && (UnityEngine.Object) this.m_hero.modelUnit.headHp != (UnityEngine.Object) null)
        this.m_hero.modelUnit.headHp.ShowBuffUI(isStart, buffCfg.HpBarUIArr);
    }
  }

  /// <summary>
  /// Only the "revive" camera mode does anything. It is skipped when there are no source ids or
  /// when this hero is itself a source; otherwise the revive camera is switched on or off.
  /// </summary>
  private void HandleCameraBuffChanged(SBuffManager.BuffData buffInfo, bool isStart)
  {
    TDBuffInfo data = ConfigManager.GetConfig<ConfigBuff>().GetLine(buffInfo.id);
    if (string.IsNullOrEmpty(data.SceneCameraMode))
      return;
    if (data.SceneCameraMode == "revive")
    {
      if (buffInfo.from_ids == null)
        return;
      for (int index = 0; index < buffInfo.from_ids.Length; ++index)
      {
        if (buffInfo.from_ids[index] == this.m_hero.id)
          return;
      }
      this.m_hero.SwitchReviveCamera(isStart);
    }
  }

  private void UpdateBuffLimitMove(p_actor_buff_toc[] buffList)
  {
    if (buffList == null || this.m_hero == null)
      return;
    HeroMain heroMain = this.m_hero as HeroMain;
    if (heroMain == null || heroMain.modelUnit == null || heroMain.modelUnit.heroCtrl == null)
      return;
    float speed = 0.0f;
    for (int index = 0; index < buffList.Length; ++index)
    {
      p_actor_buff_toc buff = buffList[index];
      if (buff != null && this.m_buffDataList.ContainsKey(buff.buff_id))
      {
        SBuffManager.BuffData buffData = this.m_buffDataList[buff.buff_id];
      }
    }
    heroMain.modelUnit.heroCtrl.buffpeed(speed);
  }

  /// <summary>
  /// A main hero that has both an effect name and a scene-effect name, but is not a source of the
  /// buff, gets only a timeout timer. Otherwise the BuffEffect under name-plus-id is reused or
  /// created. Foot gives a zero offset; Mid raises the effect by half the model height.
  /// </summary>
  private void AttachEffect(SBuffManager.BuffData buffInfo, Transform attachParent, SBuffManager.PosType posType)
  {
    string effectName = buffInfo.effectName;
    float buffTime = buffInfo.buffTime;
    bool isCancelHitBack = buffInfo.isCancelHitBack;
    bool isMainPlayer = false;
    if (buffInfo.getOnlyMPEffectScene() && this.m_hero.isHeroMain && !this.m_hero.HasMyBuff(buffInfo.id, this.m_hero.id))
      isMainPlayer = true;
    if (!string.IsNullOrEmpty(effectName) && !isMainPlayer)
    {
      SBuffManager.BuffEffect buffEffect = (SBuffManager.BuffEffect) null;
      if (!this.m_buffEffects.TryGetValue(effectName + (object) buffInfo.id, out buffEffect))
      {
        buffEffect = new SBuffManager.BuffEffect();
        this.m_buffEffects.Add(effectName + (object) buffInfo.id, buffEffect);
      }
      Vector3 zero = Vector3.zero;
      Vector3 vector3 = posType != SBuffManager.PosType.Foot ? new Vector3(0.0f, this.m_hero.modelUnit.height * 0.5f, 0.0f) : new Vector3(0.0f, 0.0f, 0.0f);
      int buffId = buffInfo.id;
      bool useFxEffect = !this.m_hero.isServant && !this.m_hero.modelUnit.InThirdViewMode();
      // In own view, a buff with a scene effect switches from the battle-panel effect to the
      // scene-effect name attached to the given parent.
      if (useFxEffect && buffInfo.getOnlyMPEffectScene())
      {
        useFxEffect = false;
        effectName = buffInfo.MPEffectSceneName;
      }
      buffEffect.AttachEffect(buffId, effectName, isCancelHitBack, attachParent, vector3, useFxEffect, buffTime, (System.Action<object>) (a =>
      {
        if (this.m_bReleased)
          return;
        int num = (int) a;
        if (!this.m_buffDataList.ContainsKey(num))
          return;
        this.m_buffEffects.Remove(effectName);
      }), (object) buffId);
      buffInfo.effect = buffEffect;
    }
    else
      buffInfo.timer = TimerManager.SetTimeOut(buffTime, (System.Action) (() => buffInfo.timer = -1), false);
  }

  /// <summary>
  /// Checks stored effects, so it includes effects whose buff records are already inactive but
  /// whose entries were not removed.
  /// </summary>
  private bool HasAnyBuffCancelHitBack()
  {
    foreach (SBuffManager.BuffEffect buffEffect in this.m_buffEffects.Values)
    {
      if (buffEffect.isCancelHitBack)
        return true;
    }
    return false;
  }

  /// <summary>
  /// Inactive records left behind by RemoveBuff report false.
  /// </summary>
  public bool HasBuff(int buffId)
  {
    return this.m_buffDataList.ContainsKey(buffId) && this.m_buffDataList[buffId].active;
  }

  /// <summary>
  /// Also requires heroId to appear in the buff's from_ids.
  /// </summary>
  public bool HasMyBuff(int buffId, int heroId)
  {
    return this.m_buffDataList.ContainsKey(buffId) && this.m_buffDataList[buffId].active && Util.ArrayContain<int>(this.m_buffDataList[buffId].from_ids, heroId);
  }

  /// <summary>
  /// Clears effects first, then runs RemoveBuff on each record for its sound, UI and event
  /// teardown, and finally empties the records. This is the only place in this class where records
  /// leave the map.
  /// </summary>
  public void RemoveAllBuff()
  {
    Dictionary<string, SBuffManager.BuffEffect>.Enumerator enumerator1 = this.m_buffEffects.GetEnumerator();
    while (enumerator1.MoveNext())
      enumerator1.Current.Value.RemoveEffect();
    this.m_buffEffects.Clear();
    Dictionary<int, SBuffManager.BuffData>.Enumerator enumerator2 = this.m_buffDataList.GetEnumerator();
    while (enumerator2.MoveNext())
      this.RemoveBuff(enumerator2.Current.Value);
    this.m_buffDataList.Clear();
  }

  /// <summary>
  /// Re-attaches visuals for every active buff, optionally onto a HeroModelTv passed as tran
  /// instead of the hero's model. Existing effect visuals are removed but the map is kept, so
  /// AttachEffect reuses the same BuffEffect objects. A missing config or an expired buff exits the
  /// whole loop, so later buffs are not re-attached.
  /// </summary>
  public void UpdateBuffEffect(object tran)
  {
    foreach (SBuffManager.BuffEffect buffEffect in this.m_buffEffects.Values)
      buffEffect.RemoveEffect();
    foreach (SBuffManager.BuffData buffData in this.m_buffDataList.Values)
    {
      if (buffData.active)
      {
        TDBuffInfo data = (TDBuffInfo) null;
        data = ConfigManager.GetConfig<ConfigBuff>().GetLine(buffData.id);
        if (data == null)
        {
          Logger.Error("Buff Config id = " + (object) buffData.id + " is null!!");
          break;
        }
        float remainingTime = (float) buffData.endTime / 1000f - (Time.realtimeSinceStartup - global::졶.WorldManager.singleton.GetServerTimeDelta());
        if ((double) remainingTime <= 0.0)
        {
          Logger.Error("Buff Config id = " + buffData.effectName + " is over!!");
          break;
        }
        // Looks up the same record again by its own id, so it is the same object as buffData.
        SBuffManager.BuffData buffData1 = this.m_buffDataList[buffData.id];
        buffData1.buffTime = remainingTime;
        buffData1.from_ids = buffData.from_ids;
        SBuffManager.BuffType buffType = (SBuffManager.BuffType) data.EffectType;
        bool flag = !this.m_hero.isServant && !this.m_hero.modelUnit.InThirdViewMode();
        string str = flag ? data.MPEffectArg : data.OPEffectArg;
        if (!flag)
          str = StringEx.ExGetCampEffect(str, this.m_hero.id);
        // The same 1013 / 10133 / 10134 suppression as in AddBuff: an empty name attaches nothing.
        if (this.m_hero.heroCfg.ID == 1013 && (data.ID == 10133 || data.ID == 10134))
          str = "";
        buffData1.MPEffectSceneName = data.MPEffectScene;
        switch (buffType)
        {
          case SBuffManager.BuffType.Effect:
          case SBuffManager.BuffType.AngleLightOfCure:
            buffData1.effectName = str;
            if (str.Length == 0)
              break;
            if (this.m_hero == null || this.m_hero.modelUnit == null || (UnityEngine.Object) this.m_hero.modelUnit.transform == (UnityEngine.Object) null)
              return;
            // Transform lookups use the HeroModelTv when one is given, and the hero's model
            // otherwise.
            HeroModelTv heroModelTv = tran as HeroModelTv;
            Transform transform1 = heroModelTv == null ? this.m_hero.modelUnit.transform.Find(buffData.id.ToString() + "Pos") : heroModelTv.transform.Find(buffData.id.ToString() + "Pos");
            Transform transform2 = (Transform) null;
            transform2 = !data.IsRotateByPlayer ? (heroModelTv == null ? this.m_hero.modelUnit.transform.parent : heroModelTv.transform.parent) : (heroModelTv == null ? this.m_hero.modelUnit.GetSlot(data.OPEffectSlot.ToLower()) : heroModelTv.GetSlot(data.OPEffectSlot.ToLower()));
            // Logs the branch taken and the transform names at error level.
            if (tran != null && tran is HeroModelTv)
              Logger.Error("tran is HeroModelTv============================ " + (tran as HeroModelTv).transform.name);
            else if (flag)
              Logger.Error("tran is HeroModelTv============================ " + str);
            else
              Logger.Error(" m_hero.modelUnit.viewMode============================ " + (object) this.m_hero.modelUnit.viewMode);
            if ((UnityEngine.Object) transform1 != (UnityEngine.Object) null)
            {
              Logger.Error("pos:" + transform1.name);
              this.AttachEffect(buffData1, transform1, (SBuffManager.PosType) data.BuffPosType);
              continue;
            }
            if ((UnityEngine.Object) transform2 != (UnityEngine.Object) null && !flag)
            {
              Logger.Error("opPos:" + transform2.name);
              this.AttachEffect(buffData1, transform2, SBuffManager.PosType.Foot);
              continue;
            }
            if ((UnityEngine.Object) transform2 == (UnityEngine.Object) null && !data.IsRotateByPlayer)
            {
              Logger.Error("opPos is null   buffConfig.IsRotateByPlayer:" + (object) data.IsRotateByPlayer);
              this.AttachEffect(buffData1, transform2, SBuffManager.PosType.Foot);
              continue;
            }
            Logger.Error("opPos transform:" + (heroModelTv == null ? this.m_hero.modelUnit.transform : heroModelTv.transform).name);
            this.AttachEffect(buffData1, heroModelTv == null ? this.m_hero.modelUnit.transform : heroModelTv.transform, (SBuffManager.PosType) data.BuffPosType);
            continue;
          case SBuffManager.BuffType.EffectOther:
            if (!this.m_isMainPlayer)
            {
              Logger.Log("Buff Config 1111 = {0} is over!!", (object) buffData.effectName);
              bool fromSelf = false;
              // from_ids must be non-null here, because it is indexed without a check.
              for (int index = 0; index < buffData.from_ids.Length; ++index)
              {
                if (buffData.from_ids[index] == this.m_hero.id)
                  fromSelf = true;
              }
              if (fromSelf)
                continue;
            }
            Transform transform3 = tran == null || !(tran is HeroModelTv) ? this.m_hero.modelUnit.GetSlot(data.OPEffectSlot.ToLower()) : (tran as HeroModelTv).GetSlot(data.OPEffectSlot.ToLower());
            buffData1.effectName = str;
            if (str.Length == 0)
              break;
            if ((UnityEngine.Object) transform3 != (UnityEngine.Object) null && !flag)
            {
              this.AttachEffect(buffData1, transform3, SBuffManager.PosType.Foot);
              continue;
            }
            this.AttachEffect(buffData1, tran == null || !(tran is HeroModelTv) ? this.m_hero.modelUnit.transform : (tran as HeroModelTv).transform, (SBuffManager.PosType) data.BuffPosType);
            continue;
          default:
            continue;
        }
      }
    }
  }

  /// <summary>
  /// Looks up the record, then its effect under effect name plus id; returns null if either is
  /// missing.
  /// </summary>
  public SBuffManager.BuffEffect GetEffectById(int id)
  {
    SBuffManager.BuffData buffData;
    SBuffManager.BuffEffect buffEffect;
    if (this.m_buffDataList.TryGetValue(id, out buffData) && this.m_buffEffects.TryGetValue(buffData.effectName + (object) buffData.id, out buffEffect))
      return buffEffect;
    return (SBuffManager.BuffEffect) null;
  }

  /// <summary>
  /// Shows or hides each buff's transform-attached effect object to match the hero's visibility;
  /// battle-panel effects are not touched because GetEffect returns only the attached one.
  /// </summary>
  public void SetAllBuffVisible()
  {
    Dictionary<int, SBuffManager.BuffData> buffDataList = this.GetBuffDataList();
    Dictionary<int, SBuffManager.BuffData>.Enumerator enumerator = buffDataList.GetEnumerator();
    SBuffManager.BuffData buffData = (SBuffManager.BuffData) null;
    while (enumerator.MoveNext())
    {
      buffData = enumerator.Current.Value;
      if (buffData != null && buffData.effect != null && buffData.effect.GetEffect() != null)
      {
        GameObject gameObject = buffData.effect.GetEffect().m_go;
        if ((UnityEngine.Object) gameObject != (UnityEngine.Object) null)
          ExtendFuncHelper.TrySetActive(gameObject, this.m_hero.m_isVisible);
      }
    }
  }

  public class BuffComparer : IComparer
  {
    /// <summary>
    /// Both arguments must be p_actor_buff_toc. A negative result puts x, the earlier start, first.
    /// </summary>
    public int Compare(object x, object y)
    {
      return ((p_actor_buff_toc) x).start_time - ((p_actor_buff_toc) y).start_time;
    }
  }

  /// <summary>
  /// Config EffectType values are cast to this enum; value 3 has no member.
  /// </summary>
  public enum BuffType
  {
    None = 0,
    Effect = 1,
    EffectOther = 2,
    AngleLightOfCure = 4,
  }

  public enum PosType
  {
    Mid,
    Foot,
  }

  /// <summary>
  /// One record per buff id. Times are in milliseconds; buffTime holds the seconds left at the last
  /// attach; timer is -1 when there is none.
  /// </summary>
  public class BuffData
  {
    public int id;
    public int startTime;
    public int endTime;
    public float buffTime;
    public SBuffManager.BuffType buffType;
    public int timer;
    public string effectName;
    public string MPEffectSceneName;
    public SBuffManager.BuffEffect effect;
    public bool active;
    public float fov;
    public float scale;
    public float bigHead;
    public float visableDegree;
    public bool isCancelHitBack;
    public int[] from_ids;
    public int limitState;

    /// <summary>
    /// True only when both the effect name and the scene-effect name are non-empty.
    /// </summary>
    public bool getOnlyMPEffectScene()
    {
      return !string.IsNullOrEmpty(this.effectName) && !string.IsNullOrEmpty(this.MPEffectSceneName);
    }
  }

  /// <summary>
  /// Wraps one buff visual: either a screen effect under the battle panel or a timed effect placed
  /// on a transform.
  /// </summary>
  public class BuffEffect
  {
    private string m_effectName;
    private bool m_isRemoved;
    private SEffectTimeout m_uiEffect;
    private UIEffect m_fxEffect;
    private bool m_isCancelHitBack;

    public SEffectTimeout GetEffect()
    {
      return this.m_uiEffect;
    }

    public bool isCancelHitBack
    {
      get
      {
        return this.m_isCancelHitBack;
      }
    }

    public void AttachEffect(int buffId, string effect, bool isCancelHitBack, Transform attachParent, Vector3 attachPos, bool isMainPlayer, float time, System.Action<object> callBack = null, object param = null)
    {
      // The name uses the same effect-plus-id form as the manager's keys. isMainPlayer picks the
      // battle-panel path, which ignores the parent and position.
      this.m_effectName = effect + (object) buffId;
      this.m_isRemoved = false;
      this.m_isCancelHitBack = isCancelHitBack;
      if (isMainPlayer)
        this.AttachFxEffect(effect, attachParent, attachPos, time, callBack, param);
      else
        this.AttachUIEffect(effect, attachParent, attachPos, time, callBack, param);
    }

    private void AttachFxEffect(string effect, Transform attachParent, Vector3 attachPos, float time, System.Action<object> callBack = null, object param = null)
    {
      // Without a battle panel nothing is shown and m_fxEffect keeps its previous value.
      if (UIManager.GetBattlePanel() == null)
        return;
      this.m_fxEffect = UIEffect.ShowEffect(UIManager.GetBattlePanel().transform, effect, time, callBack, param);
    }

    private void AttachUIEffect(string effect, Transform attachParent, Vector3 attachPos, float time, System.Action<object> callBack = null, object param = null)
    {
      this.m_uiEffect = SEffectManager.singleton.GetEffect<SEffectTimeout>(effect);
      // Placed in the parent's local space on the UI layer for the given time; the callback
      // receives param when the effect completes.
      this.m_uiEffect.Init(attachParent, attachPos, Space.Self, SGameSetting.LAYER_VALUE_UI, time, "");
      this.m_uiEffect.Play();
      this.m_uiEffect.SetCompleteCallBack(param, callBack);
    }

    /// <summary>
    /// Releases or destroys whichever effect objects exist and marks this wrapper as removed.
    /// </summary>
    public void RemoveEffect()
    {
      if (this.m_uiEffect != null)
        this.m_uiEffect.Release();
      if (this.m_fxEffect != null)
        this.m_fxEffect.Destroy();
      this.m_isRemoved = true;
    }

    public string name
    {
      get
      {
        return this.m_effectName;
      }
    }
  }
}
