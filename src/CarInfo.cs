using System;

/// <summary>
/// One truck of the garage: its price, whether it is owned or selected, base stats and upgrade
/// levels. Saved with the profile.
/// </summary>
[Serializable]
public class CarInfo
{
    public CarType type;
    public string name;
    public int Priсe;
    public bool Bougth;
    public bool current;
    public int engineOriginal;
    public int brakeOriginal;
    public int steerOriginal;
    public int EngineUpgrade;
    public int BrakeUpgrade;
    public int SteerUpgrade;
}
