/*
 * Refreshes the game's configuration from Parse Config: UpdateConfig starts a coroutine that waits
 * for ParseConfig.GetAsync, then walks every key of ConfigurationLoader.ConfigurationDictionary,
 * looks each up in the fetched config and reports the merged keys and values through
 * Event_ConfigurationRecieved. Values that are Parse files are downloaded afterwards and reported
 * separately through Event_ConfigurationImageDataRecieved, keyed by the same names. The dictionary
 * itself is not written here; listeners apply the values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;
using System.Threading.Tasks;

namespace LorbeNia
{
    public class ParseConfiguration : ParseBase
    {
        public static ParseConfiguration Instance;
        public delegate void ConfigurationDelegate(List<string> keys, List<object> values);
        public static event ConfigurationDelegate Event_ConfigurationRecieved;

        public delegate void ConfigurationDelegateImages(Dictionary<string, byte[]> configuration);
        public static event ConfigurationDelegateImages Event_ConfigurationImageDataRecieved;

        /// <summary>
        /// Keeps the first instance as Instance; any later one destroys only this component, not
        /// its GameObject.
        /// </summary>
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            if (Instance != this)
            {
                Destroy(this);
            }
        }

        public void UpdateConfig()
        {
            InitParse();
            StartCoroutine(FetchConfiguration());
        }

		private IEnumerator FetchConfiguration()
        {
            Task<ParseConfig> parseConfigCall = ParseConfig.GetAsync();
            while (!parseConfigCall.IsCompleted)
            {
                yield return null;
            }
            bool hasError = HasError(parseConfigCall);
            if (hasError == true)
            {
                yield break;
            }
            ParseConfig config = parseConfigCall.Result;
            Dictionary<string, object> dictionary = ConfigurationLoader.ConfigurationDictionary;
            
            ExtractConfigurationData(config, dictionary);
        }

        /// <summary>
        /// Downloads files one after another, not in parallel, and raises the image event once with
        /// all bytes collected.
        /// </summary>
        private IEnumerator ExtractImages(Dictionary<string, ParseFile> files)
        {
            Dictionary<string, byte[]> extractedPictures = new Dictionary<string, byte[]>();
            foreach (KeyValuePair<string, ParseFile> entry in files)
            {
                WWW imageWWW = new WWW(entry.Value.Url.AbsoluteUri);
                while (!imageWWW.isDone)
                {
                    yield return null;
                }
                extractedPictures.Add(entry.Key, imageWWW.bytes);
            }
            if (Event_ConfigurationImageDataRecieved != null)
            {
                Event_ConfigurationImageDataRecieved(extractedPictures);
            }
        }

        private void ExtractConfigurationData(ParseConfig config, Dictionary<string, object> dictionary)
        {
            // Keys and values are copied into parallel lists in the dictionary's enumeration
            // order, so index i in both lists refers to the same entry and untouched entries keep
            // their current value.
            List<string> _currentKeys = new List<string>(dictionary.Keys);
            List<object> _newValues = new List<object>(dictionary.Values);
            Dictionary<string, ParseFile> _pictureFiles = new Dictionary<string, ParseFile>();
            for (int i = 0; i < _currentKeys.Count; i += 1)
            {
                object newValue;
                bool isSuceesful = config.TryGetValue<object>(_currentKeys[i], out newValue);
                if (isSuceesful == true)
                {
                    // A file value is queued for download, and its slot in _newValues keeps the
                    // old value.
                    if (newValue is ParseFile)
                    {
                        _pictureFiles.Add(_currentKeys[i], (ParseFile)newValue);
                    }
                    else
                    {
                        _newValues[i] = newValue;
                    }
                }
                else
                {
                    // A missing key is only a warning, and the local value is kept. Example: keys
                    // [a, b] with the server holding a = 3 gives values [3, old b] and one warning
                    // for b.
                    Debug.LogWarning(this.ToString() + "_02: The " + _currentKeys[i] + " configuration parameter is missing.");
                }
            }
            if (Event_ConfigurationRecieved != null)
            {
                Event_ConfigurationRecieved(_currentKeys, _newValues);
            }
            if (_pictureFiles.Count > 0)
            {
                StartCoroutine(ExtractImages(_pictureFiles));
            }
            Debug.Log(this.ToString() + "_03: Configuration file Updated with " + _currentKeys.Count + " parameters and " + _pictureFiles.Count + " files.");
        }
    }

}
