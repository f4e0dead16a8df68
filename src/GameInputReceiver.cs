/*
 * MonoBehaviour that owns one InputReceiver per receiver type and forwards its Update to whichever
 * receiver is current. Game events switch the current receiver: loading the battle scene selects
 * the battle receiver, leaving battle selects the hall receiver, and opening the chat view selects
 * the chat receiver. Awake must run before any switch, since it creates the cache and starts in
 * the hall receiver.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameInputReceiver : MonoBehaviour
{
    private GameInputReceiver mInst;
    /// <summary>
    /// Keyed by the receiver's type name, so each type is created once and reused on later
    /// switches.
    /// </summary>
    private Dictionary<string, InputReceiver> mDicRec;
    private InputReceiver mCurrentRec;
    /// <summary>
    /// Holds the receiver that was current before the last switch. BackInputReceiver swaps it with
    /// the current one.
    /// </summary>
    private InputReceiver mPreRec;

    void Awake()
    {
        mInst = this;
        mDicRec = new Dictionary<string, InputReceiver>();
        SwitchInputReceiver<InputReceiver_Hall>();
        AddListeners();
    }

    private void AddListeners()
    {
        GameDispatcher.AddEventListener("game_battle_scene_loaded", OnBattleSceneLoaded);
        GameDispatcher.AddEventListener("game_exit_battle_scene", OnExitBattleScene);
        GameDispatcher.AddEventListener<bool>("ui_chatview_active", OnChatViewActive);
    }

    public void SwitchInputReceiver<T>() where T : InputReceiver, new()
    {
        string name = typeof(T).Name;
        InputReceiver rcv = null;
        if (!mDicRec.TryGetValue(name, out rcv))
        {
            rcv = new T();
            mDicRec.Add(name, rcv);
        }
        // Switching to the receiver that is already current makes both fields point to the same
        // instance, so a following BackInputReceiver has no visible effect.
        mPreRec = mCurrentRec;
        mCurrentRec = rcv;
    }

    public void BackInputReceiver()
    {
        if (mPreRec != null)
        {
            InputReceiver temp = mPreRec;
            // This is a swap, not a pop: calling BackInputReceiver twice returns to where it
            // started.
            mPreRec = mCurrentRec;
            mCurrentRec = temp;
        }
    }

    void Update()
    {
        if (mCurrentRec != null)
        {
            mCurrentRec.Update();
        }
    }

    void OnBattleSceneLoaded()
    {
        SwitchInputReceiver<InputReceiver_Battle>();
    }

    void OnExitBattleScene()
    {
        SwitchInputReceiver<InputReceiver_Hall>();
    }

    void OnChatViewActive(bool active)
    {
        if (active)
        {
            SwitchInputReceiver<InputReceiver_Chat>();
        }
        else if (mCurrentRec is InputReceiver_Chat)
        {
            // Closing chat returns to whichever receiver was active when it opened, unless a scene switch already replaced chat.
            BackInputReceiver();
        }
    }
}
