/*
 * Turns on-screen UI buttons into key states that can be read like Unity's keyboard queries.
 * Pointer-down and pointer-up handlers set per-key flags and record the frame they happened in.
 * The Get methods read those flags later, and the down and up results only hold during the
 * recorded frame. A named set of forbids can block most queries, and a separate latch of key-down
 * events stays set until it is consumed.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputController
{
    /// <summary>
    /// Latched key-down events, not tied to a frame; set by SetKeyDownEvent and cleared only by
    /// UseKeyDownEvent.
    /// </summary>
    private static Dictionary<KeyCode, bool> s_keyDownEvents = new Dictionary<KeyCode, bool>();
    private static Dictionary<KeyCode, bool> s_keyDown = new Dictionary<KeyCode, bool>();
    private static Dictionary<KeyCode, bool> s_keyUp = new Dictionary<KeyCode, bool>();
    private static Dictionary<KeyCode, bool> s_keyHold = new Dictionary<KeyCode, bool>();
    /// <summary>
    /// One frame number is shared by all keys, so a press of any key moves the frame that every
    /// down flag is checked against.
    /// </summary>
    private static int s_keyDownFrame = 0;
    private static int s_keyUpFrame = 0;
    private static Dictionary<string, bool> s_forbids = new Dictionary<string, bool>();

    /// <summary>
    /// Registers handlers on the given object so its pointer down and up drive the flags of target;
    /// each event also reports its press position to TouchKeyTracker.
    /// </summary>
    public static void RegisterMapping(GameObject go, KeyCode target)
    {
        UGUIEventListener listener = UGUIEventListener.Get(go);
        listener.SetOnPointerUp((obj, data) =>
        {
            s_keyUpFrame = Time.frameCount;
            s_keyUp[target] = true;
            s_keyHold[target] = false;
            TouchKeyTracker.Track(data.pressPosition, target, false);
        });
        listener.SetOnPointerDown((obj, data) =>
        {
            s_keyDownFrame = Time.frameCount;
            s_keyDown[target] = true;
            s_keyHold[target] = true;
            TouchKeyTracker.Track(data.pressPosition, target, true);
        });
    }

    /// <summary>
    /// Forces every key seen pressed so far into a released state. Keys are copied into a list
    /// first, so the dictionaries are written outside any enumeration of them.
    /// </summary>
    public static void TryReleasKeyDown()
    {
        List<KeyCode> keys = new List<KeyCode>(s_keyDown.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            KeyCode key = keys[i];
            // The release is stamped on the next frame, so GetKeyUp reports it on the frame after
            // this call and not on the current one.
            s_keyUpFrame = Time.frameCount + 1;
            s_keyUp[key] = true;
            s_keyHold[key] = false;
            s_keyDown[key] = false;
        }
    }

    public static bool GetKeyDown(KeyCode keyCode)
    {
        if (s_keyDown.ContainsKey(keyCode))
        {
            bool down = s_keyDown[keyCode];
            // A flag from an earlier frame is stale; it is cleared here on read, so each press
            // reports true only within the frame it was stamped.
            if (Time.frameCount != s_keyDownFrame)
            {
                s_keyDown[keyCode] = false;
                return false;
            }
            // Even within the right frame, any active forbid turns a press into false.
            return down && !IsHasForbid();
        }
        return false;
    }

    /// <summary>
    /// Works like GetKeyDown on the up flags, but forbids do not block a release.
    /// </summary>
    public static bool GetKeyUp(KeyCode keyCode)
    {
        if (s_keyUp.ContainsKey(keyCode))
        {
            bool up = s_keyUp[keyCode];
            if (Time.frameCount != s_keyUpFrame)
            {
                s_keyUp[keyCode] = false;
                return false;
            }
            return up;
        }
        return false;
    }

    /// <summary>
    /// Hold state lasts from pointer down to pointer up or a forced release, and any forbid hides
    /// it.
    /// </summary>
    public static bool GetKey(KeyCode keyCode)
    {
        if (s_keyHold.ContainsKey(keyCode))
        {
            bool hold = s_keyHold[keyCode];
            return hold && !IsHasForbid();
        }
        return false;
    }

    /// <summary>
    /// Button 0 maps to the Skill4 key and button 1 to the Skill5 key; any other number is cast
    /// straight to a KeyCode value.
    /// </summary>
    public static bool GetMouseButtonDown(int button)
    {
        if (button == 0)
            return GetKeyDown(SGameSetting.KeyCode_Skill4);
        if (button == 1)
            return GetKeyDown(SGameSetting.KeyCode_Skill5);
        return GetKeyDown((KeyCode)button);
    }

    public static bool GetMouseButtonUp(int button)
    {
        if (button == 0)
            return GetKeyUp(SGameSetting.KeyCode_Skill4);
        if (button == 1)
            return GetKeyUp(SGameSetting.KeyCode_Skill5);
        return GetKeyUp((KeyCode)button);
    }

    public static bool GetMouseButton(int button)
    {
        if (button == 0)
            return GetKey(SGameSetting.KeyCode_Skill4);
        if (button == 1)
            return GetKey(SGameSetting.KeyCode_Skill5);
        return GetKey((KeyCode)button);
    }

    /// <summary>
    /// True when the main hero's move direction is within 80 degrees of world forward: (1,0,1) is
    /// 45 degrees and passes, while (1,0,0) is 90 degrees and fails.
    /// </summary>
    public static bool GetForwardKey()
    {
        return Vector3.Angle(Vector3.forward, HeroMain.singleton.heroCtrl.moveDir) <= 80f && !IsHasForbid();
    }

    public static bool GetJumpKey()
    {
        return GetKey(SGameSetting.KeyCode_Jump);
    }

    public static void SetKeyDownEvent(KeyCode keyCode)
    {
        s_keyDownEvents[keyCode] = true;
    }

    public static void UseKeyDownEvent(KeyCode keyCode)
    {
        if (s_keyDownEvents.ContainsKey(keyCode))
            s_keyDownEvents[keyCode] = false;
    }

    /// <summary>
    /// A key that was never set reads as false through the default value that TryGetValue returns.
    /// </summary>
    public static bool HasKeyDown(KeyCode keyCode)
    {
        bool down;
        s_keyDownEvents.TryGetValue(keyCode, out down);
        return down;
    }

    public static void AddForbid(string name)
    {
        s_forbids[name] = true;
    }

    public static void RemoveForbid(string name)
    {
        if (s_forbids.ContainsKey(name))
            s_forbids.Remove(name);
    }

    /// <summary>
    /// Forbids are keyed by name, so adding the same name twice still needs only one RemoveForbid
    /// to lift it.
    /// </summary>
    public static bool IsHasForbid()
    {
        return s_forbids.Count > 0;
    }
}
