/*
 * Persistent singleton that fetches approximate location data as JSON from a public geo-IP
 * service. RequestGeolocationData starts a coroutine that waits on the web request; on error it
 * only logs, otherwise it parses the fields into a fresh GeoLocationData, replaces the stored one
 * and raises the static event with it. GeoData returns an empty default object until a request
 * succeeds.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;
using SimpleJSON;

public class GeoLocation : MonoSingleton<GeoLocation>
{
    const string endPoint = "http://freegeoip.net/json/";

    public delegate void GeolocationDelegate(GeoLocationData data);
    public static event GeolocationDelegate Event_Data_Recieved;

    GeoLocationData data = new GeoLocationData();
    public GeoLocationData GeoData
    {
        get
        {
            return data;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void RequestGeolocationData()
    {
        StartCoroutine(Request());
    }

    void ExtractJson(string jsonResponse)
    {
        JSONNode N = JSON.Parse(jsonResponse);

        data = new GeoLocationData();

        data.ip = N["ip"].Value;
        data.countryCode = N["country_code"].Value;
        data.country = N["country_name"].Value;
        data.regionCode = N["region_code"].Value;
        data.region = N["region_name"].Value;
        data.city = N["city"].Value;
        data.zipCode = N["zip_code"].Value;
        data.timeZone = N["time_zone"].Value;
        // InvariantCulture keeps '.' parsing as the decimal separator whatever the device locale;
        // a non-numeric value makes Convert throw a FormatException.
        data.longitude = System.Convert.ToDouble(N["longitude"].Value, CultureInfo.InvariantCulture);
        data.latitude = System.Convert.ToDouble(N["latitude"].Value, CultureInfo.InvariantCulture);

        if (Event_Data_Recieved != null)
        {
            Event_Data_Recieved.Invoke(data);
        }
    }

    IEnumerator Request()
    {
        var theServerRequest = new WWW(endPoint);
        yield return theServerRequest;

        if (theServerRequest.error != null)
        {
            Debug.LogError(theServerRequest.error);
        }
        else
        {
            ExtractJson(theServerRequest.text);
        }
    }
}
