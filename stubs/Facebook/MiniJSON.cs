// Stand-in for the MiniJSON parser that ships in the Facebook SDK for Unity (Facebook.MiniJSON):
// not its code. It hands the text on to System.Text.Json.
namespace Facebook.MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// Parses JSON text into Dictionary&lt;string, object&gt;, List&lt;object&gt;, long, double,
        /// string, bool or null; null when the text is not JSON.
        /// </summary>
        public static object Deserialize(string json) { return json == null ? null : StandIns.JsonValues.Parse(json); }
    }
}
