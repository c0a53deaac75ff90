/// <summary>
/// The hobo jouster: fights as a thug, but rides in on its mount until the first hit knocks it
/// off, which is announced once.
/// </summary>
public class HoboBrain : ThugBrain
{
    public delegate void JousterKnockedOffDelegate();
    public static event JousterKnockedOffDelegate Event_JousterKnockedOff;

    private bool isRiding = true;

    public override void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        base.OnHit(ID, DamageValue, DamageType, DamageModifier, ModifierTarget);

        if (isRiding && isActive)
        {
            isRiding = false;
            if (Event_JousterKnockedOff != null)
            {
                Event_JousterKnockedOff();
            }
        }
    }
}
