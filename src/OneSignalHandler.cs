/*
 * Links OneSignal push notifications to the game. It sends and deletes user tags, restores the
 * ad-watch counter from the tags stored on the server, and, when a notification is opened, loads a
 * scene with queued view events. setupViewAction fills eventsToTrigger and attaches
 * viewLoadedHandler to onViewLoad before loading the scene. ViewHandler.Start in the loaded scene
 * invokes onViewLoad, which fires the queued events and then clears the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class OneSignalHandler {
	public const string ROUND_SHOP = "RoundShop";
	public const string MENU_SHOP = "MenuShop";
	public static bool isNotificationView;
	public static Action onViewLoad;
	
	public enum handledTags {
		AD_WATCHER, GEM_PURCHASES, ROUND_COMPLETE, WEAPON_PURCHASERS, 
		DEAL_PURCHASERS, TUTORIAL_COMPLETE, NOTIFICATION_OPENER, TESTER
	}

	private static List<BaseEvent> eventsToTrigger;
	private static string panelParam;
	private static int _adsWatched = 0;

	public static void GetTagsInfo() {
		OneSignal.GetTags(new OneSignal.TagsReceived(HandlerTagsInfo));
	}

	public static void DeleteTag(handledTags tagType) {
		OneSignal.DeleteTag( getTagName( tagType ));
	}
		
	/// <summary>
	/// Tag names are the lowercase enum names. Values default to "true", while AD_WATCHER sends its
	/// running count, so the third call sends "3". An explicit value overrides either, although the
	/// AD_WATCHER count still increments.
	/// </summary>
	public static void RegisterTag(handledTags tagType, string value = null) {
		string name = getTagName( tagType );
		string tagValue = "true";
		
		if (tagType == handledTags.AD_WATCHER) {
			_adsWatched++;
			tagValue = _adsWatched.ToString();
		}

		if (value != null) {
			tagValue = value;
		}

		OneSignal.SendTag(name, tagValue);
	}

	/// <summary>
	/// Clears any pending view callback before tagging the opener, so only the newest
	/// notification's view runs. Data without a "view" key tags the user but loads nothing.
	/// </summary>
	public static void OpenViewFromNotification(Dictionary<string, System.Object> data) {
		onViewLoad = null;
		RegisterTag(handledTags.NOTIFICATION_OPENER);
		
		if (data.ContainsKey("view")) {
			setupViewAction(data["view"] as string);
		}
	}
	#region private and helper methods

	public enum viewOptions {
		DAILY_WEAPON = 0, 
		SHOP_OPEN = 1,
		WEAPON_RARE  = 2,
		WEAPON_FIST  = 3,
		WEAPON_SHORT  = 4,
		WEAPON_MEDIUM  = 5,
		WEAPON_THROW  = 6,
		WEAPON_LONG  = 7,
		ARENA_SURVIVAL,
		ARENA_CUSTOM,
		ARENA_CHALLENGE
	}

	private static string getTagName(handledTags tagType) {
		return tagType.ToString().ToLower();
	}
	
	/// <summary>
	/// A view not matched here falls back to "Main Menu" with an empty event list, so the scene
	/// still loads but no event fires.
	/// </summary>
	private static void setupViewAction(string view) {
		string scene = "Main Menu";
		eventsToTrigger = new List<BaseEvent>();

		switch (view) {
			case "arena_survival":
				panelParam = string.Empty;
				scene = "Arena";
				eventsToTrigger.Add(new E_View("survivor"));
				break;
			case "arena_custom":
				panelParam = string.Empty;
				scene = "Arena";
				eventsToTrigger.Add(new E_View("custom"));
				break;
			case "arena_challenge":
				panelParam = string.Empty;
				scene = "Arena";
				eventsToTrigger.Add(new E_View("challenge"));
				break;
			case "daily_bonus":
				panelParam = string.Empty;
				scene = "Main Menu";
				eventsToTrigger.Add(new E_View(string.Empty));
				break;
		}
		
		// Because OpenViewFromNotification reset onViewLoad just before, this += leaves a single
		// subscription.
		onViewLoad += viewLoadedHandler;
		
		LoadingManager.LoadScene(scene);
	}

	/// <summary>
	/// Triggers each queued event in order, then nulls onViewLoad so later scene loads run nothing.
	/// </summary>
	private static void viewLoadedHandler() {
		Debug.Log("viewLoadedHandler()");
	
		Debug.Log(eventsToTrigger);
		if (eventsToTrigger != null) {
				Debug.Log(eventsToTrigger.Count);
			foreach(BaseEvent eventItem in eventsToTrigger) {
					Debug.Log(eventItem);
				Eve.TriggerEvent(eventItem);
			}
		}

		onViewLoad = null;
	}
	
	// Ontags recived delegate
	private static void HandlerTagsInfo(Dictionary<string, System.Object> tags) {
		if (tags != null && tags.Count > 0) {
			string adTag = getTagName(handledTags.AD_WATCHER);
			_adsWatched = tags.ContainsKey(adTag) ? 
				int.Parse((	tags[adTag] as string)) : 0;
		}
	}
	
	#endregion
}

/// <summary>
/// Start runs any pending onViewLoad callback once the scene holding this component starts.
/// </summary>
public class ViewHandler : MonoBehaviour {
	
	private void Start() {
		if (OneSignalHandler.onViewLoad != null) {
			OneSignalHandler.onViewLoad();
		}
	}
}
