    /// <summary>
    /// Interface with one member, GetLong, which returns a long and takes no arguments.
    /// </summary>
    public interface IEpt
    {

          long GetLong();

    }
