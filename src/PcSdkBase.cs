/*
 * Base SDK for PC builds. Init, login, logout and saving files go through PlatformAPI, payment
 * opens a browser page, and clipboard copies use a TextEditor.
 */
using System.Collections.Generic;
using UnityEngine;

class PcSdkBase : SdkBase
{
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
        List<string> args = new List<string>();
        args.Add("fnpid=" + SdkManager.m_fnpidraw);
        args.Add("fngid=" + SdkManager.m_fngid);
        args.Add("uid=" + SdkManager.m_uid);
        args.Add("name=" + WWW.EscapeURL(SdkManager.m_userName));
        args.Add("serverid=" + SdkManager.m_serverId);
        args.Add("ext=" + info.callbackInfo);
        args.Add("amount=" + info.price);
        args.Add("device_type=pc");
        // Opens gamePayUrl?fnpid=...&fngid=...&uid=... ending with device_type=pc. Only the user
        // name is URL-escaped.
        Application.OpenURL(SdkManager.gamePayUrl + "?" + string.Join("&", args.ToArray()));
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
        // Placing text in a TextEditor and calling Copy puts it on the system clipboard.
        TextEditor editor = new TextEditor();
        editor.content.text = value;
        editor.OnFocus();
        editor.Copy();
    }

    public static void GetProcessList(string filter = "")
    {
    }
}
