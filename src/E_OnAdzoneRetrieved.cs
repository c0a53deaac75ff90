/*
 * Event holding a string-keyed map of boolean flags, kept by reference.
 */
using System.Collections.Generic;

public class E_OnAdzoneRetrieved : BaseEvent
{
    public Dictionary<string, bool> Zones;
    public E_OnAdzoneRetrieved(Dictionary<string, bool> zones)
    {
        Zones = zones;
    }
}
