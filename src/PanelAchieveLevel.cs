/*
 * Lists every achievement level with its reward items and a status word. PanelAchieveLevel binds
 * the whole ConfigAchievementLevel array to a scroll grid on each show. ItemAchieveLevelRender
 * fills in one row: description, ID, a nested grid of the reward's items, and "Claimed", "Ongoing"
 * or "Undone". The status is worked out from AchieveManager's point total and its set of claimed
 * level IDs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemAchieveLevelRender:ItemRender
{
    DataGrid m_grid;
    Text m_Des;
    Text m_Point;
    Image m_ToggleBg;
    Text m_Level;
    public override void Awake()
    {
        m_Des = m_tran.Find("txt_des").GetComponent<Text>();
        m_ToggleBg = m_tran.Find("img_icon").GetComponent<Image>();
        m_Point = m_tran.Find("img_icon/txtLevel").GetComponent<Text>();
        m_grid = m_tran.Find("content").gameObject.AddComponent<DataGrid>();
        // Each row has its own nested grid, which draws the reward's item list through
        // ItemBagCell.
        m_grid.SetItemRender(m_tran.Find("content/render").gameObject, typeof (ItemBagCell));
        m_Level = m_tran.Find("txt_progress").GetComponent<Text>();
    }
    protected override void OnSetData(object data)
    {
        var line= data as ConfigAchievementLevelLine;
        m_Des.text = line.Des;
        m_grid.Data = ConfigManager.GetConfig<ConfigReward>().GetLine(line.RewardID).ItemList;
        // The badge text shows the level's ID rather than its point threshold.
        m_Point.text = line.ID.ToString();
       if (AchieveManager.m_levelRewarded.Contains(line.ID))//奖励已领取
       {
           m_Level.text = "Claimed";
       }
       else
       {
           int point = AchieveManager.m_achievePoint;
           ConfigAchievementLevelLine nextAchievementline=null;//获取下一个配置型数据
           ConfigAchievementLevelLine curAchievementline = null;//获取当前可领取的配置型数据
           var config = ConfigManager.GetConfig<ConfigAchievementLevel>();
           // The scan walks the levels in array order. It keeps the last unclaimed level whose
           // threshold is within the player's points as curAchievementline and stops at the first
           // level above them, so levels after that one are not checked.
           for (int i = 0; i < config.m_dataArr.Length; i++)
           {
               if (config.m_dataArr[i].AchievementePoint<= point)
               {           
                   if (!AchieveManager.m_levelRewarded.Contains(config.m_dataArr[i].ID))
                   {
                       curAchievementline = config.m_dataArr[i];
                   }               
               }
               else
               {
                   nextAchievementline = config.m_dataArr[i];
                   break;
               }
           }
           if (nextAchievementline == null)//数据为空说明已满级
           {
             nextAchievementline=config.m_dataArr[config.m_dataArr.Length - 1];
           }
           if (curAchievementline != null)
           {
               // Example: with 250 points and unclaimed levels 1, 2 and 3 at 100, 200 and 300, cur
               // becomes level 2 and the scan stops at level 3. Rows 1 and 2 read "Ongoing" and
               // row 3 reads "Undone".
               if (line.ID <= curAchievementline.ID)
               {
                   m_Level.text = "Ongoing";
               }
               else
               {
                   m_Level.text = "Undone";
               }
           }
           else
           {
               // When no reached level is still unclaimed, every row that is not already claimed
               // reads "Undone".
               m_Level.text = "Undone";
           }
       }
    }
}
public class PanelAchieveLevel:BasePanel
{
    DataGrid grid;
    Image render;
    public PanelAchieveLevel()
    {
        SetPanelPrefabPath("UI/Achievement/PanelAchieveLevel");
        AddPreLoadRes("UI/Achievement/PanelAchieveLevel", EResType.UI);
        AddPreLoadRes("Atlas/Achievement", EResType.Atlas);
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
    }

    public override void Init()
    {
        render = m_tran.Find("ScrollDataGrid/content/render").GetComponent<Image>();
        grid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        // The render child under ScrollDataGrid/content is the template for each level row.
        grid.SetItemRender(m_tran.Find("ScrollDataGrid/content/render").gameObject, typeof (ItemAchieveLevelRender));
    }
    public override void InitEvent()
    {
         UGUIClickHandler.Get(m_tran.Find("close")).onPointerClick+=closeClick;
    }

    void closeClick(GameObject target, PointerEventData eventData)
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
        // The full level config array is rebound every time the panel is shown, so each row's
        // status is worked out again from the current points and claimed set.
        grid.Data = ConfigManager.GetConfig<ConfigAchievementLevel>().m_dataArr;
    }

    public override void Update()
    {
        
    }
}
