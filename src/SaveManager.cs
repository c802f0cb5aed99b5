using System.IO;
using UnityEngine;

/// <summary>
/// Keeps each value as a JSON file named after its key in the persistent data folder.
/// </summary>
public static class SaveManager
{
    static string PathOf(string key) => Path.Combine(Application.persistentDataPath, key + ".json");

    public static bool HasKey(string key) => File.Exists(PathOf(key));

    public static T Load<T>(string key) => JsonUtility.FromJson<T>(File.ReadAllText(PathOf(key)));

    public static void Save<T>(string key, T value)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(PathOf(key), JsonUtility.ToJson(value));
    }
}
