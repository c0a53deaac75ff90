/// <summary>
/// Event carrying one OBROTRAState value, exposed as State and read-only.
/// </summary>
public class E_TransformToBeastMode : BaseEvent
{
    public E_TransformToBeastMode(OBROTRAState value)
    {
        State = value;
    }

    public OBROTRAState State { get; private set; }
}
