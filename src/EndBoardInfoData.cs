using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameCore;
using UnityEngine.EventSystems;

public partial class EndBoardInfoData
{

	internal p_end_board_info info;
	/// <summary>
	/// "TargetTime" and "HoldOnFire" show data1 as a formatted time, "ContinueKill" shows "Kill n",
	/// and any other key shows the bare integer.
	/// </summary>
	public string getData1Str()
	{
		string tempStr = "0";
		if (info == null)
		{
			return tempStr;
		}

		if(info.data_key == "TargetTime" || info.data_key == "HoldOnFire")
		{
			return TimeUtil.FormatTime((int)info.data1);
		}
		else if (info.data_key == "ContinueKill")
		{
			tempStr = "Kill {0}";
		}
		else
		{
			tempStr = "{0}";
		}

		return string.Format(tempStr, (int)info.data1);
	}

	/// <summary>
	/// For "Gold", "CounterKill" and "ContinueKill", data2 is shown as an integer; any other key
	/// treats data2 as a fraction shown as a percent, so 0.375 becomes 37. The value is cast down,
	/// not rounded.
	/// </summary>
	/// <summary>
	/// Format of the data key's description in ConfigEvaluate; "{0}" when the key has no row.
	/// </summary>
	public string GetDescriptionStr()
	{
		ConfigEvaluateLine line = ConfigManager.GetConfig<ConfigEvaluate>().GetLine(info.data_key);
		return line == null ? "{0}" : line.Description;
	}

	public string getData2Str()
	{
		string tempStr = "0";
		if (info == null)
		{
			return tempStr;
		}

		if (info.data_key == "Gold" || info.data_key == "CounterKill" || info.data_key == "ContinueKill")
		{
			tempStr = string.Format(GetDescriptionStr(), (int)info.data2);
		}
		else
		{
			tempStr = string.Format(GetDescriptionStr(), (int)(info.data2*100));
		}
		return tempStr;

	}

	public bool isMvp()
	{
		if (info == null)
		{
			return false;
		}
		
		if(info.data_key != "MVP")
		{
			return false;
		}
		return true;
	}
}

/// <summary>
/// Row showing the local player's hero proficiency gain, with a progress bar. It also queues a
/// rank-up pop-up when the server's stored degree was on a lower tier.
/// </summary>
public class ItemHeroDegree : ItemRender
{
	Text Item_Name;
	Text playerLevel;
	Text currentDegree;
	Text addDegree;
	Image img;
	Image imgProgressBg;
	HeroDegree itemInfo;
	ConfigHeroDegree cfg;
	public override void Awake()
	{
		addDegree = transform.Find("addDegree").GetComponent<Text>();
		playerLevel = transform.Find("HeadBg/HeadBorder/LevelBg/Level").GetComponent<Text>();
		Item_Name = transform.Find("Name").GetComponent<Text>();
		currentDegree = transform.Find("currentDegree").GetComponent<Text>();
		img = transform.Find("HeadBg/HeadBorder/HeadMask/HeadIcon").GetComponent<Image>();
		imgProgressBg = transform.Find("ExpBg/ExpUp").GetComponent<Image>();
		cfg = ConfigManager.GetConfig<ConfigHeroDegree>();
	}
    protected override void OnSetData(object data)
    {
		if (data == null)
		{
			ExtendFuncHelper.TrySetActive(this.gameObject, false);
			return;
		}
		this.itemInfo = data as HeroDegree;
		Item_Name.text = BattleDataCenter.singleton.mainRoleData.name;
		playerLevel.text = BattleDataCenter.singleton.mainRoleData.level.ToString();
		ConfigHeroDegreeLine currentLine = cfg.GetCfgHeroDegreeById(this.itemInfo.heroId, this.itemInfo.currentDegree);
		ConfigHeroDegreeLine serverLine = cfg.GetCfgHeroDegreeByIdTest(this.itemInfo.heroId, this.itemInfo.currentDegree);
		ConfigHeroLine heroCfgLine = ConfigManager.GetConfig<ConfigHero>().GetLine(this.itemInfo.heroId);
		// GetHeroMaxLv is compared against the degree value itself to decide between the raw count
		// display and the progress-within-tier display.
		int totalHeroNum = ConfigManager.GetConfig<ConfigHeroDegree>().GetHeroMaxLv();
		if (serverLine != null)
		{
			if (this.itemInfo.currentDegree < totalHeroNum)
			{
				currentDegree.text = this.itemInfo.currentDegree.ToString() + "/" + currentLine.DegreeLower.ToString();
			}
			else
			{
				currentDegree.text = (this.itemInfo.currentDegree - currentLine.DegreeLower).ToString() + "/" + (serverLine.DegreeLower - currentLine.DegreeLower).ToString();
			}
			//这里才是百分比；
			if (this.itemInfo.currentDegree > currentLine.DegreeLower)
			{
				// Progress within the current tier: a degree of 150 between bounds 100 and 300
				// fills to 0.25.
				imgProgressBg.fillAmount = (float)(this.itemInfo.currentDegree - currentLine.DegreeLower) / (float)(serverLine.DegreeLower - currentLine.DegreeLower);
			}
			else
			{
				imgProgressBg.fillAmount = (float)this.itemInfo.currentDegree / (float)currentLine.DegreeLower;
			}
		}
		ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Role", heroCfgLine.Icon));
		addDegree.text = "+" + itemInfo.addDegree.ToString();
		if (serverLine != null)
		{
			Check(serverLine);
		}
	}
	/// <summary>
	/// Finds the matching hero in the previous hero degree data by rank name and compares the next-tier level for
	/// its stored degree with the new one. If the stored level is lower, a rank-up is added to
	/// PersonalDataView.listHero.
	/// </summary>
	void Check(ConfigHeroDegreeLine cfglist)
	{
		toc_player_hero_degree compareData = Game.PlayerProxy.lastHeroDegreeData;
		ConfigHeroLine heroConfgLine;
		for (int i = 0; i < compareData.proficiency_list.Length; i++)
		{
			hero_degree builinHero = compareData.proficiency_list[i];
			if (builinHero.hero_name == cfglist.HeroName)
			{
				heroConfgLine = ConfigManager.GetConfig<ConfigHero>().GetCfgByHeroRankName(builinHero.hero_name);
				if (heroConfgLine != null)
				{
					ConfigHeroDegreeLine builinLine = cfg.GetCfgHeroDegreeByIdTest(heroConfgLine.ID, builinHero.degree);
					if (builinLine != null && builinLine.Level < cfglist.Level)
					{
						HeroDegree hero = new HeroDegree()
						{
							heroId = cfglist.HeroId,
							heroName = cfglist.HeroName,
							degreeIcon = cfglist.IconKey,
							degreeName = cfglist.Name
						};
						PersonalDataView.listHero.Add(hero);
					}
				}
			}
		}
	}
}
