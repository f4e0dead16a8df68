/*
 * Keeps the client's copy of the current room in one static toc_room_info and applies server room
 * messages to it. The handlers either replace the whole snapshot or patch its players, referees
 * and spectators arrays and its leader, rule and map fields. They then re-render the room panel,
 * and in some cases the spectator view, if open. InRoom is true only while a snapshot is held; the
 * lookups and patching handlers read the arrays directly and rely on a snapshot having arrived
 * first.
 */
using System.Collections.Generic;

public class RoomModel
{
    internal static toc_room_info toc;

    internal static toc_room_info RoomInfo
    {
        get { return toc; }
    }

    public static bool InRoom
    {
        get { return toc != null; }
    }
    
    /// <summary>
    /// A full snapshot replaces the stored one. The room panel is shown if closed, or re-rendered
    /// through OnShow if already open. The spectator view is re-rendered only when it is open.
    /// </summary>
    static void Toc_room_info(toc_room_info toc)
    {
        RoomModel.toc = toc;
        if(!UIManager.IsOpen<PanelPersonRoom>())
            UIManager.ShowPanel<PanelPersonRoom>();
        else
            UIManager.GetPanel<PanelPersonRoom>().OnShow();
        if(UIManager.IsOpen<PanelGuanZhongView>())
        {
            UIManager.GetPanel<PanelGuanZhongView>().OnShow();
        }
    }

    /// <summary>
    /// Searches only the players array for the local player's id. A null result means the local
    /// player is not a player in this room, even if they are a referee or spectator.
    /// </summary>
    internal static p_player_info Player()
    {
        for(int i = 0;i < toc.players.Length;i++)
        {
            if (toc.players[i].player_id == Globals.Instance.Player.Id)
                return toc.players[i];
        }
        return null;
    }

    internal static p_player_info GetReferee()
    {
        for (int i = 0; i < toc.referees.Length; i++)
        {
            if (toc.referees[i].player_id == Globals.Instance.Player.Id)
                return toc.referees[i];
        }
        return null;
    }

    internal static p_player_info GetSpectator()
    {
        for (int i = 0; i < toc.spectators.Length; i++)
        {
            if (toc.spectators[i].player_id == Globals.Instance.Player.Id)
                return toc.spectators[i];
        }
        return null;
    }

    /// <summary>
    /// Checks players, then referees, then spectators, and returns the first entry whose id
    /// matches; it returns null if none does.
    /// </summary>
    internal static p_player_info FindPlayer(long id)
    {
        for (int i = 0; i < toc.players.Length; i++)
        {
            if (toc.players[i].player_id == id)
                return toc.players[i];
        }

        for (int i = 0; i < toc.referees.Length; i++)
        {
            if (toc.referees[i].player_id == id)
                return toc.referees[i];
        }

        for (int i = 0; i < toc.spectators.Length; i++)
        {
            if (toc.spectators[i].player_id == id)
                return toc.spectators[i];
        }
        
        return null;
    }

    static void Toc_room_join_player(toc_room_join_player toc)
    {
        // Arrays have a fixed size, so the newcomer is added by copying into a list and writing
        // back a new array. No check is made for an id that is already present.
        List<p_player_info> players = new List<p_player_info>(RoomModel.toc.players);
        players.Add(toc.player);
        RoomModel.toc.players = players.ToArray();
        if (UIManager.IsOpen<PanelPersonRoom>())
            UIManager.GetPanel<PanelPersonRoom>().OnShow();
    }
    static void Toc_room_join_referee(toc_room_join_referee toc)
    {
        List<p_player_info> referees = new List<p_player_info>(RoomModel.toc.referees);
        referees.Add(toc.player);
        RoomModel.toc.referees = referees.ToArray();
        if (UIManager.IsOpen<PanelPersonRoom>())
            UIManager.GetPanel<PanelPersonRoom>().OnShow();
    }

