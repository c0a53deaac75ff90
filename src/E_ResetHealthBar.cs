/// <summary>
/// event that resets health bar UI
/// </summary>
public class E_ResetHealthBar : BaseEvent
{
    public E_ResetHealthBar(bool resetHealth)
    {
        ResetHealth = resetHealth;
    }
    public bool ResetHealth { get; private set; }
}
