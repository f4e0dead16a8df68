/*
 * Shows an achievement together with its neighbours in the same chain. PanelAchieveDetial takes
 * the selected ConfigAchievementLine from m_params[0] on each show. It collects up to two
 * predecessors through PreAchieve, then the line itself, then successors found by scanning the
 * whole config, and hands the list to a grid. ItemAchieveDetialData draws each entry: name,
 * description, score, sprites, an optional reward-title image, and either a progress count or a
 * claim date taken from AchieveManager's per-player dictionaries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemAchieveDetialData : ItemRender
{
    private static Color AchEvComColor = new Color(0.635f, 0.635f, 0.635f);
    Text m_Name;
    Text m_Time;
    Text m_Score;
    Text m_Des;
    GameObject m_GetImage;
    Image m_Icon;
    Image m_Cup;
    Image m_RewardTitle;
    GameObject m_Arrow;

    UIEffect m_effect;

    public override void Awake()
    {
        m_Name = m_tran.Find("txt_name").GetComponent<Text>();
        m_Time = m_tran.Find("txt_time").GetComponent<Text>();
        m_Icon = m_tran.Find("img_icon").GetComponent<Image>();
        m_Cup = m_tran.Find("img_cup").GetComponent<Image>();
        m_Arrow = m_tran.Find("img_arrow").gameObject;
        m_Score = m_tran.Find("txt_score").GetComponent<Text>();
        m_Des = m_tran.Find("txt_des").GetComponent<Text>();
        m_GetImage = m_tran.Find("txt_time/img_get").gameObject;
        m_RewardTitle = m_tran.Find("txt_rewardTitle").GetComponent<Image>();
    }

    protected override void OnSetData(object data)
    {
        ConfigAchievementLine cfg = data as ConfigAchievementLine;

        m_Name.text = cfg.Name;
        // The config text holds a backslash followed by n as two plain characters, and this turns
        // each such pair into a real line break.
        m_Des.text = cfg.Desc.Replace(@"\n", "\n");
        m_Score.text = "Achievement Score:" + cfg.Point;
        // The arrow is shown only for a stage that has a predecessor, so the first stage of a
        // chain has none.
        ExtendFuncHelper.TrySetActive(m_Arrow, cfg.PreAchieve != 0);
        ExtendFuncHelper.SetSprite(m_Icon, ResourceManager.LoadSprite("Achievement", cfg.Icon));
        ExtendFuncHelper.SetSprite(m_Cup, ResourceManager.LoadSprite("Achievement", "icon_cup_" + cfg.Badge));
        // The GameObject is renamed to the achievement ID, so each row in the hierarchy can be
        // told apart by its ID.
        this.name = cfg.ID.ToString();

        // showTitle stays false when AchieveTitle is zero or the icon config has no matching line.
        // In both cases the image is hidden below, which clears a title left over from an earlier
        // binding of this reused row.
        bool showTitle = false;
        if (cfg.AchieveTitle != 0)
        {
            ConfigAchievementIconLine iconLine = ConfigManager.GetConfig<ConfigAchievementIcon>().GetLine(cfg.AchieveTitle);
            if (iconLine != null)
            {
                showTitle = true;
                ExtendFuncHelper.TrySetActive(m_RewardTitle.gameObject, true);
                ExtendFuncHelper.SetSprite(m_RewardTitle, ResourceManager.LoadSprite("Achievement", iconLine.Name));
                m_RewardTitle.SetNativeSize();
            }
        }
        if (!showTitle)
        {
            ExtendFuncHelper.TrySetActive(m_RewardTitle.gameObject, false);
        }

        // Any effect from the previous data is destroyed each time the row is rebound.
        if (m_effect != null)
        {
            m_effect.Destroy();
            m_effect = null;
        }

        var player = AchieveManager.m_dicAchievement;
        // An achievement the player has no record for shows zero progress, for example "(0/5)"
        // when Count is 5, and its name colour is left unchanged.
        if (!player.ContainsKey(cfg.ID))
        {
            ExtendFuncHelper.TrySetActive(m_GetImage, false);
            m_Time.text = String.Format("({0}/{1})", 0, cfg.Count);
            return;
        }

        m_Name.color = Color.white;
        var state = player[cfg.ID].stat;
        // Every state other than 2 or 3 counts as in progress: with val 3 and Count 5 the text is
        // "(3/5)" and the claimed mark stays hidden.
        if (state != 2 && state != 3)
        {
            m_Time.text = String.Format("({0}/{1})", player[cfg.ID].val, cfg.Count);
            ExtendFuncHelper.TrySetActive(m_GetImage, false);
            return;
        }

        // A missing time entry is logged and the stage shows its progress, as it has no date to
        // show.
        if (!AchieveManager.m_TimeDic.ContainsKey(cfg.ID))
        {
            Logger.Error("ID={0} toc_player_achievement_data 成就已完成,toc_player_achievement_rewarded_time 时间未取到,请检查数据", null);
            m_Time.text = String.Format("({0}/{1})", player[cfg.ID].val, cfg.Count);
            ExtendFuncHelper.TrySetActive(m_GetImage, false);
            return;
        }
        achievement_reward_time rewardTime = AchieveManager.m_TimeDic[cfg.ID];
        ConfigManager.GetConfig<ConfigAchievement>().GetLine(rewardTime.achievement_id);
        DateTime date = TimeUtil.GetTime(rewardTime.rewarded_time);
        // Month and day are printed with no zero padding, so month 4 and day 7 appear as ".4.7"
        // after the year, followed by " get".
        m_Time.text = string.Format("{0}.{1}.{2} get", date.Year, date.Month, date.Day);
        ExtendFuncHelper.TrySetActive(m_GetImage, true);
    }
}

public class PanelAchieveDetial : BasePanel
{
    DataGrid grib;
    public PanelAchieveDetial()
    {
        SetPanelPrefabPath("UI/Achievement/PanelAchieveDetial");
        AddPreLoadRes("UI/Achievement/PanelAchieveDetial", EResType.UI);
        AddPreLoadRes("Atlas/Achievement", EResType.Atlas);
    }

    public override void Init()
    {
        // The render child is passed to the grid as the template for its entries, and every entry
        // is drawn by ItemAchieveDetialData.
        grib = m_tran.Find("content").gameObject.AddComponent<DataGrid>();
        grib.SetItemRender(m_tran.Find("content/render").gameObject, typeof(ItemAchieveDetialData));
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
        // The caller must pass the achievement to show as the first panel parameter. It is read
        // again on every show, so reopening the panel with a different line rebuilds the list.
        ConfigAchievementLine current = m_params[0] as ConfigAchievementLine;
        List<ConfigAchievementLine> chain = new List<ConfigAchievementLine>();
        ConfigManager.GetConfig<ConfigAchievement>().GetSilverAchieve(current.ID);
        ConfigAchievement config = ConfigManager.GetConfig<ConfigAchievement>();

        // Up to two predecessors are placed oldest first so the grid reads grandparent, parent,
        // current.
        if (current.PreAchieve != 0)
        {
            ConfigAchievementLine previous = config.GetLine(current.PreAchieve);
            chain.Add(previous);
            if (previous.PreAchieve != 0)
            {
                chain.Insert(0, config.GetLine(previous.PreAchieve));
            }
        }
        chain.Add(current);

        var all = config.m_dataArr;
        // Successors are found by scanning every config line for one whose PreAchieve is the
        // current ID, because lines only point back to their predecessor.
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i].PreAchieve != current.ID)
                continue;

            ConfigAchievementLine next = all[i];
            chain.Add(next);
            // The count check keeps the list at three once the predecessors are counted in. With
            // one predecessor the list is [previous, current]; the first successor makes three,
            // and the loop stops.
            if (chain.Count == 3)
                break;

            // With no predecessor the list is [current, next] at this point, so the first line
            // pointing to next is added as a third entry, and the inner search stops there.
            for (int j = 0; j < all.Length; j++)
            {
                if (all[j].PreAchieve == next.ID)
                {
                    chain.Add(all[j]);
                    break;
                }
            }
        }

        // Any count other than three is logged with the current ID, but the grid is still filled
        // with whatever was collected.
        if (chain.Count != 3)
        {
            Logger.Error("成就配置不是三个,检查配置:ID=" + current.ID, null);
        }
        grib.Data = chain.ToArray();
    }

    public override void Update()
    {
    }
}
