/*
 * PC platform variant of PcSdkBase. Its JoinVkOrFacebook opens a fixed community page in the
 * system browser through Application.OpenURL.
 */
using UnityEngine;

class PcHkSdk : PcSdkBase
{
    public override void Pay(PayMentInfo info)
    {
    }

    public void Share(ConfigShareTipsLine shareLine, float kda)
    {
        string content = "";
        string link = shareLine.FbShare;
        int codeIndex = content.IndexOf("My invitation code");
        if (codeIndex != -1)
        {
            content = content.Substring(0, codeIndex);
        }
    }

    public override void JoinVkOrFacebook()
    {
        Application.OpenURL("https://www.facebook.com/examplegame/");
    }
}
