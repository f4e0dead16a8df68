/*
 * Defines the action strings and drop-list entries for friend rows, plus a small component that
 * attaches arbitrary data to a UI object. FriendDropST holds each action name, which serves as
 * both the subtype and the visible label. FriendDropTypes wraps each name in an ItemDropInfo, and
 * the friend row builds its per-tag action lists from one instance of it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds an object array on a GameObject; the friend row stores a single action string here so one
/// shared click handler can tell its buttons apart.
/// </summary>
public class DataRecord : MonoBehaviour
{
    public object[] data;
}

/// <summary>
/// The friend row's button setup compares these values literally, so changing one string also
/// changes which branch it reaches.
/// </summary>
public class FriendDropST
{
    public const string Del = "Delete";
    public const string LookUp = "View";
    public const string Follow = "Follow";
    public const string View = "Observe";
    public const string Defriend = "Block";
    public const string Chat = "PM";
    public const string Ignore = "Ignore";
    public const string Agree = "Accept";
    public const string Add = "Add";
    public const string Remove = "Remove";
    public const string Invite = "Corps";
    public const string GetMaster = "Take as a tutor";
    public const string GetApprentice = "Take as an apprentice";
}
/// <summary>
/// Every instance creates new ItemDropInfo objects whose subtype and label are the same string.
/// </summary>
public class FriendDropTypes
{
    public ItemDropInfo Del = new ItemDropInfo()
    { subtype = FriendDropST.Del, label = FriendDropST.Del };
    public ItemDropInfo LookUp = new ItemDropInfo()
    { subtype = FriendDropST.LookUp, label = FriendDropST.LookUp };
    public ItemDropInfo Follow = new ItemDropInfo()
    { subtype = FriendDropST.Follow, label = FriendDropST.Follow };
    public ItemDropInfo Defriend = new ItemDropInfo()
    { subtype = FriendDropST.Defriend, label = FriendDropST.Defriend };
    public ItemDropInfo Chat = new ItemDropInfo()
    { subtype = FriendDropST.Chat, label = FriendDropST.Chat };
    public ItemDropInfo Ignore = new ItemDropInfo()
    { subtype = FriendDropST.Ignore, label = FriendDropST.Ignore };
    public ItemDropInfo Agree = new ItemDropInfo()
    { subtype = FriendDropST.Agree, label = FriendDropST.Agree };
    public ItemDropInfo Add = new ItemDropInfo()
    { subtype = FriendDropST.Add, label = FriendDropST.Add };
    public ItemDropInfo Remove = new ItemDropInfo()
    { subtype = FriendDropST.Remove, label = FriendDropST.Remove };
    public ItemDropInfo Invite = new ItemDropInfo()
    { subtype = FriendDropST.Invite, label = FriendDropST.Invite };
    public ItemDropInfo GetMaster = new ItemDropInfo()
    { subtype = FriendDropST.GetMaster, label = FriendDropST.GetMaster };
    public ItemDropInfo GetApprentice = new ItemDropInfo()
    { subtype = FriendDropST.GetApprentice, label = FriendDropST.GetApprentice };
    public ItemDropInfo View = new ItemDropInfo()
    { subtype = "Observe", label = "Observe" };
}