    static void Toc_room_join_spectator(toc_room_join_spectator toc)
    {
        List<p_player_info> spectators = new List<p_player_info>(RoomModel.toc.spectators);
        spectators.Add(toc.player);
        RoomModel.toc.spectators = spectators.ToArray();
        if (UIManager.IsOpen<PanelPersonRoom>())
            UIManager.GetPanel<PanelPersonRoom>().OnShow();    
    }
    static void Toc_room_leave_room(toc_room_leave_room toc)
    {
        // When the local player is the one leaving, the snapshot is dropped, so InRoom turns
        // false. A tip shows whether the reason was "kicked", and the main panel is shown.
        if(toc.player == Globals.Instance.Player.Id)
        {
            RoomModel.toc = null;
            if(toc.reason == "kicked")
                TipsManager.Instance.showTips("You have been kicked out of the room");
            else 
                TipsManager.Instance.showTips("You already left the room");
            UIManager.ShowPanel<PanelMain2>();
            if(UIManager.IsOpen<PanelGuanZhongView>())
            {
                UIManager.HidePanel<PanelGuanZhongView>();
            }
            return;
        }
        // For anyone else, the id is looked up in players, then referees, then spectators. The
        // first match is removed and announced by name, and the handler returns. An id found in no
        // list changes nothing.
        List<p_player_info> players = new List<p_player_info>(RoomModel.toc.players);
        for (int i = 0; i < RoomModel.toc.players.Length; i++)
        {
            if (RoomModel.toc.players[i].player_id == toc.player)
            {
                TipsManager.Instance.showTips(string.Format("{0} left the room", RoomModel.toc.players[i].name));
                players.Remove(RoomModel.toc.players[i]);
                RoomModel.toc.players = players.ToArray();
                if (UIManager.IsOpen<PanelPersonRoom>())
                    UIManager.GetPanel<PanelPersonRoom>().OnShow();
                return;
            }
        }
        
        List<p_player_info> referees = new List<p_player_info>(RoomModel.toc.referees);
        for (int i = 0; i < RoomModel.toc.referees.Length; i++)
        {
            if (RoomModel.toc.referees[i].player_id == toc.player)
            {
                TipsManager.Instance.showTips(string.Format("{0} left the room", RoomModel.toc.referees[i].name));
                referees.Remove(RoomModel.toc.referees[i]);
                RoomModel.toc.referees = referees.ToArray();
                if (UIManager.IsOpen<PanelPersonRoom>())
                    UIManager.GetPanel<PanelPersonRoom>().OnShow();
                return;
            }
        }

        List<p_player_info> spectators = new List<p_player_info>(RoomModel.toc.spectators);
        for (int i = 0; i < RoomModel.toc.spectators.Length; i++)
        {
            if (RoomModel.toc.spectators[i].player_id == toc.player)
            {
                TipsManager.Instance.showTips(string.Format("{0} left the room", RoomModel.toc.spectators[i].name));
                spectators.Remove(RoomModel.toc.spectators[i]);
                RoomModel.toc.spectators = spectators.ToArray();
                if (UIManager.IsOpen<PanelPersonRoom>())
                    UIManager.GetPanel<PanelPersonRoom>().OnShow();
                // Only a departing spectator also re-renders the spectator view.
                if(UIManager.IsOpen<PanelGuanZhongView>())
                {
                    UIManager.GetPanel<PanelGuanZhongView>().OnShow();
                }
                return;
            }
        }
    }

    static void Toc_room_leader(toc_room_leader toc)
    {
        RoomModel.toc.leader = toc.leader;
        if (UIManager.IsOpen<PanelPersonRoom>())
            UIManager.GetPanel<PanelPersonRoom>().OnShow();
    }

    static void Toc_room_invite(toc_room_invite toc)
    {
        // This handler ignores invites that arrive during battle.
        if(!UIManager.IsBattle())
            UIManager.PopPanel<PanelRoomInvite>(new object[] { toc }, true);
    }

    static void Toc_room_refuse_invite(toc_room_refuse_invite toc)
    {
        TipsManager.Instance.showTips(string.Format("<color=#ffff00>{0}</color> rejected your invitation",toc.player.name));
    }

    static void Toc_room_start_game(toc_room_start_game toc)
    {

    }

    static void Toc_room_change_identity(toc_room_change_identity toc)
    {
        //通知自己数据已变，重新拉取房间数据
        NetClient.Send(new tos_room_info());
    }

    static void Toc_room_change_side(toc_room_change_side toc)
    {
        // Every entry with the changed player's id is replaced by the received record, so its side
        // and other fields come from the server.
        for (int i = 0; i < RoomModel.toc.players.Length; i++)
        {
            if (RoomModel.toc.players[i].player_id == toc.player.player_id)
            {
                RoomModel.toc.players[i] = toc.player;
            }
        }
        if (UIManager.IsOpen<PanelPersonRoom>())
            UIManager.GetPanel<PanelPersonRoom>().OnShow();
    }

    static void Toc_room_set_rule(toc_room_set_rule toc)
    {
        // The rule, map and player limit are updated in place; the rest of the snapshot is kept.
        RoomModel.toc.rule = toc.rule;
        RoomModel.toc.map = toc.map;
        RoomModel.toc.max_player = toc.max_player;
        if (UIManager.IsOpen<PanelPersonRoom>())
            UIManager.GetPanel<PanelPersonRoom>().OnShow();
    }

    static void _sort_players(p_player_info[] players, p_player_info leader)
    {
    }

    /// <summary>
    /// Builds text such as "Quick-mode-map". A BonusTimeType of "1" gives "Quick" and any other
    /// value gives "Competition". The mode name and map name come from config, with the map looked
    /// up by its number as a string; for example, map 12 uses the key "12".
    /// </summary>
    public static string GetRuleStr(string rule, int map)
    {
        var line = ConfigManager.GetConfig<ConfigGameRule>().GetLine(rule);
        string str = "";
        if(line.BonusTimeType == "1")
            str = "Quick";
        else
            str = "Competition";
        str += "-" + line.Mode_Name;
        var map_line = ConfigManager.GetConfig<ConfigMapList>().GetLine(map.ToString());
        str += "-" + map_line.MapName;
        return str;
    }

}
