/*
 * Exposes invisibility, low-health values and a block effect animator for a blocking character.
 */
using UnityEngine;

public interface ICanBlock
{
    bool IsInvisible { get; set; }
    int LowHealthBehaviorCounter { get; }
    int LowHealth { get; }
    Animator BlockEffect { get; }
}
