// The start: the arena scenes, "Battlelab" and "SlaughterHouse". Each is laid out as a story round
// (the camera, the area with its spawn points), with the arena's own scene manager and UI
// controller. The Battle Lab's manager brings in the player's forms itself, and the scene opens on
// the Battle Lab panel, where the enemies of the fight are picked.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Builds the root objects of the "Battlelab" scene.</summary>
    public static void Battlelab()
    {
        ArenaLayout();
        Place("Prefabs/Game/BattleLabManager");
        Place("Prefabs/UI/UIBattleLabController");
        PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Battle Lab Panel");
    }

    /// <summary>Builds the root objects of the "SlaughterHouse" scene.</summary>
    public static void SlaughterHouse()
    {
        ArenaLayout();
        Place("Prefabs/Game/SlaughterHouseManager");
        Place("Prefabs/Playerforms/OBROTRA");
        Place("Prefabs/UI/UISlaughterHouseController");
    }

    private static void ArenaLayout()
    {
        Place("Prefabs/Game/Main Camera");
        Place("Prefabs/Game/Area");
        Place("Prefabs/Game/Spawn Points");
    }
}
