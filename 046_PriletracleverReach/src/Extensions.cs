/*
 * Helpers for building REST request URLs and JSON bodies, and for converting between DateTime and
 * Unix seconds. AddQuery and ToURLQuery turn an object's non-null public properties into
 * URL-encoded name=value pairs. AddQuery puts "?" or "&" in front of them, depending on whether
 * the URL already has a query. ToJSONContent serializes an object without its null members and
 * wraps the text as UTF-8 "application/json" content.
 */
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web;

namespace Priletra.cleverReach
{
    internal static class Extensions
    {
        /// <summary>
        /// A null Query returns URL unchanged. For example, "/v2/x?a=1" with new { token = "t" }
        /// becomes "/v2/x?a=1&amp;token=t".
        /// </summary>
        internal static string AddQuery(this string URL, object Query)
        {
            if (Query is not null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(URL);
                if (URL.Contains("?"))
                {
                    sb.Append("&");
                }
                else
                {
                    sb.Append("?");
                }
                Object2Query(sb, Query);

                return sb.ToString();
            }
            else
                return URL;
        }

        internal static StringContent ToJSONContent(this string o)
        {
            return new StringContent(o, Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// Null properties are left out of the JSON, so optional arguments passed as null are not
        /// sent at all.
        /// </summary>
        internal static StringContent ToJSONContent(this object o)
        {
            return JsonSerializer.Serialize(o, new JsonSerializerOptions { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull }).ToJSONContent();
        }

        /// <summary>
        /// Walks the public properties in the order reflection returns them and skips any whose
        /// value is null. Only the values are URL-encoded; property names go in as written.
        /// </summary>
        private static void Object2Query(StringBuilder sb, object o)
        {
            var FirstNotNull = true;
            foreach (var p in o.GetType().GetProperties())
            {
                var v = p.GetValue(o);
                var s = v?.ToString();
                if (s is not null)
                {
                    if (!FirstNotNull)
                        sb.Append("&");
                    FirstNotNull = false;
                    sb.Append(p.Name);
                    sb.Append("=");
                    sb.Append(HttpUtility.UrlEncode(s));
                }
            }
        }

        internal static string ToURLQuery(this object o)
        {
            var sb = new StringBuilder();
            Object2Query(sb, o);
            return sb.ToString();
        }

        private static readonly DateTime _epoch = new(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        internal static long ToEpochSeconds(this DateTime value)
        {
            // Subtracting DateTimes ignores Kind, so a local time is counted as if it were UTC.
            // Fractions are floored, so 1970-01-01 00:00:01.9 gives 1.
            return (int)Math.Round(Math.Floor((value - _epoch).TotalSeconds));
        }

        internal static DateTime ToDateFromEpochSeconds(this long value)
        {
            // The result has DateTimeKind.Utc because the epoch is UTC.
            return _epoch.AddSeconds(value);
        }
    }
}
