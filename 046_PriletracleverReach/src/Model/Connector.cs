/*
 * Holds the login state and performs every HTTP call. LoginAsync stores the returned token as both
 * AgencyToken and Token. SetClientAsync replaces Token with a client token while AgencyToken
 * stays, and RefreshTokenAsync renews the agency token and then restores the matching client
 * token. The static GET/POST/PUT/DELETE helpers add the token as a query parameter and pass a
 * request function to Connect. Connect builds a new HttpClient per call, checks the status and
 * deserializes the JSON reply. API_URL, TimeOut and Proxy are static, so they apply to every
 * instance.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web;

using Priletra.cleverReach.Converter;

namespace Priletra.cleverReach.Model
{
    public class Connector
    {
        public static string API_URL = "https://rest.cleverreach.com";
        public static TimeSpan TimeOut = TimeSpan.FromSeconds(30);

        /// <summary>
        /// With Proxy null, UseProxy is false and no proxy is used.
        /// </summary>
        public static IWebProxy Proxy = null;

        /// <summary>
        /// The client whose token is in Token; it equals the agency ID right after login.
        /// </summary>
        private int CurrentID;
        internal string AgencyToken;
        internal string Token;

        internal HttpClient CreateClient()
        {
            var r = new HttpClient(new HttpClientHandler
            {
                Proxy = Proxy,
                UseProxy = Proxy != null
            }, true)
            {
                Timeout = TimeOut,
                BaseAddress = new Uri(API_URL),
            };
            return r;
        }

        /// <summary>
        /// Throws before any request when the token is blank, and EnsureSuccessStatusCode throws on
        /// a non-success status. A bool reply is deserialized directly, so "false" gives false. For
        /// other types a body of exactly "false" returns DefaultValue, which is how callers receive
        /// empty arrays or null. Exceptions from deserializing are rethrown unchanged.
        /// </summary>
        private static async Task<T> Connect<T>(string Token, Func<HttpClient, Task<HttpResponseMessage>> Fnk, T DefaultValue = default(T))
        {
            if (string.IsNullOrWhiteSpace(Token))
                throw new Exception("No Token");
            using var Client = new HttpClient(new HttpClientHandler
            {
                Proxy = Proxy,
                UseProxy = Proxy != null
            }, true)
            {
                Timeout = TimeOut,
                BaseAddress = new Uri(API_URL),
            };
            {
                Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                var r = await Fnk(Client);
                r.EnsureSuccessStatusCode();

                var Options = new JsonSerializerOptions()
                {
                    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                    Converters = { new AddResultConverter() },
                };


                if (typeof(T) == typeof(bool))
                {
                    var rt = await r.Content.ReadAsStringAsync();
                    return JsonSerializer.Deserialize<T>(rt, Options);
                }
                else
                {
                    var rt = await r.Content.ReadAsStringAsync();
                    if (rt is "false")
                        return DefaultValue;
                    try
                    {
                        return JsonSerializer.Deserialize<T>(rt, Options);
                    }
                    catch (NotSupportedException)
                    {
                        throw;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }

        internal static async Task<T> GET<T>(string path, string token, object query = null, T DefaultValue = default(T))
        {
            // The query comes first and the token last, for example
            // "/v2/groups.json?order_by=created+ASC&token=t".
            return await Connect<T>(token, client => client.GetAsync(path.AddQuery(query).AddQuery(new { token })), DefaultValue);
        }

        internal static async Task<T> POST<T>(string path, string token, HttpContent content, T DefaultValue = default(T))
        {
            // POST and PUT carry the token only in the query; the content is the body.
            return await Connect<T>(token, client => client.PostAsync(path.AddQuery(new { token }), content), DefaultValue);
        }

        internal static async Task<T> PUT<T>(string path, string token, HttpContent content, T DefaultValue = default(T))
        {
            return await Connect<T>(token, client => client.PutAsync(path.AddQuery(new { token }), content), DefaultValue);
        }

        internal static async Task<bool> DELETE(string path, string token, object query = null)
        {
            return await Connect<bool>(token, client => client.DeleteAsync(path.AddQuery(query).AddQuery(new { token })));
        }

        public async Task LoginAsync(int AgencyID, string Benutzername, string Passwort)
        {
            using (var Client = CreateClient())
            {
                Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                var r = await Client.PostAsync("/v2/login.json", new { account_client_id = AgencyID, login = Benutzername, password = Passwort }.ToJSONContent());
                r.EnsureSuccessStatusCode();
                // The reply must be a JSON string, quotes included, to deserialize as a string.
                AgencyToken = Token = JsonSerializer.Deserialize<string>(await r.Content.ReadAsStringAsync(), (JsonSerializerOptions)null);
                CurrentID = AgencyID;
            }
        }

        public async Task RefreshTokenAsync()
        {
            // Records, before refreshing, whether a client token had replaced the agency token.
            var IsCurrent = (Token ?? "") == (AgencyToken ?? "");

            // The old agency token authorizes the refresh, and the body is an empty string sent as
            // JSON.
            AgencyToken = await POST<string>("/v2/login/refresh.json", AgencyToken, "".ToJSONContent());
            if (IsCurrent)
                Token = AgencyToken;
            else
                await SetClientAsync(CurrentID);
        }

        public async Task<IEnumerable<Client>> GetClientListAsync(int pagesize, int page = 0)
        {
            var r = await GET<IEnumerable<Client>>("/v2/clients.json", AgencyToken, new { pagesize, page }, Array.Empty<Client>());
            foreach (var i in r)
            {
                i.Connector = this;
                // Only the client matching CurrentID reuses Token; the others get their own later
                // through GetClientTokenAsync.
                if (CurrentID == i.id)
                    i.Token = Token;
            }
            return r;
        }

        public async Task<Client> GetClientByIDAsync(int ID)
        {
            var r = await GET<Client>($"/v2/clients.json/{ID}", AgencyToken);
            if (r is not null)
            {
                r.Connector = this;
                if (CurrentID == r.id)
                    r.Token = Token;
            }
            return r;
        }

        public async Task<Client> GetClientAsync()
        {
            // Uses Token, so it returns whichever client is currently selected.
            var r = await GET<Client>($"/v2/clients/whoami.json", Token);
            if (r is not null)
            {
                r.Connector = this;
                r.Token = Token;
            }
            return r;
        }

        public async Task<bool> SetClientAsync(int ID)
        {
            var r = await GET<string>($"/v2/clients.json/{ID}/token", AgencyToken);
            // A "false" reply yields null, so the method returns false and leaves Token and
            // CurrentID unchanged.
            if (string.IsNullOrWhiteSpace(r))
                return false;
            Token = r;
            CurrentID = ID;
            return true;
        }
    }
}
