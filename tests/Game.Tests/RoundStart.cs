using UnityEngine;

/// <summary>
/// Temporary, until start/Scenes.cs builds in the tests: the start's two scene helpers, as there,
/// for start/RoundScene.cs (linked into this project).
/// </summary>
public static partial class Scenes
{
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

    public static GameObject Place(string prefab)
    {
        GameObject go = Object.Instantiate(Resources.Load<GameObject>(prefab));
        go.name = go.name.Replace("(Clone)", "");
        return go;
    }
}
