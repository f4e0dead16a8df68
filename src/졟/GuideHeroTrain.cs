/*
 * Requests a PvP match built from a ConfigHeroTrain line and calls 졑 when "guideGameIn" is
 * dispatched.
 */
using UnityEngine;
using UnityEngine.Events;

namespace 졟
{
	internal class GuideHeroTrain : 졶.졍
	{
		protected override void 졶()
		{
			int nHeroTrain = -1;
			// TryParse sets the value to 0 when Content is not a number, replacing the -1.
			int.TryParse(정().Content, out nHeroTrain);
			ConfigHeroTrainLine heroTran = ConfigManager.GetConfig<ConfigHeroTrain>().GetLine(nHeroTrain);
			// A MapGroup of 3 gives match_type "pvp_3".
			global::졶.점.Send(new tos_player_start_match() { match_type = "pvp_" + heroTran.MapGroup.ToString(), stage = 0, rules = new string[1] { heroTran.GameRule } });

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
