/*
 * Looks up an address with the Google Geocoding web service and keeps the outcome in static
 * fields. Callers set address, await GetJsonLatLng, then read position and addressFmt; the raw
 * reply is kept in result. FnHttpRequest turns any download failure into the literal reply
 * "Error", which GetJsonLatLng treats as no result. The lowercase classes below mirror the JSON
 * reply so that Json.NET can fill them.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;

using System.Net; // For WebClient

using Android.Gms.Maps;       // LatLng
using Android.Gms.Maps.Model; // LatLng

using Newtonsoft.Json;

namespace MapRace
{
    public static class GoogleGeoCoder
    {
        public const string key = "YOUR_GOOGLE_API_KEY";
        public const string url = "https://maps.googleapis.com/maps/api/geocode/json";

        /// <summary>
        /// Static and shared by all callers, so each lookup overwrites result, position and
        /// addressFmt.
        /// </summary>
        public static string name = "";
        public static string address = "";
        public static string addressFmt = "";
        public static string result = "";
        public static LatLng position = null;

        public static async Task GetJsonLatLng()
        {
            // a failed lookup leaves no earlier result behind
            position = null;
            addressFmt = "";
            // We're going to form a simple address-only request to GeoCode
            string query = string.Format("address={0}", Uri.EscapeDataString(address ?? ""));
            string keyVal = string.Format("key={0}", key);

            // The address is escaped before the key is appended; for example, "1 Main St" becomes
            // "address=1%20Main%20St".
            string data = await FnHttpRequest(url + "?" + query + "&" + keyVal);

            result = data;
            if (result != "Error")
            {
                GoogleGeoCodeClass geo = null;
                // Malformed JSON is swallowed and leaves geo null, so position stays null.
                try { geo = JsonConvert.DeserializeObject<GoogleGeoCodeClass>(result); }
                catch (JsonException) { }
                // Any status other than "OK" also leaves position null and addressFmt empty.
                if (geo != null && geo.status == "OK")
                {
                    // only save the first result

                    double latitude = double.Parse(geo.results[0].geometry.location.lat, CultureInfo.InvariantCulture);
                    // Both coordinates are parsed with the invariant culture, so a device locale
                    // that uses decimal commas still reads "51.5" as 51.5.
                    double longitude = double.Parse(geo.results[0].geometry.location.lng, CultureInfo.InvariantCulture);
                    position = new LatLng(latitude, longitude);
                    addressFmt = geo.results[0].formatted_address;
                }
            }
        }


        /// <summary>
        /// Returns the reply body, or "Error" for any exception. The WebClient is disposed either
        /// way.
        /// </summary>
        private static async Task<string> FnHttpRequest(string strUri)
        {
            string strReply = "";

            WebClient webclient = new WebClient();

            try
            {
                strReply = await webclient.DownloadStringTaskAsync(new Uri(strUri));
                Console.WriteLine(strReply);
            }
            catch // Give a generic error message if the HTTP request fails
            {
                strReply = "Error";
            }
            finally
            {
                if (webclient != null)
                {
                    webclient.Dispose();
                    webclient = null;
                }
            }

            return strReply;
        }
    }



    #region FOR GEOCODING
    // Used for geocoding results 
    class GoogleGeoCodeClass
    {
        public string status { get; set; }
        /// <summary>
        /// Candidate matches; GetJsonLatLng reads only the first.
        /// </summary>
        public results[] results { get; set; }
    }
    class results
    {
        public string formatted_address { get; set; }
        public geometry geometry { get; set; }
        public string[] types { get; set; }
        public address_component[] address_components { get; set; }
    }
    class geometry
    {
        public bounds bounds { get; set; }
        public string location_type { get; set; }
        public location location { get; set; }
        public bounds viewport { get; set; }
    }
    class bounds
    {
        public location northeast { get; set; }
        public location southwest { get; set; }
    }
    class location
    {
        /// <summary>
        /// Kept as strings; GetJsonLatLng parses them with the invariant culture.
        /// </summary>
        public string lat { get; set; }
        public string lng { get; set; }
    }
    class address_component
    {
        public string long_name { get; set; }
        public string short_name { get; set; }
        public string[] types { get; set; }
    }
    #endregion
}
