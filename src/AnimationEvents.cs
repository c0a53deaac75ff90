/*
 * Names events raised from animations; comments group the entries for enemies, camera and
 * environment, and each value's number follows its position.
 */
using UnityEngine;

public enum AnimationEvents
{
    ATTACK,
    ATTACK_END,
    OBROTRA_BEAST_TRANSORMATION,
    Land,
    ANIMATION_FINISHED,

    //ENEMIES
    COCK_SHOUT,
    GHOST_FX,
    LAY_EGG,
    SLEEP,

    //CAMERA
    ZOOM_IN,
    COMBO_ATTACK,
    SLOWMO,
    ZOOM_OUT,

    //ENVIRONMENT
    NUKE,
    SHAKE,
    FLASH,
    START,
    STOP,
    MELEE_ATTACK
}
