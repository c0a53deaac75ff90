/*
 * Holds the game's server-tunable settings with their defaults, which apply when neither the save
 * slot "data4" nor the server supplies a value. ConfigurationLoader matches server keys and image
 * keys to these public fields by exact field name through reflection, converts each non-null value
 * to the field's type and saves the whole object back to "data4". It also copies every field's
 * value into a name-keyed dictionary once, when it loads, so a field's name is both its server key
 * and its dictionary key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LorbeNia;
using UnityEngine;

/// <summary>
/// Designed to save configuration from the server
/// </summary>
[XmlRoot("Configuration")]
[Serializable]
public class GameConfiguration
{
    #region DATA
    /// <summary>
    /// Bool fields take server values through Convert.ChangeType; a null server value leaves the
    /// current value as it is.
    /// </summary>
    public bool override_weapon_deal_isOn;
    public bool mega_deal_free_currency_isOn = true;

    /// <summary>
    /// Server whole numbers arrive as Int64 and are converted to int, e.g. 250 sent for boss_reward
    /// replaces 100; a number outside the int range makes Convert.ChangeType throw.
    /// </summary>
    public int boss_reward = 100;
    public int chicken_reward = 20;
    public int kill_reward = 10;
    public int mega_deal_ad_reward = 100;
    public int mega_deal_facebook_reward = 100;
    public int mega_deal_twitter_reward = 100;
    public int mega_deal_free_currency_frequency_hours = 6;
    public int mega_deal_free_currency_reward = 100;

    public int weapon_pack_currency_purchase_cost = 1000;

    /// <summary>
    /// Float fields accept either Int64 or Double from the server, both narrowed to float by
    /// Convert.ChangeType.
    /// </summary>
    public float gold_weapon_win_percentage_per_card = 1.0f;
    public float green_weapon_win_percentage_per_card = 50.0f;
    /// <summary>
    /// -1 keeps ForceUpdate from acting, since it compares only when version_code is above 0; with
    /// a server value of 22 and bundleVersionCode 21 the force update popup loads, with 21 it
    /// doesn't.
    /// </summary>
    public int version_code = -1;

    /// <summary>
    /// String fields start non-null, so they can be read before any save or server value exists.
    /// </summary>
    public string daily_deal_weapon_override = String.Empty;
    public string mega_deal_link_1 = String.Empty;
    public string mega_deal_link_2 = String.Empty;
    public string mega_deal_link_3 = "http://feedback-site.example/feedback";

    // Images.
    public byte[] mega_deal_image_1;
    /// <summary>
    /// Image fields are assigned whole from the byte arrays ConfigurationLoader receives under the
    /// matching key; with no image received they stay null.
    /// </summary>
    public byte[] mega_deal_image_2;
    public byte[] mega_deal_image_3;

    //Rate Us Counter
    public List<object> rate_us_round;

    #region Added Version 4 - Energy

    //Add variables from here.
    [OptionalField(VersionAdded = 4)]
    public float energy_system_recharge_seconds = 600;

    /// <summary>
    /// OptionalField lets the runtime serialization formatters read data written before the field
    /// existed without failing; VersionAdded only records a version number and doesn't change how
    /// data is read.
    /// </summary>
    [OptionalField(VersionAdded = 4)]
    public int energy_system_default_units = 10;

    #endregion

    #region Added Version 7 - RBC

    [OptionalField(VersionAdded = 7)]
    public int weapons_hc_tier_0 = 25;

    [OptionalField(VersionAdded = 7)]
    public int weapons_hc_tier_1 = 50;

    [OptionalField(VersionAdded = 7)]
    public int weapons_hc_tier_2 = 150;

    #endregion

    #region Added Version 8

    [OptionalField(VersionAdded = 8)]
    public int weapons_points_award_tier_1 = 1;

    [OptionalField(VersionAdded = 8)]
    public int weapons_points_award_tier_2 = 5;

    [OptionalField(VersionAdded = 8)]
    public int weapons_points_award_tier_3 = 10;

    #endregion

    #region Added Version 5

    [OptionalField(VersionAdded = 6)]
    public int weapons_points_tier_0 = 1;

    [OptionalField(VersionAdded = 5)]
    public int weapons_points_tier_1 = 50;

    [OptionalField(VersionAdded = 5)]
    public int weapons_points_tier_2 = 100;

    [OptionalField(VersionAdded = 5)]
    public int weapons_points_tier_3 = 300;

    #endregion

    #region Added Version 9

    [OptionalField(VersionAdded = 9)]
    public int daily_deal_weapon_override_price = 50;

    //Slot Unlock cost
    [OptionalField(VersionAdded = 10)]
    public int unlock_Slot_Cost = 100;

    //Energy Buy
    [OptionalField(VersionAdded = 10)]
    public int buy_energy_gems_cost = 50;

    [OptionalField(VersionAdded = 10)]
    public int slot_unlock_ad_cap_per_day = 3;

    [OptionalField(VersionAdded = 9)]
    public int free_currency_rewarded = 3;

    [OptionalField(VersionAdded = 9)]
    public int skip_mission_rewarded = 1;

    [OptionalField(VersionAdded = 9)]
    public int wep_reroll_rewarded = 5;

    [OptionalField(VersionAdded = 9)]
    public int wep_slot_unlock_rewarded = 5;

    [OptionalField(VersionAdded = 9)]
    public int continue_rewarded = 5;

    [OptionalField(VersionAdded = 9)]
    public int daily_bonus_rewarded = 1;

    /// <summary>
    /// Each pack value is its own field and so its own server key; changing one on the server
    /// leaves the others at these defaults.
    /// </summary>
    [OptionalField(VersionAdded = 9)]
    public int iap_pack_1_energy = 5;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_1_gems = 25;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_1_illumi = 200;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_1_pct = 0;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_2_energy = 10;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_2_gems = 55;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_2_illumi = 300;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_2_pct = 10;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_3_energy = 15;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_3_gems = 120;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_3_illumi = 500;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_3_pct = 20;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_4_energy = 20;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_4_gems = 260;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_4_illumi = 800;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_4_pct = 30;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_5_energy = 25;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_5_gems = 560;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_5_illumi = 1200;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_5_pct = 40;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_6_energy = 30;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_6_gems = 1200;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_6_illumi = 1700;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_6_pct = 50;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_monthly_energy = 0;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_monthly_gems = 300;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_monthly_illumi = 1000;

    [OptionalField(VersionAdded = 9)]
    public int iap_pack_monthly_pct = 0;

    [OptionalField(VersionAdded = 9)]
    public int round_complete_illumi_reward = 100;

    #endregion

    #region Added Version 10

    /// <summary>
    /// Notification settings stay disabled, with zero days and an empty message, until a save or
    /// the server provides other values.
    /// </summary>
    [OptionalField(VersionAdded = 10)]
    public bool notification1_enabled = false;

    [OptionalField(VersionAdded = 10)]
    public int notification1_trigger_days = 0;

    [OptionalField(VersionAdded = 10)]
    public string notification1_message = string.Empty;

    [OptionalField(VersionAdded = 10)]
    public bool notification2_enabled = false;

    [OptionalField(VersionAdded = 10)]
    public int notification2_trigger_days = 0;

    [OptionalField(VersionAdded = 10)]
    public string notification2_message = string.Empty;

    [OptionalField(VersionAdded = 10)]
    public bool notification3_enabled = false;

    [OptionalField(VersionAdded = 10)]
    public int notification3_trigger_days = 0;

    [OptionalField(VersionAdded = 10)]
    public string notification3_message = string.Empty;

    #endregion

    #endregion
}
