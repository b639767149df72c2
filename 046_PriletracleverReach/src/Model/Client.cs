/*
 * Represents one account client and wraps the REST endpoints for its groups, forms, attributes,
 * blacklist, receivers, reports, mailings and user log. Each wrapper calls Connector's static
 * GET/POST/PUT/DELETE, using either GetClientTokenAsync or the cached Token field. It then sets
 * Client on the returned objects so they can make their own calls later. List calls pass an empty
 * array as the default, so a "false" reply gives an empty sequence instead of null. The Connector
 * field must be set before any token lookup.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using System.Web;

using Priletra.cleverReach.Filter;

namespace Priletra.cleverReach.Model
{
    public class Client
    {
        internal Connector Connector;
        /// <summary>
        /// Remembers the agency token used for the last token fetch, so a later change of agency
        /// login can be detected.
        /// </summary>
        private string _LastAgencyToken;

        /// <summary>
        /// Stays null until it is fetched here or filled in by Connector; the methods that pass
        /// Token directly fail with "No Token" while it is null.
        /// </summary>
        internal string Token;

        public int id { get; set; }
        public string name { get; set; }
        public string firstname { get; set; }
        public string salutation { get; set; }
        public string street { get; set; }
        public string company { get; set; }
        public string zip { get; set; }
        public string city { get; set; }
        public string phone { get; set; }
        public string fax { get; set; }
        public string email { get; set; }
        public string country { get; set; }
        public string login_domain { get; set; }


        /// <summary>
        /// Refetches when Token is null, or when the agency token changed since the last fetch and
        /// Token is not the agency token itself (&amp;&amp; binds tighter than ||). Example: with
        /// Token "a", last "x" and agency "y", it refetches; with Token equal to the agency token,
        /// it does not. The assignment inside the call records which agency token was used.
        /// </summary>
        public async Task<string> GetClientTokenAsync()
        {
            if (string.IsNullOrWhiteSpace(Connector.AgencyToken))
                throw new Exception("No Token");
            if (Token is null || (_LastAgencyToken ?? "") != (Connector.AgencyToken ?? "") && (Token ?? "") != (Connector.AgencyToken ?? ""))
            {
                Token = await Connector.GET<string>($"/v2/clients.json/{id}/token", _LastAgencyToken = Connector.AgencyToken);
            }
            return Token;
        }

        public async Task<int> GetActiveReceiverCountAsync()
        {
            var URL = $"/v2/clients.json/{id}/activereceivercount";
            return await Connector.GET<int>(URL, await GetClientTokenAsync());
        }

        public async Task<int> GetReceiverCountAsync()
        {
            var URL = $"/v2/clients.json/{id}/receivercount";
            return await Connector.GET<int>(URL, await GetClientTokenAsync());
        }

        public async Task<Address> GetInvoiceAddressAsync()
        {
            var URL = $"/v2/clients.json/{id}/invoiceaddress";
            return await Connector.GET<Address>(URL, await GetClientTokenAsync());
        }

        public async Task<IEnumerable<string>> GetPaymentMethodsAsync()
        {
            var URL = $"/v2/clients.json/{id}/paymentmethods";
            // The empty-array default covers a "false" reply from the server.
            return await Connector.GET<IEnumerable<string>>(URL, await GetClientTokenAsync(), null, Array.Empty<string>());
        }

        public async Task<Subscription> GetSubscriptionAsync()
        {
            var URL = $"/v2/clients.json/{id}/position";
            return await Connector.GET<Subscription>(URL, await GetClientTokenAsync());
        }

        public async Task<IEnumerable<User>> GetUserListAsync()
        {
            var URL = $"/v2/clients.json/{id}/users";
            return await Connector.GET<User[]>(URL, await GetClientTokenAsync(), null, Array.Empty<User>());
        }

        /// <summary>
        /// Enum values below 3 sort by created and the rest by changed; odd values are ASC and even
        /// ones DESC, e.g. 3 gives "changed ASC".
        /// </summary>
        public async Task<IEnumerable<Group>> GetGroupListAsync(GroupSort SortDescending = GroupSort.CreatedASC)
        {
            var r = await Connector.GET<IEnumerable<Group>>("/v2/groups.json", await GetClientTokenAsync(), new
            {
                order_by = ((int)SortDescending < 3 ? "created " : "changed ") + ((int)SortDescending % 2 == 1 ? "ASC" : "DESC"),
            }, Array.Empty<Group>());
            // Relies on the empty-array default, because a "false" reply would otherwise leave r
            // null here.
            foreach (var i in r)
                i.Client = this;
            return r;
        }

        public async Task<Group> GetGroupByIDAsync(int ID)
        {
            // Connector returns null for a "false" reply, hence the check before Client is set.
            var r = await Connector.GET<Group>($"/v2/groups.json/{ID}", await GetClientTokenAsync());
            if (r is not null)
                r.Client = this;
            return r;
        }

        public async Task<Group> AddGroupAsync(string name)
        {
            var r = await Connector.POST<Group>($"/v2/groups.json", await GetClientTokenAsync(), new { name }.ToJSONContent());
            if (r is not null)
                r.Client = this;
            return r;
        }

        public async Task<IEnumerable<Form>> GetFormListAsync(int id)
        {
            // Uses the cached Token instead of GetClientTokenAsync, so a token must already be
            // present.
            var r = await Connector.GET<Form[]>("/v2/forms.json", Token, null, Array.Empty<Form>());
            foreach (var i in r)
                i.Client = this;
            return r;
        }

        public async Task<Form> GetFormByIDAsync(int id)
        {
            // r is null after a "false" reply and is then returned as is.
            var r = await Connector.GET<Form>($"/v2/forms.json/{id}", Token);
            if (r is not null)
                r.Client = this;
            return r;
        }

        /// <summary>
        /// Erstellt einen neues Attribut
        /// </summary>
        /// <param name="name">Name des neuen Attributes</param>
        /// <param name="type">Datentyp des neuen Attributes</param>
        /// <param name="description">Beschreibung des Attributes</param>
        /// <param name="previewValue">Ein Beispiel was in Masken-Inhalten und Formularen angezeigt wird z.B. &lt; $street &gt;.</param>
        /// <returns>Liefert das erstellte Attribut</returns>
        public async Task<Attribute> AddAttributesAsync(string name, AttributeType type, string description = null, string previewValue = null)
        {
            // A null description or previewValue is left out of the JSON body.
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentNullException("name is required");
            var r = await Connector.POST<Attribute>($"/v2/attributes.json/", Token, new { name, type = type.ToString(), description, preview_value = previewValue }.ToJSONContent());
            r.Client = this;
            return r;
        }

        public async Task<IEnumerable<Attribute>> GetAttributesAsync()
        {
            var r = await Connector.GET<Attribute[]>($"/v2/attributes.json/", Token, null, Array.Empty<Attribute>());
            foreach (var i in r)
                i.Client = this;
            return r;
        }

        public async Task<IEnumerable<BlacklistEntry>> GetBlacklistAsync()
        {
            var r = await Connector.GET<BlacklistEntry[]>("/v2/blacklist.json", Token, null, Array.Empty<BlacklistEntry>());
            foreach (var i in r)
                i.Client = this;
            return r;
        }

        public async Task<BlacklistEntry> GetBlacklistEntryAsync(string EMail)
        {
            if (string.IsNullOrWhiteSpace(EMail))
                throw new ArgumentException("keine E-Mail Adresse übergeben");

            var r = await Connector.GET<BlacklistEntry>("/v2/blacklist.json/" + HttpUtility.UrlEncode(EMail), Token);
            if (r is not null)
                r.Client = this;
            return r;
        }

        public async Task<bool> AddToBlacklistAsync(string EMail, string Kommentar = null)
        {
            if (string.IsNullOrWhiteSpace(EMail))
                throw new ArgumentException("keine E-Mail Adresse übergeben");

            // A null Kommentar is left out of the body.
            return await Connector.POST<bool>($"/v2/blacklist.json", Token, new { email = EMail, comment = Kommentar }.ToJSONContent());
        }

        public async Task<bool> DeleteFromBlacklistAsync(string EMail)
        {
            if (string.IsNullOrWhiteSpace(EMail))
                throw new ArgumentException("keine E-Mail Adresse übergeben");
            // The e-mail goes into the query string, where AddQuery URL-encodes it.
            return await Connector.DELETE("/v2/blacklist.json", Token, new { email = EMail });
        }

        public async Task<IEnumerable<string>> FilterValidEMailsAsync(IEnumerable<string> EMails)
        {
            // Both filters post to the same endpoint and differ only in is_valid. With no naming
            // policy, the key is sent as "EMails". A "false" reply returns null because no default
            // is given.
            return await Connector.POST<string[]>("/v2/receivers/isvalid.json", Token, new { EMails, is_valid = true }.ToJSONContent());
        }

        public async Task<IEnumerable<string>> FilterInValidEMailsAsync(IEnumerable<string> EMails)
        {
            return await Connector.POST<string[]>("/v2/receivers/isvalid.json", Token, new { EMails, is_valid = false }.ToJSONContent());
        }

        public async Task<IEnumerable<Receiver>> FilterReceiverListAsync(IEnumerable<int> groupIDs, FilterBase rules = null,
            string OrderBy = "email ASC", int pagesize = 50, int? page = null, bool? activeonly = null)
        {
            // rules, page and activeonly are left out of the query when null.
            var r = await Connector.GET<Receiver[]>("/v2/receivers/filter.json", Token, new
            {
                groups = groupIDs,
                rules = rules?.AsRules(),
                order_by = OrderBy,
                pagesize,
                page,
                activeonly,
            }, Array.Empty<Receiver>());
            foreach (var i in r)
            {
                i.Client = this;
                // Called on every receiver after Client is set.
                i.CorrectEmailAddress();
            }
            return r;
        }

        public async Task<Receiver> GetReceiverAsync(int id, int? group_id = null)
        {
            // The receiver is looked up by numeric id in the path.
            var r = await Connector.GET<Receiver>($"/v2/receivers.json/{id}", Token);
            r.Client = this;
            r.CorrectEmailAddress();
            return r;
        }

        public async Task<Receiver> GetReceiverAsync(string email, int? group_id = null)
        {
            // The receiver is looked up by URL-encoded e-mail in the path.
            var r = await Connector.GET<Receiver>($"/v2/receivers.json/{HttpUtility.UrlEncode(email)}", Token);
            r.Client = this;
            r.CorrectEmailAddress();
            return r;
        }


        public async Task<IEnumerable<string>> DeleteRangeReceiverAsync(IEnumerable ids)
        {
            // ids are posted as a JSON array; the server's list of strings comes back, or an empty
            // one on "false".
            return await Connector.POST<string[]>("/v2/receivers/deletemultiple.json", Token, new { ids }.ToJSONContent(), Array.Empty<string>());
        }

        public async Task<IEnumerable<Report>> GetReportListAsync(int pagesize, ReportMode mode = ReportMode.basic, int page = 0, int? channelID = null, int? groupID = null, DateTime? start = null, DateTime? end = null)
        {
            // start and end are sent as Unix seconds, and null filters are left out. The enum name
            // of mode goes into order_by, for example "basic".
            var r = await Connector.GET<Report[]>("/v2/reports.json", Token, new
            {
                pagesize,
                page,
                channel_id = channelID,
                start = start?.ToEpochSeconds(),
                end = end?.ToEpochSeconds(),
                group_id = groupID,
                order_by = mode.ToString(),
            }, Array.Empty<Report>());
            foreach (var i in r)
                i.Client = this;
            return r;
        }
        public async Task<Report> GetReportByIDAsync(int ID, ReportMode mode = ReportMode.basic)
        {
            // The name of mode is sent as the "extended" query parameter.
            var r = await Connector.GET<Report>($"/v2/reports.json/{ID}", Token, new { extended = mode.ToString() });
            r.Client = this;
            return r;
        }

        public async Task<IEnumerable<Mailing>> GetMailingListAsync(int pagesize, MailingType type = MailingType.all, int? channelID = null, DateTime? start = null, DateTime? end = null)
        {
            // AddQuery writes the enum through ToString, so type is sent by its name, for example
            // "all".
            var r = await Connector.GET<Mailing[]>("/v2/mailings.json", Token, new
            {
                pagesize,
                type = type,
                channel_id = channelID,
                start = start?.ToEpochSeconds(),
                end = end?.ToEpochSeconds(),
            }, Array.Empty<Mailing>());
            foreach (var i in r)
                i.Client = this;
            return r;
        }

        public async Task<Mailing> GetMailingByIDAsync(int ID, ReportMode mode = ReportMode.basic)
        {
            var r = await Connector.GET<Mailing>($"/v2/mailings.json/{ID}", Token, new { extended = mode.ToString() });
            r.Client = this;
            return r;
        }

        public async Task<Mailing> AddMailingAsync(string name, string senderName, string senderEmail, string subject,
            string html, string text, IEnumerable<int> GroupIDs, string type = "html/text")
        {
            // The fields are nested under a "mailing" object in the JSON body, and type defaults
            // to "html/text".
            var r = await Connector.POST<Mailing>($"/v2/mailings.json", Token, new
            {
                mailing = new
                {
                    name,
                    type,
                    subject,
                    sender_name = senderName,
                    sender_email = senderEmail,
                    group_ids = GroupIDs,
                    content_html = html,
                    content_text = text,
                },
            }.ToJSONContent());
            r.Client = this;
            return r;
        }


        public async Task<IEnumerable<LogEntry>> GetLogListAsync(int weeks)
        {
            // weeks is sent as a query parameter. Log entries get no Client reference.
            var r = await Connector.GET<LogEntry[]>("/v2/userlog.json", Token, new
            {
                weeks
            }, Array.Empty<LogEntry>());
            return r;
        }

        public async Task<bool> AddLogAsync(string message, string user = null)
        {
            // A null user is left out of the body.
            var r = await Connector.POST<bool>("/v2/userlog.json", Token, new
            {
                message,
                user,
            }.ToJSONContent());
            return r;
        }
    }
}
