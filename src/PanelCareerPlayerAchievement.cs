/*
 * Shows a player's achievement summary on a career page: level and progress from achievement
 * points, a server-wide rank, and for each sub-tab the list of achievements that player has
 * reached. OnShow sets the shared playerId field from the first parameter or to the main player,
 * and every later step branches on it. The main player's data comes from AchieveManager and the
 * PanelAchievement2 comparer; another player's data comes from AchieveManager_2 after ReqInfo asks
 * the server for it. The rank request is sent in OnShow, and the text is filled when
 * Toc_player_my_ranks or Toc_player_view_ranks receives the reply. Selecting a sub-tab in
 * TitleGrid calls OnSelectTab, which rebuilds the content Grid.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using logic;

public class PanelCareerPlayerAchievement : BasePanel
{
    //切换成子类型TAB
    DataGrid TitleGrid;
    //内容Grid
    DataGrid Grid;
    //成就详情按钮
    Button m_btnAchievementDetail;
    GameObject listView;
    //等级图标
    Image img_levelIcon;
    //等级
    Text m_txtAchievementlevel;
    //进度
    Text txt_progress;
    //全服排名
    Text txt_rank;
    //提示语
    Text txt_tip;

    /// <summary>
    /// Whose achievements are shown. OnShow overwrites it on every show, and DataItemClick,
    /// OnSelectTab and UpdateReward compare it with MainPlayer.playerId to choose between own and
    /// other-player data and panels.
    /// </summary>
    long playerId = MainPlayer.playerId;

    public PanelCareerPlayerAchievement()
    {
        SetPanelPrefabPath("PlayerAchievement");
    }

    public override void Init()
    {
        //成就详情按钮
        m_btnAchievementDetail = m_tran.Find("TitleList/btnAchievementDetail").GetComponent<Button>();
        //切换成子类型TAB
        TitleGrid = m_tran.Find("TitleList/Title").gameObject.AddComponent<DataGrid>();
        // Each title row is built from the render template under TitleList/Title and driven by
        // ItemAchieveTitleRender_2.
        TitleGrid.SetItemRender(m_tran.Find("TitleList/Title/render"), typeof(ItemAchieveTitleRender_2));
        // The callbacks are assigned on the render type itself, not on one row, so every title row
        // reports to this panel; a plain assignment replaces whatever handler was set before.
        ItemAchieveTitleRender_2.OnSelectSubTab = OnSelectTab;
        ItemAchieveTitleRender_2.OnClickTab = OnClickTab;

        //内容Grid
        Grid = m_tran.Find("List/Grid/content").gameObject.AddComponent<DataGrid>();
        Grid.SetItemRender(m_tran.Find("List/Grid/content/render"), typeof(ItemAchieveDataRender));
        Grid.onItemSelected += DataItemClick;

        //列表
        listView = m_tran.Find("List").gameObject;
        //等级图标
        img_levelIcon = m_tran.Find("List/Grid/content/level/img_levelIcon").GetComponent<Image>();
        //等级
        m_txtAchievementlevel = m_tran.Find("List/Grid/content/level/img_levelIcon/txtLevel").GetComponent<Text>();
        //进度
        txt_progress = m_tran.Find("List/Grid/content/level/txt_progress").GetComponent<Text>();
        //全服排名
        txt_rank = m_tran.Find("List/Grid/content/level/txt_rank").GetComponent<Text>();
        //提示语
        txt_tip = m_tran.Find("txt_tip").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        //成就详情按钮
        UGUIClickHandler.Get(m_btnAchievementDetail.gameObject).RegisterClick((obj, eventArg) =>
        {
            UIManager.PopPanel<PanelAchievement2>();
        });
    }



    public override void OnShow()
    {

        if (HasParams(1))
        {
            // The first parameter is expected to be the career data reply for the viewed player;
            // only its player_id is used.
            playerId = (m_params[0] as toc_player_view_career_data).player_id;
        }
        else
        {
            playerId = MainPlayer.playerId;
        }
        if (playerId == MainPlayer.playerId)
        {
            // Only the main player gets the button that opens PanelAchievement2.
            m_btnAchievementDetail.gameObject.TrySetActive(true);
            //Grid展示
            Grid.Data = new object[0];
            Grid.SetItemRender(m_tran.Find("List/Grid/content/render"), typeof(ItemAchieveDataRender));
            Grid.onItemSelected += DataItemClick;

            NetLayer.Send(new tos_player_my_ranks()
            {
                name = "achievement"
            });
        }
        else
        {
            m_btnAchievementDetail.gameObject.TrySetActive(false);
            // Asks the server for the viewed player's achievement data. UpdateReward and
            // OnSelectTab below read AchieveManager_2's static fields as they stand when those
            // methods run.
            ReqInfo(playerId);

            //Grid展示
            Grid.Data = new object[0];
            Grid.SetItemRender(m_tran.Find("List/Grid/content/render"), typeof(ItemAchieveDataRender_2));
            Grid.onItemSelected += DataItemClick;

            NetLayer.Send(new tos_player_view_ranks()
            {
                player_id = playerId,
                name = "achievement"
            });
        }

        // Titles come from static config, so the tab list is the same for every player; only the
        // content filtered per tab differs.
        TitleGrid.Data = ConfigManager.GetConfig<ConfigAchievement>().GetTitle();

        UpdateReward();

        // Opens the first title by default, which needs the config to return at least one title.
        OnSelectTab(TitleGrid.ItemRenders[0] as ItemAchieveTitleRender_2, TitleGrid.Data[0] as ConfigAchievementLine);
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

    void DataItemClick(object renderData)
    {
        if (playerId == MainPlayer.playerId)
        {
            UIManager.PopPanel<PanelAchieveDetial>(new object[] { renderData });
        }
        else
        {
            UIManager.PopPanel<PanelAchieveDetial_2>(new object[] { renderData });
        }
    }

    /// <summary>
    /// 选择章节
    /// </summary>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    void OnSelectTab(ItemAchieveTitleRender_2 arg1, ConfigAchievementLine arg2)
    {
        // Marks only the clicked row as selected and clears the rest, so exactly one tab is
        // highlighted when arg1 is among the rows.
        for (int i = 0; i < TitleGrid.ItemRenders.Count; i++)
        {
            if ((TitleGrid.ItemRenders[i] as ItemAchieveTitleRender_2) != arg1)
            {
                (TitleGrid.ItemRenders[i] as ItemAchieveTitleRender_2).Select = false;
            }
            else
            {
                (TitleGrid.ItemRenders[i] as ItemAchieveTitleRender_2).Select = true;
            }
        }
        // All configured achievements of the chosen module and small team, whether or not the
        // player has reached them.
        List<ConfigAchievementLine> data = ConfigManager.GetConfig<ConfigAchievement>().GetDataByType(arg2.ModuleTag, arg2.SmallTeamTag);

        //根据前置成就判断是否显示
        if (playerId == MainPlayer.playerId)
        {
            // Exchange sort: whenever the comparer returns a negative value for a pair, the later
            // item moves forward, so items the comparer ranks higher end up first.
            for (int i = 0; i < data.Count; i++)
            {
                for (int j = i + 1; j < data.Count; j++)
                {
                    if (PanelAchievement2.AchieveCompare(data[i], data[j]) < 0)
                    {
                        var l = data[i];
                        data[i] = data[j];
                        data[j] = l;
                    }
                }
            }
            // Walks backwards so that removing an item does not shift the indexes still to be
            // visited. Only lines with an entry in m_HighestDic stay, that is, the ones the player
            // has reached.
            for (int i = data.Count - 1; i >= 0; i--)
            {
                bool isFinished = AchieveManager.m_HighestDic.ContainsKey(data[i].ID);
                if (!isFinished)
                {
                    data.Remove(data[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < data.Count; i++)
            {
                for (int j = i + 1; j < data.Count; j++)
                {
                    // Uses this class's AchieveCompare, which reads AchieveManager_2, because the
                    // viewed player's data is stored there.
                    if (AchieveCompare(data[i], data[j]) < 0)
                    {
                        var l = data[i];
                        data[i] = data[j];
                        data[j] = l;
                    }
                }
            }

            for (int i = data.Count - 1; i >= 0; i--)
            {
                bool isFinished = AchieveManager_2.m_HighestDic.ContainsKey(data[i].ID);
                if (!isFinished)
                {
                    data.Remove(data[i]);
                }
            }
        }

        // When nothing in this tab has been reached, the list is hidden and a fixed message is
        // shown instead; the previous Grid.Data is left as it was.
        if (data.Count == 0)
        {
            listView.TrySetActive(false);
            txt_tip.gameObject.TrySetActive(true);
            txt_tip.text = "No Achievement yet";
        }
        else
        {
            listView.TrySetActive(true);
            txt_tip.gameObject.TrySetActive(false);
            Grid.Data = data.ToArray();
        }
    }

    /// <summary>
    /// 点击大章节父类
    /// </summary>
    void OnClickTab()
    {
        // Collapses the sub-type list of every title row.
        for (int i = 0; i < TitleGrid.ItemRenders.Count; i++)
        {
            (TitleGrid.ItemRenders[i] as ItemAchieveTitleRender_2).ShowSubType = false;
        }
    }

    /// <summary>
    /// 成就比较
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public int AchieveCompare(ConfigAchievementLine a, ConfigAchievementLine b)
    {
        // Returns 1 when a should come before b in OnSelectTab's sort and -1 otherwise; it never
        // returns 0, and two unfinished lines with equal IDs give -1. A reached line beats an
        // unreached one, and between two unreached lines the larger ID wins.
        bool aFinished = AchieveManager_2.m_HighestDic.ContainsKey(a.ID);
        bool bFinished = AchieveManager_2.m_HighestDic.ContainsKey(b.ID);

        int result = 0;
        if (!aFinished && !bFinished)
            result = a.ID > b.ID ? 1 : -1;
        if (aFinished)
        {
            if (bFinished == false)
                result = 1;
            else
            {
                // Both reached: each stored entry holds the furthest stage earned in its chain.
                // The Badge of that stage's config line is compared first, and on a tie the later
                // rewarded_time wins. Example: badges 3 and 2 give 1; equal badges with times 500
                // and 400 also give 1.
                achievement_reward_time ar_a = AchieveManager_2.m_HighestDic[a.ID];
                achievement_reward_time ar_b = AchieveManager_2.m_HighestDic[b.ID];
                ConfigAchievementLine lineA = ConfigManager.GetConfig<ConfigAchievement>().GetLine(ar_a.achievement_id);
                ConfigAchievementLine lineB = ConfigManager.GetConfig<ConfigAchievement>().GetLine(ar_b.achievement_id);
                if (lineA.Badge > lineB.Badge)
                    result = 1;
                else if (lineA.Badge == lineB.Badge)
                {
                    if (ar_a.rewarded_time > ar_b.rewarded_time)
                        result = 1;
                    else result = -1;
                }
                else result = -1;
            }
        }
        else if (bFinished)
            result = -1;
        return result;
    }
    //自己的
    void Toc_player_my_ranks(toc_player_my_ranks toc)
    {
        // Looks for the entry named "achievement" and shows its rank; if the reply holds no such
        // entry, the text becomes "None".
        for (int i = 0; i < toc.ranks.Length; ++i)
        {
            if (toc.ranks[i].name == "achievement")
            {
                txt_rank.text = toc.ranks[i].rank.ToString();
                return;
            }
        }

        txt_rank.text = "None";
    }

    //其他玩家的
    void Toc_player_view_ranks(toc_player_view_ranks toc)
    {
        // Same lookup as Toc_player_my_ranks, for the reply about another player.
        for (int i = 0; i < toc.ranks.Length; ++i)
        {
            if (toc.ranks[i].name == "achievement")
            {
                txt_rank.text = toc.ranks[i].rank.ToString();
                return;
            }
        }

        txt_rank.text = "None";
    }


    /// <summary>
    /// 更新成就奖励
    /// </summary>
    private void UpdateReward()
    {

        int points = AchieveManager.m_achievePoint;
        if (playerId == MainPlayer.playerId)
        {
            points = AchieveManager.m_achievePoint;
        }
        else
        {
            points = AchieveManager_2.m_achievePoint;
        }
        ConfigAchievementLevelLine levelLine = null;

        ConfigAchievementLevel levelConfig = ConfigManager.GetConfig<ConfigAchievementLevel>();

        // Walks the level table in order; each row's AchievementePoint is the number of points
        // needed to pass that level. Points are spent row by row, and the first row that cannot be
        // paid for is the current level, with the remainder shown as progress. Example: with rows
        // of 100, 200 and 300 and 250 points, 150 are left after the first row, 150 < 200, so the
        // second row's ID is shown with "150/200".
        for (int i = 0; i < levelConfig.m_dataArr.Length; ++i)
        {
            if (points >= levelConfig.m_dataArr[i].AchievementePoint)
            {
                points -= levelConfig.m_dataArr[i].AchievementePoint;
            }
            else
            {
                levelLine = levelConfig.m_dataArr[i];
                break;
            }
        }
        // When there are enough points for every row, the last row is shown and the progress is
        // what remains after all rows; for example, 700 points with the rows above give "100/300".
        if (levelLine == null)
        {
            levelLine = levelConfig.m_dataArr[levelConfig.m_dataArr.Length - 1];
        }
        m_txtAchievementlevel.text = levelLine.ID.ToString();
        txt_progress.text = points + "/" + levelLine.AchievementePoint;
    }

    /// <summary>
    /// 请求其他玩家的成就数据
    /// </summary>
    /// <param name="playerId"></param>
    private void ReqInfo(long playerId)
    {
        // Sends both requests for the viewed player: achievement data and reward times.
        AchieveManager_2.RequestAchievement(playerId);
    }
}
