/// <summary>
/// Boss name strings; the captain values use Capt. with no space after it, unlike Prof. Probe.
/// </summary>
public class BossNames
{
	public const string ProffesorProbe		= "Prof. Probe";
	public const string PoopyPie			= "Poopy Pie";
	public const string CaptainWizard			= "Capt.Wizard";
	public const string CaptainFootBaller		= "Capt.Football";
	public const string CaptainAnime			= "Capt.Anime";
}
