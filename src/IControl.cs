/*
 * Gives string names for the attack, action, horizontal, vertical, swap and unleash controls.
 */
using System;

public interface IControl
{
    string Attack { get; }

    string Action { get; }

    string Horizontal { get; }

    string Vertical { get; }

    string Swap { get; }

    string Unleash { get; }
}
