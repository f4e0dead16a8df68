/*
 * Keeps the client-side model of one battle. SBattleInfo owns the SBattleCamp list, where each
 * camp holds its BattlePlayer list, plus an id-to-player dictionary, the spectators, round timing
 * and bomb data. Its internal methods take incoming p_/toc_ messages, change this model and
 * announce the change through GameDispatcher events. A player added through SBattleInfo.AddPlayer
 * sits both in a camp list and in m_allPlayers: RemovePlayer drops it from both, and
 * UpdateActorState only moves it between camp lists. SetGameInfo clears camps and players, so it
 * comes before a game's AddPlayer calls.
 */
using System.Collections.Generic;
using UnityEngine;
using 졶;

public class SBattleSpectator
{
    public long id;
    public int icon;
    public string name;
    public int level;
    public int campId;
    public string campName;
}

public class SBattleCamp
{
    public int camp = 0;
    public int win = 0;
    public List<졶.BattlePlayer> players = new List<졶.BattlePlayer>(); 
    /// <summary>
    /// A null info leaves camp and win at 0; SBattleInfo.AddPlayer relies on this when it creates a
    /// missing camp, and it sets camp afterwards.
    /// </summary>
    internal SBattleCamp(p_camp_info info)
    {
        if (info == null)
        {
            return;
        }

        camp = info.camp;
        win = info.win;
    }

    /// <summary>
    /// A second player with the same id is refused: the method logs an error and returns null,
    /// which makes SBattleInfo.AddPlayer skip its dictionary entry. Otherwise the message is
    /// wrapped in a new BattlePlayer and appended to this camp.
    /// </summary>
    internal 졶.BattlePlayer AddPlayer(p_fight_role data)
    {
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i].GetId() == data.id)
            {
                Logger.Error("SBattleCamp AddPlayer Duplicated! id = " + data.id);
                return null;
            }
        }

        BattlePlayer player = new BattlePlayer(data);
        players.Add(player);

        return player;
    }

    internal void UpdateKingCampInfo(p_king_camp_info info)
    {
        
    }
}

public class SBattleState
{
    public int round = 0;
    public int state = 0;
    public int last_win = 0;
    public int final_win = 0;

    /// <summary>
    /// A bare call with the null default changes nothing. The round event fires before the fields
    /// are assigned, so a listener that reads round during the dispatch still sees the old value:
    /// with round 2 and info.round 3 it receives (3, true) while round is still 2.
    /// </summary>
    internal void UpdateState(p_fight_state info = null)
    {
        if (info == null)
        {
            return;
        }

        if (round != info.round)
        {
            GameDispatcher.Dispatch<int, bool>("battle_round_update", info.round, true);
        }
        round = info.round;
        state = info.state;
        last_win = info.last_win;
        final_win = info.final_win;
    }
}

public class SBattleInfo
{
    public List<SBattleCamp> camps = new List<SBattleCamp>();
    public Dictionary<int, 졶.BattlePlayer> m_allPlayers = new Dictionary<int, 졶.BattlePlayer>();
    public List<SBattleSpectator> spectators = new List<SBattleSpectator>();

    public string channel_type;
    public string channel_sub_type;
    public int win_param;

    private float m_round_time = 0;
    private float m_round_time_base = 0;

    /// <summary>
    /// The setter records the start as now minus value, and the getter measures from that start, so
    /// the clock runs on from the set value. Set to 10 at realtime 100, the base is 90, and at
    /// realtime 105 the getter reads 15.
    /// </summary>
    public float round_time { get { return Time.realtimeSinceStartup - m_round_time_base; } set { m_round_time = value; m_round_time_base = Time.realtimeSinceStartup - value; } }

    private int m_total_time;
    /// <summary>
    /// Total from round_total_time minus the elapsed round_time, for example 60 - 15 = 45. There is
    /// no clamp, so it goes below zero once the round runs past its total.
    /// </summary>
    public float round_time_left { get { return (m_total_time - round_time); } }

    public int king_camp_last_win = 0;
    public int round_total_time { set { m_total_time = value; } }

