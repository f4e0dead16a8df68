using System;
using System.IO;
using System.Text.Json;

/// <summary>
/// File helpers for locally kept data such as battle recordings. An object is saved as its type
/// name on the first line and its fields as JSON after it, so it can be read back as that type.
/// </summary>
public static class FileUtils
{
    private static readonly JsonSerializerOptions s_json = new JsonSerializerOptions { IncludeFields = true };

    public static bool IsExistDirectory(string path)
    {
        return Directory.Exists(path);
    }

    public static void CreateDirectory(string path)
    {
        Directory.CreateDirectory(path);
    }

    public static void DeleteFile(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    /// <summary>Names (without the directory) of the files in the directory that match the pattern.</summary>
    public static string[] GetFileNames(string directory, string searchPattern)
    {
        if (!Directory.Exists(directory))
        {
            return new string[0];
        }
        string[] files = Directory.GetFiles(directory, searchPattern);
        for (int i = 0; i < files.Length; i++)
        {
            files[i] = Path.GetFileName(files[i]);
        }
        return files;
    }

    public static void SerlializeObjToFile(string path, object obj)
    {
        File.WriteAllText(path, obj.GetType().FullName + "\n" + JsonSerializer.Serialize(obj, obj.GetType(), s_json));
    }

    /// <summary>The object saved in the file, or null if the file is missing or unreadable.</summary>
    public static object DeSerlializeObjFromFile(string path)
    {
        if (!File.Exists(path))
        {
            return null;
        }
        try
        {
            string text = File.ReadAllText(path);
            int lineEnd = text.IndexOf('\n');
            Type type = lineEnd > 0 ? typeof(FileUtils).Assembly.GetType(text.Substring(0, lineEnd)) : null;
            if (type == null)
            {
                return null;
            }
            return JsonSerializer.Deserialize(text.Substring(lineEnd + 1), type, s_json);
        }
        catch (Exception e)
        {
            Logger.Error("DeSerlializeObjFromFile " + path + ": " + e.Message);
            return null;
        }
    }
}
