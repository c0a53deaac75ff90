/*
 * Reads the Android app version name through a JNI plugin call and caches it in a static field,
 * which the static BundleVersion property fills on its first access.
 */
using UnityEngine;


public class GetBundleID : MonoBehaviour
{
    public static string BundleVersion
    {
        get
        {
            if (string.IsNullOrEmpty(m_bundleVersion))
            GetAndroidVersionInfo();
            return m_bundleVersion;
        }
    }
    protected static string m_bundleVersion;

    protected static void GetAndroidVersionInfo()
    {
        AndroidJavaClass verCls;
        AndroidJavaObject curActivity = null;
        string verName = string.Empty;
        try
        {

            // Attaches the calling thread to the JVM before any JNI calls are made.
            AndroidJNI.AttachCurrentThread();
            verCls = new AndroidJavaClass("com.ValvoDor.unityPlugin.ApkVersion");
            AndroidJavaClass playerCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            curActivity = playerCls.GetStatic<AndroidJavaObject>("currentActivity");
            verName = verCls.CallStatic<string>("getApplicationVersionName", curActivity);
            

        }
        catch (System.Exception)
        {
            // Any exception stores "-1"; being non-empty, it stops BundleVersion from retrying the
            // lookup.
            verName = "-1";
            Debug.Log("GetBundleID : ERROR");
        }
        Debug.Log("GetBundleID : GetAndroidVersionInfo -> " + verName);
        m_bundleVersion = verName;
    }
}
