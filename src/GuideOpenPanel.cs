/*
 * Pops PanelNewHandSignIn on the chat layer when Content names it. Update calls 졑 once that panel
 * exists and reports IsInited.
 */
using UnityEngine;

class GuideOpenPanel : 졶.졍
{
	protected override void 졶()
	{
		if (정().Content == "PanelNewHandSignIn")
		{
			UIManager.PopPanel<PanelNewHandSignIn>(null, true, null, false, LayerType.Chat, false, 0.5f);
		}
	}

	protected override void 졟()
	{

	}

	protected override void Update()
	{
		if (UIManager.GetPanel<PanelNewHandSignIn>() != null && UIManager.GetPanel<PanelNewHandSignIn>().IsInited())
		{
			졑();
		}
	}
}
