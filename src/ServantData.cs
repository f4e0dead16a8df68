/*
 * Holds a special actor's server data: its position and yaw, its hero config line, and its life
 * split into layered LifeInfo entries. Current and max life are kept as sums over those layers.
 * Init reads the server record, then either builds four layers from the single life value or
 * replaces them with the server's life_info. Damage drains the layers from the last one backward
 * and re-sums current life. The maxLife getter recomputes its sum on every read.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServantData
{
  public List<HarmInfo> m_BeAttckHarmList;
  private p_special_actor_toc m_actorBase;
  private List<LifeInfo> m_lifeInfo;
  private ConfigHeroLine m_cfgHero;
  private Vector3 m_pos;
  private Vector3 m_orient;
  private float m_life;
  private float m_maxLife;
  private int m_TotalAddLifeSpeed;

  public ServantData()
  {
    this.m_lifeInfo = new List<LifeInfo>();
  }

  internal void Init(p_special_actor_toc actorBase)
  {
    this.m_actorBase = actorBase;
    // Array layout: indices 0–2 are the position and 4 is the yaw; a non-empty array must have at
    // least five entries.
    if (actorBase.pos.Length > 0)
    {
      this.m_pos.x = actorBase.pos[0];
      this.m_pos.y = actorBase.pos[1];
      this.m_pos.z = actorBase.pos[2];
      this.m_orient.x = 0.0f;
      this.m_orient.z = 0.0f;
      this.m_orient.y = actorBase.pos[4];
    }
    this.m_cfgHero = ConfigManager.GetConfig<ConfigHero>().GetLine(actorBase.hero_id);
    this.m_life = (float) actorBase.life;
    // Without a config line, max life falls back to the current life. SetLifeInfo resets both
    // totals anyway.
    if (this.m_cfgHero != null)
    {
      this.m_maxLife = (float) this.m_cfgHero.MaxHP;
      this.SetLifeInfo(actorBase.life, this.m_cfgHero.MaxHP);
    }
    else
    {
      this.m_maxLife = this.m_life;
      this.SetLifeInfo(actorBase.life, actorBase.life);
    }
    // Server life layers, when present, replace the single-layer setup entirely.
    if (actorBase.life_info != null && actorBase.life_info.Length > 0)
      this.SetLifeInfo(actorBase.life_info);
  }

  /// <summary>
  /// Builds four layers: the first holds life and max with zero recovery, followed by three default
  /// LifeInfo entries; InitData_LifeInfo copies them and sums the totals.
  /// </summary>
  private void SetLifeInfo(int life, int life_max)
  {
    this.m_lifeInfo.Clear();
    this.m_life = 0.0f;
    this.m_maxLife = 0.0f;
    LifeInfo lifeInfo1 = new LifeInfo((float) life, (float) life_max, 0.0f, 0.0f);
    List<LifeInfo> info = new List<LifeInfo>();
    info.Add(lifeInfo1);
    for (int index = 0; index < 3; ++index)
    {
      LifeInfo lifeInfo2 = new LifeInfo();
      info.Add(lifeInfo2);
    }
    this.InitData_LifeInfo(info);
  }

  /// <summary>
  /// Each entry is copied into a new LifeInfo, so the caller's objects are not shared.
  /// </summary>
  public void InitData_LifeInfo(List<LifeInfo> info)
  {
    this.m_lifeInfo.Clear();
    this.m_life = 0.0f;
    this.m_maxLife = 0.0f;
    for (int index = 0; index < info.Count; ++index)
    {
      LifeInfo lifeInfo = new LifeInfo(info[index].life, info[index].life_max, info[index].recover_speed, info[index].recover_max_speed);
      this.m_lifeInfo.Add(lifeInfo);
      this.m_life += info[index].life;
      this.m_maxLife += info[index].life_max;
    }
  }

  /// <summary>
  /// Assigns a new list instead of clearing the old one, so a list obtained earlier from lifeInfo
  /// keeps the old layers.
  /// </summary>
  internal void SetLifeInfo(p_life_info[] infos)
  {
    this.m_lifeInfo = new List<LifeInfo>();
    this.m_life = 0.0f;
    this.m_maxLife = 0.0f;
    for (int index = 0; index < infos.Length; ++index)
    {
      LifeInfo lifeInfo = new LifeInfo(infos[index].life, infos[index].life_max, (float) infos[index].recover_speed, (float) infos[index].recover_max_speed);
      this.m_lifeInfo.Add(lifeInfo);
      this.m_life += infos[index].life;
      this.m_maxLife += infos[index].life_max;
    }
  }

  /// <summary>
  /// Consumes layers from the last one back to the first. Example: layers [100, 50] take damage 70;
  /// the last drops to 0 with 20 left over, and the first drops to 80, giving a total of 80. Max
  /// life is unchanged.
  /// </summary>
  public void Damage(float damage)
  {
    if (this.lifeInfo == null)
      return;

    for (int index = lifeInfo.Count - 1; index >= 0; index--)
    {
      if (lifeInfo[index].life >= damage)
      {
        lifeInfo[index].life -= damage;
        break;
      }
      damage -= lifeInfo[index].life;
      lifeInfo[index].life = 0.0f;
    }
    this.m_life = 0.0f;
    for (int index = 0; index < lifeInfo.Count; ++index)
      this.m_life += lifeInfo[index].life;
  }

  public int TotalAddLifeSpeed
  {
    get
    {
      return this.m_TotalAddLifeSpeed;
    }
    set
    {
      this.m_TotalAddLifeSpeed = value;
    }
  }

  public int id
  {
    get
    {
      return this.m_actorBase.id;
    }
  }

  internal p_special_actor_toc actorBase
  {
    get
    {
      return this.m_actorBase;
    }
  }

  public Vector3 pos
  {
    get
    {
      return this.m_pos;
    }
  }

  public List<LifeInfo> lifeInfo
  {
    get
    {
      return this.m_lifeInfo;
    }
  }

  protected int state
  {
    get
    {
      return this.actorBase.state;
    }
    set
    {
      this.actorBase.state = value;
    }
  }

  /// <summary>
  /// State 1 means alive; setting false writes 2. Other state values read as not alive. The value
  /// is written into the shared server record.
  /// </summary>
  public bool alive
  {
    get
    {
      return this.state == 1;
    }
    set
    {
      this.state = value ? 1 : 2;
    }
  }

  public int CurLife
  {
    get
    {
      return (int) this.curLife;
    }
  }

  public float curLife
  {
    get
    {
      return this.m_life;
    }
    // Clamps to the stored m_maxLife field, not the recomputed getter. Example: with max 500,
    // setting 650 stores 500.
    set
    {
      this.m_life = value;
      if ((double) this.m_life < (double) this.m_maxLife)
        return;
      this.m_life = this.m_maxLife;
    }
  }

  public int MaxLife
  {
    get
    {
      return (int) this.maxLife;
    }
  }

  public float maxLife
  {
    // Re-sums the layers and overwrites the field on every read, so a value set through the setter
    // lasts only while lifeInfo is null. A total of 0 is reported as 1.
    get
    {
      if (this.lifeInfo != null)
      {
        this.m_maxLife = 0.0f;
        for (int index = 0; index < this.lifeInfo.Count; ++index)
          this.m_maxLife += this.lifeInfo[index].life_max;
      }
      if ((double) this.m_maxLife == 0.0)
        this.m_maxLife = 1f;
      return this.m_maxLife;
    }
    set
    {
      this.m_maxLife = value;
    }
  }
}
