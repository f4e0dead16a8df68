/// <summary>
/// Shows a red low-health overlay: Play activates the image given to Init and sets its alpha, while
/// Stop zeroes the alpha and hides it. Init must run before either call.
/// </summary>
public class LowHpTip
{
    UnityEngine.UI.Image m_ImgRed;
    bool m_CanShow = true;
    bool m_IsShow = false;
    float m_CurAlpha = 0f;

    public void Init(UnityEngine.UI.Image imgRed)
    {
        m_ImgRed = imgRed;
        m_CurAlpha = 0;
    }

    public void Play(float alpah)
    {
        ExtendFuncHelper.TrySetActive(m_ImgRed.gameObject, true);
        m_IsShow = true;
        var color = m_ImgRed.color;
        color.a = alpah;
        m_ImgRed.color = color;
    }

    public void Stop()
    {
        m_IsShow = false;
        var color = m_ImgRed.color;
        color.a = 0;
        m_ImgRed.color = color;
        ExtendFuncHelper.TrySetActive(m_ImgRed.gameObject, false);
    }
}
