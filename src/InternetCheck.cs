using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Asks the check address (the services settings' InternetCheckUrl, on this machine) whether the
/// game is online. An answer in time means online; no address, an error or no answer within the
/// time-out means offline, and a time-out also sets hasTimedOut.
/// </summary>
public class InternetCheck : MonoSingleton<InternetCheck>
{
    private const float timeOut = 5f;

    public bool hasTimedOut;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public static void CheckForInternet(string caller, Action onInternet, Action onNoInternet)
    {
        Instance.StartCoroutine(Instance.Check(caller, onInternet, onNoInternet));
    }

    private IEnumerator Check(string caller, Action onInternet, Action onNoInternet)
    {
        hasTimedOut = false;
        string url = StandIns.ServiceSettings.InternetCheckUrl;

        if (string.IsNullOrEmpty(url))
        {
            Debug.Log(caller + " : no internet");
            onNoInternet();
            yield break;
        }

        WWW request = new WWW(url);
        float start = Time.realtimeSinceStartup;
        while (!request.isDone)
        {
            if (Time.realtimeSinceStartup - start > timeOut)
            {
                hasTimedOut = true;
                Debug.Log(caller + " : internet check timed out");
                onNoInternet();
                yield break;
            }

            yield return null;
        }

        if (string.IsNullOrEmpty(request.error))
        {
            onInternet();
        }
        else
        {
            Debug.Log(caller + " : no internet (" + request.error + ")");
            onNoInternet();
        }
    }
}
