/*
 * Shows videos of ladder_fight matches for one score range at a time, letting the player step
 * between the ranges given by the score-title config. Each range's list arrives in pages:
 * Toc_video_history_list gathers the pages into m_videoList and asks for the next page until
 * total_page is reached. It then caches the full list in m_allVideoDic under the range key and
 * fills the grid. Cached ranges are drawn at once and re-requested at most once a minute, while
 * uncached ranges are always requested. Most state is static so the static response handler can
 * reach the grid and caches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class PanelBattleWatch : BasePanel
{
  /// <summary>
  /// Holds the pages of the response in flight. Page 1 replaces it with a new list and later pages
  /// append, so a list already stored in m_allVideoDic is not touched by the next fetch.
  /// </summary>
  static List<p_video_history> m_videoList = new List<p_video_history>();
  /// level:videos
  static Dictionary<string, List<p_video_history>> m_allVideoDic = new Dictionary<string, List<p_video_history>>();
  /// level:上次发送请求的时间
  static Dictionary<string, float> m_lastTosTimeDic = new Dictionary<string, float>();

  /// <summary>
  /// Range values from the config. The first and last entries bound paging, and the last is the
  /// starting range.
  /// </summary>
  private List<int> m_title;
  private int m_selectedRange;
  public const string LADDER_FIGHT = "ladder_fight";

  Text m_viewText;
  Button m_btnPre;
  Button m_btnNext;
  /// <summary>
  /// Static so the static response handler and FlushBattleWatchList can fill it. It is only valid
  /// after Init has run.
  /// </summary>
  static DataGrid m_datagrid;

  /// <summary>
  /// Cleared when a first page announces further pages, so the page-1 branch does not cache or show
  /// a partial list.
  /// </summary>
  static bool isDataComplete = true;

  public PanelBattleWatch()
  {
    SetPanelPrefabPath("WatchPanelGroup/BattlePanel");
    //加载其它资源
    AddPreLoadRes("Atlas/Common2", EResType.Atlas);
    AddPreLoadRes("Atlas/RoleIcon", EResType.Atlas);
    AddPreLoadRes("Atlas/MapIcon", EResType.Atlas);
  }

  public override void Init()
  {
    m_viewText = m_tran.Find("bg/Text").GetComponent<Text>();
    m_btnPre = m_tran.Find("bg/btnPre").GetComponent<Button>();
    m_btnNext = m_tran.Find("bg/btnNext").GetComponent<Button>();
    m_datagrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
    m_datagrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/item_tpl").gameObject, typeof(ItemBattleWatch));
    m_datagrid.autoSelectFirst = false;
    m_datagrid.useLoopItems = true;

    m_title = ConfigManager.GetConfig<ConfigScoreTitle>().GetPrefixTitle();
    m_selectedRange = m_title[m_title.Count - 1];
  }

  public override void InitEvent()
  {
    UGUIClickHandler.Get(m_btnPre.gameObject).onClick = OnBtnPrePage;
    UGUIClickHandler.Get(m_btnNext.gameObject).onClick = OnBtnNextPage;
  }

  public override void OnShow()
  {
    // The range value as a string is the key for both m_allVideoDic and m_lastTosTimeDic.
    string key = m_selectedRange.ToString();

    if (m_allVideoDic.ContainsKey(key))
    {
      // Draws the cached videos immediately. The unforced request below refreshes them only if the
      // last send for this range was 60 seconds or more ago.
      FlushBattleWatchList(m_allVideoDic[key]);
      /// 请求更新

      RequestVideoList(m_selectedRange);
      Logger.Warning("已有数据");
    }
    else
    {
      RequestVideoList(m_selectedRange, true);
      Logger.Warning("尚未包含数据");
    }

    m_viewText.text = ConfigManager.GetConfig<ConfigScoreTitle>().GetRangeName(m_selectedRange);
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

  void OnBtnPrePage(GameObject target, PointerEventData eventData)
  {
    // At the lowest range the click only clamps and returns, leaving the grid and label unchanged.
    // Otherwise the range moves down by one, e.g. range 3 becomes 2.
    if (m_selectedRange <= m_title[0])
    {
      m_selectedRange = m_title[0];
      return;
    }

    m_selectedRange--;
    // Empties the grid first so the old range's videos don't stay visible while an uncached range
    // is loading.
    m_datagrid.Data = new object[0];
    
    string key = m_selectedRange.ToString();

    if (m_allVideoDic.ContainsKey(key))
    {
      FlushBattleWatchList(m_allVideoDic[key]);
      /// 请求更新

      RequestVideoList(m_selectedRange);
      Logger.Warning("已有数据");
    }
    else
    {
      RequestVideoList(m_selectedRange, true);
      Logger.Warning("尚未包含数据");
    }

    m_viewText.text = ConfigManager.GetConfig<ConfigScoreTitle>().GetRangeName(m_selectedRange);
  }

  void OnBtnNextPage(GameObject target, PointerEventData eventData)
  {
    // Mirrors the previous-page check: at the highest range the click does nothing but clamp.
    if(m_selectedRange >= m_title[m_title.Count - 1])
    {
      m_selectedRange = m_title[m_title.Count - 1];
      return;
    }

    m_selectedRange ++;
    m_datagrid.Data = new object[0];

    string key = m_selectedRange.ToString();

    if (m_allVideoDic.ContainsKey(key))
    {
      FlushBattleWatchList(m_allVideoDic[key]);
      /// 请求更新

      RequestVideoList(m_selectedRange);
      Logger.Warning("已有数据");
    }
    else
    {
      RequestVideoList(m_selectedRange, true);
      Logger.Warning("尚未包含数据");
    }

    m_viewText.text = ConfigManager.GetConfig<ConfigScoreTitle>().GetRangeName(m_selectedRange);
  }

  /// 强制请求、每次主动请求之间至少相隔1分钟
  static void RequestVideoList(int levelValue, bool force = false)
  {
    string key = levelValue.ToString();

    if(m_lastTosTimeDic.ContainsKey(key))
    {
      Logger.Error(key + ": " + m_lastTosTimeDic[key]);
    }

    // With the 60 s cooldown, a send at Time.time 100 blocks an unforced call at 130 (30 < 60) but
    // allows one at 160. Forced sends also reset the timestamp.
    if (force || IsNeedRequestTos(key, 60f))
    {
      m_lastTosTimeDic[key] = Time.time;
      Logger.Warning("[tos_video_history_list]:发送协议");
      NetClient.Send(new tos_video_history_list()
      {
        game_mode = LADDER_FIGHT,
        level = levelValue,
        page = 1,

      });
    }
  }

  /// <summary>
  /// Returns true for a key never sent before. Otherwise it compares the game time elapsed since
  /// the last send with cd, so cd 0 always allows a send.
  /// </summary>
  static bool IsNeedRequestTos(string key, float cd = 0.0f)
  {
    if (!m_lastTosTimeDic.ContainsKey(key))
      return true;

    return (Time.time - m_lastTosTimeDic[key]) >= cd;
  }

  /// <summary>
  /// Handles each response page. Follow-up pages are requested with the game mode and level echoed
  /// from the response, so the chain continues without reading any panel state.
  /// </summary>
  static void Toc_video_history_list(toc_video_history_list toc)
  {
    Logger.Warning("[Toc_video_history_list]:接受协议");

    ///  因为数据量比较大 所以需要分协议接受
    if (toc.page == 1)
    {
      isDataComplete = true;
      m_videoList = new List<p_video_history>(toc.list);
      // More pages are pending, so the data is marked incomplete and page 2 is requested. Display
      // waits for the last page.
      if (toc.page < toc.total_page)
      {
        isDataComplete = false;
        NetClient.Send(new tos_video_history_list()
        {
          game_mode = toc.game_mode,
          level = toc.level,
          page = toc.page + 1,

        });
      }
      // Only a single-page result reaches this point complete. It is cached and shown only while
      // the battle tab is on, so results that finish with the tab off are neither cached nor
      // drawn.
      if (isDataComplete && PanelPlayBack.m_battleTab.isOn)
      {
        m_allVideoDic[toc.level.ToString()] = m_videoList;
        FlushBattleWatchList(new List<p_video_history>(m_videoList));
        return;
      }
    }
    else
    {
      // Later pages append in arrival order, and the list is complete once page reaches
      // total_page.
      m_videoList.AddRange(toc.list);

      if (toc.page >= toc.total_page)
      {
        /// 数据接受完了
        if (PanelPlayBack.m_battleTab.isOn)
        {
          m_allVideoDic[toc.level.ToString()] = m_videoList;
          FlushBattleWatchList(new List<p_video_history>(m_videoList));
          return;
        }
      }
      else
      {
        /// 数据没有接受完
        NetClient.Send(new tos_video_history_list()
        {
          game_mode = toc.game_mode,
          level = toc.level,
          page = toc.page + 1,

        });
      }
    }
  }

  /// <summary>
  /// Wraps each record in a VideoInfo for the item renderer. An empty input leaves the grid holding
  /// an empty array.
  /// </summary>
  static void FlushBattleWatchList(List<p_video_history> videoList)
  {
    m_datagrid.Data = new object[0];

    List<VideoInfo> showList = new List<VideoInfo>();
    for (int i = 0; i < videoList.Count; i++)
    {
      VideoInfo battleWatchInfo = new VideoInfo();
      battleWatchInfo.m_data = videoList[i];

      showList.Add(battleWatchInfo);
    }

    if (showList.Count != 0)
    {
      m_datagrid.Data = showList.ToArray();
    }
    else
    {
      m_datagrid.Data = new object[0];
    }
  }
}
