/*
 * KillAllEnemies invokes every handler on the static Enemies event and does nothing when none are
 * subscribed.
 */
using UnityEngine;

public class EventManager : MonoBehaviour {

    #region EVENT_DELEGATES

    public delegate void EnemyDiedDelegate();
    public static event EnemyDiedDelegate Enemies;

    #endregion
    public static void KillAllEnemies()
    {
        if (Enemies != null)
            Enemies();
    }
}
