/*
 * While active, sends a battle settle request every 3 s of level time and calls 졑 when
 * "mainplayer_heal_end" is dispatched.
 */
using UnityEngine;
using UnityEngine.Events;

namespace 졟
{
	internal class GuideTrainBattleSettle : 졶.졍
	{
		float m_lastSettleTime = -1;

		protected override void Update()
		{
			// Starting from -1, the first send happens once timeSinceLevelLoad reaches 2 (2 - (-1)
			// = 3), then again at 5, 8 and so on.
			if (Time.timeSinceLevelLoad - m_lastSettleTime >= 3)
			{
				tos_fight_battle_settle pkg = new tos_fight_battle_settle();
				global::졶.점.Send(pkg);
				m_lastSettleTime = Time.timeSinceLevelLoad;
			}
		}

		protected override void 졶()
		{
			GameDispatcher.AddEventListener("mainplayer_heal_end", OnHealEnd);
		}

		void OnHealEnd()
		{
			졑();
		}

		protected override void 졟()
		{
			GameDispatcher.RemoveEventListener("mainplayer_heal_end", OnHealEnd);
		}
	}
}
