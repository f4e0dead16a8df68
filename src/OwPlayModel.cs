/*
 * Client-side model of the objective state, in either OW mode ("ow"/"ow_teach") or AD mode, driven
 * by target-update messages. Toc_fight_update_target drops stale messages, stores the rest and
 * raises point-change events. It then passes the camp list to NotifyDefCampData in AD mode or to
 * NotifyCampData otherwise; both rebuild the per-camp fields. The stored values plus m_updatetime
 * let occupyRate, RemainTime, overTime and the control rates extrapolate between messages using
 * Time.time. Clear resets everything and reactivates the first AD point. Scene-load and game-state
 * events toggle the prepare door colliders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-point scene record read through SceneManager's m_pointDic. For car points, countDistance is
/// added to m_passedCarDistance once that target is passed.
/// </summary>
public class PointData
{ 
	public int targetId;
	public ADPointType pointType;
	public int atkBornArea;
	public int defBornArea;
	public int unLockCD;
	public List<Vector3> wayPoint;
	public List<float> distances;
	public float countDistance;
	public float passedMails;
}

public class OwPlayModel : BasePlayModel
{
	/// <summary>
	/// Display names indexed by targetId - 1, with ids below 1 mapped to index 0. They are valid
	/// for target ids 1 to 7.
	/// </summary>
	public static readonly string[] TARGET_NAME = { "1", "2", "3", "4", "5", "6", "7" };
	public static readonly string[] AD_TARGET_NAME = { "A", "B", "C", "4", "5", "6", "7" };
	private float m_occupyRate;
	private float m_maxOccupyRate;
	private float m_control_left;
	private float m_control_right;
	private float m_over_time;
	private float m_unlock_cd;
	private float m_unlock_updatetime;
	/// <summary>
	/// Time.time of the last target update; the extrapolating properties measure elapsed time from
	/// this stamp.
	/// </summary>
	private float m_updatetime;
	public float controlTime;
	public int targetId = 0;
	public float occupySpeed;
	/// <summary>
	/// Being zero, it adds nothing to attackCampWaitTime or leftDefenseTime.
	/// </summary>
	public static readonly float ATTACK_CAMP_WAIT_TIMG = 0;

	public int teamCntInPoint;

	public int leftTeamNum;
	public int rightTeamNum;

	public int atackTeamNum = 0;
	public int defTeamNum = 0;

	public bool firstTargetFinish;
	public bool secondTargetFinish;
	private List<int> m_passedTargetIdList = new List<int>();

	private GameObject m_doorColliders;
	private DateTime nextToDoorAlertTime = default(DateTime); 

	/// <summary>
	/// Each rate is captured just before a new camp point replaces the old one. The rate properties
	/// never report less than these values, so the bars do not step backwards when a lower sample
	/// arrives.
	/// </summary>
	private float _lastLeftRate;
	private float _lastRightRate;

	/// <summary>
	/// Overwritten by Toc_fight_state with the message's attack_camp. NotifyDefCampData compares
	/// the attacking camp against it to mark targets 1 and 2 finished.
	/// </summary>
	private int _defCamp = 1;
	/// <summary>
	/// Last attacking camp seen by NotifyCampData. It starts at -1, so the first attacking camp
	/// seen raises occupy_state_change.
	/// </summary>
	private int _attCamp = -1;

	private toc_fight_update_target m_updateTargetInfo;

	public bool otherOccupy;
	public bool isInPoint;
	public int InPointFriendActorId;

	private float m_passedCarDistance;
	private bool isInPointOld;
	private int m_preTargetID;
	private float remainTime;

	public GameObject DoorColliders
	{
		get
		{
			if(m_doorColliders == null)
			{
				// The game info comes while the map loads: no door until the map is in (its loaded event looks again).
				Transform doorTrans = global::졶.SceneManager.singleton.m_sceneInst ? global::졶.SceneManager.singleton.m_sceneInst.transform.FindChild("PrepareDoor") : null;
				m_doorColliders = doorTrans != null ? doorTrans.gameObject : null;
			}
			return m_doorColliders;
		}
	}

	/// <summary>
	/// Decided from the Facade's current GamePlayModel rule, not from this instance's gameRuleLine.
	/// Any GameType other than the two listed counts as AD.
	/// </summary>
	public RuleModel curRuleModel
	{
		get
		{
			if(Facade.Instance.GamePlayModel.gameRuleLine.GameType.Equals("ow") || Facade.Instance.GamePlayModel.gameRuleLine.GameType.Equals("ow_teach"))
			{
				return RuleModel.OW;
			}
			else
			{
				return RuleModel.AD;
			}
		}
	}

	internal target_camp_data attCampData;
	internal target_camp_data defCampData;

	/// <summary>
	/// From Begin onward, this is the seconds left until Time_begin. For example, Time_begin 60 and
	/// gameTime 45 give 15. The value goes negative once that moment has passed.
	/// </summary>
	public float attackCampWaitTime
	{
		get
		{
			if(BattleDataCenter.singleton.gameState >= GameState.Begin)
			{
				return Facade.Instance.GamePlayModel.gameRuleLine.Time_begin + ATTACK_CAMP_WAIT_TIMG - BattleDataCenter.singleton.gameTime;
			}
			else
			{
				return ATTACK_CAMP_WAIT_TIMG;
			}
		}
	}

	public float leftDefenseTime
	{
		get
		{
			if(BattleDataCenter.singleton != null &&BattleDataCenter.singleton.gameState >= GameState.Done)
			{
				return 0;
			}
			// Time the defenders still hold out: the control window, scaled by 100 to match the
			// unscaled point, minus what the attackers already hold, counted from the last
			// update.
			return (controlTime * 100 - attCampData.point + ATTACK_CAMP_WAIT_TIMG + m_updatetime) - UnityEngine.Time.time;
		}
	}

	public string curTargetPointName
	{
		get
		{
			if(curRuleModel == RuleModel.AD)
			{
				return AD_TARGET_NAME[targetId - 1 < 0 ? 0 : targetId - 1];
			}
			else
			{
				return TARGET_NAME[targetId - 1 < 0 ? 0 : targetId - 1];
			}
		}
	}

	/// <summary>
	/// Extrapolates from the last stored rate and clamps to 0..100. For example, a rate of 40, a
	/// speed of 5 and 2 seconds since the update give 50. After Done, outside AD, it reads 100.
	/// </summary>
	public float occupyRate
	{
		get
		{
			if(BattleDataCenter.singleton != null && BattleDataCenter.singleton.gameState >= GameState.Done && curRuleModel != RuleModel.AD)
			{
				return 100f;
			}
			float rate = Mathf.Clamp(m_occupyRate + (UnityEngine.Time.time - m_updatetime) * occupySpeed, 0, 100f);
			// On AD points that are not cars, the rate never drops below the highest third reached
			// by the server's max rate. For example, a max of 70 floors it at 66.67, while the
			// extrapolated value may still be higher.
			if(curRuleModel == RuleModel.AD && GetCurPointType() != ADPointType.car)
			{
				if(m_maxOccupyRate >= 99.6) rate = Mathf.Max(100, rate);
				else if(m_maxOccupyRate >= 66.67) rate = Mathf.Max(66.67f, rate);
				else if(m_maxOccupyRate >= 33.33) rate = Mathf.Max(33.33f, rate);
			}
			return rate;
		}
	}

	/// <summary>
	/// Setting a positive value stamps the current time, and the getter counts down from it to 0.
	/// For example, setting 10 and reading 4 seconds later gives 6. Zero or negative reads 0 and
	/// keeps the old stamp.
	/// </summary>
	public float unlockCD
	{
		get
		{
			if(m_unlock_cd > 0)
			{
				return Mathf.Max(m_unlock_cd + m_unlock_updatetime - UnityEngine.Time.time, 0);
			}
			else
			{
				return 0;
			}
		}
		set
		{
			m_unlock_cd = value;
			if(m_unlock_cd > 0)
			{
				m_unlock_updatetime = UnityEngine.Time.time;
			}
		}
	}

	public float maxOccupyRate { get { return m_maxOccupyRate; } }

	/// <summary>
	/// Divides the held points by controlTime. It adds the seconds since the last update only when
	/// attCampData is my camp and there is no overtime; during overtime it pins at 99. The result
	/// is clamped to 0..99 and never falls below _lastLeftRate.
	/// </summary>
	public float leftControlRate
	{
		get
		{
			float rate = Mathf.Clamp(
				attCampData == null || attCampData.camp != BattleDataCenter.singleton.heroMainCamp ? m_control_left / controlTime
				: (overTime > 0 ? 99 : (m_control_left + UnityEngine.Time.time - m_updatetime) / controlTime),
				0,
				99
				);
			return Mathf.Max(rate, _lastLeftRate);
		}
	}

	/// <summary>
	/// Mirror of leftControlRate: it extrapolates only when attCampData belongs to a camp other
	/// than mine.
	/// </summary>
	public float rightControlRate
	{
		get
		{
			float rate = Mathf.Clamp(
				attCampData == null || attCampData.camp == BattleDataCenter.singleton.heroMainCamp ? m_control_right / controlTime
				: (overTime > 0 ? 99 : (m_control_right + UnityEngine.Time.time - m_updatetime) / controlTime),
				0,
				99
				);
			return Mathf.Max(rate, _lastRightRate);
		}
	}

	public float MaxOverTime { get { return m_over_time; } }

	/// <summary>
	/// While otherOccupy is false, the overtime counts down from the last update. While it is true,
	/// it stays frozen at the stored server value.
	/// </summary>
	public float overTime
	{
		get
		{
			if(!otherOccupy) return Mathf.Max(0, m_over_time + m_updatetime - UnityEngine.Time.time);
			else return m_over_time;
		}
	}

	/// <summary>
	/// 我的队友在进攻
	/// </summary>
	/// <value><c>true</c> if is my team attack; otherwise, <c>false</c>.</value>
	public bool IsMyTeamAttack { get {
			if(BattleDataCenter.singleton == null) return false;
			if(BattleDataCenter.singleton.heroMainCamp == BattleDataCenter.singleton.attckCamp)
				return true;
			return false;
		} }
	/// <summary>
	/// 我的队友在点内
	/// </summary>
	/// <value><c>true</c> if is my team occupy; otherwise, <c>false</c>.</value>
	public bool IsMyTeamOccupy { get {
			if(defCampData != null && defCampData.camp == BattleDataCenter.singleton.heroMainCamp)
				return true;
			return false;
		}}
	/// <summary>
	/// 我的队友在控制点
	/// </summary>
	/// <value><c>true</c> if is my team control; otherwise, <c>false</c>.</value>
	public bool IsMyTeamControl { get {
			if(attCampData != null && attCampData.camp == BattleDataCenter.singleton.heroMainCamp)
				return true;
			return false;
		} }



	/// <summary>
	/// controlTime resets to 1 rather than 0, so the rate properties do not divide by zero before
	/// the first update. The method ends by showing the first AD point and announcing target 1.
	/// </summary>
	public override void Clear()
	{
		m_updatetime = 0;
		targetId = 0;
		m_over_time = 0;
		m_unlock_cd = 0;
		occupySpeed = 0;
		m_occupyRate = 0;
		m_control_left = 0;
		m_control_right = 0;
		_lastLeftRate = 0;
		_lastRightRate = 0;
		controlTime = 1f;
		defCampData = null;
		attCampData = null;
		otherOccupy = false;
		isInPoint = false;
		firstTargetFinish = false;
		secondTargetFinish = false;
		m_doorColliders = null;
		m_passedTargetIdList.Clear();
		m_passedCarDistance = 0;
		atackTeamNum = 0;
		defTeamNum = 0;

		SetADPointActive(1);
		GameDispatcher.Dispatch("occupy_point_change", 1);
	}

	/// <summary>
	/// AD-mode refresh. Any camp other than the attacking camp counts as the defender and supplies
	/// m_occupyRate. The attacking camp's entry records the target as passed and raises
	/// occupy_point_finished on every message that contains it.
	/// </summary>
	private void NotifyDefCampData(toc_fight_update_target a)
	{
		if(BattleDataCenter.singleton == null) return;

		otherOccupy = false;
		isInPoint = false;
		defCampData = null;
		attCampData = null;

		teamCntInPoint = 0;

		for(int i = 0; i < a.camp_list.Length; ++i)
		{
			var campData = a.camp_list[i];
			var isMyTeam = campData.camp == BattleDataCenter.singleton.heroMainCamp;
			var isEnemyTeam = campData.camp == BattleDataCenter.singleton.attckCamp;
			if(isEnemyTeam)
			{
				// These counts are not reset at the top, so a camp missing from the message keeps
				// its previous count.
				atackTeamNum = campData.actor_list.Length;
			}
			else
			{
				defTeamNum = campData.actor_list.Length;
			}
			if(isMyTeam)
			{
				for(int j = 0; j<campData.actor_list.Length; ++j)
				{
					InPointFriendActorId = campData.actor_list[j];
					if(BattleDataCenter.singleton.heroMainID == campData.actor_list[j])
					{
						isInPoint = true;
						break;
					}
				}
				// The snapshot is taken before m_control_left changes, so the property still uses
				// the old point and the old update time.
				_lastLeftRate = leftControlRate;
				m_control_left = campData.point;
				leftTeamNum = campData.actor_list.Length;
			}
			else
			{
				_lastRightRate = rightControlRate;
				m_control_right = campData.point;
				rightTeamNum = campData.actor_list.Length;
			}
			if(campData.actor_list.Length > 0)
			{
				teamCntInPoint++;
			}
			if(campData.camp != BattleDataCenter.singleton.attckCamp)
			{
				defCampData = campData;
				m_occupyRate = campData.progress;

				// If camp 1 is the defender on a target above 1, the first target is marked done.
				if(campData.camp == 1 && a.target_id > 1)
				{
					firstTargetFinish = true;
				}
			}
			else if(campData.camp == BattleDataCenter.singleton.attckCamp)
			{
				attCampData = campData;
				if(campData.camp == _defCamp && a.target_id == 1)
				{
					firstTargetFinish = true;
				}

				if(campData.camp == _defCamp && a.target_id == 2)
				{
					secondTargetFinish = true;
				}

				// The list ensures a car point's distance is added only once per target, even
				// though occupy_point_finished fires on every update.
				if(!m_passedTargetIdList.Contains(a.target_id))
				{
					m_passedTargetIdList.Add(a.target_id);
					var pointDic = global::졶.SceneManager.singleton.m_pointDic;
					if(pointDic.ContainsKey(a.target_id) && pointDic[a.target_id].pointType == ADPointType.car)
					{
						m_passedCarDistance += pointDic[a.target_id].countDistance;
					}
				}
				GameDispatcher.Dispatch("occupy_point_finished");
			}
		}
		// In AD, otherOccupy means the last reported attacker count is above zero.
		otherOccupy = (atackTeamNum > 0);
	}
	public bool IsTargetFinished(int targetid)
	{
		return m_passedTargetIdList.Contains(targetid);
	}

	internal void Toc_fight_state(toc_fight_state proto)
	{
		_defCamp = proto.state.attack_camp;
	}

	protected override void InitEvent()
	{
		base.InitEvent();
		GameDispatcher.AddEventListener("game_battle_scene_loaded", update_occupy_point_data);
	}

	protected override void RemoveEvent()
	{
		base.RemoveEvent();
		GameDispatcher.RemoveEventListener("game_battle_scene_loaded", update_occupy_point_data);
	}

	private void update_occupy_point_data()
	{
		this.UpdateGameStateVisible();
	}

	/// <summary>
	/// Refresh for OW mode. occupy_state_change is raised when the attacking camp changes, and
	/// again when several camps are in the point and the local hero has just left it.
	/// </summary>
	private void NotifyCampData(toc_fight_update_target a)
	{
		if(BattleDataCenter.singleton == null) return;

		isInPointOld = isInPoint;
		otherOccupy = false;
		isInPoint = false;
		defCampData = null;
		attCampData = null;

		teamCntInPoint = 0;

		for(int i = 0; i < a.camp_list.Length; ++i)
		{
			var campData = a.camp_list[i];
			var isMyTeam = campData.camp == BattleDataCenter.singleton.heroMainCamp;
			if(isMyTeam)
			{
				for(int j = 0; j < campData.actor_list.Length; ++j)
				{
					InPointFriendActorId = campData.actor_list[j];
					if(BattleDataCenter.singleton.heroMainID == campData.actor_list[j])
					{
						isInPoint = true;
						break;
					}
				}
				_lastLeftRate = leftControlRate;
				m_control_left = campData.point;
				leftTeamNum = campData.actor_list.Length;
			}
			else
			{
				_lastRightRate = rightControlRate;
				m_control_right = campData.point;
				rightTeamNum = campData.actor_list.Length;
			}
			if(campData.actor_list.Length > 0)
			{
				teamCntInPoint++;
			}
			if(campData.camp != BattleDataCenter.singleton.attckCamp)
			{
				defCampData = campData;
			}
			else if(campData.camp == BattleDataCenter.singleton.attckCamp)
			{
				if(_attCamp != campData.camp)
				{
					GameDispatcher.Dispatch("occupy_state_change");
				}
				attCampData = campData;
				_attCamp = campData.camp;
			}
		}

		if(teamCntInPoint > 1 && isInPointOld && !isInPoint)
		{
			GameDispatcher.Dispatch("occupy_state_change");
		}
		OwPlayModel model = this;
		// With two or more camps in the point, this is true. With exactly one, it is true only
		// when an attacker entry exists but has no actors. For example, attackers listed with 0
		// actors and defenders with 2 give true, while defenders with no attacker entry give
		// false. With none, it is false.
		model.otherOccupy = (teamCntInPoint < 2) ?
			((teamCntInPoint > 0 && !((attCampData != null && attCampData.actor_list.Length > 0)
			|| (attCampData == null && defCampData != null && defCampData.actor_list.Length > 0))))
			: true;
	}

	private void Toc_fight_update_target(toc_fight_update_target proto)
	{
		// A message for an earlier target than the current one is logged and dropped, so targetId
		// only grows.
		if(targetId > proto.target_id)
		{
			Logger.Error("占领点信息错误， 当前占领点为 " + targetId + " ，新的占领点为 " + proto.target_id);
			return;
		}
		m_updateTargetInfo = proto;
		// control_time arrives scaled by 100; for example, 1500 becomes 15, which is why
		// leftDefenseTime multiplies it back by 100.
		controlTime = proto.control_time / 100f;
		if(proto.target_id != targetId && proto.target_id > targetId)
		{
			m_preTargetID = targetId;
			targetId = proto.target_id;
			// Zeroed while the change events below run, so listeners reading occupyRate see no
			// floor carried over from the previous point. The new max is stored at the end.
			m_maxOccupyRate = 0;
			GameDispatcher.Dispatch("occupy_point_change", proto.target_id);
			if(curRuleModel == RuleModel.AD)
			{
				this.OnADPointChange(proto.target_id);
			}
			GameDispatcher.Dispatch("occupy_targert_point_change");
		}
		// The remaining-time event fires only on a jump of more than one second, so normal ticking
		// does not spam listeners; each sample is stored and RemainTime counts down locally from it.
		if(Math.Abs(remainTime - proto.remain_time) > 1)
		{
			GameDispatcher.Dispatch("occupy_point_remain_time_change", proto.remain_time);
		}
		remainTime = proto.remain_time;
		targetId = proto.target_id;
		if(BattleDataCenter.singleton != null)
		{
			BattleDataCenter.singleton.targertId = targetId;
		}
		m_over_time = proto.overtime;
		// Goes through the setter, so a positive cd restarts its countdown from now.
		unlockCD = proto.unlock_cd;
		if(curRuleModel == RuleModel.AD)
		{
			NotifyDefCampData(proto);
		}
		else
		{
			NotifyCampData(proto);
		}

		if(curRuleModel == RuleModel.AD)
		{
			// In AD, attackers with no defender entry mean the point is complete: 100, frozen. No
			// entries at all mean 0. Defenders alone keep the progress set in NotifyDefCampData
			// and advance at occupy_cd per second. With both present, the previous speed is kept.
			if(attCampData != null)//进度刷新
			{
				if(defCampData == null)
				{
					m_occupyRate = 100;
					occupySpeed = 0;
				}
			}
			else
			{
				if(defCampData == null)
				{
					m_occupyRate = 0;
					occupySpeed = 0;
				}
				else
				{
					occupySpeed = proto.occupy_cd;
				}
			}
		}
		else
		{
			if(defCampData == null)
			{
				m_occupyRate = 0;
				occupySpeed = 0;
			}
			else
			{
				// Folds the rate extrapolated from the old sample into m_occupyRate before the new
				// speed applies, so the shown value continues from where it was.
				m_occupyRate = occupyRate;
				occupySpeed = proto.occupy_cd;
			}
			if(attCampData != null && defCampData == null)
			{
				m_occupyRate = 0;
			}
		}
		// Stamped last, so every extrapolating property restarts from this message.
		m_updatetime = UnityEngine.Time.time;
		m_maxOccupyRate = proto.max_occupy_rate;
	}

	/// <summary>
	/// For example, 120 received 3 seconds ago reads 117. The value can go negative.
	/// </summary>
	public float RemainTime
	{
		get
		{
			return remainTime - (UnityEngine.Time.time - m_updatetime);
		}
	}

	void OnADPointChange(int id)
	{
		this.SetADPointActive(id);
		PanelCenterTip.ShowTip(AnimationType.type3, GetADTargetTips(id), 3f, null, false, "UI_tishiyu_diguang");
		SoundManager.Instance.PlaySpeechSound("systemSpeed/TargetUnlock");
		GameDispatcher.Dispatch("occupy_state_change");
	}

	/// <summary>
	/// Indexes m_pointList by tID - 1, with ids below 1 mapped to 0. Area points get the objective
	/// letter; other types get escort or stop text. The wording depends on whether my team attacks.
	/// </summary>
	public string GetADTargetTips(int tID)
	{
		ADPointType type = global::졶.SceneManager.singleton.m_pointList[tID - 1 < 0 ? 0 : tID - 1].pointType;
		if(type == ADPointType.area)
		{
			if(BattleDataCenter.singleton.IsMyTeamAttack)
			{
				return String.Format("Attack Objective {0}", AD_TARGET_NAME[tID - 1 < 0 ? 0 : tID - 1]);
			}
			else
			{
				return String.Format("Defend Objective {0}", AD_TARGET_NAME[tID - 1 < 0 ? 0 : tID - 1]);
			}
		}
		else
		{
			if(BattleDataCenter.singleton.IsMyTeamAttack)
			{
				return "Escort carry target";
			}
			else
			{
				return "Stop carry target";
			}
		}
	}

	public ADPointType GetCurPointType()
	{
		// A targetId of 0, before any update, reads point 1. The dictionary must contain the key.
		return global::졶.SceneManager.singleton.m_pointDic[targetId == 0? 1: targetId].pointType;
	}

	/// <summary>
	/// All car points together count as one target. For example, two area points and three car
	/// points give 3.
	/// </summary>
	public int GetTargetPointNum()
	{
		int areaNum = 0;
		int carNum = 0;
		foreach(var rain in global::졶.SceneManager.singleton.m_pointList)
		{
			if(rain.pointType == ADPointType.area)
			{
				areaNum++;
			}
			else
			{
				carNum ++;
			}
		}
		return areaNum + (carNum > 0 ? 1 : 0);
	}

	public bool HasTargetPointCar()
	{
		foreach(var rain in global::졶.SceneManager.singleton.m_pointList)
		{
			if(rain.pointType == ADPointType.car)
			{
				return true;
			}
		}
		return false;
	}

	public ADPointType GetFirstPointType()
	{
		return global::졶.SceneManager.singleton.m_pointList[0].pointType;
	}

	/// <summary>
	/// Shows only the point at index id - 1, hides the rest and skips null entries. On the shown
	/// point it enables Guide/atk or Guide/def, depending on IsMyTeamAttack.
	/// </summary>
	void SetADPointActive(int id)
	{
		for(int i = 0; i < global::졶.SceneManager.singleton.m_occupyPointList.Count; ++i)
		{
			if(global::졶.SceneManager.singleton.m_occupyPointList[i] != null)
			{
				if(id - 1 == i)
				{
					global::졶.SceneManager.singleton.m_occupyPointList[i].gameObject.TrySetActive(true);
					if(IsMyTeamAttack)
					{
						global::졶.SceneManager.singleton.m_occupyPointList[i].transform.Find("Guide/atk").gameObject.TrySetActive(true);
						global::졶.SceneManager.singleton.m_occupyPointList[i].transform.Find("Guide/def").gameObject.TrySetActive(false);
					}
					else
					{
						global::졶.SceneManager.singleton.m_occupyPointList[i].transform.Find("Guide/atk").gameObject.TrySetActive(false);
						global::졶.SceneManager.singleton.m_occupyPointList[i].transform.Find("Guide/def").gameObject.TrySetActive(true);
					}
				}
				else
				{
					global::졶.SceneManager.singleton.m_occupyPointList[i].gameObject.TrySetActive(false);
				}
			}
		}
	}

	protected override void OnGameStateChange(GameState state)
	{
		base.OnGameStateChange(state);
		this.UpdateGameStateVisible();
	}

	void UpdateGameStateVisible()
	{
		GameState state = BattleDataCenter.singleton.gameState;
		if(DoorColliders != null)
		{
			// The prepare-stage door colliders stay up only between Init and Begin.
			DoorColliders.TrySetActive(state < GameState.Begin && state != GameState.Init);
		}
	}

	public bool IsAttackRankType()
	{
		return gameRuleLine.Type.Equals("attack_rank");
	}

	public bool IsWaitingOtherPlayer()
	{
		// Fewer than 10 players before Begin counts as waiting; PanelAttackCd's waiting text uses
		// the same 10.
		return BattleDataCenter.singleton.gameState < GameState.Begin && BattleDataCenter.singleton.playerDic.Keys.Count < 10;
	}
}
