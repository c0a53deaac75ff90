/// <summary>
/// Event carrying the Controls value given to its constructor, read-only afterwards.
/// </summary>
public class E_ChangeControls : BaseEvent
{
    public E_ChangeControls(Controls controls)
    {
        Controls = controls;
    }

    public Controls Controls { get; private set; }
}
