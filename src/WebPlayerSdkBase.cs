/*
 * Web player SDK that routes login, logout, payment, sharing and speech features through
 * PlatformAPI calls. Speech runs as a small state machine. InitSpeaker moves the status from NONE
 * to INITIALIZING. JSUpdateSpeechData parses '|'-separated status messages to mark the speaker
 * initialized, drive PanelSpeechSpeaker and report results. A recognised result triggers an audio
 * fetch, and JSUpdateSpeechAudioData decodes the hex reply before the final sdk_speech_complete
 * dispatch.
 */
using System;
using System.Text;
using UnityEngine;

class WebPlayerSdkBase : SdkBase
{
    /// <summary>
    /// Holds "text|code" of a recognition result until its audio arrives in
    /// JSUpdateSpeechAudioData.
    /// </summary>
    private string speech_result_cache;

    public override void Init()
    {
        PlatformAPI.ParseParams();
    }

    public override void Login()
    {
        PlatformAPI.Call("login");
    }

    public override void Pay(PayMentInfo info)
    {
        // The server id is sent with an S prefix, so server 12 becomes S12.
        PlatformAPI.Call("openPayWindow", "qmqs", "S" + SdkManager.m_serverId, SdkManager.m_uid, 10, info.callbackInfo, SdkManager.m_userName, Game.PlayerProxy.playerId, Game.PlayerProxy.roleData.name);
    }

    public override void Logout()
    {
        PlatformAPI.Call("logout");
    }

    public override void GetShareData(string type, string info = null)
    {
        DockingModule.DockingService.GetShareData();
    }

    public override void SaveFileToPhotoLib(string url)
    {
        PlatformAPI.Call("SaveFileToPhotoLib", url);
    }

    public override void CopyToClipBoard(string value)
    {
        TextEditor editor = new TextEditor();
        editor.content.text = value;
        editor.OnFocus();
        editor.Copy();
    }

    public override void InitSpeaker(string config)
    {
        // Starts only from NONE, so repeated calls during or after initialization do nothing.
        if (_speech_status == EnumSpeechStatus.NONE)
        {
            _speech_status = EnumSpeechStatus.INITIALIZING;
            PlatformAPI.Call("UBAdapter.initSpeaker", config);
            _speech_run_time = Time.time;
            WakeupSpeechTimer();
        }
    }

    public override void ShowSpeaker(bool builtin_ui = false, string url = null)
    {
        if (!IsSpeechInitialized())
        {
            return;
        }
        PlatformAPI.Call("UBAdapter.startSpeaker");
        _speech_run_time = Time.time;
        WakeupSpeechTimer();
    }

    public override void CloseSpeaker(bool keep_recog)
    {
        if (!IsSpeechInitialized())
        {
            return;
        }
        // With keep_recog, recording is stopped and the current time recorded. Otherwise the
        // session is cancelled and the run time cleared to 0.
        _speech_run_time = keep_recog ? Time.time : 0f;
        if (keep_recog)
        {
            PlatformAPI.Call("UBAdapter.stopSpeaker");
        }
        else
        {
            PlatformAPI.Call("UBAdapter.cancelSpeaker");
        }
    }

    public override void PlaySpeech(byte[] data)
    {
        StringBuilder hex = new StringBuilder();
        foreach (byte b in data)
        {
            // Writes two uppercase hex digits per byte, so {0x0A, 0xFF} becomes "0AFF", the format
            // JSUpdateSpeechAudioData decodes.
            hex.Append(b.ToString("X2"));
        }
        PlatformAPI.Call("UBAdapter.playSpeech", hex.ToString());
    }

    public override void StopSpeech()
    {
        PlatformAPI.Call("UBAdapter.stopSpeech");
    }

    private void JSUpdateSpeechData(string msg)
    {
        string[] parts = !string.IsNullOrEmpty(msg) ? msg.Split('|') : null;
        if (parts == null)
        {
            return;
        }
        // parts[0] is the event kind. 1 marks the speaker initialized, 2 carries an integer for
        // UpdateSpeaker, 3 calls showSpeaker(1), and 4 ends the session with parts[2] to parts[4]
        // describing the outcome.
        if (parts[0] == "1")
        {
            EnumSpeechStatus lastStatus = _speech_status;
            _speech_status = EnumSpeechStatus.INITIALIZED;
            // The panel opens only on the transition out of INITIALIZING, not on repeated ready
            // messages.
            if (lastStatus == EnumSpeechStatus.INITIALIZING)
            {
                PanelSpeechSpeaker.showSpeaker(0);
            }
        }
        else if (parts[0] == "2")
        {
            PanelSpeechSpeaker.UpdateSpeaker(int.Parse(parts[1]));
        }
        else if (parts[0] == "3")
        {
            PanelSpeechSpeaker.showSpeaker(1);
        }
        else if (parts[0] == "4")
        {
            _speech_run_time = 0f;
            if (parts[2] == "result")
            {
                // A non-zero code keeps the text and code and requests the recorded audio.
                // Completion is then dispatched only once the audio comes back.
                if (parts[3] != "0")
                {
                    speech_result_cache = parts[4] + "|" + parts[3];
                    PlatformAPI.Call("UBAdapter.getSpeechAudioData");
                }
                else
                {
                    GameDispatcher.Dispatch("sdk_speech_complete", 0, "You haven't spoken yet.");
                }
                return;
            }
            // These two codes reset the status to NONE so InitSpeaker can start over, and the
            // second code also opens the settings view.
            if (parts[3] == "120103" || parts[3] == "10105")
            {
                _speech_status = EnumSpeechStatus.NONE;
                if (parts[3] == "10105")
                {
                    PlatformAPI.Call("showSettingView", true);
                }
            }
            if (parts[3] != "10118")
            {
                GameDispatcher.Dispatch("sdk_speech_complete", 0, parts[4]);
            }
            else
            {
                GameDispatcher.Dispatch("sdk_speech_complete", 0, "You haven't spoken yet.");
            }
        }
    }

    private void JSUpdateSpeechAudioData(string msg)
    {
        byte[] data = null;
        if (!string.IsNullOrEmpty(msg))
        {
            // Two hex characters make one byte, and an odd trailing character is ignored. An empty
            // message leaves data null.
            data = new byte[msg.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(msg.Substring(i * 2, 2), 16);
            }
        }
        global::졶.ChatHandler.SetRecordAudioCache(data);
        GameDispatcher.Dispatch("sdk_speech_complete", 1, speech_result_cache);
    }
}
