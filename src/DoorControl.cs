/*
 * Opens a door once the match clock reaches the configured start time, and closes it when the game
 * ends. Awake reads the "ow" rule's Time_begin and subscribes to game-state changes. Each frame,
 * Update checks the battle state and calls OpenDoor, which acts only once per opening. Without an
 * Animator, the door is tweened upward and then deactivated instead of being animated.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 门body类
/// </summary>
public class DoorControl : MonoBehaviour {

	const string  c_openAnimation ="open";
	const string  c_onEnableAnimation ="off";
	float m_doorOpenTime=0;
	bool m_isDoorOpen=false;//ture时门开启
	Vector3 m_posInMap;
	Animator m_doorAnimator;
	/// <summary>
	/// 获取此门的门名
	/// </summary>
	/// <value>The name.</value>
	public string Name {
		get {
			return transform.name;
		}
	}

    #region 开关门
    void Awake()
	{
        ConfigGameRule config = ConfigManager.GetConfig<ConfigGameRule>();
        ConfigGameRuleLine configGameOw = config.GetLineByGameRule("ow");
        m_doorOpenTime = configGameOw.Time_begin;
        m_posInMap=transform.localPosition;
		m_doorAnimator=GetComponent<Animator>();
		GameDispatcher.AddEventListener<GameState>(EventEnum.OW_GAMESTATE_CHANGE,_OnGameStateChange);

    }
	/// <summary>
	/// 退出战斗释放部分资源(EventListener).
	/// </summary>
	void _OnBattleSceneExitTime()
	{
		GameDispatcher.RemoveEventListener<GameState>(EventEnum.OW_GAMESTATE_CHANGE,_OnGameStateChange);
	}

	/// <summary>
	/// 游戏结束时关门.
	/// </summary>
	/// <param name="aState">A state.</param>
	void _OnGameStateChange(GameState aState)
	{
		if(aState==GameState.Over)
		{
			CloseDoor();
		}
	}

	/// <summary>
	/// 游戏主逻辑更新
	///满足条件时开门
	/// </summary>
	void Update () {
		// Nothing happens on frames where the current point type, cast to int, equals 9999.
		if((int)(Facade.Instance.GamePlayModel as OwPlayModel).GetCurPointType()==9999)
			return;
		
		if (BattleDataCenter.singleton != null)
		{
			if(BattleDataCenter.singleton.gameState==GameState.Begin||BattleDataCenter.singleton.gameState==GameState.Play||BattleDataCenter.singleton.gameState==GameState.Done)
			{
				OpenDoor();
			}
					
		}

    }
	/// <summary>
	/// 时间满足打开门
	/// </summary>
	public void OpenDoor()
	{
		float t=m_doorOpenTime-BattleDataCenter.singleton.gameTime;  //距离开门时间长度
		// t is the time left until opening. Example: Time_begin 30 and gameTime 29.95 give t =
		// 0.05, so the door opens. The flag stops later frames from replaying the animation or
		// starting another tween.
		if(t <=0.1f &&m_isDoorOpen==false)//开一次
		{
			m_isDoorOpen=true;
			if(m_doorAnimator!=null)
				m_doorAnimator.Play(c_openAnimation);
            else//动画未做，且动作比较简单，先代码做个开门上升的动作
            {
                // Rises 142 units above its map position over 2 seconds, after which
                // _OnDoorDisable hides the object.
                transform.DOLocalMove(new Vector3(m_posInMap.x, m_posInMap.y + 142, m_posInMap.z), 2)
                    .OnComplete(_OnDoorDisable);
            }
				
		}
	}
	/// <summary>
	/// 关门
	/// </summary>
	public void CloseDoor()
	{
		m_isDoorOpen=false;
		if(m_doorAnimator!=null)
			m_doorAnimator.Play(c_onEnableAnimation);
	}
    #endregion

	/// <summary>
	/// 获取门的状态
	/// </summary>
	/// <returns><c>true</c>, if door open was ised, <c>false</c> otherwise.</returns>
	public bool isDoorOpen()
	{
		return m_isDoorOpen;
	}

    #region 战斗逻辑导致的物体隐藏
    void _OnDoorDisable()
    {
        ExtendFuncHelper.TrySetActive(transform.gameObject,false);
    }
    #endregion
}
