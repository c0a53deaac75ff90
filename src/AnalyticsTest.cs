/*
 * Fires a fixed sequence of analytics events once on start, through the two-argument,
 * three-argument and five-argument Build overloads. It checks that each category, action, label
 * and value combination reaches EventBuilder without error.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsTest : MonoBehaviour {

	// Use this for initialization
	void Start()
	{
		EventBuilder.Build(AdCategories.IS.BEAST_EQUIP_MM, AdActions.IS.GEMS_PLUS);
		EventBuilder.Build(AdCategories.IS.BEAST_EQUIP_MM, AdActions.IS.CHICKEN_PLUS);
		// The three-argument overload adds a parameter dictionary without a label or value.
		EventBuilder.Build(AdCategories.IS.BEAST_EQUIP_MM, AdActions.IS.BEAST_EQUIP, new Dictionary<string, object> { { "beast-name", "myBeastName" } });
		EventBuilder.Build(AdCategories.IS.BEASTS_MM, AdActions.IS.BEAST_UNLOCK, new Dictionary<string, object> { { "beast-name", "myBeastName" } });
		EventBuilder.Build(AdCategories.IS.BEASTS_MM, AdActions.IS.BEAST_POINTS_SPEND, new Dictionary<string, object> { { "beast-name", "myBeastName" } });
		// The five-argument form sets a hard-sink label and a currency value, with the amount
		// passed as a string.
		EventBuilder.Build(AdCategories.IS.CHICKEN_BUY_POPUP, AdActions.IS.CHICKEN_ENERGY_SPEND, AdLabels.IS.HARD_SINK, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", "10" } });
		// A null parameter dictionary is passed on purpose, for events that only need category,
		// action, label and value.
		EventBuilder.Build(AdCategories.IS.COMPLETE_STORY_GP, AdActions.IS.GEMS_PLUS, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, null);
		EventBuilder.Build(AdCategories.IS.COMPLETE_STORY_GP, AdActions.IS.CHICKEN_PLUS, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, null);
		EventBuilder.Build(AdCategories.IS.COMPLETE_STORY_GP, AdActions.IS.STORY_ROUND_COMPLETE_EARN, AdLabels.IS.SOFT_SOURCE, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", "10" } });
		EventBuilder.Build(AdCategories.IS.COMPLETE_STORY_GP, AdActions.IS.STORY_ROUND_COMPLETE, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, null);
		// Each continue-popup outcome is sent on its own, and CONTINUE_REWARDED is repeated
		// between the outcomes.
		EventBuilder.Build(AdCategories.IS.CONTINUE_POPUP, AdActions.IS.CONTINUE_REWARDED);
		EventBuilder.Build(AdCategories.IS.CONTINUE_POPUP, AdActions.IS.SUCCESS);
		EventBuilder.Build(AdCategories.IS.CONTINUE_POPUP, AdActions.IS.CONTINUE_REWARDED);
		EventBuilder.Build(AdCategories.IS.CONTINUE_POPUP, AdActions.IS.FAIL);
		EventBuilder.Build(AdCategories.IS.CONTINUE_POPUP, AdActions.IS.TIME_OUT);
		EventBuilder.Build(AdCategories.IS.CREDITS_MM, AdActions.IS.GEMS_PLUS);
		EventBuilder.Build(AdCategories.IS.CREDITS_MM, AdActions.IS.CHICKEN_PLUS);
		EventBuilder.Build(AdCategories.IS.DAILY_BONUS, AdActions.IS.GEMS_PLUS);
		EventBuilder.Build(AdCategories.IS.DAILY_BONUS, AdActions.IS.CHICKEN_PLUS);
		EventBuilder.Build(AdCategories.IS.DAILY_BONUS, AdActions.IS.DAILY_BONUS_REWARDED);
		EventBuilder.Build(AdCategories.IS.DAILY_BONUS, AdActions.IS.SUCCESS);
		EventBuilder.Build(AdCategories.IS.DAILY_BONUS, AdActions.IS.DAILY_BONUS_REWARDED);
		EventBuilder.Build(AdCategories.IS.DAILY_BONUS, AdActions.IS.FAIL);
		// Hard and soft daily-bonus earn events are sent one after the other.
		EventBuilder.Build(AdCategories.IS.DAILY_BONUS, AdActions.IS.DAILY_BONUS_HARD_EARN);
		EventBuilder.Build(AdCategories.IS.DAILY_BONUS, AdActions.IS.DAILY_BONUS_SOFT_EARN);
	}
}
