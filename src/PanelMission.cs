/*
 * Shows a mission title and tip on a panel that may not be open yet. SetMission and
 * MissionComplete are static. When the panel exists, they act on it directly; otherwise SetMission
 * stores the mission in a static cache that OnShow replays and then clears. Update steps an alpha
 * value for fade-in or fade-out, and hides the mission when a fade-out reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;


public class PanelMission : BasePanel
{
	/// <summary>
	/// Holds at most one pending mission. While the panel is closed, a later SetMission replaces it
	/// and MissionComplete clears it.
	/// </summary>
	private static MissionData cacheMission;

	private GameObject go_Anchor;
	private Toggle tog_MissionName;
	private Text txt_MissionName;
	private Text txt_MissionTip;

	private bool isFadeIn = false;
	private bool isFadeOut = false;
	private float alpha = 0;
	/// <summary>
	/// Applied once per Update, so a full fade takes 10 calls regardless of frame time.
	/// </summary>
	private float alphaStep = 0.1f;

	public PanelMission()
	{
		SetPanelPrefabPath ("UI/Mission/PanelMission");
		AddPreLoadRes ("UI/Mission/PanelMission", EResType.UI);
	}

	public override void Init ()
	{
		go_Anchor = m_tran.Find ("Anchor").gameObject;
		tog_MissionName = m_tran.Find ("Anchor/Mission/MissionName").GetComponent<Toggle>();
		txt_MissionName = m_tran.Find ("Anchor/Mission/MissionName/Label").GetComponent<Text>();
		txt_MissionTip = m_tran.Find ("Anchor/MissionTipBg/MissionTip").GetComponent<Text> ();
	}

	public override void InitEvent ()
	{
	}

	public override void OnShow()
	{
		// Starts hidden; the replayed SetMission below re-activates the anchor and shows the cached
		// mission.
		ExtendFuncHelper.TrySetActive (tog_MissionName.gameObject, false);
		ExtendFuncHelper.TrySetActive (go_Anchor, false);
		alpha = 0;
		if (cacheMission != null) 
		{
			SetMission (cacheMission.title, cacheMission.context);
			cacheMission = null;
		}
	}

	public override void OnHide()
	{
	}

	public override void OnBack()
	{
	}

	public override void OnDestroy()
	{
	}

	public override void Update()
	{
		if (isFadeIn) 
		{
			alpha += alphaStep;
			if (alpha >= 1) {
				isFadeIn = false;
			}
		}
		else if (isFadeOut) 
		{
			alpha -= alphaStep;
			if (alpha <= 0) 
			{
				isFadeOut = false;
				ExtendFuncHelper.TrySetActive (tog_MissionName.gameObject, false);
				ExtendFuncHelper.TrySetActive (go_Anchor, false);
			}
		}
	}

	public static void SetMission(string name, string tip)
	{
		var panel = UIManager.GetPanel<PanelMission> ();
		if (panel != null) 
		{
			ExtendFuncHelper.TrySetActive (panel.go_Anchor, true);
			panel.txt_MissionName.text = name;
			// Unchecks the toggle so that a new mission starts as not done; MissionComplete checks
			// it again.
			panel.tog_MissionName.isOn = false;
			ExtendFuncHelper.TrySetActive (panel.tog_MissionName.gameObject, true);
			panel.txt_MissionTip.text = tip;
			panel.isFadeIn = true;
			panel.isFadeOut = false;
			panel.alpha = 0;
		}
		else 
		{
			cacheMission = new MissionData (name, tip);
		}
	}

	public static void MissionComplete()
	{
		var panel = UIManager.GetPanel<PanelMission> ();
		if (panel != null) 
		{
			// Checks the toggle and starts the fade-out from alpha 1; Update hides the mission
			// once alpha reaches 0.
			panel.tog_MissionName.isOn = true;
			panel.isFadeOut = true;
			panel.isFadeIn = false;
			panel.alpha = 1;
		}
		else 
		{
			// With the panel closed, dropping the cache keeps a completed mission from appearing
			// on the next OnShow.
			cacheMission = null;
		}
	}
	private class MissionData
	{
		public string title;
		public string context;

		public MissionData(string title, string context)
		{
			this.title = title;
			this.context = context;
		}
	}
}
