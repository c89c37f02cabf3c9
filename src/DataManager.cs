using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the save as JSON in a file under Application.persistentDataPath. The default save ships in
/// Resources/DefaultSave.
/// </summary>
public class DataManager
{
    public static DataManager instance = new DataManager();

    string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "save.json"); }
    }

    public void CreateSave()
    {
        if (!File.Exists(SavePath))
        {
            File.WriteAllText(SavePath, Resources.Load<TextAsset>("DefaultSave").text);
        }
    }

    /// <summary>
    /// Each call reads a fresh copy, so callers can change theirs without touching the others.
    /// </summary>
    public PlayerData Load()
    {
        return JsonUtility.FromJson<PlayerData>(File.ReadAllText(SavePath));
    }

    public void Save(PlayerData data)
    {
        File.WriteAllText(SavePath, JsonUtility.ToJson(data));
    }
}
