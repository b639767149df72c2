/*
 * Maps request and response objects onto XML-RPC by reflection. Send builds the methodCall from
 * the request's ordered properties through ToValue and posts it. It then reads the answer back
 * through ValueText and FromValue into a new TResponse. Both directions use DateTimeFormat and
 * GetOrderedProperties, so a property's position in the order decides which param or array slot it
 * maps to. A new HttpClient is created and disposed on every call.
 */
using Raldero.RemoteSupport.Providers;
using Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels;
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Raldero.RemoteSupport
{
    public partial class TransactionBase<TRequest, TResponse>
    {
        /// <summary>
        /// Shared by ToValue and FromValue so dates are written and parsed in one layout, with no
        /// fractions and no time zone.
        /// </summary>
        private const string DateTimeFormat = "yyyyMMdd'T'HH':'mm':'ss";

        /// <summary>
        /// Sends the request as an XML-RPC methodCall, one param per property in [XmlRpc] order,
        /// to FastViewerClient.EndpointAddress. The methodResponse holds one array whose values
        /// fill the response's properties in [XmlRpc] order; a fault fills StatusCode and StatusMsg.
        /// </summary>
        public async Task<TResponse> Send(TRequest request)
        {
            XDocument methodCall = new XDocument(
                new XElement("methodCall",
                    new XElement("methodName", request.MethodName),
                    new XElement("params", GetOrderedProperties(request.GetType())
                        .Select(p => new XElement("param", ToValue(p.GetValue(request)))))));

            using HttpClient client = new HttpClient();
            using HttpResponseMessage answer = await client.PostAsync(FastViewerClient.EndpointAddress,
                new StringContent(methodCall.ToString(), Encoding.UTF8, "text/xml"));
            // A non-success HTTP status throws HttpRequestException before any XML is parsed;
            // XML-RPC faults come back as regular responses and are handled below.
            answer.EnsureSuccessStatusCode();
            XElement methodResponse = XElement.Parse(await answer.Content.ReadAsStringAsync());

            TResponse response = new TResponse();
            XElement? fault = methodResponse.Element("fault");
            if (fault != null)
            {
                // A fault struct missing its value or struct element throws on the null-forgiving
                // access, and First throws if faultCode or faultString is absent.
                XElement[] members = fault.Element("value")!.Element("struct")!.Elements("member").ToArray();
                string Member(string name) => ValueText(members.First(m => m.Element("name")!.Value == name).Element("value")!);
                // The fault code is cast straight to StatusCode, so a number with no named member
                // is still kept as that number.
                response.StatusCode = (StatusCode)int.Parse(Member("faultCode"), CultureInfo.InvariantCulture);
                response.StatusMsg = Member("faultString");
                return response;
            }

            XElement[] values = methodResponse.Element("params")!.Element("param")!.Element("value")!
                .Element("array")!.Element("data")!.Elements("value").ToArray();
            PropertyInfo[] properties = GetOrderedProperties(typeof(TResponse));
            // Stops at the shorter of the two lists: with 3 properties and 2 values the third
            // property keeps its default, and surplus values are dropped.
            for (int i = 0; i < properties.Length && i < values.Length; i++)
                properties[i].SetValue(response, FromValue(ValueText(values[i]), properties[i].PropertyType));
            return response;
        }

        /// <summary>
        /// Null is sent as an empty string, an enum as its integer (a member with value 3 becomes
        /// &lt;int&gt;3&lt;/int&gt;), and a bool as 1 or 0.
        /// </summary>
        private static XElement ToValue(object? value) => new XElement("value", value switch
        {
            null => new XElement("string", ""),
            int or Enum => new XElement("int", Convert.ToInt32(value, CultureInfo.InvariantCulture)),
            bool b => new XElement("boolean", b ? 1 : 0),
            DateTime d => new XElement("dateTime.iso8601", d.ToString(DateTimeFormat, CultureInfo.InvariantCulture)),
            _ => new XElement("string", Convert.ToString(value, CultureInfo.InvariantCulture)),
        });

        // A value holds its type element, or bare text for a string.
        private static string ValueText(XElement value) => (value.Elements().FirstOrDefault() ?? value).Value;

        /// <summary>
        /// Reverses ToValue by target type: bool is true only for the text "1", an enum is parsed
        /// from its integer text, and every other type goes through Convert.ChangeType.
        /// </summary>
        private static object? FromValue(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type == typeof(Guid)) return Guid.Parse(text);
            if (type.IsEnum) return Enum.ToObject(type, int.Parse(text, CultureInfo.InvariantCulture));
            if (type == typeof(bool)) return text == "1";
            if (type == typeof(DateTime)) return DateTime.ParseExact(text, DateTimeFormat, CultureInfo.InvariantCulture);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
