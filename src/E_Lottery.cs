/// <summary>
/// Event carrying one boolean, exposed as Purchased, fixed at construction.
/// </summary>
public class E_Lottery : BaseEvent
{
    public E_Lottery(bool state)
    {
        Purchased = state;
    }

    public bool Purchased { get; private set; }
}
