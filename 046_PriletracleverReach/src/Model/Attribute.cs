/*
 * Represents an attribute definition, optionally tied to one receiver, and lets it write its
 * value, change its definition or delete itself through Connector's static calls. Client and
 * Receiver are internal fields, so System.Text.Json never fills them when deserializing. Without
 * Client, Client?.Token is null and Connector throws "No Token".
 */
using System.Text.Json.Serialization;

namespace Priletra.cleverReach.Model
{
    public class Attribute
    {
        internal Client Client;
        internal Receiver Receiver;

        public int id { get; set; }
        public int groups_id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string preview_value { get; set; }
        public string value { get; set; }
        /// <summary>
        /// Reads and writes the enum by its name as a JSON string instead of a number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public AttributeType type { get; set; }
        public string tag { get; set; }


        /// <summary>
        /// Returns false without any request when Receiver is unset. The local value changes only
        /// after the server replies true.
        /// </summary>
        public async Task<bool> SetAttributAsync(string value)
        {
            if (Receiver is not null)
            {
                var r = await Connector.PUT<bool>($"/v2/groups.json/{groups_id}/receivers/{Receiver.id}/attributes/{id}", Client?.Token, new { value }.ToJSONContent());
                if (r)
                {
                    this.value = value;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both texts are required. On success the server's copy is written back, while id and
        /// groups_id keep their current values.
        /// </summary>
        public async Task<bool> UpdateAsync(AttributeType type, string description, string previewValue)
        {
            if (string.IsNullOrWhiteSpace(description))
                throw new ArgumentNullException("description is required");
            if (string.IsNullOrWhiteSpace(previewValue))
                throw new ArgumentNullException("previewValue is required");

            var r = await Connector.PUT<Attribute>($"/v2/attributes.json/{id}", Client?.Token, new { type = type.ToString(), description, preview_value = previewValue, groups_id }.ToJSONContent());
            if (r is not null)
            {
                name = r.name;
                this.description = r.description;
                preview_value = r.preview_value;
                tag = r.tag;
                this.type = r.type;
                value = r.value;
                return true;
            }
            return false;
        }


        public async Task<bool> DeleteAsync()
        {
            // groups_id goes into the query string, not the body.
            return await Connector.DELETE($"/v2/attributes.json/{id}", Client?.Token, new { groups_id });
        }
    }
}
