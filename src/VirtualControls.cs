using UnityEngine;
using System;

/// <summary>
/// Handles the virtual controls for player input. Virtual controls will be implimented in the same way as it would for the final game.
/// </summary>
public class VirtualControls : ControlBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="VirtualControls"/> class.
    /// </summary>
    /// <param name="condition">Condition as to if a controller is being used or not.</param>
    public VirtualControls(isController condition)
    {
        // These names must match the input names in the project settings.
        _attackKey = "Attack";
        _actionKey = "Action";
        _swapKey = "Swap";
        _horrizontal = "Horizontal";
        _vertical = "Vertical";
        // Unleash has no binding, so it is left as an empty string.
        _unleash = string.Empty;
        // Records whether a controller is in use, for ControlBase to read.
        basicCondition = condition;
    }
}
