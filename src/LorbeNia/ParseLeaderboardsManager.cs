/*
 * Fetches leaderboards from Parse into static lists and submits a player's score for a level,
 * keeping one best row per Facebook ID. A Facebook login starts a fetch of every board and a
 * resubmission of locally stored scores, and a logout empties the lists. Each fetch queries the
 * "Levels" class, follows the level's "Leaderboard" relation, turns the rows into
 * LeaderboardFBEntry values, stores them and raises a received event. A submission finds the level
 * named by the entry's Scene, then updates or creates the player's row and saves it before saving
 * the level. One instance is kept in Instance, and every request runs as a coroutine on it.
 */
namespace LorbeNia
{
    using Facebook.Unity;
    using Parse;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class ParseLeaderboardsManager : ParseBase
    {
        private const string _levelClass = "Levels";
        private const string _leaderboardClass = "Leaderboard";
        private const string _name = "Name";
        private const string _score = "Score";
        /// <summary>
        /// The column under this key holds the entry's Name, not an ID: submission writes
        /// player.Name here, and reading maps it back into the entry's name.
        /// </summary>
        private const string _userID = "UserID";
        private const string _facebookId = "FacebookID";
        private const string _roundName = "RoundName";
        /// <summary>
        /// Array column listing the Facebook IDs allowed to see a row; the friends and round
        /// queries match rows whose array contains the viewer's ID.
        /// </summary>
        private const string _facebookFriends = "FacebookFriends";
        /// <summary>
        /// Row cap for each non-arena level board, after filtering to rows that list the viewer in
        /// FacebookFriends.
        /// </summary>
        private const int roundLimit = 3;
        private const int arenaGlobalLimit = 3;
        public static ParseLeaderboardsManager Instance;

        /// <summary>
        /// These three collections are replaced by new list objects on each fetch rather than
        /// filled in place, so a reference taken earlier keeps the older contents.
        /// </summary>
        public static List<LeaderboardFBEntry> ArenaGlobalLeaderboard = new List<LeaderboardFBEntry>();
        public static List<LeaderboardFBEntry> ArenaFriendsLeaderboard = new List<LeaderboardFBEntry>();
        /// <summary>
        /// Keyed by level name; a level gets a key only once its query has returned at least one
        /// row.
        /// </summary>
        public static Dictionary<string, List<LeaderboardFBEntry>> RoundsLeaderboard = new Dictionary<string, List<LeaderboardFBEntry>>();

        public static event LeaderBoardsRoundecievedDelegate Event_GlobalArenaLeaderboardsRecieved;
        public static event LeaderBoardsRoundecievedDelegate Event_FriendsArenaLeaderboardsRecieved;
        public static event LeaderBoardsRoundecievedDelegate Event_RoundsLeaderboardsRecieved;
        public static event LeadeboardEntrySubmitedDelegate Event_ScoreEntrySuccessFullySubmited;

        /// <summary>
        /// The first instance to wake claims Instance, and any later one removes only this
        /// component, leaving its GameObject in place.
        /// </summary>
        void Awake()
        {
            if (ParseLeaderboardsManager.Instance == null)
            {
                ParseLeaderboardsManager.Instance = this;
            }
            if (ParseLeaderboardsManager.Instance != this)
            {
                Destroy(this);
            }
        }
        /// <summary>
        /// Both handlers on the login event only start coroutines, so the leaderboard fetch does
        /// not wait for the stored scores to be submitted first.
        /// </summary>
        void OnEnable()
        {
			NormenoFacebook.FacebookManager.Event_LoginSuccessful += GetLeaderboards;
			NormenoFacebook.FacebookManager.Event_LoginSuccessful += SubmitStoredData;
			NormenoFacebook.FacebookManager.Event_LogOutSuccessful += CleanLeaderboards;
		}
        /// <summary>
        /// Unsubscribing matters because the Facebook events are static and would otherwise keep
        /// calling into a disabled or destroyed component.
        /// </summary>
        void OnDisable()
        {
			NormenoFacebook.FacebookManager.Event_LoginSuccessful -= GetLeaderboards;
			NormenoFacebook.FacebookManager.Event_LoginSuccessful -= SubmitStoredData;
			NormenoFacebook.FacebookManager.Event_LogOutSuccessful -= CleanLeaderboards;

		}

        #region Public
		/// <summary>
		/// Call this method after getting the reference to ParseLeaderboardsManager instance to submit the new score entry.
		/// </summary>
		/// <param name="entry">LeaderBoardsEntry containing the score entry.</param>
		/// <returns>The submission, which ends once the server has answered for the score.</returns>
		public Coroutine SubmitScore(LeaderboardFBEntry entry)
        {
            InitParse();

            //Create the FriendsId list
            string id = entry.FacebookID;
            // Duplicates are skipped. For example, friends [A, B, A] and the player's own ID C
            // give [A, B, C]. The own ID is added so the player's row also matches the
            // friends-board query run with that ID.
            List<string> FriendsFacebookIDs = new List<string>();
            if (NormenoFacebook.FacebookManager.FacebookFriends != null && NormenoFacebook.FacebookManager.FacebookFriends.Count > 0)
            {
                foreach (NormenoFacebook.FacebookFriendData friend in NormenoFacebook.FacebookManager.FacebookFriends)
                {
                    if (!FriendsFacebookIDs.Contains(friend.Id))
                        FriendsFacebookIDs.Add(friend.Id);
                }
            }
            if (!FriendsFacebookIDs.Contains(id))
                FriendsFacebookIDs.Add(id);

            // The copy keeps entry.Scene, which SubmitPlayerScore uses to find the level by name.
            LeaderboardFBEntry _player = new LeaderboardFBEntry(entry.Name, entry.Score, id, entry.Scene);
            // Returning the Coroutine lets a caller yield on it, as SubmitStoredEntries does, to
            // wait for the whole save chain.
            return StartCoroutine(SubmitPlayerScore(_player, FriendsFacebookIDs));
        }
		/// <summary>
		/// Call this method after getting the reference to ParseLeaderboardsManager instance to get all leaderboards from Parse and store them in RoundsLeaderboard, ArenaFriendsLeaderboard and ArenaGlobalLeaderboard.
		/// </summary>
		public void GetLeaderboards()
        {
            InitParse();
            // This requires a current Facebook access token; it runs from the login event, when
            // one exists.
            string userId = AccessToken.CurrentAccessToken.UserId;

            // The three requests run side by side, so their received events can arrive in any
            // order.
            StartCoroutine(FetchAllLevelRoundLeaderboards(userId));
            StartCoroutine(FetchArenaLeaderboard(userId, true));
			StartCoroutine(FetchArenaLeaderboard(userId, false));
		}
        /// <summary>
        /// Call this method after getting the reference to ParseLeaderboardsManager instance to load stored data and submit it to Parse.
        /// It runs once the player is signed in, so that the rows carry his friends.
        /// </summary>
        public void SubmitStoredData()
        {
            StartCoroutine(SubmitStoredEntries());
        }
        /// <summary>
        /// The stored scores go one after another; each leaves the local storage once the server
        /// has answered for it (kept it or holds a better one). A failed call leaves it and the
        /// rest for the next sign-in.
        /// </summary>
        private IEnumerator SubmitStoredEntries()
        {
            bool failed = false;
            // The handler listens to the shared error event, so any Event_ErrorOccurred raised
            // while the loop runs stops it, not only one from this submission.
            ErrorOccurredDelegate onError = delegate { failed = true; };
            Event_ErrorOccurred += onError;
            foreach (LeaderboardFBEntry entry in LeaderboardTempSaveDataLoader.LoadAndSubmit())
            {
                // This waits until both saves for this entry have been answered before the error
                // flag is checked.
                yield return SubmitScore(entry);
                if (failed)
                    break;
                LeaderboardTempSaveDataLoader.RemoveSubmitedEntry(entry);
            }
            // This line runs only if the coroutine reaches its end. If the coroutine is stopped
            // earlier, the handler stays attached.
            Event_ErrorOccurred -= onError;
        }
        #endregion

        #region Private
        #region Generic Functions
		/// <summary>
		/// The lists are cleared in place, so any holder of these same list objects, such as a
		/// received-event handler that kept one, sees them empty too.
		/// </summary>
		private void CleanLeaderboards()
		{
			ArenaGlobalLeaderboard.Clear();
			ArenaFriendsLeaderboard.Clear();
			RoundsLeaderboard.Clear();
		}
        #endregion

        #region Get Results
        public delegate void LeaderboardListsRecievedDelegate(List<LeaderboardFBEntry> list);
        /// <summary>
        /// Runs synchronously and calls the callback exactly once, even for an empty input. Callers
        /// pass only non-empty lists.
        /// </summary>
        private void GetScoreListFromParseObjects(List<ParseObject> parseObjects, LeaderboardListsRecievedDelegate callback)
        {
            List<LeaderboardFBEntry> entries = new List<LeaderboardFBEntry>();
            foreach (ParseObject obj in parseObjects)
            {
                string name = obj.Get<string>(_userID);
                string facebookID = obj.Get<string>(_facebookId);
                string roundName = obj.Get<string>(_roundName);
                int score = obj.Get<int>(_score);

                LeaderboardFBEntry fbEntry =  new LeaderboardFBEntry(name, score, facebookID, roundName);
                entries.Add(fbEntry);
            }
            if (callback != null)
                callback(entries);
        }
        #endregion

        #region Fetch

        /// <summary>
        /// Covers every level except "SlaughterHouse". Each level's board request is started but
        /// not awaited, so this coroutine ends before the boards arrive.
        /// </summary>
        private IEnumerator FetchAllLevelRoundLeaderboards(string playerID)
        {
            ParseQuery<ParseObject> LevelsQuery = ParseObject.GetQuery(_levelClass);
            yield return StartCoroutine
            (
            GetParseObjectsCoroutine(LevelsQuery.WhereNotEqualTo(_name, "SlaughterHouse"), delegate (IEnumerable<ParseObject> _objects)
            {
                if (_objects != null)
                {
                    List<ParseObject> levelsList = _objects.ToList<ParseObject>();
                    if (levelsList.Count > 0)
                    {
                        foreach (ParseObject levelObject in levelsList)
                        {
                            string levelName = levelObject.Get<string>(_name);
                            ParseRelation<ParseObject> relation = levelObject.GetRelation<ParseObject>(_leaderboardClass);
                            StartCoroutine(GetLeaderBoardFromRelation(playerID, levelName, relation));
                        }
                    }
                }
            })
            );
        }
        /// <summary>
        /// Called twice by GetLeaderboards, once for each arena board, and each call runs its own
        /// levels query.
        /// </summary>
        private IEnumerator FetchArenaLeaderboard(string playerID, bool isfriendsLeaderboard)
        {
            ParseQuery<ParseObject> LevelsQuery = ParseObject.GetQuery(_levelClass);
            yield return StartCoroutine
            (
            GetParseObjectsCoroutine(LevelsQuery.WhereEqualTo(_name, "SlaughterHouse"), delegate (IEnumerable<ParseObject> _objects)
            {
                if (_objects != null)
                {
                    List<ParseObject> levelsList = _objects.ToList<ParseObject>();
                    if (levelsList.Count > 0)
                    {
                        // Only the first level named "SlaughterHouse" is used if more than one exists.
                        string levelName = levelsList[0].Get<string>(_name);
                        ParseRelation<ParseObject> relation = levelsList[0].GetRelation<ParseObject>(_leaderboardClass);
                        if (isfriendsLeaderboard)
                            StartCoroutine(GetArenaFriendsLeaderBoard(playerID, levelName, relation));
                        else
                            StartCoroutine(GetArenaGlobalLeaderBoard(levelName, relation));
                    }
                    else
                    {
                        Debug.Log("No Arena Entries Recieved");
                    }
                }
            })
            );
        }
        /// <summary>
        /// The save coroutine is started inside the query callback, so its handle is captured and
        /// waited on afterwards. If no level matches, submit stays null and the final yield only
        /// waits one frame.
        /// </summary>
        private IEnumerator SubmitPlayerScore(LeaderboardFBEntry player, List<string> facebookFriendsIDs)
        {
            ParseQuery<ParseObject> LevelsQuery = ParseObject.GetQuery(_levelClass);
            Coroutine submit = null;
            yield return StartCoroutine
            (
            GetParseObjectsCoroutine(LevelsQuery.WhereEqualTo(_name, player.Scene), delegate (IEnumerable<ParseObject> _objects)
            {
                if (_objects != null)
                {
                    List<ParseObject> levelsList = _objects.ToList<ParseObject>();
                    if (levelsList.Count > 0)
                    {
                        // Only the first level whose Name equals the entry's Scene receives the
                        // score.
                        submit = StartCoroutine(GetLeaderboardToSubmit(player, facebookFriendsIDs, levelsList[0]));
                    }
                    else
                    {
                        Debug.Log("No " + player.Scene + " Entries Recieved");
                    }
                }
            })
            );
            yield return submit;
        }
        #endregion

        #region Get
        /// <summary>
        /// Reads one non-arena level board: the top roundLimit rows by score whose FacebookFriends
        /// contains the player's ID. An empty result leaves any earlier entry for that level
        /// unchanged and raises no event.
        /// </summary>
        private IEnumerator GetLeaderBoardFromRelation(string playerId, string levelName, ParseRelation<ParseObject> relation)
        {
            ParseQuery<ParseObject> leaderBoardQuery = relation.Query.WhereEqualTo(_facebookFriends, playerId).OrderByDescending(_score).Limit(roundLimit);
            yield return StartCoroutine
            (
            GetParseObjectsCoroutine(leaderBoardQuery, delegate (IEnumerable<ParseObject> _objects)
            {
                if (_objects != null)
                {
                    List<ParseObject> leaderboardObjects = _objects.ToList<ParseObject>();
                    if (leaderboardObjects.Count > 0)
                    {
                        GetScoreListFromParseObjects(leaderboardObjects, delegate (List<LeaderboardFBEntry> callbackList)
                        {
                            // The indexer adds the level's key or replaces its list.
                            RoundsLeaderboard[levelName] = callbackList;

                            if (Event_RoundsLeaderboardsRecieved != null)
                                Event_RoundsLeaderboardsRecieved(levelName, callbackList);
                        });
                        Debug.Log(levelName + " Leaderboards recieved");
                    }
                }
            })
            );
        }
        /// <summary>
        /// Looks up the player's row in the level's relation by FacebookID and uses the first
        /// match. If a row exists, it is changed only when the new score is strictly higher. For
        /// example, a stored 120 against a new 150 updates the row, while a new 100 or 120 leaves
        /// row null, so nothing is saved and no event fires. If there is no row, a new one is built
        /// with the FacebookID set.
        /// </summary>
        private IEnumerator GetLeaderboardToSubmit(LeaderboardFBEntry player, List<string> facebookFriendsIDs, ParseObject relationParseObject)
        {
            ParseRelation<ParseObject> relation = relationParseObject.GetRelation<ParseObject>(_leaderboardClass);
            ParseObject row = null;

            yield return StartCoroutine
            (
            GetParseObjectsCoroutine(relation.Query.WhereEqualTo(_facebookId, player.FacebookID), delegate (IEnumerable<ParseObject> _objects)
            {
                if (_objects != null)
                {
                    List<ParseObject> leaderboardObjects = _objects.ToList<ParseObject>();
                    if (leaderboardObjects.Count > 0)
                    {
                        ParseObject liObj = leaderboardObjects.First<ParseObject>();
                        int score = liObj.Get<int>(_score);
                        if (player.Score > score)
                        {
                            liObj[_userID] = player.Name;
                            liObj[_score] = player.Score;
                            // The friends array is overwritten with the current list, so the row's
                            // visibility follows the friends known at this submission.
                            liObj[_facebookFriends] = facebookFriendsIDs;
                            liObj[_roundName] = player.Scene;
                            row = liObj;
                        }
                    }
                    else
                    {
                        ParseObject pObject = new ParseObject(_leaderboardClass);
                        pObject[_userID] = player.Name;
                        pObject[_score] = player.Score;
                        pObject[_facebookId] = player.FacebookID;
                        pObject[_facebookFriends] = facebookFriendsIDs;
                        pObject[_roundName] = player.Scene;
                        row = pObject;
                    }
                }
            })
            );

            // The row is added to the level's relation only after its own save succeeds. The level
            // object is then saved to persist that link, and only that second save raises the
            // submitted event. Both are waited for, so the server has answered when this ends.
            bool completed = false;
            // The callback's bool decides whether the level is linked and saved next. With no row
            // to save, completed stays false and the method ends.
            if (row != null)
                yield return StartCoroutine(SaveParseObjectToParse(row, delegate (bool saved) { completed = saved; }));
            if (completed)
            {
                relation.Add(row);
                yield return StartCoroutine(SaveParseObjectToParse(relationParseObject, delegate (bool submited)
                {
                    if (Event_ScoreEntrySuccessFullySubmited != null)
                        Event_ScoreEntrySuccessFullySubmited(player);
                }));
            }
        }
        /// <summary>
        /// Rows are filtered by the player's ID in FacebookFriends and sorted by score. No Limit is
        /// set, so the server's default page size applies.
        /// </summary>
        private IEnumerator GetArenaFriendsLeaderBoard(string playerId, string levelName, ParseRelation<ParseObject> relation)
        {
            ParseQuery<ParseObject> leaderBoardQuery = relation.Query.WhereEqualTo(_facebookFriends, playerId).OrderByDescending(_score);
            yield return StartCoroutine
            (
            GetParseObjectsCoroutine(leaderBoardQuery, delegate (IEnumerable<ParseObject> _objects)
            {
                if (_objects != null)
                {
                    List<ParseObject> leaderboardObjects = _objects.ToList<ParseObject>();
                    if (leaderboardObjects.Count > 0)
                    {
                        GetScoreListFromParseObjects(leaderboardObjects, delegate (List<LeaderboardFBEntry> callbackList) {
                            // This replaces the static list reference rather than copying into the
                            // existing list.
                            ArenaFriendsLeaderboard = callbackList;

                            if (Event_FriendsArenaLeaderboardsRecieved != null)
                                Event_FriendsArenaLeaderboardsRecieved(levelName, callbackList);
                        });
                        Debug.Log("Arena friend's leaderboard recieved");
                    }
                }
            })
            );
        }
        /// <summary>
        /// Takes the top arenaGlobalLimit rows of the whole arena relation, with no friends filter.
        /// </summary>
        private IEnumerator GetArenaGlobalLeaderBoard(string levelName, ParseRelation<ParseObject> relation)
        {
            ParseQuery<ParseObject> leaderBoardQuery = relation.Query.OrderByDescending(_score).Limit(arenaGlobalLimit);
            yield return StartCoroutine
            (
            GetParseObjectsCoroutine(leaderBoardQuery, delegate (IEnumerable<ParseObject> _objects)
            {
                if (_objects != null)
                {
                    List<ParseObject> leaderboardObjects = _objects.ToList<ParseObject>();
                    if (leaderboardObjects.Count > 0)
                    {
                        GetScoreListFromParseObjects(leaderboardObjects, delegate (List<LeaderboardFBEntry> callbackList)
                        {
                            ArenaGlobalLeaderboard = callbackList;
                            if (Event_GlobalArenaLeaderboardsRecieved != null)
                                Event_GlobalArenaLeaderboardsRecieved(levelName, callbackList);
                        });
                        Debug.Log("Arena global leaderboard recieved");
                    }
                }
            })
            );
        }
        #endregion
        #endregion

        public delegate void LeadeboardEntrySubmitedDelegate(LeaderboardFBEntry entry);
        /// <summary>
        /// The scene argument carries the level name that the list belongs to.
        /// </summary>
        public delegate void LeaderBoardsRoundecievedDelegate(string scene, List<LeaderboardFBEntry> list);
    }
}
