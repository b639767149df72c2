/*
 * Models one subscriber of a group and wraps calls for its events, orders, attributes, activation
 * mails and deletion. Calls take id and groups_id from the instance and the token from the
 * internal Client field, which Group and Filter set on the receivers they return. Create builds a
 * local receiver with a normalized email but no id or client. AddReceiverRangeAsync fills those in
 * when it reports the receiver as created. Both CorrectEmailAddress overloads keep addresses
 * trimmed and lowercased.
 */
using System.Text.Json.Serialization;
using Priletra.cleverReach.Converter;

namespace Priletra.cleverReach.Model;

public class Receiver
{
    internal Client? Client;

    public int? id { get; set; }
    public string? email { get; set; }
    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? imported { get; set; }
    public int? points { get; set; }
    public int? bounced { get; set; }
    public string? last_ip { get; set; }
    public string? last_location { get; set; }
    public string? last_client { get; set; }
    public int? groups_id { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? activated { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? registered { get; set; }

    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? deactivated { get; set; }

    public string? source { get; set; }
    public bool? active { get; set; }
    public int? stars { get; set; }
    public Dictionary<string, string>? global_attributes { get; set; }
    public Dictionary<string, string>? attributes { get; set; }

    [JsonConverter(typeof(EmptyListIsFalseConverter<Order>))]
    public Order[]? orders { get; set; }
    public int? conversion_rate { get; set; }
    public int? open_rate { get; set; }
    public int? click_rate { get; set; }

    [JsonConverter(typeof(EmptyListIsFalseConverter<Event>))]
    public Event[]? events { get; set; }

    /// <summary>
    /// True when source equals either of the first two literals, or when attributes has
    /// acceptprivacy set to the same value as the first literal. The == true check makes a null
    /// dictionary count as false before the indexer runs. So source "User Import" gives true, and a
    /// null source with null attributes gives false.
    /// </summary>
    public bool IsOwnSource => source == "Priletra.life"
        || source == "User Import"
        || (attributes?.ContainsKey("acceptprivacy") == true
        && attributes["acceptprivacy"] == "Priletra.life");

    public async Task<IEnumerable<Event>> GetEventListAsync()
    {
        // groups_id is sent as a query value, together with the receiver id in the path.
        Event[] r = await Connector.GET<Event[]>($"/v2/receivers.json/{id}/events", Client?.Token, new
        {
            groups_id
        }, Array.Empty<Event>());

        return r;
    }

    public async Task<Event?> AddEventAsync(string value, string? type = null)
    {
        Event? r = await Connector.POST<Event>($"/v2/receivers.json/{id}/events", Client?.Token, new
        {
            value,
            type,
            groups_id
        }.ToJSONContent());

        return r;
    }

    public async Task<IEnumerable<Order>> GetOrderListAsync()
    {
        Order[] r = await Connector.GET<Order[]>($"/v2/receivers.json/{id}/orders", Client?.Token, new
        {
            groups_id
        }, Array.Empty<Order>());

        return r;
    }

    /// <summary>
    /// This overload posts to the orders endpoint and returns the created Order. groups_id is added
    /// from the instance.
    /// </summary>
    public async Task<Order?> AddEventAsync(string orderID, string product, string? productID = null, DateTime? orderdate = null, decimal? price = null, int? quantity = null, int? mailingID = null, int? sourceID = null, string? Currency = null)
    {
        Order? r = await Connector.POST<Order>($"/v2/receivers.json/{id}/orders", Client?.Token, new
        {
            order_id = orderID,
            product,
            product_id = productID,
            orderdate,
            price,
            quantity,
            mailing_id = mailingID,
            source_id = sourceID,
            currency = Currency,
            groups_id
        }.ToJSONContent());

        return r;
    }

    public async Task<IEnumerable<Attribute>> GetAttributeListAsync()
    {
        // Each attribute gets this receiver and its client as back-references, so the attribute's
        // own calls can reach both.
        Attribute[] r, c = await Connector.GET<Attribute[]>($"/v2/receivers.json/{id}/attributes", Client?.Token, new
        {
            groups_id
        }, Array.Empty<Attribute>());

        r = c;

        foreach (Attribute x in r)
        {
            x.Receiver = this;
            x.Client = Client;
        }

        return r;
    }

    public async Task<bool> SetAttributByIDAsync(int AttributID, string value)
    {
        // The path needs both groups_id and id. A receiver built by Create has neither until other
        // code sets them.
        bool r = await Connector.PUT<bool>($"/v2/groups.json/{groups_id}/receivers/{id}/attributes/{AttributID}", Client?.Token, new
        {
            value
        }.ToJSONContent());

        return r;
    }

    public async Task SendSuscribeMailAsync(Form formular, string userIP, string Referer, string UserAgent)
    {
        // Same request as Form.SendSuscribeMailAsync with the roles swapped: the form supplies
        // only its id, and this receiver supplies email and groups_id.
        await Connector.POST<string>($"/v2/forms.json/{formular.id}/send/activate", Client?.Token, new
        {
            email = email,
            groups_id = groups_id,
            doidata = new
            {
                user_ip = userIP,
                referer = Referer,
                user_agent = UserAgent
            }
        }.ToJSONContent());
    }

    public async Task SendUnsuscribeMailAsync(Form formular, string userIP, string Referer, string UserAgent)
    {
        await Connector.POST<string>($"/v2/forms.json/{formular.id}/send/deactivate", Client?.Token, new
        {
            email = email,
            groups_id = groups_id,
            doidata = new
            {
                user_ip = userIP,
                referer = Referer,
                user_agent = UserAgent
            }
        }.ToJSONContent());
    }

    public async Task<bool> DeleteAsync()
    {
        bool r = await Connector.DELETE($"/v2/receivers.json/{id}", Client?.Token);

        return r;
    }

    public static Receiver Create(
        string email,
        string? source = null,
        Dictionary<string, string>? attributes = null,
        Dictionary<string, string>? global_attributes = null,
        DateTime? activated = null,
        DateTime? registered = null,
        DateTime? deactivated = null,
        Order[]? orders = null)
    {
        // Only the given fields are set, and id, groups_id and Client stay null.
        // Group.AddReceiverRangeAsync can later fill in id and Client, but not groups_id.
        return new()
        {
            email = CorrectEmailAddress(email),
            source = source,
            activated = activated,
            registered = registered,
            deactivated = deactivated,
            attributes = attributes,
            global_attributes = global_attributes,
            orders = orders
        };
    }

    internal void CorrectEmailAddress()
    {
        email = email!.Trim().ToLower();
    }

    /// <summary>
    /// Static form that Create uses on the raw argument, with the same trimming and lowercasing as
    /// the instance method.
    /// </summary>
    internal static string CorrectEmailAddress(string MailAddress)
    {
        return MailAddress.Trim().ToLower();
    }
}
