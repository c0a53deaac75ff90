/*
 * Exposes life and OnHit; its modifier defaults to 0 and its targets to null.
 */
using UnityEngine;

public interface IDamageable 
{
    float LifeValue { get; }
    void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier = 0.0f, CharacterID[] ModifierTarget = null);
}
