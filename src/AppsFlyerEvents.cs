/// <summary>
/// String values for analytics events: tutorial completion, four milestones whose values end in
/// round10, round20, round30 and round40, an ad view, seven starter pack or gem purchases, and
/// weapon sharing. Callers see only the values, which can differ from field names, such as
/// MontlyIAP holding the starter pack string.
/// </summary>
public class AppsFlyerEvents
{
	public const string TutorialComplete =	"tutorial_complete";
	public const string Level1Complete =	"gamecomplete_round10";	
	public const string Level2Complete =	"gamecomplete_round20";	
	public const string Level3Complete =	"gamecomplete_round30";	
	public const string Level4Complete =	"gamecomplete_round40";	
	public const string WatchAd =			"ad_watched";
	public const string MontlyIAP =			"purchased_starter_pack";
	public const string PileIAP =			"purchased_pile_of_gems";
	public const string PouchIAP =			"purchased_punch_of_gems";
	public const string BagIAP =			"purchased_bag_of_gems";
	public const string BoxIAP = 			"purchased_box_of_gems";
	public const string ChestIAP =			"purchased_chest_of_gems";
	public const string VaultIAP =			"purchased_vault_of_gems";
	public const string WeaponShare =		"share_weapon";
}
