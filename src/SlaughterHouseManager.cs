/// <summary>
/// The SlaughterHouse arena's scene manager: its mode sends in the enemies included in the arena.
/// </summary>
public class SlaughterHouseManager : GameSceneManager
{
    public override void SetMode()
    {
        SpawnEnemies(ArenaDataLoader.EnemiesList);
    }
}
