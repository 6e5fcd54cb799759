using System;

/// <summary>
/// The profile written to the save file by PlayerData.
/// </summary>
[Serializable]
public class GameData
{
    public int steeringType;
    public bool isTutorialCompleted;
    public bool menuSteeringChoose;
    public CarInfo[] cars;
    public LevelPackInfo[] levelPackInfo;
    public CarType currentCar;
    public bool isLoadedFromGame;
}
