/*
 * Shows the player's own saved battle recordings in five fixed slots. Init clones a hidden
 * template five times and numbers the slots. Each refresh merges PlayOfTheGame and HighLights
 * records and sorts them newest first. It then marks slots as empty or locked by VIP level and
 * fills the unlocked slots with records in order. Each ItemVideo keeps its record so its playback
 * button can start it through BattleRecordManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelMineWatch : BasePanel
{
  private const int MAX_CNT = 5;
  public const int LIMIT_VIP = 3;
  private const int LIMIT_INDEX = 3;
  List<ItemVideo> m_items;

  public PanelMineWatch()
  {
    SetPanelPrefabPath("WatchPanelGroup/MinePanel");
    //加载其它资源
    AddPreLoadRes("Atlas/MapIcon", EResType.Atlas);
    AddPreLoadRes("Atlas/Role", EResType.Atlas);
  }
  public override void Init()
  {
    m_items = new List<ItemVideo>();
    var tpl = m_tran.Find("ScrollDataGrid/content/item_tpl");
    tpl.gameObject.SetActive(false);
    // i runs from 1 to MAX_CNT because it is also the rank number shown on the slot; the matching
    // m_items index is i - 1.
    for (int i = 1; i <= MAX_CNT; i++)
    {
      GameObject obj = GameObject.Instantiate(tpl.gameObject);
      obj.SetActive(true);
      // worldPositionStays true keeps the clone's world placement, and its scale is reset to one
      // afterwards.
      obj.transform.SetParent(tpl.parent, true);
      obj.transform.localScale = Vector3.one;
      RectTransform rectTran = obj.GetComponent<RectTransform>();
      rectTran.localScale = Vector3.one;
      ItemVideo itemVideo = new ItemVideo();
      itemVideo.init(obj.transform);

      itemVideo.setRank(i);
      m_items.Add(itemVideo);
    }
  }

  public override void InitEvent()
  {
  }

  public override void OnShow()
  {
    refresh();
  }

  public override void OnHide()
  {
    PanelRaise.cache_fight_end_settle = null;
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

  public void refresh()
  {
    List<BattleRecordInfo> records = new List<BattleRecordInfo>();
    BattleRecordInfo[] fightRecords = BattleRecordManager.singleton.GetRecords(BattleRecordEnum.PlayOfTheGame);
    BattleRecordInfo[] otherRecords = BattleRecordManager.singleton.GetRecords(BattleRecordEnum.HighLights);
    if(fightRecords != null && fightRecords.Length > 0)
      records.AddRange(fightRecords);
    if(otherRecords != null && otherRecords.Length > 0)
      records.AddRange(otherRecords);

    // Sorts descending by time: for a.time 100 and b.time 200 the comparison returns 100, so b
    // comes first.
    records.Sort((BattleRecordInfo a, BattleRecordInfo b) => { return b.time - a.time; });

    int last_unlock_index = 0;

    // Slots 0 to 2 are always open, and slots 3 and 4 open at VIP level 3 or above. So
    // last_unlock_index ends as 2 below VIP 3 and as 4 otherwise.
    for (int i = 0; i < 5; i++)
    {
      /// 前3个无需VIP直接解锁
      if (i < 3)
      {
        // setEmpty hides both the record and lock layers. setData below reveals the record layer
        // only for slots that receive a record.
        m_items[i].setEmpty();
        last_unlock_index = i;
        continue;
      }
      else
      {
        /// 需要VIP3解锁的
        if (PlayerSystem.roleData.vip_level >= 3)
        {
          last_unlock_index = i;
          m_items[i].setEmpty();
        }
        else
        {
          m_items[i].setLock();
          continue;
        }
      }
    }

    // Fills open slots from the newest record down and stops when records run out, so leftover
    // open slots stay empty. For example, VIP 1 with 7 records shows only the three newest.
    for(int i = 0; i <= last_unlock_index; i ++)
    {
      if (i >= records.Count)
        return;

      m_items[i].setData(records[i], i);
    }
  }

  /// <summary>
  /// View wrapper for one slot. The unlock layer shows a record and the lock layer shows the VIP
  /// tip; setEmpty, setLock and setData switch between them.
  /// </summary>
  public class ItemVideo
  {
    private Transform m_tran;
    private Transform m_unlock;
    private Transform m_lock;

    private Image head_icon;
    private Image map_icon;
    private Text txt_time;
    private Transform btn_playBack;
    private Text txt_lock_tip;
    private Image m_num1;
    private Text txt_mapName;

    BattleRecordInfo m_data;
    private int m_index;

    public void init(Transform tran)
    {
      m_tran = tran;
      m_unlock = m_tran.Find("unlock");
      m_lock = m_tran.Find("lock");
      head_icon = m_unlock.Find("head_icon").GetComponent<Image>();
      map_icon = m_unlock.Find("map_icon").GetComponent<Image>();
      txt_time = m_unlock.Find("txt_time").GetComponent<Text>();
      btn_playBack = m_unlock.Find("btn_playBack");
      txt_mapName = m_unlock.Find("txt_mapName").GetComponent<Text>();
      txt_lock_tip = m_lock.Find("txt_tip").GetComponent<Text>();
      m_num1 = m_tran.Find("NumList/Num1").GetComponent<Image>();

      // The lambda ignores the event arguments, so playback always uses the record set by the
      // latest setData.
      UGUIClickHandler.Get(btn_playBack.gameObject).onClick = (g, e) => { click_btn_playBack(); };
    }
    private void click_btn_playBack()
    {
      // Slots that never received data ignore the click.
      if (m_data == null)
      {
        return;
      }
      BattleRecordManager.singleton.StartPlay(m_data);
    }

    public void setData(BattleRecordInfo data, int index)
    {
      m_data = data;
      m_index = index;
      m_unlock.gameObject.SetActive(true);
      // A missing hero or map config entry is logged and leaves the previous icon and name in
      // place, while the time text is still updated.
      var heroLine = ConfigManager.GetConfig<ConfigHero>().GetLine(data.heroCfgId);
      var mapLine = ConfigManager.GetConfig<ConfigMapList>().GetLine(data.mapId.ToString());
      if(heroLine != null)
      {
        ExtendFuncHelper.SetSprite(head_icon, ResourceManager.LoadSprite("Role", heroLine.Icon));
      }
      else
      {
        Logger.Error("ConfigHero 找不到ID=" + data.heroCfgId);
      }

      if(mapLine != null)
      {
        txt_mapName.text = mapLine.MapName;
        ExtendFuncHelper.SetSprite(map_icon, ResourceManager.LoadSprite("MapIcon", mapLine.Icon));
      }
      else
      {
        Logger.Error("ConfigMapList 找不到MapId=" + data.mapId);
      }

      txt_time.text = GetTimeStr(data.time);
    }

    public void setEmpty()
    {
      m_unlock.gameObject.SetActive(false);
      m_lock.gameObject.SetActive(false);
    }

    public void setLock()
    {
      m_unlock.gameObject.SetActive(false);
      m_lock.gameObject.SetActive(true);
      txt_lock_tip.text = string.Format("Unlock at Noble {0}", PanelMineWatch.LIMIT_VIP);
    }

    public void setRank(int index)
    {
      // Ranks 1 to 3 use the G variant from the Common2 atlas, e.g. 2 gives sprite rankG2 and 4
      // gives rank4.
      ExtendFuncHelper.SetSprite(m_num1, ResourceManager.LoadSprite("Common2", "rank" + (index <= 3 ? "G" : "") + index));
    }

    static string[] dayArr = new string[]
    {
      "Today",
      "Yesterday",
      "2 days ago",
      "3 days ago",
      "4 days ago",
      "5 days ago",
    };
    /// <summary>
    /// Compares calendar dates, not elapsed hours. A recording from late yesterday viewed just
    /// after midnight gives diff 1, "Yesterday". Differences of 0 to 5 days map into dayArr; older
    /// or future times fall back to a zero-padded month-day string.
    /// </summary>
    private string GetTimeStr(int time)
    {
      string timeStr = "";
      DateTime videoTime = TimeUtil.GetTime(time);
      DateTime nowTime = TimeUtil.GetNowTime();
      int diff = (nowTime.Date - videoTime.Date).Days;
      if (diff < dayArr.Length && diff >= 0)
      {
        timeStr = dayArr[diff];
      }
      else
      {
        timeStr = videoTime.Month.ToString("00") + "-" + videoTime.Day.ToString("00");
      }

      return timeStr;
    }
  }

  public class ItemData
  {
    public int videoId;
    public int mapId;
    public int recoreTime;
    public int limit_vip;
  }
}
