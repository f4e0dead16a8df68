using UnityEngine;

/// <summary>
/// Where resource bundles are: the read-only copies shipped with the package, and the
/// downloaded ones kept in persistent storage. Paths end with '/'; the Head* ones are URLs.
/// </summary>
public static class PathUtils
{
    /// <summary>
    /// Persistent storage root (downloads and cached bundles).
    /// </summary>
    public static string BundleResourcePath
    {
        get { return Application.persistentDataPath + "/"; }
    }

    /// <summary>
    /// Folder of downloaded bundles under BundleResourcePath (as UpdateWorker saves them).
    /// </summary>
    public static string PersistanceRelativelyPath
    {
        get { return "Resources/"; }
    }

    /// <summary>
    /// Folder of the version files (FileList.txt) under BundleResourcePath.
    /// </summary>
    public static string DocBaseDirPath
    {
        get { return "VersionInfo/"; }
    }

    /// <summary>
    /// The shipped bundles: the project's data folder in the editor, else streaming assets.
    /// </summary>
    public static string ReadPathBase
    {
        get { return (Application.isEditor ? Application.dataPath : Application.streamingAssetsPath) + "/"; }
    }

    public static string HeadPath
    {
        get { return ToUrl(BundleResourcePath); }
    }

    public static string HeadReadPath
    {
        get { return ToUrl(ReadPathBase); }
    }

    /// <summary>
    /// A local path as a URL for WWW; paths that already are URLs (jar:file:// on Android) stay.
    /// </summary>
    private static string ToUrl(string path)
    {
        if (path.Contains("://"))
        {
            return path;
        }
        return path.StartsWith("/") ? "file://" + path : "file:///" + path;
    }
}
