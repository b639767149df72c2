/*
 * Represents a form returned by the API and wraps its endpoints: fetching its HTML code, sending
 * activation or deactivation mails, and deleting it. Each call uses the form id and the token of
 * the internal Client field, which Group.GetFormListAsync assigns.
 */
namespace Priletra.cleverReach.Model;

public class Form
{
    internal Client? Client;

    public int id { get; set; }

    public string? name { get; set; }

    public int customer_tables_id { get; set; }

    /// <summary>
    /// The three flags are sent in a JSON body, and the response is returned as a string.
    /// </summary>
    public async Task<string> GetHTMLCodeAsync(bool? ssl = null, bool? embedded = null, bool badget = false)
    {
        string r = await Connector.POST<string>($"/v2/forms.json/{id}/code", Client?.Token, new
        {
            ssl,
            badget,
            embedded
        }.ToJSONContent());

        return r;
    }

    /// <summary>
    /// The receiver supplies only email and groups_id, and doidata carries the caller's IP, referer
    /// and user agent. The response is awaited but not used.
    /// </summary>
    public async Task SendSuscribeMailAsync(Receiver receiver, string userIP, string Referer, string UserAgent)
    {
        await Connector.POST<string>($"/v2/forms.json/{id}/send/activate", Client?.Token, new
        {
            email = receiver.email,
            groups_id = receiver.groups_id,
            doidata = new
            {
                user_ip = userIP,
                referer = Referer,
                user_agent = UserAgent
            }
        }.ToJSONContent());
    }

    public async Task SendUnsuscribeMailAsync(Receiver receiver, string userIP, string Referer, string UserAgent)
    {
        await Connector.POST<string>($"/v2/forms.json/{id}/send/deactivate", Client?.Token, new
        {
            email = receiver.email,
            groups_id = receiver.groups_id,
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
        bool r = await Connector.DELETE($"/v2/forms.json/{id}", Client?.Token);

        return r;
    }

}
