// Stand-in for the Unity engine (UnityEngine): WWW and AssetBundle with real HTTP requests (over
// System.Net.Http; a host that the stand-ins' settings map goes to its address on this machine);
// offline a request ends with the error text the game's code checks. The
// Android bridge (AndroidJNI, AndroidJavaClass, AndroidJavaObject) is absent on this machine: its
// calls throw, as they do off an Android device. Not Unity's code.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task<byte[]> request;
        private AssetBundle bundle;

        public string url { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            request = Fetch(StandIns.ServiceSettings.MapHost(url));
        }

        private static async Task<byte[]> Fetch(string url)
        {
            using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }

        /// <summary>Empty while loading or when the request succeeded; otherwise the reason it failed.</summary>
        public string error
        {
            get
            {
                if (!request.IsCompleted || request.Status == TaskStatus.RanToCompletion) return null;
                Exception e = request.Exception?.GetBaseException();
                return e != null ? e.Message : "Request cancelled";
            }
        }

        public byte[] bytes { get { return request.Status == TaskStatus.RanToCompletion ? request.Result : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }

        /// <summary>The downloaded bundle, or null when the request failed.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && request.Status == TaskStatus.RanToCompletion) bundle = new AssetBundle { name = url, data = bytes };
                return bundle;
            }
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }

        public void Dispose() { }
    }

    /// <summary>A downloaded bundle; its scene paths are the text lines of the data that end in ".unity".</summary>
    public class AssetBundle : Object
    {
        internal byte[] data = new byte[0];

        public string[] GetAllScenePaths()
        {
            var paths = new System.Collections.Generic.List<string>();
            foreach (string line in System.Text.Encoding.UTF8.GetString(data).Split('\n'))
            {
                if (line.Trim().EndsWith(".unity")) paths.Add(line.Trim());
            }
            return paths.ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class AndroidJNI
    {
        public static IntPtr AttachCurrentThread() { throw new NotSupportedException("AndroidJNI: not an Android device"); }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { throw new NotSupportedException("AndroidJavaObject: not an Android device"); }
        protected AndroidJavaObject() { }

        public T GetStatic<T>(string fieldName) { throw new NotSupportedException("AndroidJavaObject: not an Android device"); }
        public T CallStatic<T>(string methodName, params object[] args) { throw new NotSupportedException("AndroidJavaObject: not an Android device"); }
        public void CallStatic(string methodName, params object[] args) { throw new NotSupportedException("AndroidJavaObject: not an Android device"); }
        public T Call<T>(string methodName, params object[] args) { throw new NotSupportedException("AndroidJavaObject: not an Android device"); }
        public void Call(string methodName, params object[] args) { throw new NotSupportedException("AndroidJavaObject: not an Android device"); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw new NotSupportedException("AndroidJavaClass: not an Android device"); }
    }
}
