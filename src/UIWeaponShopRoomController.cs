/*
 * The weapon shop room reuses the title controller's boot and intro handling unchanged.
 */
using UnityEngine;

public class UIWeaponShopRoomController : UITitleController
{

}
