/*
 * Lists the friends who are currently in a fight, so their matches can be watched. On show it
 * draws the cached FriendModel list straight away and asks for a fresh one. After that, the
 * ui_watch_friend_change event triggers a redraw, but only while the friend tab is selected. Each
 * redraw wraps the friend data, drops anyone not in FRIEND_STATE.INFIGHT and shows a tip when
 * nobody is left.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class PanelFriendWatch : BasePanel
{
  DataGrid m_datagrid;
  GameObject m_txtTip;

  public PanelFriendWatch()
  {
    SetPanelPrefabPath("WatchPanelGroup/FriendPanel");
    //加载其它资源
    AddPreLoadRes("Atlas/Common2", EResType.Atlas);
    AddPreLoadRes("Atlas/RoleIcon", EResType.Atlas);
  }

  public override void Init()
  {
    m_txtTip = m_tran.Find("txtTip").gameObject;
    m_datagrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
    m_datagrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/line_tpl").gameObject, typeof(ItemFriendWatch));
    m_datagrid.autoSelectFirst = false;
    m_datagrid.useLoopItems = true;
  }

  public override void InitEvent()
  {
    AddEventListener("ui_watch_friend_change", UpdateFriendWatchList);
  }

  public override void OnShow()
  {
    // A copy is passed because FilterList clears and refills the list it is given.
    FlushFriendWatchList(new List<p_friend_data>(FriendModel.m_friendList));
    FriendModel.RequestFriendList(true);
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

  /// <summary>
  /// Type 0 marks entries as styled (m_isStyle true); any other type turns styling off, and the
  /// type is always stored in m_des. The tip is hidden first and shown again only for an empty
  /// result.
  /// </summary>
  void FlushFriendWatchList(List<p_friend_data> dataList, int type = 0)
  {
    ExtendFuncHelper.TrySetActive(m_txtTip, false);
    bool isFirst = true;
    if (type != 0)
      isFirst = false;

    List<FriendInfo> showList = new List<FriendInfo>();
    for (int i = 0; i < dataList.Count; i++)
    {
      FriendInfo friend = new FriendInfo();
      friend.m_data = dataList[i];
      friend.m_isStyle = isFirst;
      friend.m_des = type;
      friend.tags = FriendTagsType.Friend;

      showList.Add(friend);
    }

    FilterList(showList);

    if (showList.Count != 0)
    {
      m_datagrid.Data = showList.ToArray();
    }
    else
    {
      m_datagrid.Data = new object[0];
      ExtendFuncHelper.TrySetActive(m_txtTip, true);
    }
  }

   /// <summary>
   /// Filters in place and keeps the original order, so the caller's own list ends up holding only
   /// in-fight friends.
   /// </summary>
   void FilterList(List<FriendInfo> list)
  {
    List<FriendInfo> watchable = new List<FriendInfo>();
    for (int i = 0; i < list.Count; i++)
    {
      if (FriendModel.GetState(list[i].m_data) == FRIEND_STATE.INFIGHT)
        watchable.Add(list[i]);
    }

    list.Clear();
    for (int i = 0; i < watchable.Count; i++)
    {
      list.Add(watchable[i]);
    }
  }

  void UpdateFriendWatchList()
  {
    if (PanelPlayBack.m_friendTab.isOn)
    {
      FlushFriendWatchList(new List<p_friend_data>(FriendModel.m_friendList));
    }
  }
}
