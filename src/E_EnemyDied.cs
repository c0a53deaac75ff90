/// <summary>
/// event that occurs upon enemy dying
/// </summary>
public class E_EnemyDied : BaseEvent
{
    public EnemyBase enemy;
    public E_EnemyDied(EnemyBase enemy)
    {
        this.enemy = enemy;
    }
}
