/*
 * Builds the same achievement chain view as PanelAchieveDetial, from the same prefab, with
 * ItemAchieveDetialData_2 drawing each entry. OnShow reads the selected ConfigAchievementLine from
 * m_params[0] and gathers up to two predecessors, the line itself and successors found by scanning
 * the config, then binds the list to the grid. Each entry shows its name, description, score,
 * arrow, icon, badge and optional reward title. Its progress text comes from AchieveManager: zero
 * progress when there is no record, val out of Count while in progress, and a claim date in states
 * 2 and 3 when a time entry exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemAchieveDetialData_2 : ItemRender {

	private static Color AchEvComColor = new Color (0.635f, 0.635f, 0.635f);
	Text m_Label;
	Text m_CurProgress;
	Text m_Point;
	Text m_Desc;
	GameObject m_RewardGetImage;
	Image m_Badge;
    Image m_Icon;
    Image rewardtitle;
    GameObject imgArrow;

    UIEffect m_effect;

    public override void Awake()
    {
	    m_Label = m_tran.Find ("txt_name").GetComponent<Text> ();
		m_CurProgress = m_tran.Find ("txt_time").GetComponent<Text>();
		m_Icon = m_tran.Find ("img_icon").GetComponent<Image>();
        m_Badge = m_tran.Find("img_cup").GetComponent<Image>();
        imgArrow = m_tran.Find("img_arrow").gameObject;
        m_Point = m_tran.Find ("txt_score").GetComponent<Text>();
        m_Desc = m_tran.Find("txt_des") .GetComponent<Text>();
		m_RewardGetImage = m_tran.Find ("txt_time/img_get").gameObject;

        rewardtitle = m_tran.Find("txt_rewardTitle").GetComponent<Image>();
    }

    protected override void OnSetData(object data)
    {
        ConfigAchievementLine line = data as ConfigAchievementLine;

        m_Label.text = line.Name;

        // Literal backslash-n pairs in the config description become real line breaks for the Text
        // component.
        m_Desc.text = line.Desc.Replace(@"\n", "\n");
		m_Point.text = "Achievement Score:" + line.Point;
        // The arrow is shown only when the stage has a predecessor in its chain.
        ExtendFuncHelper.TrySetActive(imgArrow, line.PreAchieve != 0);
        ExtendFuncHelper.SetSprite(m_Icon, ResourceManager.LoadSprite("Achievement", line.Icon));
        ExtendFuncHelper.SetSprite(m_Badge, ResourceManager.LoadSprite("Achievement", "icon_cup_" + line.Badge));
		// The row GameObject takes the achievement ID as its name.
		this.name = line.ID.ToString ();
		// Both failure paths hide the title image: AchieveTitle zero, or no ConfigAchievementIcon
		// line for it. This matters because rows are reused and may still show a title from
		// earlier data.
		if (line.AchieveTitle != 0)
        {
            ConfigAchievementIconLine titleLine = ConfigManager.GetConfig<ConfigAchievementIcon>().GetLine(line.AchieveTitle);
            if (titleLine != null)
            {
                ExtendFuncHelper.TrySetActive(rewardtitle.gameObject, true);
                ExtendFuncHelper.SetSprite(rewardtitle, ResourceManager.LoadSprite("Achievement", titleLine.Name));
                // SetNativeSize resizes the image to the loaded sprite, so title sprites of
                // different sizes keep their own proportions.
                rewardtitle.SetNativeSize();
            }
            else
            {
                ExtendFuncHelper.TrySetActive(rewardtitle.gameObject, false);
            }
		}else{
			ExtendFuncHelper.TrySetActive(rewardtitle.gameObject,false);
		}

		#region Effect
		// Any effect from the previous binding is destroyed each time the row is rebound.
		if(m_effect != null){
			m_effect.Destroy();
			m_effect = null;
		}
		#endregion

        if (AchieveManager.m_dicAchievement.ContainsKey(line.ID))
        {
            // White marks an achievement the player has a record for. Rows with no record keep
            // whatever colour the label already has.
            m_Label.color = Color.white;
            // State 2 or 3 shows the claim date once it has one; any other state shows val out of Count.
            if (AchieveManager.m_dicAchievement[line.ID].stat == 2 || AchieveManager.m_dicAchievement[line.ID].stat == 3)
            {//进入p系列或已领奖
                // A missing time entry is logged and the stage shows its progress, as it has no
                // date to show.
                if (!AchieveManager.m_TimeDic.ContainsKey(line.ID))
                {
                    Logger.Error("ID={0} toc_player_achievement_data 成就已完成,toc_player_achievement_rewarded_time 时间未取到,请检查数据", null);
                    m_CurProgress.text = String.Format("({0}/{1})", AchieveManager.m_dicAchievement[line.ID].val, line.Count);
                    ExtendFuncHelper.TrySetActive(m_RewardGetImage, false);
                    return;
                }
                achievement_reward_time reward_Time = AchieveManager.m_TimeDic[line.ID];
                ConfigManager.GetConfig<ConfigAchievement>().GetLine(reward_Time.achievement_id);
                DateTime time = TimeUtil.GetTime(reward_Time.rewarded_time);
                // The date is built from year, month and day with no zero padding and " get"
                // added, and the claimed mark is shown beside it.
                m_CurProgress.text = string.Format("{0}.{1}.{2} get", time.Year, time.Month, time.Day);
                ExtendFuncHelper.TrySetActive(m_RewardGetImage, true);

            }
            else
            {//成就进入
                // With val 2 and Count 10 this shows "(2/10)".
                m_CurProgress.text = String.Format("({0}/{1})", AchieveManager.m_dicAchievement[line.ID].val, line.Count);
                ExtendFuncHelper.TrySetActive(m_RewardGetImage, false);
            }
        }
		else
		{
			ExtendFuncHelper.TrySetActive(m_RewardGetImage, false);
			// With no record at all, progress reads zero, for example "(0/3)" when Count is 3.
			m_CurProgress.text = String.Format ("({0}/{1})", 0, line.Count);
		}
    }
}

public class PanelAchieveDetial_2 : BasePanel
{
	DataGrid grib;
	public PanelAchieveDetial_2()
	{
		SetPanelPrefabPath("UI/Achievement/PanelAchieveDetial");
		AddPreLoadRes("UI/Achievement/PanelAchieveDetial", EResType.UI);
        AddPreLoadRes("Atlas/Achievement", EResType.Atlas);
    }

	public override void Init()
	{
        // The grid is created on the content object and uses the render child as the template for
        // each ItemAchieveDetialData_2 entry.
        grib=m_tran.Find("content").gameObject.AddComponent<DataGrid>();
		grib.SetItemRender (m_tran.Find ("content/render").gameObject, typeof (ItemAchieveDetialData_2));
	}

	public override void InitEvent()
	{
		UGUIClickHandler.Get(m_tran.Find("close")).onPointerClick += CloseClick;
    }

	void CloseClick(GameObject target, PointerEventData eventData)
	{
		HidePanel();
	}

	public override void OnBack()
	{
	}

	public override void OnDestroy()
	{

	}

	public override void OnHide()
	{
	}

	public override void OnShow()
	{
		// The first panel parameter must be a ConfigAchievementLine, and it is read again on each
		// show, so the list follows whatever line the panel was last opened with.
		ConfigAchievementLine line = m_params[0] as ConfigAchievementLine;
		List<ConfigAchievementLine> datas = new List<ConfigAchievementLine>();
		ConfigManager.GetConfig<ConfigAchievement>().GetSilverAchieve(line.ID);
		ConfigAchievement config=ConfigManager.GetConfig<ConfigAchievement>();
		// Up to two predecessors are placed oldest first, so the list reads in chain order:
		// grandparent, parent, current.
		if (line.PreAchieve != 0){
			ConfigAchievementLine line1=config.GetLine(line.PreAchieve);
			datas.Add(line1);
			if(line1.PreAchieve != 0){
				ConfigAchievementLine line2=config.GetLine(line1.PreAchieve);
				datas.Insert(0, line2);
			}
		}	
			datas.Add(line);
			// Successors are found by scanning every config line for a PreAchieve equal to the
			// current ID, because each line only stores a link to its predecessor.
			for (int i = 0; i < config.m_dataArr.Length; i++) {
				if(config.m_dataArr[i].PreAchieve == line.ID){
					var line3=config.m_dataArr[i];
					datas.Add(line3);
					// When the predecessors already fill two places, the first successor makes
					// three and the loop stops: [grandparent or parent, …, current, next].
					if(datas.Count == 3){
						break;
					}
					// With no predecessor the list is [line, line3] here, so the first line whose
					// PreAchieve is line3's ID becomes a third entry, and the inner search stops
					// there.
					for (int j = 0; j < config.m_dataArr.Length; j++) {
						if(config.m_dataArr[j].PreAchieve == line3.ID){
							datas.Add(config.m_dataArr[j]);
							break;
						}
					}
				}
			}
		// Any other count is logged with the current ID, and the grid is still bound to the
		// entries that were collected.
		if(datas.Count!=3)
		{
			Logger.Error("成就配置不是三个,检查配置:ID="+line.ID, null);
		}
		grib.Data = datas.ToArray();
    }

	public override void Update()
	{
	}
}
