/*
 * Holds one blacklisted e-mail with its comment and a converted timestamp. DeleteAsync delegates
 * to the owning Client, so Client must be set first.
 */
using System.Text.Json.Serialization;

namespace Priletra.cleverReach.Model
{
    public class BlacklistEntry
    {
        internal Client Client;
        public string email { get; set; }
        public string comment { get; set; }
        [JsonConverter(typeof(Converter.TimeStampToDateConverter))]
        public DateTime stamp { get; set; }

        public async Task<bool> DeleteAsync()
        {
            return await Client.DeleteFromBlacklistAsync(email);
        }
    }
}
