// Stand-in for the CyberCloud TV billing SDK's helpers (CBMP.ApplicationServiceSdk.Util), written from
// the game's callers (SBYPayObj.cs logs SDK results with DataToStrJSON).
using System.Text.Json;

namespace CBMP.ApplicationServiceSdk.Util
{
    public static class AppUtils
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>The object's public fields and properties as JSON; null gives "null".</summary>
        public static string DataToStrJSON(object data)
        {
            return data == null ? "null" : JsonSerializer.Serialize(data, data.GetType(), options);
        }
    }
}
