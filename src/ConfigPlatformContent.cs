/*
 * Selects text content per platform. GetContent passes a group name, the SDK platform id and the
 * current platform name to FindContent, which scans the rows of that group.
 */
using System;

[Serializable]
public class ConfigPlatformContentLine
{
    public string GroupName;
    public int PlatformId;
    public string Device;
    public string Content;
}

public class ConfigPlatformContent : ConfigBase<ConfigPlatformContentLine> {
    /// <summary>
    /// These constants are the group names that callers pass to GetContent.
    /// </summary>
    public const string LOGO = "Logo";
    public const string GAME_SHARE_QRCODE = "GameShareQRCode";
    public const string CUSTOMER_SERVICE = "CustomerService";
    public const string EXIT_TIP = "ExitTip";
    public const string SHOW_CHUSHOUTV = "ShowChuShouTVButton";

    private ConfigPlatformContent() : base("")
    {
    }

    public string GetContent(string groupName)
    {
        return this.FindContent(groupName, SdkManager.m_fnpidraw, Driver.m_platform.ToString());
    }

    /// <summary>
    /// Returns the first row in the group whose PlatformId is 0 or equal and whose Device is empty
    /// or equal, so 0 and empty act as wildcards. If the group exists but no row fits, the content
    /// of the group's last row is returned. An unknown group gives "". Example: with rows
    /// (Logo,7,"X") and (Logo,9,""), platform 5 and device "Y", neither row fits, so the second
    /// row's content is returned.
    /// </summary>
    private string FindContent(string groupName, int platformId, string device)
    {
        int index = -1;
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            ConfigPlatformContentLine line = this.m_dataArr[i];
            if (!(line.GroupName != groupName))
            {
                index = i;
                if (line.PlatformId == 0 || line.PlatformId == platformId)
                {
                    if (string.IsNullOrEmpty(line.Device) || line.Device == device)
                    {
                        return line.Content;
                    }
                }
            }
        }
        if (index != -1)
        {
            return this.m_dataArr[index].Content;
        }
        return "";
    }
}
