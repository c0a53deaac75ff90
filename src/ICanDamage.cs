/*
 * Describes a damage source by owner id, damage amount and damage type.
 */
using UnityEngine;

public interface ICanDamage
{
    CanDamageID.ID ownerId { get; }
    float DamageValue { get; }
    DamageType DamageType { get; }    
}
