using System;

/// <summary>
/// One run in a level's results: an opponent's, or the player's own.
/// </summary>
[Serializable]
public class LevelsMissionScript
{
    public string missionName;
    public float missionTime;
    public float distance;
    public InputSaveScript inputs = new InputSaveScript();
}
