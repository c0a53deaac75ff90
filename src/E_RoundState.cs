/// <summary>
/// Event carrying one RoundState value, read-only after construction.
/// </summary>
public class E_RoundState : BaseEvent
{
    public E_RoundState(RoundState state)
    {
        State = state;
    }

    public RoundState State { get; private set; }
}
