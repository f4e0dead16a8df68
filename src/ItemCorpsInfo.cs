/*
 * Renders one row of a corps list from a BaseCorpsData: queue position, name, fighting power or
 * score, leader, member count, entry limit, logo and a grid of grade icons drawn with ItemGrade.
 * Awake caches the widgets and sets the grade grid's renderer. OnSetData hides the grade panel
 * first, then sets each widget's visibility from three inputs: the record, the score toggle of an
 * open PanelCorpsList, and whether the player already has a corps.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemCorpsInfo : ItemRender 
{
	private BaseCorpsData m_corpsData;
	private Text labelID;
	private Text labelName;
	private Text labelLevel;
	private Text labelCaptain;
	private Text labelCapacity;
	private Text labelEnterLimit;
	private GameObject gradePanel;
	private DataGrid gradeGrid;

	public override void Awake()
	{
		labelID 		= transform.Find("queue").GetComponent<Text>();
		labelName 		= transform.Find("name").GetComponent<Text>();
		labelLevel 		= transform.Find("fight").GetComponent<Text>();
		labelCaptain 	= transform.Find("captain").GetComponent<Text>();
		labelCapacity 	= transform.Find("capacity").GetComponent<Text>();
		labelEnterLimit = transform.Find("layout/enterlimit").GetComponent<Text>();
		gradePanel = transform.Find("layout/Image").gameObject;
		gradeGrid = transform.Find("layout/content").gameObject.AddComponent<DataGrid>();
		gradeGrid.SetItemRender(transform.Find("layout/content/grade").gameObject, typeof(ItemGrade));
	}

	private void OnClick(GameObject target, PointerEventData eventData)
	{
		GameDispatcher.Dispatch("ui_double_click_corpslist", m_corpsData);
	}

	protected override void OnSetData (object data)
	{
		ExtendFuncHelper.TrySetActive(gradePanel, false);

		m_corpsData = data as BaseCorpsData;
		int id = m_corpsData.m_iQueue;
		labelID.text = "";

		// A queue value over 99 is plain text. 10 to 99 uses a tens and a ones sprite (42 gives
		// rank4 and rank2). Lower values use one sprite, rankG below 4 (3 gives rankG3, 7 gives
		// rank7).
		if (id > 99)
		{
			labelID.text = id.ToString();
			transform.Find("queue/icon").gameObject.TrySetActive(false);
			transform.Find("queue/Num").gameObject.TrySetActive(false);
		}
		else if (id > 9)
		{
			transform.Find("queue/icon").GetComponent<Image>().SetSprite(ResourceManager.LoadSprite("Common2", "rank" + id/10));
			transform.Find("queue/icon").GetComponent<Image>().SetNativeSize();
			transform.Find("queue/icon").gameObject.TrySetActive(true);

			transform.Find("queue/Num").GetComponent<Image>().SetSprite(ResourceManager.LoadSprite("Common2", "rank" + id%10));
			transform.Find("queue/Num").GetComponent<Image>().SetNativeSize();
			transform.Find("queue/Num").gameObject.TrySetActive(true);
		}
		else
		{
			transform.Find("queue/icon").gameObject.TrySetActive(false);
			transform.Find("queue/Num").GetComponent<Image>().SetSprite(ResourceManager.LoadSprite("Common2", (id < 4 ? "rankG":"rank") + id));
			transform.Find("queue/Num").GetComponent<Image>().SetNativeSize();
			transform.Find("queue/Num").gameObject.TrySetActive(true);
		}

		labelName.text = m_corpsData.corps_name;
		// Score replaces fighting power only while PanelCorpsList is open with its score toggle
		// on.
		if (UIManager.IsOpen<PanelCorpsList>())
		{
			if (!UIManager.GetPanel<PanelCorpsList>().m_toggleScore.isOn)
			{
				labelLevel.text = m_corpsData.fighting.ToString();
			}
			else
			{
				labelLevel.text = m_corpsData.score.ToString();
			}
		}
		else
		{
			labelLevel.text = m_corpsData.fighting.ToString();
		}
		labelCaptain.text = m_corpsData.leader_name;
		// A corps still preparing counts one fewer member and caps at the configured prepare
		// count, e.g. member_cnt 5 shows 4 over that count.
		labelCapacity.text = (m_corpsData.member_cnt-(m_corpsData.perpare?1:0)).ToString() + "/" + 
			(m_corpsData.perpare? ConfigMisc.GetInt("corps_prepare_member_count").ToString():m_corpsData.member_max.ToString());

        // The entry limit shows only for an established corps when the player has no corps record
        // or corps_id 0. -1 shows Refuse and 0 shows the grade panel. Higher values index
        // SETTING_RANK, clamped to its last entry (length 5 with level 7 uses index 4).
        if (!m_corpsData.perpare
            && (CorpsDataManager.m_corpsData == null || CorpsDataManager.m_corpsData.corps_id == 0))
			
        {
			ExtendFuncHelper.TrySetActive(gradeGrid.gameObject, false);
		    if (m_corpsData.enter_level == -1)
		    {
		        this.labelEnterLimit.text = "Refuse";
                this.labelEnterLimit.gameObject.TrySetActive(true);
		    }
		    else if (m_corpsData.enter_level == 0)
		    {
		        this.labelEnterLimit.gameObject.TrySetActive(false);
                ExtendFuncHelper.TrySetActive(gradePanel, true);
		    }
		    else
		    {
                this.labelEnterLimit.gameObject.TrySetActive(true);
                if (m_corpsData.enter_level > PanelCorpsSetting.SETTING_RANK.Length - 1)
                {
                    this.labelEnterLimit.text = PanelCorpsSetting.SETTING_RANK[ PanelCorpsSetting.SETTING_RANK.Length - 1];
                }
                else
                {
                    this.labelEnterLimit.text = PanelCorpsSetting.SETTING_RANK[ m_corpsData.enter_level];
                }
		    }
		}
        else
        {
            labelEnterLimit.gameObject.TrySetActive(false);
            ExtendFuncHelper.TrySetActive(gradePanel, false);
            // Otherwise the grade grid is shown unless the corps is still preparing.
            ExtendFuncHelper.TrySetActive(gradeGrid.gameObject, !m_corpsData.perpare);
        }

		// The flag sprite name joins panel and color, e.g. panel 2 and color 3 give f2_c3.
		string logobg = "f" + m_corpsData.logo_pannel + "_c" + m_corpsData.logo_color;
		ExtendFuncHelper.SetSprite(transform.FindChild("logo/flag").GetComponent<Image>(), ResourceManager.LoadSprite("Icon", logobg));
		string logoicon = "biaozhi_" + m_corpsData.logo_icon;
		ExtendFuncHelper.SetSprite(transform.FindChild("logo/biaozhi").GetComponent<Image>(), ResourceManager.LoadSprite("Icon", logoicon));

		PanelCorps.ShowGradeIcon(m_corpsData.level, gradeGrid);
		// Checked after ShowGradeIcon fills the grid, so a level yielding no grades hides the grid
		// even where the branch above showed it.
		if (gradeGrid.Data.Length == 0)
		{
			ExtendFuncHelper.TrySetActive(gradeGrid.gameObject, false);
		}

		UGUIClickHandler.Get(gameObject).onPointerClick = OnSelect;
	}

	protected void OnSelect(GameObject target, PointerEventData eventData)
	{
	}
}
