/*
 * Plays a game-start voice notice when constructed and again whenever the
 * "game_battle_scene_loaded" event fires. The most recently constructed manager is kept as the
 * static Instance. Building a new one releases the previous instance first, so the old object's
 * listener is removed before the new one subscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCore;

public class BattleNoticeManager
{
    private static BattleNoticeManager _instance;
    private bool _si_hidden;
    HashSet<long> mNoticeAttackersLicenceId = new HashSet<long>();

    public BattleNoticeManager()
    {
        // Releasing the previous instance also nulls _instance, which is then immediately
        // reassigned to this object.
        if (_instance != null)
        {
            _instance.Release();
        }
        _instance = this;

        GameDispatcher.AddEventListener("game_battle_scene_loaded", OnMatchBegin);
        _si_hidden = false;


        PlayGameStartNotice();
    }

    public void PlayGameStartNotice()
    {
        AudioManager.voice.jpush_game_start(); 
    }

    private void OnHidden()
    {
        _si_hidden = true;
        GameDispatcher.RemoveEventListener(GameEvent.UI_CREATE_PANEL_BATTLE, OnHidden);
    }

    private void OnMatchBegin()
    {
        PlayGameStartNotice();
    }

    public static BattleNoticeManager Instance
    {
        get { return _instance; }
    }

    public void Release()
    {
        GameDispatcher.RemoveEventListener(GameEvent.UI_CREATE_PANEL_BATTLE, OnHidden);
        GameDispatcher.RemoveEventListener("game_battle_scene_loaded", OnMatchBegin);

        mNoticeAttackersLicenceId.Clear();
        // Instance stays null after this until another manager is constructed.
        _instance = null;
    }
}
