/*
 * Instance lazily creates the one shared DataService, whose constructor reads SaveData from
 * save.json under Application.persistentDataPath. Callers change SaveData in place, and Save
 * writes that same object back to the same path.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Holds the player's profile, read once from save.json under Application.persistentDataPath.
/// </summary>
public class DataService
{
    private static DataService _instance;

    public static DataService Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DataService();
            }
            return _instance;
        }
    }

    public static string FilePath { get { return Path.Combine(Application.persistentDataPath, "save.json"); } }

    public SaveData SaveData;

    private DataService()
    {
        SaveData = SaveData.ReadFromFile(FilePath);
    }

    public void Save()
    {
        SaveData.WriteToFile(FilePath);
    }
}
