using System;

/// <summary>
/// The footballer's tackle after its wind-up: the same run through the player's lane as the
/// ape's charge, under the name its brain looks it up by.
/// </summary>
[Serializable]
public class FootBallerChargeAttack : ApeChargeState
{
}
