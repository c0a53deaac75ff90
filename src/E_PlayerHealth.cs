/// <summary>
/// event that sets the health
/// </summary>
public class E_PlayerHealth : BaseEvent
{
    public E_PlayerHealth(float health)
    {
        Health = health;
    }

    public float Health { get; private set; }
}
