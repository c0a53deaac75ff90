/*
 * Loads the WeaponPoints scene through LoadingManager each time this component is enabled.
 */
using UnityEngine;

public class WeaponPointsPanel : MonoBehaviour
{
    void OnEnable()
    {
        LoadingManager.LoadScene("WeaponPoints");
    } 
}
