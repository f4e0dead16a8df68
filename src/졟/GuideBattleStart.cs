/*
 * Asks the server to run the guide named by Target and calls 졑 when the matching "guide_do_guide"
 * event comes back.
 */
using UnityEngine;
using UnityEngine.Events;

namespace 졟
{
	internal class GuideBattleStart : 졶.졍
	{
		protected override void 졶()
		{
			// The listener is added before the request is sent, so a reply dispatched after the
			// send finds it.
			GameDispatcher.AddEventListener<string>("guide_do_guide", OnDoGuide);
			tos_fight_do_guide pkg = new tos_fight_do_guide();
			pkg.guide = 정().Target;
			global::졶.점.Send(pkg);
		}

		static void Toc_fight_do_guide(toc_fight_do_guide data)
		{
			GameDispatcher.Dispatch<string>("guide_do_guide", data.guide);
		}

		void OnDoGuide(string guideName)
		{
			// Replies for other guide names are ignored.
			if (guideName == 정().Target)
			{
				졑();
			}
		}

		protected override void 졟()
		{
			GameDispatcher.RemoveEventListener<string>("guide_do_guide", OnDoGuide);
		}

		protected override void Update()
		{
		}
	}
}
