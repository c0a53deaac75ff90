// The stand-ins' settings: not any vendor's code. One JSON file beside the saves that says which
// local account the sign-in stand-ins (Facebook, Google Play Games) sign in, its friends, the remote
// config values the Parse stand-in serves, the address the game's InternetCheck asks, and outside
// hosts that the WWW stand-in asks at an address on this machine instead (as a hosts file maps them).
// Example of <persistentDataPath>/services.json:
// {
//     "account": { "id": "1001", "name": "Sam Example", "firstName": "Sam", "email": "sam@example.org", "gender": "female" },
//     "friends": [ { "id": "1002", "name": "Alex Example" } ],
//     "config": { "round_complete_illumi_reward": 50, "override_weapon_deal_isOn": false },
//     "internetCheckUrl": "http://localhost:8080/",
//     "hosts": { "freegeoip.net": "localhost:8080" }
// }
// Without the file (or without "account") there is no account: sign-in is refused.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace StandIns
{
    /// <summary>
    /// The stand-ins' settings, read once from services.json in Application.persistentDataPath.
    /// </summary>
    public static class ServiceSettings
    {
        public class AccountInfo
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string FirstName { get; set; }
            public string Email { get; set; }
            public string Gender { get; set; }
        }

        public class FriendInfo
        {
            public string Id { get; set; }
            public string Name { get; set; }
        }

        private class Contents
        {
            public AccountInfo Account { get; set; }
            public List<FriendInfo> Friends { get; set; }
            public Dictionary<string, JsonElement> Config { get; set; }
            public string InternetCheckUrl { get; set; }
            public Dictionary<string, string> Hosts { get; set; }
        }

        private static Contents contents;

        /// <summary>The settings file's path.</summary>
        public static string FilePath { get { return Path.Combine(Application.persistentDataPath, "services.json"); } }

        private static Contents Read
        {
            get
            {
                if (contents == null)
                {
                    var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
                    contents = File.Exists(FilePath) ? JsonSerializer.Deserialize<Contents>(File.ReadAllText(FilePath), options) : new Contents();
                    contents.Friends = contents.Friends ?? new List<FriendInfo>();
                    contents.Config = contents.Config ?? new Dictionary<string, JsonElement>();
                    contents.Hosts = contents.Hosts ?? new Dictionary<string, string>();
                }
                return contents;
            }
        }

        /// <summary>The local account that signs in; null when there is none.</summary>
        public static AccountInfo Account { get { return Read.Account; } }

        /// <summary>The account's friends (empty when none).</summary>
        public static List<FriendInfo> Friends { get { return Read.Friends; } }

        /// <summary>The remote config values, by key.</summary>
        public static Dictionary<string, JsonElement> Config { get { return Read.Config; } }

        /// <summary>The address the game's InternetCheck asks; null when none.</summary>
        public static string InternetCheckUrl { get { return Read.InternetCheckUrl; } }

        /// <summary>The address with its host put as the "hosts" map gives it ("name" or "name:port"); unchanged when not mapped.</summary>
        public static string MapHost(string url)
        {
            if (!System.Uri.TryCreate(url, System.UriKind.Absolute, out System.Uri uri) || !Read.Hosts.TryGetValue(uri.Host, out string to)) return url;
            return uri.Scheme + "://" + to + uri.PathAndQuery;
        }

        /// <summary>Forgets what was read, so the next use reads the file again (for tests).</summary>
        public static void Reload() { contents = null; }
    }
}
