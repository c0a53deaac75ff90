/// <summary>
/// Plain holder for one geo-IP lookup result: text fields plus latitude and longitude as doubles.
/// </summary>
public class GeoLocationData
{
    public string ip;
    public string city;
    public string region;
    public string regionCode;
    public string country;
    public string countryCode;
    public string zipCode;
    public string timeZone;
    public double latitude;
    public double longitude;
}
