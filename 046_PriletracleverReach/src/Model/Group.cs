/*
 * Models a receiver group and is the entry point for its endpoints: attributes, blacklist, address
 * checks, filters, receivers, CSV imports, forms, stats, update and delete. Every call builds its
 * path from the group id and uses the token of the internal Client field. Filters, receivers,
 * attributes and forms that are read back are linked to this group or its client before they are
 * returned, so their own methods can make further calls. UpdateAsync copies the server's reply
 * onto this instance.
 */
using System.Text.Json.Serialization;
using System.Web;
using Priletra.cleverReach.Converter;
using Priletra.cleverReach.Filter;

namespace Priletra.cleverReach.Model;

public class Group
{
    internal Client? Client;

    public int id { get; set; }

    public string? name { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime stamp { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? last_mailing { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? last_changed { get; set; }

    public bool isLocked { get; set; }

#pragma warning disable IDE0060
    /// <summary>
    /// The task is returned already faulted, not thrown, so callers see the NotImplementedException
    /// only when they await it. All parameters are ignored.
    /// </summary>
    public Task<Attribute> AddAttributesAsync(string name, AttributeType type, string? description = null, string? previewValue = null)
#pragma warning restore IDE0060
    {
        // DIE API MACHT MIR EINEN GLOBALES ATTRIBUT OHNE GRUPPENZUGEHÖRIGKEIT. SO IST DIE FUNKTION WERTLOS!
        return Task.FromException<Attribute>(new NotImplementedException("Die API erzeugt hier einfach ein globales und kein GruppenAttribut!"));
    }

    public async Task<IEnumerable<Attribute>> GetAttributesAsync()
    {
        // The foreach below needs a non-null array. Each attribute gets the client so it can make
        // its own calls.
        Attribute[] r = await Connector.GET<Attribute[]>($"/v2/groups.json/{id}/attributes", Client?.Token, null, Array.Empty<Attribute>());
        foreach (Attribute x in r)
            x.Client = Client;

        return r;
    }

    public async Task<IEnumerable<string>> GetBlacklistAsync()
    {
        string[] r = await Connector.GET<string[]>($"/v2/groups.json/{id}/blacklist", Client?.Token, null, Array.Empty<string>());

        return r;
    }

    public async Task<bool> AddToBlacklistAsync(string EMail)
    {
        bool r = await Connector.POST<bool>($"/v2/groups.json/{id}/blacklist", Client?.Token, new
        {
            email = EMail
        }.ToJSONContent());

        return r;
    }

    public async Task<bool> DeleteFromBlacklistAsync(string EMail)
    {
        bool r = await Connector.DELETE($"/v2/groups.json/{id}/blacklist/{HttpUtility.UrlEncode(EMail)}", Client?.Token);

        return r;
    }

    /// <summary>
    /// This method and FilterInValidEMailsAsync post to the same isvalid endpoint. Only the valids
    /// flag differs, and it picks whether the valid or the invalid addresses of the input come
    /// back.
    /// </summary>
    public async Task<IEnumerable<string>> FilterValidEMailsAsync(IEnumerable<string> EMails)
    {
        string[] r = await Connector.POST<string[]>($"/v2/groups.json/{id}/receivers/isvalid", Client?.Token, new
        {
            checkvalids = EMails,
            valids = true
        }.ToJSONContent());

        return r;
    }

    public async Task<IEnumerable<string>> FilterInValidEMailsAsync(IEnumerable<string> EMails)
    {
        string[] r = await Connector.POST<string[]>($"/v2/groups.json/{id}/receivers/isvalid", Client?.Token, new
        {
            checkvalids = EMails,
            valids = false
        }.ToJSONContent());

        return r;
    }


    public async Task<IEnumerable<Filter>> GetFiltersAsync()
    {
        // Each filter gets this group as its back-reference, which Filter needs for its paths and
        // token.
        Filter[] r, c = await Connector.GET<Filter[]>($"/v2/groups.json/{id}/filters", Client?.Token, null, Array.Empty<Filter>());

        r = c;

        foreach (Filter item in r)
        {
            item.Group = this;
        }

        return r;
    }

    public async Task<Filter?> GetFilterByIDAsync(int ID)
    {
        // The filter id follows this group's id in the path. A null result is returned as is,
        // without linking.
        Filter? r = await Connector.GET<Filter>($"/v2/groups.json/{id}/filters/{ID}", Client?.Token);

        if (r != null)
        {
            r.Group = this;
        }

        return r;
    }

    public async Task<Filter?> AddFilterAsync(string name, FilterBase filter)
    {
        // AsRules turns the FilterBase into the rules payload. The created filter is linked to
        // this group, as in GetFiltersAsync.
        Filter? r = await Connector.POST<Filter>($"/v2/groups.json/{id}/filters/new", Client?.Token, new
        {
            name,
            rules = filter.AsRules()
        }.ToJSONContent());

        if (r != null)
        {
            r.Group = this;
        }

        return r;
    }

    public async Task<IEnumerable<Receiver>> GetReceiverListAsync(int? filterID = null, int pagesize = 50, int? page = null, ReceiverType type = ReceiverType.all, bool? activeonly = null, ReceiverDetails details = ReceiverDetails.@default, string? EMailFilter = null, string? IDFilter = null)
    {
        Receiver[] r, c = await Connector.GET<Receiver[]>($"/v2/groups.json/{id}/receivers", Client?.Token, new
        {
            filterid = filterID,
            pagesize,
            page,
            type = type.ToString(),
            activeonly,
            details = (int)details,
            emailfilter = EMailFilter,
            idfilter = IDFilter
        }, Array.Empty<Receiver>());

        r = c;

        foreach (var x in r)
        {
            x.Client = Client;
            x.CorrectEmailAddress();
        }

        return r;
    }

    public async Task<IEnumerable<AddResult>> AddReceiverRangeAsync(IEnumerable<Receiver> range)
    {
        // range is enumerated several times: serialized here, then by Count and
        // ElementAtOrDefault. It should therefore yield the same items in the same order each
        // time.
        AddResult[] r = await Connector.POST<AddResult[]>($"/v2/groups.json/{id}/receivers", Client?.Token, new
        {
            receivers = range
        }.ToJSONContent(), Array.Empty<AddResult>());

        // set IDs

        int count = Math.Min(r.Length, range.Count());

        // Results are paired with inputs by position, up to the shorter length. With 3 receivers
        // and 2 results, only the first two are paired and the third is left unchanged.
        for (int i = 0; i < count; i++)
        {
            Receiver? receiver = range.ElementAtOrDefault(i);

            // Only a non-null, non-zero ID marks a receiver as created; such a receiver gets the
            // id, the client and a normalized email. Every paired result still gets its receiver,
            // so callers can read Status next to the input it belongs to.
            if (r[i].ID.HasValue && r[i].ID != 0)
            {
                receiver!.id = r[i].ID;
                receiver.Client = Client;
                receiver.CorrectEmailAddress();
            }

            r[i].Receiver = receiver;
        }

        return r;
    }

    public async Task<IEnumerable<string>> DeleteRangeReceiverAsync(System.Collections.IEnumerable ids)
    {
        string[] r = await Connector.POST<string[]>($"/v2/groups.json/{id}/receivers/deletemultiple", Client?.Token, new
        {
            ids
        }.ToJSONContent(), Array.Empty<string>());

        return r;
    }

    public async Task<bool> DeleteAllReceiverAsync()
    {
        bool r = await Connector.DELETE($"/v2/groups.json/{id}/turnicate", Client?.Token);

        return r;
    }

    /// <summary>
    /// The five CSV methods post to the same importcsv endpoint and differ only in the action
    /// string: insert, update, deactivate, replace or remove.
    /// </summary>
    public async Task<bool> ImportReceiverFromCSVAsync(string csv)
    {
        bool r = await Connector.POST<bool>($"/v2/groups.json/{id}/importcsv", Client?.Token, new
        {
            csv = csv,
            action = "insert"
        }.ToJSONContent());

        return r;
    }

    public async Task<bool> UpdateReceiverFromCSVAsync(string csv)
    {
        bool r = await Connector.POST<bool>($"/v2/groups.json/{id}/importcsv", Client?.Token, new
        {
            csv = csv,
            action = "update"
        }.ToJSONContent());

        return r;
    }

    public async Task<bool> DeactivateReceiverFromCSVAsync(string csv)
    {
        bool r = await Connector.POST<bool>($"/v2/groups.json/{id}/importcsv", Client?.Token, new
        {
            csv = csv,
            action = "deactivate"
        }.ToJSONContent());

        return r;
    }

    public async Task<bool> ReplaceReceiverFromCSVAsync(string csv)
    {
        bool r = await Connector.POST<bool>($"/v2/groups.json/{id}/importcsv", Client?.Token, new
        {
            csv = csv,
            action = "replace"
        }.ToJSONContent());

        return r;
    }

    public async Task<bool> RemoveReceiverFromCSVAsync(string csv)
    {
        bool r = await Connector.POST<bool>($"/v2/groups.json/{id}/importcsv", Client?.Token, new
        {
            csv = csv,
            action = "remove"
        }.ToJSONContent());

        return r;
    }

    public async Task<IEnumerable<Form>> GetFormListAsync()
    {
        // Forms get the client rather than the group, because Form uses only the token.
        Form[] r, c = await Connector.GET<Form[]>($"/v2/groups.json/{id}/forms", Client?.Token, null, Array.Empty<Form>());

        r = c;

        foreach (Form item in r)
        {
            item.Client = Client;
        }

        return r;
    }

    public async Task<bool> UpdateAsync(string? name = null, DateTime? stamp = null, DateTime? lastMailing = null, DateTime? lastChanged = null, bool? isLocked = null)
    {
        // With every argument null, no request is sent and true is returned.
        if (name == null && stamp == null && lastMailing == null && lastChanged == null && isLocked == null)
        {
            // nothing to do
            return true;
        }

        Group? r = await Connector.PUT<Group>($"/v2/groups.json/{id}", Client?.Token, new
        {
            name,
            stamp = stamp?.ToEpochSeconds(),
            last_mailing = lastMailing?.ToEpochSeconds(),
            last_changed = lastChanged?.ToEpochSeconds(),
            isLocked
        }.ToJSONContent());

        // On a non-null reply every field is taken from the server, not from the arguments, so
        // fields that were not passed are refreshed too. A null reply returns false and leaves
        // this instance unchanged.
        if (r != null)
        {
            this.name = r.name;
            this.stamp = r.stamp;
            last_mailing = r.last_mailing;
            last_changed = r.last_changed;
            this.isLocked = r.isLocked;

            return true;
        }
        else return false;
    }

    public async Task<bool> DeleteAsync()
    {
        bool r = await Connector.DELETE($"/v2/groups.json/{id}", Client?.Token);

        return r;
    }

    public async Task<GroupStats> GetStatsAsync()
    {
        GroupStats r = await Connector.GET<GroupStats>($"/v2/groups.json/{id}/stats", Client?.Token);

        return r;
    }

    public async Task<Dictionary<string, string>> GetAdvancedStatsAsync()
    {
        Dictionary<string, string> r = await Connector.GET<Dictionary<string, string>>($"/v2/groups.json/{id}/advancedstats", Client?.Token);

        return r;
    }

    /// <summary>
    /// Status and ID come from the response. Receiver is assigned afterwards by
    /// AddReceiverRangeAsync.
    /// </summary>
    public class AddResult
    {
        [JsonPropertyName("status")]
        public string? Status { get; set; }

        /// <summary>
        /// AddReceiverRangeAsync treats a null or zero ID as not created.
        /// </summary>
        [JsonPropertyName("id")]
        [JsonConverter(typeof(FlexibleIntConverter))]
        public int? ID { get; set; }

        public Receiver? Receiver { get; set; }
    }
}
