// Stand-in for Google Play services' Status (Com.Google.Android.Gms.Common.Api), which the vendor
// copies Result.cs and ResultCallback.cs in src/Com name. Not Google's code; nothing calls it.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
