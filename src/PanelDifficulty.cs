/*
 * Lets the player pick one of five PvE difficulties and request a match for it. Init wires the
 * close button and the grid, InitEvent subscribes to row selection, and OnShow fills the grid with
 * five fixed entries each time the panel opens. Picking a row checks the unlock rule against the
 * player's stage. If it passes, the row sends the match request, opens the matching tips panel and
 * hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelDifficulty : BasePanel
{

	/// <summary>
	/// Indexed by difficulty value, so entry 0 is never used and indices 1 to 5 line up with the
	/// diff values built in OnShow.
	/// </summary>
	public static readonly string[] LEVEL_NAMES = new string[]
	{
		"",
		"Easy",
		"Normal",
		"Hard",
		"Nightmare",
		"Hell",
	};

	public PanelDifficulty()
	{
		SetPanelPrefabPath("UI/Main/PanelDifficulty");
        AddPreLoadRes("UI/Main/PanelDifficulty", EResType.UI);
	}



    private Button m_btnClose;
    private DataGrid m_dataGrid;

    public override void Init()
    {
        m_btnClose = m_tran.Find("btnClose").GetComponent<Button>();
        m_dataGrid = m_tran.Find("DataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("DataGrid/content/item").gameObject, typeof(ItemRenderDifficulty));
        m_dataGrid.autoSelectFirst = false;
        m_dataGrid.useClickEvent = true;
        m_dataGrid.useLoopItems = false;
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_btnClose.gameObject).onPointerClick += (go, eventData) => {
            HidePanel();
        };

        m_dataGrid.onItemSelected += OnItemSelected;
    }

    void OnItemSelected(object renderData)
    {
        var data = renderData as ItemRenderDifficultyInfo;
        if (data == null)
        {
            return;
        }

        int difficulty = data.diff;
        // A difficulty is playable only up to one above the stored stage. With stage 2,
        // difficulties 1 to 3 go through, while 4 or 5 only show the tip and send nothing.
        if (difficulty > (PlayerDataManager.baseData.stage + 1))
        {
            TipsManager.Instance.ShowTips("Clear the previous stage to unlock", default(Vector4), default(Vector2), 3, 1f);
            return;
        }

        PlayerDataManager.SetNetCmdMark(103);
        NetLayer.Send(new tos_player_start_match
        {
            match_type = "pve",
            stage = difficulty,
            rules = new string[]{ }
        });

        UIManager.PopPanel<PanelMatchingTips>(null, false, null, false,LayerType.Chat,true,0.5f);
        HidePanel();
    }

    public override void OnShow()
    {
        m_dataGrid.Data = new object[]
        {
            new ItemRenderDifficultyInfo{ diff=1, desc=LEVEL_NAMES[1]},
            new ItemRenderDifficultyInfo{ diff=2, desc=LEVEL_NAMES[2]},
            new ItemRenderDifficultyInfo{ diff=3, desc=LEVEL_NAMES[3]},
            new ItemRenderDifficultyInfo{ diff=4, desc=LEVEL_NAMES[4]},
            new ItemRenderDifficultyInfo{ diff=5, desc=LEVEL_NAMES[5]},
        };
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

}
