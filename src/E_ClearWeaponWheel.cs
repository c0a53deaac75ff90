/// <summary>
/// here we clear all of the weapons friom the Weapon Wheel
/// </summary>
public class E_ClearWeaponWheel : BaseEvent
{

}
