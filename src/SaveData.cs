/*
 * Holds the player's persistent progress as a plain class that JsonUtility converts to and from a
 * JSON file. ReadFromFile returns a newly constructed object when the file is missing or empty,
 * and otherwise deserializes the text. WriteToFile stores the current fields as indented JSON.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GameAnalyticsSDK;
using UnityEngine;

public class SaveData
{

    private const int DEFAULT_TOTAL_COINS = 0;
    private const int DEFAULT_BEST_SCORE = 0;
    private const int DEFAULT_TOTAL_JUMP = 0;
    private const int DEFAULT_TOTAL_PERFECT = 0;
    private const int DEFAULT_TOTAL_DEATH = 0;
    private const int DEFAULT_FIRST_LAUNCH_DATE = 0;
    private const int DEFAULT_CURRENT_PROGRESS_GIFT = 0;
    private const bool DEFAULT_ADS_REMOVED = false;

    public int totalCoins;
    public int bestScore;
    public int totalJump;
    public int totalPerfect;
    public int totalDeath;
    public int firstLaunchDate;
    public GameManager.Characters selectedCharacter;
    public List <GameManager.Characters> characters = new List<GameManager.Characters>();

    public int lastFreeGift;
    public int lastDailyGift;
    public int currentProgressGift;

    public bool adsRemoved;


    private const bool DEBUG_ON = true;
    

    /// <summary>
    /// Creating a new object counts as a first launch: it sends an analytics design event, stamps
    /// firstLaunchDate as whole seconds since the Unix epoch, and unlocks Lama as the starting
    /// character.
    /// </summary>
    public SaveData()
    {
        GameAnalytics.NewDesignEvent("NewUser:FirstTimeAppLaunched");
        firstLaunchDate = (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;

        characters.Add(GameManager.Characters.Lama);
    }

    public void WriteToFile(string filePath)
    {
        string jsonString = JsonUtility.ToJson(this, true);
        File.WriteAllText(filePath, jsonString);
        Debug.LogFormat("WriteToFile({0}) -- data:\n{1}", filePath, jsonString);
    }

    public static SaveData ReadFromFile(string filePath)
    {
        // A missing file, like an empty one below, falls back to new SaveData(), so the
        // constructor's first-launch event fires here too.
        if (File.Exists(filePath) == false) {
            Debug.LogErrorFormat("ReadFromFile({0}) -- file not found, returning new object", filePath);
            return new SaveData();
        }

        string jsonString = File.ReadAllText(filePath);
        Debug.LogFormat("ReadFromFile({0})\ncontents:\n{1}", filePath, jsonString);
        if (string.IsNullOrEmpty(jsonString)) {
            Debug.LogErrorFormat("File: '{0}' is empty. Returning default SaveData", filePath);
            return new SaveData();
        }

        return JsonUtility.FromJson<SaveData>(jsonString);
    }

    /// <summary>
    /// Only coins and best score are checked; the other counters do not affect the result.
    /// </summary>
    public bool IsDefault()
    {
        return totalCoins == 0 && bestScore == 0;
    }

    public override string ToString()
    {
        // Characters are listed as [A,B]; selectedCharacter and adsRemoved are not part of the
        // text.
        string[] charactersAsString = new string[characters.Count];
        for(int i = 0; i < characters.Count; i++)
        {
            charactersAsString[i] = characters [i].ToString ();
        }

        return string.Format ("totalCoins: {0}\nbestCoins: {1}\ntotalJump: {2}\ntotalPerfect: {3}\ntotalDeath: {4}\nfirstLaunchDate: {5}\ncharacters: {6}\nlastDailyGift: {7}\nlastFreeGift: {8}\ncurrentProgressGift: {9}", 
            totalCoins, bestScore, totalJump, totalPerfect, totalDeath, firstLaunchDate, "[" + String.Join(",", charactersAsString) + "]", lastDailyGift, lastFreeGift, currentProgressGift);
    }
}
