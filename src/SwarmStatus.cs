/// <summary>
/// Lists four swarm statuses: attacking, swarming, pending and open.
/// </summary>
public enum SwarmStatus
{
    ATTACKING,
    SWARMING,
    PENDING,
    OPEN,
}
