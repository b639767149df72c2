/*
 * Describes a saved filter of a receiver group and queries that filter's receivers and stats. The
 * internal Group back-reference supplies the group id in each path and the client token. Group's
 * filter methods set it, and it must be set before these calls run.
 */
using System.Text.Json.Serialization;
using Priletra.cleverReach.Converter;

namespace Priletra.cleverReach.Model;

public class Filter
{
    internal Group? Group;

    public int id { get; set; }
    public string? name { get; set; }

    [JsonConverter(typeof(EmptyListIsFalseConverter<Rule>))]
    public Rule[]? rules { get; set; }

    public async Task<IEnumerable<Receiver>> GetReceiverListAsync(int pagesize = 50, int? page = null, ReceiverType type = ReceiverType.all, bool? activeonly = null, ReceiverDetails details = ReceiverDetails.@default, string? EMailFilter = null, string? IDFilter = null)
    {
        // Query values go in an anonymous object: type is sent as the enum name and details as its
        // integer value. Group! in the loop below needs the back-reference whenever any receiver
        // comes back.
        Receiver[] r, c = await Connector.GET<Receiver[]>($"/v2/groups.json/{Group?.id}/filters/{id}/receivers",
            Group?.Client?.Token, new
            {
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
            x.Client = Group!.Client;
            x.CorrectEmailAddress();
        }

        return r;
    }

    public async Task<GroupStats> GetStatsAsync()
    {
        GroupStats r = await Connector.GET<GroupStats>($"/v2/groups.json/{Group?.id}/filters/{id}/stats", Group?.Client?.Token);

        return r;
    }

}
