/*
 * Models a mailing with its content, sender, timestamps and flags, and wraps calls for its links,
 * orders, channels, update and deletion. Each call uses the token from the internal Client field.
 * UpdateMailingAsync copies the server's reply back onto this instance.
 */
using System.Text.Json.Serialization;
using Priletra.cleverReach.Converter;

namespace Priletra.cleverReach.Model;

public class Mailing
{
    internal Client? Client;

    public int id { get; set; }
    public int? category_id { get; set; }
    public string? name { get; set; }
    public string? subject { get; set; }
    public string? sender_name { get; set; }
    public string? sender_email { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime stamp { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? last_changed { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? started { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? finished { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? ready { get; set; }
    public int m_type { get; set; }
    public int position { get; set; }
    public bool is_html { get; set; }
    public bool is_text { get; set; }
    public bool is_fixed { get; set; }
    public bool is_mailing { get; set; }
    public bool is_campaign { get; set; }
    public bool is_dynamic { get; set; }
    public bool is_splittest { get; set; }
    public bool is_trackable { get; set; }
    public string? external_id { get; set; }
    public string? body_html { get; set; }
    public string? body_text { get; set; }
    public string? unsubscribe_link { get; set; }
    public int? last_version_id { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? send_on { get; set; }

    public MailGroups? mailing_groups { get; set; }

    public async Task<IEnumerable<Link>> GetLinkListAsync()
    {
        Link[] r = await Connector.GET<Link[]>($"/v2/mailings.json/{id}/links", Client?.Token, null, Array.Empty<Link>());

        return r;
    }

    public async Task<IEnumerable<Order>> GetOrderListAsync()
    {
        Order[] r = await Connector.GET<Order[]>($"/v2/mailings.json/{id}/orders", Client?.Token, null, Array.Empty<Order>());

        return r;
    }

    /// <summary>
    /// The path holds no mailing id, so every mailing gets the same channel list; only the client's
    /// token matters.
    /// </summary>
    public async Task<IEnumerable<Channel>> GetChannelListAsync()
    {
        Channel[] r = await Connector.GET<Channel[]>($"/v2/mailings/channel.json", Client?.Token, null, Array.Empty<Channel>());

        return r;
    }

    /// <summary>
    /// The parameter id hides the property id, so the path uses the channel id passed in, not this
    /// mailing's id.
    /// </summary>
    public async Task<Channel?> GetChannelByIDAsync(int id)
    {
        Channel? r = await Connector.GET<Channel>($"/v2/mailings/channel.json/{id}", Client?.Token);

        return r;
    }

    public async Task<bool> UpdateMailingAsync(string? name = null, string? senderName = null, string? senderEmail = null, string? subject = null, string? html = null, string? text = null, IEnumerable<int>? GroupIDs = null, string? type = null)
    {
        // Fields are nested in a mailing object and some are renamed: senderName becomes
        // mailing_sender_name, senderEmail becomes mailing_sender_email and type becomes m_type.
        // There is no early return, so a call with every argument null still sends a request.
        Mailing? r = await Connector.PUT<Mailing>($"/v2/mailings.json/{id}", Client?.Token, new
        {
            mailing = new
            {
                name,
                m_type = type,
                subject,
                mailing_sender_name = senderName,
                mailing_sender_email = senderEmail,
                mailing_groups = GroupIDs,
                body_html = html,
                body_text = text
            }
        }.ToJSONContent());

        // A non-null reply overwrites the eight edited fields with the server's values, and
        // timestamps and the other fields keep their old values. A null reply returns false and
        // changes nothing.
        if (r != null)
        {
            this.name = r.name;
            this.m_type = r.m_type;
            this.subject = r.subject;
            this.sender_name = r.sender_name;
            this.sender_email = r.sender_email;
            this.mailing_groups = r.mailing_groups;
            this.body_html = r.body_html;
            this.body_text = r.body_text;

            return true;
        }
        else return false;
    }

    public async Task<bool> DeleteAsync()
    {
        bool r = await Connector.DELETE($"/v2/mailings.json/{id}", Client?.Token);

        return r;
    }

}
