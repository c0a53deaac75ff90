/*
 * Base component for Parse-backed features: each coroutine starts a Parse Task, yields one frame
 * at a time until it completes, then asks HasError whether it faulted. On a fault, HasError logs
 * every inner exception and raises the static Event_ErrorOccurred, and the coroutine stops without
 * calling its callback; on success the result goes to the callback. Subclasses call InitParse
 * before starting these coroutines, and all instances share the static debug flag, query limit and
 * initialized flag.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using Parse;
using System.Threading.Tasks;

namespace LorbeNia
{
    public class ParseBase : MonoBehaviour
    {
        public delegate void CloudObject(object result);

        public delegate void ErrorOccurredDelegate(ParseErrors error, string message = null);
        /// <summary>
        /// Static, so one subscriber list serves every ParseBase subclass; only RetrieveObjectError
        /// is raised, and the message argument is left null.
        /// </summary>
        public static event ErrorOccurredDelegate Event_ErrorOccurred;

        public enum ParseErrors
        {
            RetrieveObjectError
        }

        public delegate void GetImageCallBackDelegate(Sprite profilePicture);

        public delegate void GetObjectCallback(ParseObject objectRetrieved);

        public delegate void GetObjectsCallback(IEnumerable<ParseObject> objectsRetrieved);

        public const string _parseApplicationId = "YOUR_PARSE_APPLICATION_ID";
        public const string _parseDotNetKey = "YOUR_PARSE_DOTNET_KEY"; 

        public static bool DebugIsEnabled = true;
        /// <summary>
        /// The server's cap on the rows of one query; each query keeps its own limit.
        /// </summary>
        public static int queryLimit = 1000;
        private static bool parseHasInitialized = true;

        public static bool ParseHasInitialized { get { return parseHasInitialized; } }

        #region Protected Methods
        public void InitParse()
        {
            if (parseHasInitialized == false)
            {
                ParseInitializeBehaviour iB = GetComponent<ParseInitializeBehaviour>();
                if (iB == null)
                {
                    gameObject.AddComponent<ParseInitializeBehaviour>();
                }
                iB.applicationID = _parseApplicationId;
                iB.dotnetKey = _parseDotNetKey;
                parseHasInitialized = true;
            }
        }

        /// <summary>
        /// Calls a cloud function by name with dict as its parameters; the callback receives the
        /// raw result object only when the call succeeded.
        /// </summary>
        protected IEnumerator ParseCloudCall(string functionName, IDictionary<string, object> dict, CloudObject callback = null)
        {
            Task<object> cloudFunctionTask = ParseCloud.CallFunctionAsync<object>(functionName, dict);
            while (!cloudFunctionTask.IsCompleted)
            {
                yield return null;
            }
            bool hasError = HasError(cloudFunctionTask);
            if (hasError == true)
            {
                yield break;
            }
            if (callback != null)
            {
                callback(cloudFunctionTask.Result);
            }
        }

        /// <summary>
        /// Runs the given query once with FindAsync and hands the callback every row it returned.
        /// </summary>
        protected IEnumerator GetParseObjectsCoroutine(ParseQuery<ParseObject> query, GetObjectsCallback callback)
        {
            Task<IEnumerable<ParseObject>> queryTask = query.FindAsync();

            while (!queryTask.IsCompleted)
            {
                yield return null;
            }
            bool hasError = HasError(queryTask);
            if (hasError == true)
            {
                yield break;
            }
            if (callback != null)
            {
                callback(queryTask.Result);
            }
        }

        /// <summary>
        /// The callback is only called with true, after a successful save; a failed save does not
        /// call it, so a caller hears of the failure only through Event_ErrorOccurred.
        /// </summary>
        protected IEnumerator SaveParseObjectToParse(ParseObject parseObject, ParseObjectSaveDelegate callback = null)
        {
            Task saveTask = parseObject.SaveAsync();
            while (!saveTask.IsCompleted)
            {
                yield return null;
            }
            bool hasError = HasError(saveTask);
            if (hasError == true)
            {
                yield break;
            }
            if (callback != null)
            {
                callback(true);
            }
            if (DebugIsEnabled == true)
            {
                Debug.Log("Parse Object Saved to Parse");
            }
        }

        /// <summary>
        /// Downloads the file from its URL with WWW, waits one extra end of frame after the
        /// download finishes, then builds a sprite from the bytes.
        /// </summary>
        protected IEnumerator GetImageFromParseFile(ParseFile imageFile, GetImageCallBackDelegate callback)
        {
            WWW imageWWW = new WWW(imageFile.Url.AbsoluteUri);
            while (!imageWWW.isDone)
            {
                yield return null;
            }
            yield return new WaitForEndOfFrame();
            
            Sprite finalImage = ConvertImage(imageWWW.bytes);
            if (callback != null)
            {
                callback(finalImage);
            }
            if (DebugIsEnabled == true)
            {
                Debug.Log("Image extraction Completed");
            }
        }

        /// <summary>
        /// LoadImage replaces the texture's 50 by 50 starting size with the image's own size, which
        /// is why the sprite rect reads imageTex.width and height after loading; the pivot is the
        /// centre.
        /// </summary>
        protected Sprite ConvertImage(byte[] imageBytes, int width = 50, int height = 50)
        {
            Texture2D imageTex = new Texture2D(width, height, TextureFormat.RGB24, false);
            imageTex.LoadImage(imageBytes);
            if (DebugIsEnabled == true)
            {
                Debug.Log("Converting image Completed");
            }
            return Sprite.Create(imageTex, new Rect(0, 0, imageTex.width, imageTex.height), new Vector2(0.5f, 0.5f));
        }

        /// <summary>
        /// Only a faulted task counts as an error. ParseException is matched by exact type, so its
        /// message and error code are logged, while any other exception, including subclasses, is
        /// logged with its text and type.
        /// </summary>
        protected bool HasError(Task query)
        {
            if (query.IsFaulted)
            {
                foreach (var e in query.Exception.InnerExceptions)
                {
                    if (e.GetType() == typeof(ParseException))
                    {
                        Debug.LogError(((ParseException)e).Message);
                        Debug.LogError(((ParseException)e).Code);
                    }
                    else
                    {
                        Debug.LogError(e.ToString() + " typeof " + e.GetType());
                    }
                }
                if (Event_ErrorOccurred != null)
                {
                    Event_ErrorOccurred(ParseErrors.RetrieveObjectError);
                }
                return true;
            }
            return false;
        }

        public delegate void ParseObjectSaveDelegate(bool completed);

        #endregion
    }

}
