/*
 * Provides one popup form that both creates a team and edits the current team's settings: a name
 * field plus three dropdowns for join verification, minimum score title and public visibility.
 * Init fills the dropdowns. OnShow picks create or edit mode from whether a parameter was passed,
 * and in edit mode loads the team's values into the dropdowns. btnOk turns the selections into
 * request values and sends either a create or a change request. The score-title dropdown, OnShow
 * and btnOk all read the same config array in the same order, so a dropdown index maps straight
 * onto an array entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelCreateTeam : BasePanel
{
	public PanelCreateTeam()
	{
		this.SetPanelPrefabPath("UI/Team/PanelCreateTeam");
		this.AddPreLoadRes("UI/Team/PanelCreateTeam", EResType.UI, 0);
	}

	public override void Init()
	{
		this.txt_name = this.m_tran.Find("root/msg/line_1/txt_input/txt_name").GetComponent<Text>();
		this.drop_down_need_check = this.m_tran.Find("root/msg/line_2/need_check").GetComponent<Dropdown>();
		this.drop_down_step_level = this.m_tran.Find("root/msg/line_3/step_level").GetComponent<Dropdown>();
		this.drop_down_is_public = this.m_tran.Find("root/msg/line_4/is_public").GetComponent<Dropdown>();
		this.drop_down_need_check.gameObject.SetActive(true);
		this.drop_down_step_level.gameObject.SetActive(true);
		this.drop_down_is_public.gameObject.SetActive(true);
		this.txt_title = this.m_tran.Find("root/txt_title").GetComponent<Text>();
		this.drop_down_need_check.ClearOptions();
		// Option order is significant: btnOk sends index + 1, so these options become codes 1, 2
		// and 3, and OnShow subtracts 1 to map a code back to an index.
		List<Dropdown.OptionData> datas = new List<Dropdown.OptionData>
		{
			new Dropdown.OptionData("Verify-waived"),
			new Dropdown.OptionData("Meet requirement to waive verification"),
			new Dropdown.OptionData("Verification required")
		};
		this.drop_down_need_check.AddOptions(datas);
		this.drop_down_step_level.ClearOptions();
		List<Dropdown.OptionData> list = new List<Dropdown.OptionData>();
		// One option per config entry in array order, so option i stands for m_dataArr[i].
		List<TDScoreTitle> all = new List<TDScoreTitle>(ConfigManager.GetConfig<ConfigScoreTitle>().m_dataArr);
		for (int i = 0; i < all.Count; i++)
		{
			list.Add(new Dropdown.OptionData(all[i].Name));
		}
		this.drop_down_step_level.AddOptions(list);
		this.drop_down_is_public.ClearOptions();
		List<Dropdown.OptionData> datas2 = new List<Dropdown.OptionData>
		{
			new Dropdown.OptionData("Public"),
			new Dropdown.OptionData("Non-public")
		};
		this.drop_down_is_public.AddOptions(datas2);
	}

	public override void InitEvent()
	{
		ClickListener.Get(this.m_tran.Find("root/btn_ok").gameObject).AddClick(delegate(GameObject target, PointerEventData eventData)
		{
			this.btnOk();
		});
		ClickListener.Get(this.m_tran.Find("root/close").gameObject).AddClick(delegate(GameObject target, PointerEventData eventData)
		{
			this.close();
		});
		ClickListener.Get(this.m_tran.Find("root/msg/line_4/btn_tip_public").gameObject).AddClick(delegate(GameObject target, PointerEventData eventData)
		{
			TipsManager.Instance.ShowTips("Team list only displays public teams", default(Vector4), default(Vector2), 3, 1f);
		});
		ClickListener.Get(this.m_tran.Find("root/msg/line_2/btn_tip_check").gameObject).AddClick(delegate(GameObject target, PointerEventData eventData)
		{
			TipsManager.Instance.ShowTips("Require team leader verification to join?", default(Vector4), default(Vector2), 3, 1f);
		});
	}

	private void btnOk()
	{
		string value = this.txt_name.text;
		if (value.Length <= 0)
		{
			TipsManager.Instance.ShowTips("Name can’t be empty", default(Vector4), default(Vector2), 3, 1f);
			return;
		}
		// Index 0 is "Public", so the flag is true only for the first option.
		bool flag = this.drop_down_is_public.value == 0;
		// For example, "Verification required" at index 2 is sent as 3.
		byte b = (byte)(this.drop_down_need_check.value + 1);
		List<TDScoreTitle> all = new List<TDScoreTitle>(ConfigManager.GetConfig<ConfigScoreTitle>().m_dataArr);
		int index = this.drop_down_step_level.value;
		// Turns the selected index into the entry's ID. For example, picking the third option
		// sends the ID of m_dataArr[2].
		int iD = all[index].ID;
		// The word filter runs after the empty check, so the text that was checked can differ from
		// the filtered name that is sent.
		value = Common.WordFilter.ReplaceWord(value);
		if (this.m_isCreateUI)
		{
			TeamModel.send_team_create(value, flag, b, iD);
		}
		else
		{
			TeamModel.send_team_change_info(value, flag, b, iD);
			// In edit mode, the team list is requested again with argument 1 right after the
			// change is sent.
			TeamModel.send_team_list(1);
		}
		this.close();
	}

	private void close()
	{
		base.HidePanel();
	}

	public override void OnShow()
	{
		// One parameter means edit mode, since openSetUpUI passes the current team; open passes no
		// parameters, which gives create mode.
		if (this.HasParams(1))
		{
			this.m_isCreateUI = false;
			// A null team leaves the panel in edit mode, but the title and dropdowns keep whatever
			// they showed before.
			if (this.m_params[0] == null)
			{
				return;
			}
			toc_team_info toc_team_info = this.m_params[0] as toc_team_info;
			this.txt_title.text = "Setting";
			this.drop_down_is_public.value = ((!toc_team_info.open) ? 1 : 0);
			this.drop_down_need_check.value = toc_team_info.verify_join - 1;
			List<TDScoreTitle> all = new List<TDScoreTitle>(ConfigManager.GetConfig<ConfigScoreTitle>().m_dataArr);
			int num = 0;
			// On a match, break leaves num equal to i. Every non-matching entry increments num, so
			// when no ID matches, num ends equal to all.Count.
			for (int i = 0; i < all.Count; i++)
			{
				if (all[i].ID == toc_team_info.verify_range)
				{
					num = i;
					break;
				}
				num++;
			}
			this.drop_down_step_level.value = num;
		}
		else
		{
			// Create mode does not reset the fields, so values from an earlier showing remain.
			this.m_isCreateUI = true;
			this.txt_title.text = "Create Team";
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
	}

	public static void open()
	{
		UIManager.PopPanel<PanelCreateTeam>(null, true, null, false, LayerType.POP, true, 0.5f);
	}

	public static void openSetUpUI()
	{
		UIManager.PopPanel<PanelCreateTeam>(new object[]
		{
			TeamModel.GetCurrentTeam()
		}, true, null, false, LayerType.POP, true, 0.5f);
	}

	private Text txt_name;

	private Dropdown drop_down_is_public;

	private Dropdown drop_down_need_check;

	private Dropdown drop_down_step_level;

	private Text txt_title;

	private bool m_isCreateUI = true;
}
