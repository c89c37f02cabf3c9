/*
 * Scene references for one level, indexed by GameManager's levelIndex: spawn points, end point and
 * path.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfoScript
{
    public string levelName;
    public Transform playerStartingPoint;
    public Transform levelEndingPoint;
    public Transform ghostPlayerStartingPoint;
    public GameObject levelPath;
}
