// The start (the host's part): builds each scene's root objects with the game's classes when the
// scene loads, as Unity would from the scene file. The screens themselves are prefabs in
// src/Resources/Prefabs.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Builds the root objects of the scene that has just loaded.</summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Title Screen":
                TitleScreen();
                break;
            case "Loading":
                Loading();
                break;
            case "Main Menu":
                MainMenu();
                break;
            case "Challenges":
                Challenges();
                break;
            case "Tutorial Part 1":
            case "Tutorial Part 2":
            case "Tutorial Part 3":
            case "Tutorial Part 4":
                Tutorial(scene);
                break;
            case "WeaponPoints":
                WeaponPoints();
                break;
            case "Battlelab":
                Battlelab();
                break;
            case "SlaughterHouse":
                SlaughterHouse();
                break;
            case "Lab_Round_10":
            case "GamesCon_Round_10":
                Boss(scene);
                break;
            default:
                if (scene.Contains("_Round_"))
                {
                    Round(scene);
                    // A story round's music: its themes before and in the fight, and the beast's.
                    Place("Prefabs/Game/Round Themes");
                }
                else
                {
                    Debug.Log("[Start] no scene " + scene);
                }
                break;
        }
    }

    /// <summary>An object with the given components, made active once they are all added, as a scene object wakes.</summary>
    public static GameObject Root(string name, params System.Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (System.Type type in components)
        {
            go.AddComponent(type);
        }
        go.SetActive(true);
        return go;
    }

    /// <summary>A copy of a prefab of src/Resources as a root of the scene.</summary>
    public static GameObject Place(string prefab)
    {
        GameObject go = Object.Instantiate(Resources.Load<GameObject>(prefab));
        go.name = go.name.Replace("(Clone)", "");
        return go;
    }

    private static void TitleScreen()
    {
        Root("Main Camera", typeof(Camera)).tag = "MainCamera";
        Root("Persistant Data", typeof(GeoLocation), typeof(AnalyticsHelper), typeof(LorbeNia.ParseConfiguration),
            typeof(LorbeNia.ParseFacebook), typeof(LorbeNia.ParseLeaderboardsManager), typeof(LorbeNia.ParseMonetizationAnalytics),
            typeof(LorbeNia.ParseUserSaves));
        Place("Prefabs/UI/Title Screen");
        Root("ForceUpdate", typeof(ForceUpdate));
        Root("BootManager", typeof(BootManager));
    }

    private static void Loading()
    {
        Root("Main Camera", typeof(Camera)).tag = "MainCamera";
        Place("Prefabs/UI/Loading Panel");
        Root("LoadingManager", typeof(LoadingManager));
    }

    private static void MainMenu()
    {
        Root("Main Camera", typeof(Camera)).tag = "MainCamera";
        Place("Prefabs/UI/Main Menu");
        // The menu's wallet system, kept from then on: its MonitorScene shows the wallet in the
        // scenes it lists and hides it in the others.
        HCSystem.Init();
        Root("ViewHandler", typeof(ViewHandler));
    }
}
