using System;
using System.Collections.Generic;

/// <summary>
/// The player's whole save, written by DataManager.
/// </summary>
[Serializable]
public class PlayerData
{
    public float totalEarning;
    public List<VehicleData> vehiclesData = new List<VehicleData>();
    public List<LevelData> levels = new List<LevelData>();
}
