/// <summary>
/// Passed with each hit through ICanDamage and IDamageable.OnHit.
/// </summary>
public enum DamageType
{
    NORMAL,
    ELECTRICITY,
    EXPLOSION,
    ACID,
    CHARGE_ATTACK,
    DWARF,                      // DOESN'T SAY WHO
    RAPTURE,
    THAWED,
    STUN,
    PUSH,
    CAT,                        // DOESN'T SAY WHO
    JETFISTER,
    FEAR,                       // DOESN'T SAY WHO
    DOUBLE_DAMAGE,              // Drawn in code, for 2 descriptors in weapon
    FOOTBALL,
    FLIP_KICK,
    DROWN
}
