using System;
using UnityEngine;

/// <summary>
/// Handles the keyboard controls for player input. Keyboard controls will be more of for testing purposes than the final game.
/// </summary>
public class KeyboardControls : ControlBase
{
	/// <summary>
	/// Initializes a new instance of the <see cref="KeyboardControls"/> class.
	/// </summary>
	/// <param name="condition">Condition as to if a controller is being used or not.</param>
	public KeyboardControls(isController condition)
	{
		// These names are input axis and button names, so they must match the project's input
		// settings exactly.
		_attackKey 			= "Attack";
		_actionKey 			= "Action";
		_swapKey			= "Swap";
		_horrizontal 		= "Horizontal";
		_vertical 			= "Vertical";
		// Unleash gets no binding here, so it stays an empty string.
		_unleash		= string.Empty;
		basicCondition 		= condition;
	}
}
