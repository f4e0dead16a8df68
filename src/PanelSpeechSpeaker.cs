/*
 * Shows the on-screen indicator for voice chat through one static instance. showSpeaker with
 * status 0 opens the panel, stops speech playback, mutes music and starts the SDK speaker. Any
 * other status closes the SDK speaker and starts a 5-second deadline. UpdateSpeaker passes in a
 * volume, and Update either spins a loading image (status 1) or scales the avatar by the volume.
 * closeSpeaker hides the panel and unmutes music.
 */
using UnityEngine;
using UnityEngine.UI;

class PanelSpeechSpeaker : BasePanel
{
    /// <summary>
    /// Only the static methods use this reference; closeSpeaker clears it.
    /// </summary>
    static PanelSpeechSpeaker _instance = null;

    int _volume = 0;
    /// <summary>
    /// Starts at -1, so the first status passed to showSpeaker always counts as a change.
    /// </summary>
    int _status = -1;
    bool _volume_updated = false;
    float _deadline = 0;

    GameObject _speaker_go;
    GameObject _loading_go;
    Image _speaker_img;

    public PanelSpeechSpeaker()
    {
        SetPanelPrefabPath("UI/Chat/PanelSpeechSpeaker");
        AddPreLoadRes("UI/Chat/PanelSpeechSpeaker", EResType.UI);
    }

    public override void Init()
    {
        _speaker_go = m_tran.Find("speaker").gameObject;
        _speaker_img = _speaker_go.transform.Find("avatar").GetComponent<Image>();
        _loading_go = m_tran.Find("loading_img").gameObject;
    }

    public override void InitEvent()
    {
    }

    public static void showSpeaker(int status = 0)
    {
        // If the SDK is enabled, one initialisation attempt is made; if it still fails, the call
        // returns and nothing changes.
        if (SdkManager.Enable && !SdkManager.CurrentSdk.IsSpeechInitialized())
        {
            SdkManager.InitSpeaker("timeout=15000");
            if (!SdkManager.CurrentSdk.IsSpeechInitialized())
            {
                return;
            }
        }

        // Only status 0 opens the panel; other statuses only change an instance that is already
        // held.
        if (status == 0)
        {
            if (_instance == null || !_instance.IsOpen())
            {
                _instance = UIManager.PopChatPanel<PanelSpeechSpeaker>(null);
            }
        }

        if (_instance != null)
        {
            var oldStatus = _instance._status;
            _instance._status = status;
            // The side effects run only when the status changes, so repeating the same status does
            // not stop playback again or reset the deadline.
            if (_instance._status != oldStatus)
            {
                if (_instance._status == 0)
                {
                    global::졶.ChatHandler.stopSpeech();
                    AudioManager.MusicMute = true;
                    SdkManager.ShowSpeaker(false);
                }
                else
                {
                    // Any non-zero status sets the deadline, but Update enforces it only while the
                    // status is 1.
                    _instance._deadline = Time.time + 5;
                    SdkManager.CloseSpeaker(true);
                }
            }
        }
    }

    public static void closeSpeaker()
    {
        if (_instance != null)
        {
            _instance.HidePanel();
            _instance = null;
        }

        AudioManager.MusicMute = false;
        SdkManager.CloseSpeaker();
    }

    public static void UpdateSpeaker(int value = 0)
    {
        if (_instance != null)
        {
            _instance.UpdateData(value);
        }
    }

    /// <summary>
    /// The flag lets Update resize the avatar only when a new volume arrives.
    /// </summary>
    public void UpdateData(int value = 0)
    {
        if (_volume != value)
        {
            _volume_updated = true;
        }
        _volume = value;
    }

    public override void OnShow()
    {
        // Resets the state so the next showSpeaker call sees a change of status.
        _status = -1;
        _deadline = 0;
        _volume = 0;
        if(m_tran == null)
        {
            return;
        }

        _speaker_img.rectTransform.sizeDelta = Vector2.zero;
        _loading_go.gameObject.TrySetActive(false);
    }

    public override void OnHide()
    {
        _status = -1;
        _deadline = 0;
        _volume = 0;
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
        if (m_tran == null)
        {
            return;
        }

        if (_status == 1)
        {
            if(_deadline > 0 && Time.time >= _deadline)
            {
                closeSpeaker();
                return;
            }

            if (!_loading_go.gameObject.activeSelf)
            {
                _speaker_img.rectTransform.sizeDelta = Vector2.zero;
                _loading_go.gameObject.TrySetActive(true);
            }

            // Turns the loading image 10 degrees per frame.
            _loading_go.transform.localEulerAngles -= new Vector3(0, 0, 10);
        }
        else
        {
            if (_loading_go.gameObject.activeSelf)
            {
                _speaker_img.rectTransform.sizeDelta = Vector2.zero;
                _loading_go.gameObject.TrySetActive(false);
            }

            if (_volume_updated)
            {
                _volume_updated = false;
                // Example: volume 15 gives 222 * 15 / 30 = 111, so 111 by 111. Volume 30 gives the
                // full 222, and values above 30 grow past it.
                _speaker_img.rectTransform.sizeDelta = new Vector2(222, 222) * _volume / 30;
            }
        }
    }
}
