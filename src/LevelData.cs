using System;
using System.Collections.Generic;

/// <summary>
/// levelMission holds the three opponents' runs, then the player's own in slot 3.
/// </summary>
[Serializable]
public class LevelData
{
    public List<LevelsMissionScript> levelMission = new List<LevelsMissionScript>();
    public float maxDistance;
    public InputSaveScript inputs = new InputSaveScript();
    public bool islevelUnlocked;
    public bool isLevelCompleted;
}
