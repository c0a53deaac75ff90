/*
 * Exposes a settable flag telling whether this boss-type object can currently be damaged.
 */
using UnityEngine;

public interface IBossDamageable {

    bool CanBeDamaged { get; set; }
}
