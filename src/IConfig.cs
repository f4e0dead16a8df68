/// <summary>
/// Contract for config data loaded from text, exported back to a string, with its dictionary
/// rebuilt and cleared.
/// </summary>
public interface IConfig
{
    void Load(string content);
    string Export();
    void ReBuildDic();
    void Clear();
}
