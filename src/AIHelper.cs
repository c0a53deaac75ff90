/*
 * Static helpers for 2D movement, distance and range tests, and random target points. Most of them
 * read the active area's PlayerBounds and the camera-follow limits through
 * GameSceneManager.Instance. The movement helpers move a Transform by at most speed times
 * deltaTime. PlayerMove then clamps the result inside the area with CheckBorders. Each point
 * generator takes y from the area's vertical bounds. It takes x from the camera range, the area
 * range, or one side of the player.
 */
using System;
using UnityEngine;

public class AIHelper : MonoBehaviour
{
    public static float GetDistance(Vector2 myPosition, Vector2 target)
    {
        return Vector2.Distance(myPosition, target);
    }

    /// <summary>
    /// True only when the vertical gap is strictly less than YDistance; y values 2 and 3.5 with
    /// YDistance 1.5 give a gap of 1.5, which is not less, so the result is false.
    /// </summary>
    public static bool CheckYAxis(Vector3 FirstPosition, Vector3 SecondPosition, float YDistance)
    {
        if (Mathf.Abs(FirstPosition.y - SecondPosition.y) < YDistance)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Adds a percentage on top of the base value: damage 40 with 25 percent gives 40 + 40 * 0.25 =
    /// 50, and a negative percentage lowers it.
    /// </summary>
    public static float IncreaseDamage(float damage, float increasebyPercentage)
    {
        return (damage + (damage * (increasebyPercentage / 100f)));
    }

    public static void MoveTowards(Transform myPosition, Vector2 target, float deltaTime, float speed)
    {
        // The step is capped at speed * deltaTime, so the Transform stops exactly on the target
        // instead of overshooting it.
        float movement = speed * deltaTime;
        myPosition.position = Vector2.MoveTowards(myPosition.position, target, movement);
    }

    public static void PlayerMove(Transform player, float xAxis, float yAxis, float deltaTime, float speed)
    {
        float movement = speed * deltaTime;
        Vector3 dest = player.transform.position;
        
        // The destination is the current position offset by the raw axis values; with input (1,
        // 0), speed 2 and deltaTime 0.1 the player moves 0.2 units right, never more than the axis
        // offset itself.
        dest.x += xAxis;
        dest.y += yAxis;

        player.position = Vector3.MoveTowards(player.transform.position, dest, movement);

        CheckBorders(player);
    }

    public static Vector2 GenerateNewPointInScreen(Transform enemy, float borderDistance = 0f, float playerDistance = 0f)
    {
        Bounds screenBounds = GameSceneManager.Instance.ActiveArea.PlayerBounds;

        float x = 0f;
        float y = UnityEngine.Random.Range(screenBounds.min.y, screenBounds.max.y);

        // Keeps the new point on the enemy's current side of the player, at least playerDistance
        // from the player and borderDistance inside the camera limits.
        if (enemy.position.x < GameSceneManager.Instance.Player.transform.position.x)
        {
            x = UnityEngine.Random.Range(GameSceneManager.Instance.CamFollow.Min.x + borderDistance, GameSceneManager.Instance.Player.transform.position.x - playerDistance);
        }
        else
        {
            x = UnityEngine.Random.Range(GameSceneManager.Instance.Player.transform.position.x + playerDistance, GameSceneManager.Instance.CamFollow.Max.x - borderDistance);
        }

        return new Vector2(x, y);
    }

    public static Vector2 GenerateNewPointInCameraBounds()
    {
        Bounds screenBounds = GameSceneManager.Instance.ActiveArea.PlayerBounds;

        Vector2 cameraMin = GameSceneManager.Instance.CamFollow.Min;
        Vector2 cameraMax = GameSceneManager.Instance.CamFollow.Max;

        var x = UnityEngine.Random.Range(cameraMin.x, cameraMax.x);
        var y = UnityEngine.Random.Range(screenBounds.min.y, screenBounds.max.y);
        // Redraws x until it lies inside the area's horizontal bounds, so the loop can only finish
        // when the camera range overlaps the area horizontally.
        while (x < GameSceneManager.Instance.ActiveArea.PlayerBounds.min.x || x > GameSceneManager.Instance.ActiveArea.PlayerBounds.max.x)
        {
            x = UnityEngine.Random.Range(cameraMin.x, cameraMax.x);
        }
        return new Vector2(x, y);
    }

    public static Vector2 GenerateNewPointInArea()
    {
        Bounds screenBounds = GameSceneManager.Instance.ActiveArea.PlayerBounds;

        var x = UnityEngine.Random.Range(screenBounds.min.x, screenBounds.max.x);
        var y = UnityEngine.Random.Range(screenBounds.min.y, screenBounds.max.y);
        return new Vector2(x, y);
    }

    public static bool InRange(float currentValue, float minValue, float maxValue)
    {
        // Exclusive at both ends: InRange(5, 5, 10) is false.
        if (currentValue < maxValue && currentValue > minValue)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Clamps x and y separately and keeps z; with area x 0..10 and y -2..2, position (12, -3)
    /// becomes (10, -2). Nothing changes when no area is active.
    /// </summary>
    public static void CheckBorders(Transform myTransform)
    {
        if (GameSceneManager.Instance.ActiveArea == null)
            return;
        Bounds area = GameSceneManager.Instance.ActiveArea.PlayerBounds;
        if (myTransform.position.x < area.min.x)
            myTransform.position = new Vector3(area.min.x, myTransform.position.y, myTransform.position.z);
        else if (myTransform.position.x > area.max.x)
            myTransform.position = new Vector3(area.max.x, myTransform.position.y, myTransform.position.z);

        if (myTransform.position.y > area.max.y)
            myTransform.position = new Vector3(myTransform.position.x, area.max.y, myTransform.position.z);
        else if (myTransform.position.y < area.min.y)
            myTransform.position = new Vector3(myTransform.position.x, area.min.y, myTransform.position.z);
    }

    /// <summary>
    /// Points exactly on an edge count as inside, because only strict comparisons reject.
    /// </summary>
    public static bool IsInsidePlayerArea(Transform myTransform)
    {
        Bounds area = GameSceneManager.Instance.ActiveArea.PlayerBounds;
        if (myTransform.position.x < area.min.x)
            return false;

        if (myTransform.position.x > area.max.x)
            return false;

        if (myTransform.position.y > area.max.y)
            return false;

        if (myTransform.position.y < area.min.y)
            return false;
        return true;
    }
}
