using System.Collections.Generic;

/// <summary>
/// Hooks by HookType that may handle or stop an action (a screen change, a click, a guide step)
/// before the game does. Hooks come with the server's fix code (GlobalConfig, fix_code); this
/// client runs no fix code, so OnTocFixCode only drops the hooks of the previous one and no
/// hook is installed: every call reports "not handled".
/// </summary>
public static class HookManager
{
    public delegate bool HookHandler(int flag, object[] args);

    private static readonly List<HookHandler>[] s_hooks = new List<HookHandler>[(int)HookType._Count];

    /// <summary>
    /// Runs the hooks of type in order until one handles the action; true when one did.
    /// </summary>
    public static bool Dispatch(HookType type, int flag, params object[] args)
    {
        List<HookHandler> hooks = s_hooks[(int)type];
        if (hooks == null)
        {
            return false;
        }
        for (int i = 0; i < hooks.Count; i++)
        {
            if (hooks[i](flag, args))
            {
                return true;
            }
        }
        return false;
    }

    public static bool Call(HookType type, int flag, params object[] args)
    {
        return Dispatch(type, flag, args);
    }

    public static bool CallHook(HookType type, int flag, object[] args)
    {
        return Dispatch(type, flag, args);
    }

    /// <summary>
    /// The server's fix code changed: the hooks of the old one no longer apply.
    /// </summary>
    public static void OnTocFixCode()
    {
        for (int i = 0; i < s_hooks.Length; i++)
        {
            s_hooks[i] = null;
        }
    }
}
