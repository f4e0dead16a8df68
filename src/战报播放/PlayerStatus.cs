namespace 战报播放
{
    /// <summary>
    /// Stage of a record player: started, battle entered, playing, or ended.
    /// </summary>
    public enum PlayerStatus
    {
        Start,
        Enter,
        Playing,
        End,
    }
}
