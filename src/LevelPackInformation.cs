/*
 * Asset listing level packs with their scene, DLC flag and unlocked progress; the active pack is
 * chosen by the static PlayerData.missionPack, which starts at 1, so by default the list needs at
 * least two entries.
 */
using System.Collections.Generic;
using UnityEngine;

using System;

[CreateAssetMenu(fileName = "LeveLPackInformation", menuName = "Data/LeveLPackInformation")]
public class LevelPackInformation : ScriptableObject {
    public List<LevelPackInfo> levelPackInfo;
	public LevelPackInfo CurrentLevelPackInfo
    {
        get
        {
            return levelPackInfo[PlayerData.missionPack];
        }
    }
    
    /// <summary>
    /// Sets progress to 0 for every pack, and the list needs at least one pack because index 0 is
    /// written first.
    /// </summary>
    public void Clear()
    {
         levelPackInfo[0].currentHighestLevel = 0;

        for (int i = 1; i < levelPackInfo.Count; i++)
        {
            levelPackInfo[i].currentHighestLevel = 0;
        }
    }
}

/// <summary>
/// Serializable lets PlayerData write these entries into its BinaryFormatter save file.
/// </summary>
[Serializable]
public class LevelPackInfo
{
    public string SceneName;
    public bool isDLC;
    [SerializeField]private int _currentHighestLevel; 
    public int currentHighestLevel {get{ return _currentHighestLevel;} set {  _currentHighestLevel = value; } }   
    public int highestLevel;
}
