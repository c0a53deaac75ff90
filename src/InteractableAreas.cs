/// <summary>
/// Lists interactable areas; NONE is zero, so an unset field of this type reads as NONE.
/// </summary>
public enum InteractableAreas
{
    NONE,
    VAN,
    CHICKEN_SHOP,
    ARENA,
    WEAPONS_ROOM,
    MAIN_MENU,
    LABS,
    SEWERS,
    GAMECONVENTION,
    LEVEL_4,
    CHICKEN_SHOP_TUTORIAL,
    BATTLELAB,
    SLAUGHTERHOUSE
}