    /// <summary>
    /// The new points count as changed if the length differs or any element differs, and the holder
    /// and points are stored either way. Only a change raises game_bomb_point: [1,2,3] after
    /// [1,2,3] stays silent, while [1,2,4] dispatches.
    /// </summary>
    internal void SetBombInfo(toc_fight_bomb_info data)
    {
        bool changed = false;
        if (data.bomb_point.Length != bomb_point.Length)
        {
            changed = true;
        }
        else
        {
            for (int i = 0; i < data.bomb_point.Length; i++)
            {
                if (data.bomb_point[i] != bomb_point[i])
                {
                    changed = true;
                    break;
                }
            }
        }

        bomb_point = data.bomb_point;
        bomb_holder = data.bomb_holder;
        Logger.Log("SetBombInfo BombHolder = {0} BombPoint = ", bomb_holder, VectorHelper.ToVector3(bomb_point));

        if(changed)
        {
            Logger.Log("BombPoointChanged");
            GameDispatcher.Dispatch("game_bomb_point");
        }
    }

    public int bomb_holder;
    public float[] bomb_point;
    public bool is_set_once = false;

    public BattlePlayer GetPlayer(int id)
    {
        BattlePlayer player = null;
        m_allPlayers.TryGetValue(id, out player);
        return player;
    }

