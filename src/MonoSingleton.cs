using UnityEngine;

/// <summary>
/// One instance per type: Instance is the scene's object of that type, or a new object that holds
/// one when the scene has none.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();

                if (instance == null && !typeof(T).IsAbstract)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }

            return instance;
        }
    }
}
