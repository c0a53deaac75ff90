using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's spawn points (its children), picked at random among those on the sides the round's
/// level data allows.
/// </summary>
public class SpawnPointsManager : MonoBehaviour
{
    private SpawnPoint[] spawnPoints;

    public void Init()
    {
        spawnPoints = GetComponentsInChildren<SpawnPoint>();
    }

    /// <summary>
    /// Any point when the scene is not a story round or no point lies on an allowed side.
    /// </summary>
    public SpawnPoint GetRandomPointBasedOnLevelSetup()
    {
        List<SpawnPoint> allowed = new List<SpawnPoint>();

        foreach (SpawnPoint point in spawnPoints)
        {
            if (GameSceneManager.LevelInfo == null || IsOnSide(point.SpawnSide, GameSceneManager.LevelInfo.spawnSide))
            {
                allowed.Add(point);
            }
        }

        if (allowed.Count == 0)
        {
            allowed.AddRange(spawnPoints);
        }

        return allowed[Random.Range(0, allowed.Count)];
    }

    private static bool IsOnSide(SpawnSides side, SpawnSides levelSide)
    {
        switch (levelSide)
        {
            case SpawnSides.ANY:
                return true;
            case SpawnSides.ANY_EXCEPT_BOTTOM:
                return side != SpawnSides.BOTTOM;
            case SpawnSides.ANY_HORIZONTAL:
                return side == SpawnSides.LEFT || side == SpawnSides.RIGHT;
            case SpawnSides.ANY_VERTICAL:
                return side == SpawnSides.TOP || side == SpawnSides.BOTTOM || side == SpawnSides.TOP_RIGHT;
            default:
                return side == levelSide;
        }
    }
}
