/*
 * Shows the currency wallet in the listed scenes and hides it elsewhere. It checks at Start and on
 * each scene change LoadingManager reports, subscribing only while enabled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MonitorScene : MonoBehaviour {

    private List<string> DisplayedScenes = new List<string>{
        "Battlelab",
        "Main Menu",
        "SlaughterHouse",
        "WeaponPoints",
        "Weapon Shop",
        "Weapons Room"
    };

	// Use this for initialization
	void Start () {
        LoadingManager_Event_Scene_Changed();
    }

    void OnEnable()
    {
        LoadingManager.Event_Scene_Changed += LoadingManager_Event_Scene_Changed;
    }

    void OnDisable()
    {
        LoadingManager.Event_Scene_Changed -= LoadingManager_Event_Scene_Changed;
    }

    void LoadingManager_Event_Scene_Changed() {
        string sceneName = LoadingManager.ActiveScene;

        // Matches the scene name exactly, including case and spaces.
        if (DisplayedScenes.Contains(sceneName)) {
            HCSystem.Show();
        } else {
            HCSystem.Hide();
        }
    }
}
