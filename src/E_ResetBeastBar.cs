/// <summary>
/// event that resets beast bar UI
/// </summary>
public class E_ResetBeastBar : BaseEvent
{
    public E_ResetBeastBar(bool resetBeastBar)
    {
        ResetBeastBar = resetBeastBar;
    }
    public bool ResetBeastBar { get; private set; }
}
