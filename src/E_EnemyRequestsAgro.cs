/// <summary>
///  notify when an enemy request agro
/// </summary>
public class E_EnemyRequestsAgro : BaseEvent
{
    public EnemyBase Enemy;
    public Aggro Aggro;

    public E_EnemyRequestsAgro(EnemyBase enemy, Aggro status)
    {
        Enemy = enemy;
        Aggro = status;
    }
}
