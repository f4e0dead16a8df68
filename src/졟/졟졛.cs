namespace 졟
{
    /// <summary>
    /// The play model factory as the battle entry code makes it (see PlayModels.PlayModelFactory).
    /// </summary>
    internal class 졟졛 : PlayModels.PlayModelFactory
    {
    }
}
