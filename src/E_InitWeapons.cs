/*
 * Event holding a list of weapon name strings by reference, as passed in.
 */
using System.Collections.Generic;

public class E_InitWeapons : BaseEvent
{
    public E_InitWeapons(List<string> weapons)
    {
        Weapons = weapons;
    }

    public List<string> Weapons { get; private set; }
}
