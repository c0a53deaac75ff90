/// <summary>
/// event that represents start charge for special weapon UI
/// </summary>
public class E_StartSpecialWeaponCharge : BaseEvent
{
    public E_StartSpecialWeaponCharge(bool hasCharges, float duration, int charges, int initialCharges)
    {
        HasCharges = hasCharges;
        Duration = duration;
        Charges = charges;
        MaxCharges = initialCharges;
    }
    public bool HasCharges { get; private set; }
    public float Duration { get; private set; }
    public int Charges { get; private set; }
    public int MaxCharges { get; private set; }
}
