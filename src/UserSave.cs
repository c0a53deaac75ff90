using System;

/// <summary>
/// The save that goes to and comes back from the online store (see GameDataLoader).
/// </summary>
[Serializable]
public class UserSave
{
    public GameData gameData;
}
