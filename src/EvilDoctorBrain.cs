/// <summary>
/// The evil doctor: fights as a thug, but the first hit it lives through sends it away: it
/// teleports to a random point of the screen, once, and fights on from there.
/// </summary>
public class EvilDoctorBrain : ThugBrain
{
    public EvilDoctorTeleport TeleportState;

    private bool hasTeleported;

    protected override void CreateStateMachine()
    {
        base.CreateStateMachine();

        TeleportState.Init(stateMachine, this, TransitionTo.SwarmDecision);
        stateMachine.AddState<EvilDoctorTeleport>(TeleportState);
    }

    public override void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        base.OnHit(ID, DamageValue, DamageType, DamageModifier, ModifierTarget);

        if (!hasTeleported && isActive && life > 0)
        {
            hasTeleported = true;
            stateMachine.ChangeState<EvilDoctorTeleport>();
        }
    }
}
