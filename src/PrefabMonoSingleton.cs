using UnityEngine;

/// <summary>
/// One instance per type, made from its prefab at Resources "Prefabs/" + the type name when the
/// scene has none, or as a bare object when there is no prefab.
/// </summary>
public class PrefabMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private const string prefabsPath = "Prefabs/";

    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();

                if (instance == null)
                {
                    GameObject prefab = Resources.Load<GameObject>(prefabsPath + typeof(T).Name);

                    if (prefab != null)
                    {
                        instance = Instantiate(prefab).GetComponent<T>();
                    }
                    else
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
            }

            return instance;
        }
    }
}
