/// <summary>
/// event that occurs upon enemy spawing
/// </summary>

public class E_EnemySpawned : BaseEvent
{
    public E_EnemySpawned() { }

    public E_EnemySpawned(EnemyBase spawnedEnemy, EnemyBase[] enemies)
    {
        this.spawnedEnemy = spawnedEnemy;
        this.enemies = enemies;
    }
    public EnemyBase spawnedEnemy { get; private set; }
    public EnemyBase[] enemies { get; private set; }
}
