using System;

/// <summary>
/// The creeper's wait: an enemy idle (facing the player for idleTime), under the name its brain
/// looks it up by.
/// </summary>
[Serializable]
public class CreeperIdle : EnemyIdleState
{
}