    public SBattleCamp GetCamp(int camp)
    {
        for (int i = 0; i < this.camps.Count; i++)
        {
            if (this.camps[i].camp == camp)
            {
                return this.camps[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the camp by the message's camp number, and creates and appends an empty camp if none
    /// exists. The player enters m_allPlayers only if the camp accepted it and its id is not yet a
    /// key; the update event is dispatched even after a refused duplicate.
    /// </summary>
    internal void AddPlayer(p_fight_role info)
    {
        int id = info.camp;
        SBattleCamp camp = null;
        for (int i = 0; i < camps.Count; i++)
        {
            if (camps[i].camp == id)
            {
                camp = camps[i];
                break;
            }
        }

        if (camp == null)
        {
            camp = new SBattleCamp(null);
            camp.camp = id;
            camps.Add(camp);
            Logger.Log("AddPlayer Camp = {0}" ,id);
        }

        var roleData = camp.AddPlayer(info);
        if (roleData != null && !m_allPlayers.ContainsKey(info.id))
        {
            m_allPlayers.Add(info.id, roleData);
        }

        GameDispatcher.Dispatch("battle_model_camp_update");
    }

    /// <summary>
    /// Removes the first camp entry with this id and stops searching. The dictionary removal and
    /// the update event happen whether or not any camp held the player.
    /// </summary>
    public void RemovePlayer(int playerID)
    {
        BattlePlayer player = null;
        for (int i = 0; i < camps.Count; i++)
        {
            for (int j = 0; j < camps[i].players.Count; j++)
            {
                if (camps[i].players[j].GetId() == playerID)
                {
                    player = camps[i].players[j];
                    camps[i].players.RemoveAt(j);
                    break;
                }
            }

            if (player != null)
            {
                break;
            }
        }
        m_allPlayers.Remove(playerID);
        GameDispatcher.Dispatch("battle_model_camp_update");
    }

    /// <summary>
    /// For each entry, a player already in the named camp is left alone. Any other matching player
    /// is taken out of its current list and appended to the first camp with that number.
    /// m_allPlayers is keyed by id and stays as it is, and one event covers the whole batch.
    /// </summary>
    internal void UpdateActorState(toc_fight_actorstate data)
    {
        BattlePlayer player = null;
        for (int i = 0; i < data.list.Length; ++i)
        {
            p_actor_state_toc info = data.list[i];
            player = null;
            for (int c = 0; c < camps.Count; c++)
            {
                for (int p = 0; p < camps[c].players.Count; p++)
                {
                    if (camps[c].players[p].GetId() == info.id)
                    {
                        if (camps[c].camp == info.camp)
                        {
                            break;
                        }
                        player = camps[c].players[p];
                        camps[c].players.RemoveAt(p);
                        break;
                    }
                }
                if (player != null)
                {
                    break;
                }
            }

            if (player != null)
            {
                for (int c = 0; c < camps.Count; c++)
                {
                    if (camps[c].camp == info.camp)
                    {
                        camps[c].players.Add(player);
                        break;
                    }
                }
            }
        }
        GameDispatcher.Dispatch("battle_model_camp_update");
    }

    /// <summary>
    /// Duplicates are matched on player_id and only log a warning, with no spectator_join event. A
    /// new spectator is appended and then announced with its id.
    /// </summary>
    internal void AddSpectator(p_fight_spectator info, bool isAdd)
    {
        int count = spectators.Count;
        for (int i = 0; i < count; i++)
        {
            if (spectators[i].id == info.player_id)
            {
                Logger.Warning("Duplicated Spector, ID = " + info.player_id);
                return;
            }
        }

        SBattleSpectator spec = new SBattleSpectator();
        spec.id = info.player_id;
        spec.name = info.name;
        spec.level = info.level;
        spec.icon = info.icon;
        spectators.Add(spec);
        Logger.Log("AddSpecator id={0}   name={1}", spec.id, spec.name);
        GameDispatcher.Dispatch<long>("spectator_join", info.player_id);
    }

    public void RemoveSpecator(long playerID)
    {
        int count = spectators.Count;
        for (int i = 0; i < count; i++)
        {
            if (spectators[i].id == playerID)
            {
                spectators.RemoveAt(i);
                break;
            }
        }
        Logger.Log("RemoveSpecator id={0}", playerID);
        GameDispatcher.Dispatch<long>("spectator_leave", playerID);
    }


    /// <summary>
    /// The AddPlayer calls for the new game have to come after this call. Each camp takes its
    /// number and win count from the message, and no event is dispatched here.
    /// </summary>
    internal void SetGameInfo(toc_fight_game_info data)
    {
        p_camp_info[] exist_camps = data.camps;
        string debug = "Camp ";
        // Camps are rebuilt from the message, which drops every player previously held in camps.
        // m_allPlayers is cleared with them.
        camps.Clear();
        m_allPlayers.Clear();
        SBattleCamp camp = null;
        for (int i = 0; i < exist_camps.Length; i++)
        {
            camp = new SBattleCamp(exist_camps[i]);
            camps.Add(camp);
            debug += camp.camp;
        }
    }

    /// <summary>
    /// A round win is counted only when the state is 3, by adding one to the camp whose number
    /// equals last_win. For example, state 3 with last_win 2 takes camp 2 from 1 win to 2; if no
    /// camp matches, nothing changes.
    /// </summary>
    internal void UpdateCampWin(p_fight_state data)
    {
        if (data.state == 3)
        {
            for (int i = 0; i < camps.Count; i++)
            {
                if (camps[i].camp == data.last_win)
                {
                    camps[i].win++;
                    break;
                }
            }
        }
    }

    internal void UpdateKingCamp(toc_fight_king_camp info)
    {
        for (int i = 0; i < info.camps.Length; i++)
        {   
            for (int c = 0; c < camps.Count; c++)
            {
                if (camps[c].camp == info.camps[i].camp)
                {
                    camps[c].UpdateKingCampInfo(info.camps[i]);
                    break;
                }
            }
        }
        king_camp_last_win = info.king_camp_last_win;
    }
    internal void OnActorDie(toc_fight_actor_die info)
    {
    }

    /// <summary>
    /// Sets the king sequence on the player whose id matches each entry's actor_id. Players are
    /// found by scanning the camp lists, not m_allPlayers; unknown ids are ignored and no event is
    /// raised.
    /// </summary>
    internal void UpdateKingSolo(toc_fight_king_solo data)
    {
        BattlePlayer player = null;
        {
            for (int i = 0; i < data.list.Length; ++i)
            {
                bool found = false;
                for (int c = 0; c < camps.Count; c++)
                {
                    for (int p = 0; p < camps[c].players.Count; p++)
                    {
                        player = camps[c].players[p];
                        if (data.list[i].actor_id == player.GetId())
                        {
                            found = true;
                            player.SetKingSeq(data.list[i].king_cur_seq);
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
            }
        }
    }

    internal void UpdateScore(toc_fight_score data)
    {
        GameDispatcher.Dispatch<toc_fight_score>("player_score_update", data);
    }

    /// <summary>
    /// Players are looked up in m_allPlayers, so only players added by AddPlayer take the score as
    /// energy. The event still carries the whole message, including unmatched entries.
    /// </summary>
    internal void UpdateEnergy(toc_fight_energy data)
    {
        BattlePlayer player = null;
        for (int i = 0; i < data.list.Length; i++)
        {
            player = GetPlayer(data.list[i].actor_id);
            if (player != null)
            {
                player.SetEnergy(data.list[i].score);
            }
        }
        GameDispatcher.Dispatch<toc_fight_energy>("player_energy_update", data);
    }
}
