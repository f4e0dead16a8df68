/*
 * A base panel that turns game-state change events into one virtual hook per state, and InitEvent
 * must run for any hook to fire. Every hook except Over rebroadcasts a round event through
 * GameDispatcher. The Done hook slows time to half speed for five seconds. It then opens a round
 * result panel or, under the attack_rank rule, a rank score panel.
 */
using UnityEngine;
using System;

//base type define below
public class PanelPlayModelBase : BasePanel
{
	private static Action nextPlayState;

	public PanelPlayModelBase () { }
	public override void Init () { }

	public override void InitEvent() {
		AddEventListener<GameState> (GameEvents.ow_gamestate_change, OnGameStateChange);
		AddEventListener (GameEvents.ow_game_score_change, OnGameScoreChange);
	}

	protected virtual void OnGameScoreChange() {}

	/// <summary>
	/// Unknown states are logged as errors and otherwise ignored.
	/// </summary>
	protected virtual void OnGameStateChange(GameState state)
	{
		switch (state) 
		{
		    case GameState.Init:
			    OnGameInit();
			    break;
		    case GameState.Ready:
			    OnGameReady();
			    break;
		    case GameState.Begin:
			    OnGameBegin();
			    break;
		    case GameState.Play:
			    OnGamePlay();
			    break;
		    case GameState.Done:
			    OnGameDone();
			    break;
		    case GameState.Over:
			    OnGameOver();
			    break;
		    default:
			    Logger.Error("send game state error:"+state);
			    break;
		}
	}
	protected virtual void OnGameInit()
	{
		GameDispatcher.Dispatch (GameEvents.game_battle_round_init);
	}

	protected virtual void OnGameReady() 
	{
		// Resets the time scale to 1, which OnGameDone may have left at 0.5.
		Time.timeScale = 1f;
		if (UIManager.IsOpen<PanelSBattle>()) {
			UIManager.GetPanel<PanelSBattle> ().ClearEff ();
		}
		GameDispatcher.Dispatch (GameEvents.game_battle_round_ready);
	}

	protected virtual void OnGameBegin()
	{
		Time.timeScale = 1f;
		// Closes the previous round's result panels before announcing the round start, which
		// ADCarOccupy uses to rebuild its bar.
		if (UIManager.IsOpen<PanelGameResult>()) 
			UIManager.GetPanel<PanelGameResult> ().DoHide ();
		if (UIManager.IsOpen<PanelRankScore>()) 
			UIManager.GetPanel<PanelRankScore>().DoHide();
		GameDispatcher.Dispatch (GameEvents.game_battle_round_start);
	}

	protected virtual void OnGamePlay()
	{
		GameDispatcher.Dispatch (GameEvents.game_battle_round_play);
	}

	protected virtual void OnGameDone() 
	{
		// Half speed, with the timer restoring the time scale to 1 after 5 seconds.
		Time.timeScale = 0.5f;
		TimerManager.SetTimeOut (5f, () => {
			Time.timeScale = 1f;
		});
		if (BattleDataCenter.singleton != null) {
			if(!global::졶.WorldManager.singleton.GetGameRuleLine().Type.Equals("attack_rank"))
			{
				// mvp becomes true if any camp's wins reach the rule's WinRound. It is passed to
				// the result panel together with whether the local camp won the last round.
				bool mvp = false;
				foreach (var item in BattleDataCenter.singleton.CampInfos) {
					if(item.win >= global::졶.WorldManager.singleton.GetGameRuleLine().WinRound)
					{
						mvp = true;
					}
				}
				UIManager.PopPanel<PanelGameResult> (new object[] { BattleDataCenter.singleton.LastWin == BattleDataCenter.singleton.heroMainCamp, mvp}, true, null, false, LayerType.POP);
			}
			else 
			{
				int myScore=0;
				int enemyScore=0;
				bool win = false;
				// The local camp's score goes to myScore; with more than two camps, enemyScore
				// keeps the last other camp's score.
				foreach (var item in BattleDataCenter.singleton.CampInfos) 
				{
					if (item.camp == BattleDataCenter.singleton.heroMainCamp) {
						myScore = item.score;
					} else 
					{
						enemyScore = item.score;
					}
				}
				// win is set only on even rounds with unequal scores. For example, round 2 with
				// scores 3 and 1 gives true, while round 3 gives false.
				if (BattleDataCenter.singleton.round % 2 == 0 && myScore != enemyScore) {
					win = true;
				}
				UIManager.PopPanel<PanelRankScore> (new object[]{ myScore, enemyScore, win,BattleDataCenter.singleton.round}, true, null, false, LayerType.POP);


			}

		}
	}
	protected virtual void OnGameOver()
	{
	}

	public override void OnShow () { }

	public override void OnHide () { }

	public override void OnBack () { }

	public override void OnDestroy () { }

	public override void Update () {}

}
