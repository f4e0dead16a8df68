/*
 * Shows one player's career statistics for each hero. A player id leads to a response that holds
 * several game modes, and each mode holds a list of heroes. The chosen mode's heroes fill a detail
 * grid on the right and a ranked comparison grid on the left. UpdateView picks the mode and
 * refreshes both grids, and UpdateKeySortGrid re-sorts the left grid by the key chosen in the sort
 * dropdown. GetValByTag computes play time, win rate and kill ratio, and the sort order, the row
 * text and the comparison bars all read it, so they stay consistent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 英雄生涯
/// </summary>
public class PanelCareerHeroStat : BasePanel
{
	#region 界面元素

	/// <summary>
	/// 左側英雄排序選擇
	/// </summary>
	private Dropdown m_keySortDropdown;

	/// <summary>
	/// 右側模式選擇
	/// </summary>
	private Dropdown m_gameModeDropdown;

	#endregion

	#region 自定义成员

	/// <summary>
	/// Left-hand grid, ranked by the current sort key; it also carries that key in its Tag so its
	/// rows know what value to show.
	/// </summary>
	private HeroCompareDataGrid m_heroCompareGrid;

	/// <summary>
	/// Right-hand grid with one full stat row per hero of the selected mode, shown in response
	/// order and not re-sorted.
	/// </summary>
	private DataGrid m_heroStatGrid;
	/// <summary>
	/// 英雄生涯协议数据
	/// </summary>
	private toc_player_view_hero_career_data m_protoData;
	/// <summary>
	/// 模式按钮列表
	/// </summary>
	private List<Dropdown.OptionData> m_matchTypeOpts;
	/// <summary>
	/// 当前模式按钮索引
	/// </summary>
	private int m_gameModeDropDownIndex = 0;
	/// <summary>
	/// 当前模式字符串
	/// </summary>
    private string dropmode;
	/// <summary>
	/// 当前排序按钮索引
	/// </summary>
	private int m_keySortDropDownIndex = 0;

	/// <summary>
	/// Unsorted copy of the selected mode's heroes; UpdateKeySortGrid sorts from this list every
	/// time the key changes.
	/// </summary>
	private List<p_view_hero_career_data_hero_data> m_heroStatDatas;

	#endregion
	#region 构造函数

	public PanelCareerHeroStat()
	{
		//prefabpath是指定prefab路径的
		SetPanelPrefabPath("HeroData");

		// The Raise atlas supplies hero degree icons and the Role atlas supplies hero portraits,
		// both loaded later by the item renders.
		AddPreLoadRes("Atlas/Raise", EResType.Atlas);
		AddPreLoadRes("Atlas/Role", EResType.Atlas);

	}
	#endregion

	#region 实现父类方法
	public override void Init()
	{
		m_keySortDropdown = m_tran.Find("Left/Key").GetComponent<Dropdown>();
		m_gameModeDropdown = m_tran.Find("Right/GameType").GetComponent<Dropdown>();
		m_heroStatDatas = new List<p_view_hero_career_data_hero_data>();
		m_keySortDropdown.ClearOptions();
		// The option order must match TAG_PLAY_TIME, TAG_WIN_RATE and TAG_KDA (0, 1, 2), because
		// the selected index is passed straight to GetValByTag.
		Dropdown.OptionData[] opts = new Dropdown.OptionData[] { new Dropdown.OptionData("Duration"), new Dropdown.OptionData("Winning Percentage"), new Dropdown.OptionData("Killing Rate") };
		m_keySortDropdown.AddOptions(opts.ToList());
		// Default mode name, compared in UpdateView against the display names from
		// PanelCareerOverall.GetModeName to choose which mode is shown first.
		dropmode = "Quick Start";

		// Both grids are added as components at runtime, each using the child item under its
		// Content node as the row template, with auto-select and click events turned off.
		m_heroCompareGrid = m_tran.Find("Left/Heroes/Content").gameObject.AddComponent<HeroCompareDataGrid>();
		m_heroCompareGrid.SetItemRender(m_tran.Find("Left/Heroes/Content/ItemHeroCompare"), typeof(ItemHeroCompare));
		m_heroCompareGrid.autoSelectFirst = false;
		m_heroCompareGrid.useClickEvent = false;

		m_heroStatGrid = m_tran.Find("Right/HeroesStat/Content").gameObject.AddComponent<DataGrid>();
		m_heroStatGrid.SetItemRender(m_tran.Find("Right/HeroesStat/Content/ItemHeroStat"), typeof(ItemHeroStat));
		m_heroStatGrid.autoSelectFirst = false;
		m_heroStatGrid.useClickEvent = false;
	}

	public override void InitEvent()
	{
		m_keySortDropdown.onValueChanged.AddListener(OnKeySort);
		m_gameModeDropdown.onValueChanged.AddListener(OnGameModeChagne);

		UGUIClickHandler.Get(m_keySortDropdown.gameObject).AddEvent((g, e) => { });
		UGUIClickHandler.Get(m_gameModeDropdown.gameObject).AddEvent((g, e) => {});
	}

	private void OnKeySort(int index)
	{
		m_keySortDropDownIndex = index;

		UpdateKeySortGrid();
	}

	private void OnGameModeChagne(int index)
	{
		m_gameModeDropDownIndex = index;
        dropmode = m_matchTypeOpts[index].text;
		UpdateView();
	}

	public override void OnShow()
	{
		long playerId = 0;
		if (HasParams())
		{
			// Only the first parameter is read, as a career-data response whose player_id names
			// the player to look up; with no parameters the local player's own id is used.
			toc_player_view_career_data proto = m_params[0] as toc_player_view_career_data;

			playerId = proto.player_id;
		}
		else
		{
			playerId = PlayerSystem.roleId;
		}
		ReqInfo(playerId);
	}

	public override void OnHide()
	{
		// The indices and the sort dropdown are reset, but dropmode and the mode dropdown's shown
		// value are kept, so the next showing may pick the previous mode by name.
		m_gameModeDropDownIndex = 0;
		m_keySortDropDownIndex = 0;
		m_keySortDropdown.value = 0;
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

	private void ReqInfo(long playerId)
	{
		// An id of -1 is answered locally. It builds a response with three modes that all share
		// the same ten-hero array, with only the names set, and passes it straight to the handler
		// without any network send.
		if (playerId == -1)
		{
			toc_player_view_hero_career_data pro = new toc_player_view_hero_career_data();
			p_view_hero_career_data_game_mode_data[] modeDatas = new p_view_hero_career_data_game_mode_data[3];
			p_view_hero_career_data_hero_data[] hyHero = new p_view_hero_career_data_hero_data[10];


			//死神
			p_view_hero_career_data_hero_data data0 = new p_view_hero_career_data_hero_data();
			data0.hero_name = "reaper";
			//猎影
			p_view_hero_career_data_hero_data data1 = new p_view_hero_career_data_hero_data();
			data1.hero_name = "hanzo";
			//步兵
			p_view_hero_career_data_hero_data data2 = new p_view_hero_career_data_hero_data();
			data2.hero_name = "soldier76";
			//黑百合
			p_view_hero_career_data_hero_data data3 = new p_view_hero_career_data_hero_data();
			data3.hero_name = "widowmaker";
			//麦克雷
			p_view_hero_career_data_hero_data data4 = new p_view_hero_career_data_hero_data();
			data4.hero_name = "mccree";
			//法老之鹰
			p_view_hero_career_data_hero_data data5 = new p_view_hero_career_data_hero_data();
			data5.hero_name = "pharah";
			//莱因哈特·
			p_view_hero_career_data_hero_data data6 = new p_view_hero_career_data_hero_data();
			data6.hero_name = "reinhardt_barrier";
			//莱因哈特
			p_view_hero_career_data_hero_data data7 = new p_view_hero_career_data_hero_data();
			data7.hero_name = "reinhardt";
			//禅雅塔
			p_view_hero_career_data_hero_data data8 = new p_view_hero_career_data_hero_data();
			data8.hero_name = "zenyatta";
			//源氏
			p_view_hero_career_data_hero_data data9 = new p_view_hero_career_data_hero_data();
			data9.hero_name = "genji";

			hyHero[0] = data0;
			hyHero[1] = data1;
			hyHero[2] = data2;
			hyHero[3] = data3;
			hyHero[4] = data4;
			hyHero[5] = data5;
			hyHero[6] = data6;
			hyHero[7] = data7;
			hyHero[8] = data8;
			hyHero[9] = data9;

			p_view_hero_career_data_game_mode_data dataCsbd = new p_view_hero_career_data_game_mode_data();
			dataCsbd.game_mode_name = "quick_fight";
			dataCsbd.hero_data = hyHero;

			p_view_hero_career_data_game_mode_data dataBlrc = new p_view_hero_career_data_game_mode_data();
			dataBlrc.game_mode_name = "ladder_fight";
			dataBlrc.hero_data = hyHero;

			p_view_hero_career_data_game_mode_data dataCld = new p_view_hero_career_data_game_mode_data();
			dataCld.game_mode_name = "street_fight";
			dataCld.hero_data = hyHero;


			modeDatas[0] = dataCsbd;
			modeDatas[1] = dataBlrc;
			modeDatas[2] = dataCld;


			pro.mode_data = modeDatas;
			pro.player_id = -1;

			Toc_player_view_hero_career_data(pro);

			return;

		}
		tos_player_view_hero_career_data proto = new tos_player_view_hero_career_data();
		proto.player_id = playerId;

		NetClient.Send(proto);
	}

	private void Toc_player_view_hero_career_data(toc_player_view_hero_career_data data)
	{
		// The response is kept so that a later mode change can rebuild the view from it without
		// asking the server again.
		m_protoData = data;
		UpdateView();
    }

	/// <summary>
	/// 更新界面
	/// </summary>
	private void UpdateView()
	{
		p_view_hero_career_data_game_mode_data[] mode_datas = m_protoData.mode_data;
		m_gameModeDropdown.ClearOptions();
		m_matchTypeOpts = new List<Dropdown.OptionData>();

		p_view_hero_career_data_game_mode_data dataLast = null;
		int shownIndex = 0;
		// This starts from the entry at the stored index (or an empty hero list when there are no
		// modes), and is replaced below by any mode whose display name equals dropmode.
		dataLast = mode_datas.Length > 0 ? mode_datas[m_gameModeDropDownIndex] : new p_view_hero_career_data_game_mode_data { hero_data = new p_view_hero_career_data_hero_data[0] };

		for (int i = 0; i < mode_datas.Length; i++)
		{
			// Modes whose display name comes back null or empty get no dropdown option. For
			// example, with three modes where the second has no name, the options hold two
			// entries, and a match on the third mode gives shownIndex 1.
			if (!string.IsNullOrEmpty(PanelCareerOverall.GetModeName(mode_datas[i].game_mode_name)))
			{
				m_matchTypeOpts.Add(new Dropdown.OptionData(PanelCareerOverall.GetModeName(mode_datas[i].game_mode_name)));
				if (PanelCareerOverall.GetModeName(mode_datas[i].game_mode_name) == dropmode)
				{
                    dataLast = mode_datas[i];
                    shownIndex = m_matchTypeOpts.Count - 1;
				}
			}
		}
		m_gameModeDropdown.AddOptions(m_matchTypeOpts);
		// The listener is removed while setting the value, because a change to the value would
		// call OnGameModeChagne, which calls UpdateView again.
		m_gameModeDropdown.onValueChanged.RemoveListener(OnGameModeChagne);
		m_gameModeDropdown.value = shownIndex;
		m_gameModeDropdown.onValueChanged.AddListener(OnGameModeChagne);
       
		p_view_hero_career_data_hero_data[] favorHero = dataLast.hero_data;

		m_heroStatDatas.Clear();
		m_heroStatDatas.AddRange(favorHero);

		for (int i = 0; i < dataLast.hero_data.Length; i++)
		{
			favorHero[i].hero_honor = dataLast.hero_data[i].hero_honor;
		}
		m_heroStatGrid.Data = favorHero;

		UpdateKeySortGrid();
	}

	private void UpdateKeySortGrid()
	{
		// Tag is set before Data because the comparison rows read their grid's Tag when they
		// format their value text.
		m_heroCompareGrid.Tag = m_keySortDropDownIndex;

		// Sorts in descending order, so the highest play time, win rate or kill ratio comes first.
		// SetMaxVal then runs on the new data so the bars scale to the top value.
		var sortData = m_heroStatDatas.OrderByDescending((data) => { return GetValByTag(data, m_keySortDropDownIndex); });
		m_heroCompareGrid.Data = sortData.ToArray();
		m_heroCompareGrid.SetMaxVal();
	}

	public const int TAG_PLAY_TIME = 0;
	public const int TAG_WIN_RATE = 1;
	public const int TAG_KDA = 2;

	/// <summary>
	/// Play time arrives in seconds and is returned in hours (7200 → 2.0). The win rate is 0 when
	/// there are no battles, otherwise wins over battles (3 of 4 → 0.75). The kill ratio falls back
	/// to the raw kill count when there are no deaths (6 kills, 0 deaths → 6; 9 kills, 3 deaths →
	/// 3). Any other tag is treated as play time.
	/// </summary>
	private static float GetValByTag(p_view_hero_career_data_hero_data data, int tag)
	{
		switch (tag)
		{
			case 0:
				return data.hero_play_time / 3600.0f;
			case 1:
				return data.hero_battle_count == 0 ? 0 : (float)data.hero_win_battle_count / data.hero_battle_count;
			case 2:
				return data.dead_sum != 0 ? (float)data.kill_sum / data.dead_sum : data.kill_sum;
			default:
				break;
		}

		return data.hero_play_time / 3600.0f;
	}

	private static string GetValStrByTag(p_view_hero_career_data_hero_data data, int tag)
	{
		float val = GetValByTag(data, tag);
		switch (tag)
		{
			case 0:
				// An hour or more is rounded up to whole hours, so 1.2 gives "2 hr". Less than an
				// hour keeps one decimal with the quoted literal appended, so 0.5 gives "0.5Hour".
				// Exactly zero gives "0 hour".
				if (val >= 1.0f)
				{
					int temp = Mathf.CeilToInt(val);
					return temp.ToString() + " hr";
				}
				if (val > 0.0f)
					return val.ToString("###0.#'Hour'");
				return "0 hour";
			case 1:
				// P1 multiplies by 100 and shows one decimal with the culture's percent sign, so
				// 0.625 appears as 62.5 percent.
				return val.ToString("P1");
			case 2:
				// At most one decimal is kept, so a kill ratio of 2.666 gives "2.7" and 3.0 gives
				// "3".
				return val.ToString("##0.#");
		}
		return val.ToString();
	}
	#endregion

	/// <summary>
	/// Grid that knows the active sort key and spreads a shared maximum to its rows, so every bar
	/// is drawn against the same scale.
	/// </summary>
	private class HeroCompareDataGrid : DataGrid
	{
		private float m_maxVal;
		public int Tag { get; set; }

		public void SetMaxVal()
		{
			// The maximum starts at 0, so an empty list, or one with only zero values, gives 0 as
			// the slider maximum. Every row render is then cast to ItemHeroCompare to receive it.
			object[] datas = this.Data;
			List<ItemRender> items = this.ItemRenders;
			m_maxVal = 0;
			for (int i = 0; i < datas.Length; i++)
			{
				float tagVal = GetValByTag((p_view_hero_career_data_hero_data)datas[i], Tag);
				m_maxVal = m_maxVal < tagVal ? tagVal : m_maxVal;
			}

			for (int i = 0; i < items.Count; i++)
			{
				(items[i] as ItemHeroCompare).SetMaxVal(m_maxVal);
			}
		}

	}

	private class ItemHeroCompare : ItemRender
	{
		public int MaxVal { get; set; }
		p_view_hero_career_data_hero_data m_data;
		HeroCompareDataGrid m_grid;

		Image m_heroIcon;
		Text m_heroName;
		Text m_heroVal;
		Slider m_valSlider;
		ConfigHeroLine m_heroCfg;

		public override void Awake()
		{
			m_valSlider = m_tran.Find("Slider").GetComponent<Slider>();
			m_heroName = m_tran.Find("Name").GetComponent<Text>();
			m_heroIcon = m_tran.Find("Icon").GetComponent<Image>();
			m_heroVal = m_tran.Find("Val").GetComponent<Text>();
		}

		/// <summary>
		/// A hero with no config entry has its row hidden, and the method returns before m_grid is
		/// set. SetMaxVal tests m_heroCfg, so such rows never touch the grid or the slider.
		/// </summary>
		protected override void OnSetData(object data)
		{
			m_data = data as p_view_hero_career_data_hero_data;
			m_heroCfg = ConfigManager.GetConfig<ConfigHero>().GetCfgByHeroRankName(m_data.hero_name);

			if (m_heroCfg != null)
			{
				ExtendFuncHelper.SetSprite(m_heroIcon, ResourceManager.LoadSprite("Role", m_heroCfg.Icon));
				m_heroName.text = m_heroCfg.DispName;
			}
			else
			{
				this.gameObject.TrySetActive(false);
				return;
			}

			m_grid = (HeroCompareDataGrid)m_owner;
			m_heroVal.text = GetValStrByTag(m_data, m_grid.Tag);
		}

		public void SetMaxVal(float maxVal)
		{
			if (m_heroCfg != null)
			{
				m_valSlider.maxValue = maxVal;
				// The bar length is this hero's value for the grid's current key, against the
				// largest value in the grid.
				m_valSlider.value = GetValByTag(m_data, m_grid.Tag);
			}
		}
	}

	private class ItemHeroStat : ItemRender
	{
		Image m_heroIcon;
		Image m_degreeIcon;
		Text m_heroName;
		Text m_degreeName;
		Text m_goldMedalCnt;
		Text m_silverMedalCnt;
		Text m_bronzeMedalCnt;
		Text m_playTime;
		Text m_winRate;
		Text m_kda;
		Text m_mmr;
		GameObject m_goDegree;
		p_view_hero_career_data_hero_data m_data;

		public override void Awake()
		{
			m_heroIcon = m_tran.Find("Icon").GetComponent<Image>();
			m_heroName = m_tran.Find("Name").GetComponent<Text>();
			m_degreeIcon = m_tran.Find("degree/icon").GetComponent<Image>();
			m_degreeName = m_tran.Find("degree/name").GetComponent<Text>();
			m_goDegree = m_tran.Find("degree").gameObject;

			m_playTime = m_tran.Find("Data/PlayTime/Val").GetComponent<Text>();
			m_winRate = m_tran.Find("Data/WinRate/Val").GetComponent<Text>();
			m_kda = m_tran.Find("Data/Kda/Val").GetComponent<Text>();
			m_mmr = m_tran.Find("Data/Mmr/Val").GetComponent<Text>();

			m_goldMedalCnt = m_tran.Find("Medals/Gold/Text").GetComponent<Text>();
			m_silverMedalCnt = m_tran.Find("Medals/Silver/Text").GetComponent<Text>();
			m_bronzeMedalCnt = m_tran.Find("Medals/Bronze/Text").GetComponent<Text>();
		}

		protected override void OnSetData(object data)
		{
			m_data = data as p_view_hero_career_data_hero_data;
			// A missing config hides the whole row. When the config is found, every text is filled
			// from the same GetValStrByTag formatting the comparison grid uses, and the MMR field
			// shows hero_honor.
			ConfigHeroLine cfg = ConfigManager.GetConfig<ConfigHero>().GetCfgByHeroRankName(m_data.hero_name);
			if (cfg != null)
			{
				//英雄頭像
				ExtendFuncHelper.SetSprite(m_heroIcon, ResourceManager.LoadSprite("Role", cfg.Icon));
				//英雄名稱
				m_heroName.text = cfg.DispName;
				//遊戲時長
				m_playTime.text = GetValStrByTag(m_data, TAG_PLAY_TIME);
				//勝率
				m_winRate.text = GetValStrByTag(m_data, TAG_WIN_RATE);
				//KDA
				m_kda.text = GetValStrByTag(m_data, TAG_KDA);
				//金
				m_goldMedalCnt.text = m_data.hero_gold.ToString();
				//銀
				m_silverMedalCnt.text = m_data.hero_silver.ToString();
				//銅
				m_bronzeMedalCnt.text = m_data.hero_copper.ToString();
				//mmr
				m_mmr.text = m_data.hero_honor.ToString();
			}
			else
			{
                this.gameObject.TrySetActive(false);
				return;
			}

			// A negative degree hides only the degree icon and leaves the degree block's active
			// state as it was.
			if (m_data.hero_degree < 0)
			{
				m_degreeIcon.gameObject.TrySetActive(false);
				return;
			}

			// The degree row is looked up by the hero's config ID together with its degree. If no
			// line is found, both the degree block and its icon are hidden.
			ConfigHeroDegreeLine cfg_temp = ConfigManager.GetConfig<ConfigHeroDegree>().GetCfgHeroDegreeById(
				cfg.ID,
				m_data.hero_degree
			);

			int max_degree = ConfigManager.GetConfig<ConfigHeroDegree>().GetHeroMaxLv();

			if (cfg_temp == null)
			{
                m_goDegree.TrySetActive(false);
                m_degreeIcon.gameObject.TrySetActive(false);
				return;
			}

			// Both branches show the degree block with the configured name and the icon from the
			// Raise atlas.
			if (m_data.hero_degree < max_degree)
			{
				m_goDegree.TrySetActive(true);
				m_degreeIcon.gameObject.TrySetActive(true);

				m_degreeName.text = cfg_temp.Name + "";
				ExtendFuncHelper.SetSprite(m_degreeIcon, ResourceManager.LoadSprite("Raise", cfg_temp.IconKey));

			}
			else
			{
				m_goDegree.TrySetActive(true);
				m_degreeIcon.gameObject.TrySetActive(true);

				m_degreeName.text = cfg_temp.Name + "";
				ExtendFuncHelper.SetSprite(m_degreeIcon, ResourceManager.LoadSprite("Raise", cfg_temp.IconKey));
			}
		}
	}

}
