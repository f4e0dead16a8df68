/*
 * Requests a "pvp_0" match with the "ow_teach" rule and calls 졑 when "guideGameIn" is dispatched;
 * 졟 removes that listener.
 */
using UnityEngine;
using UnityEngine.Events;

namespace 졟
{
	internal class GuideMatchTeach : 졶.졍
	{
		protected override void 졶()
		{
			global::졶.점.Send(new tos_player_start_match() { match_type = "pvp_0", rules = new string[1] { "ow_teach" } });

			GameDispatcher.AddEventListener("guideGameIn", 졑);
		}

		protected override void 졟()
		{
			GameDispatcher.RemoveEventListener("guideGameIn", 졑);
		}

		protected override void Update()
		{

		}
	}
}
