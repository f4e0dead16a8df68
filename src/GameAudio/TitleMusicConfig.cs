namespace GameAudio.Config
{
    /// <summary>
    /// The title tracks AudioManager.PlayBgMusic picks from when no clip is named: the login
    /// music the hall plays.
    /// </summary>
    internal static class TitleMusicConfig
    {
        private static readonly string[] m_titleMusicNames = { SoundNames.LOGIN_BGM };

        public static string[] GetTitleMusicNames()
        {
            return m_titleMusicNames;
        }
    }
}
