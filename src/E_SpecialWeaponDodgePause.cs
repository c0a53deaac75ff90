/// <summary>
/// Event carrying one boolean, exposed as Pause, set only by its constructor.
/// </summary>
public class E_SpecialWeaponDodgePause : BaseEvent
{
    public E_SpecialWeaponDodgePause(bool pause)
    {
        Pause = pause;
    }

    public bool Pause { get; private set; }
}
