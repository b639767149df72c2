using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Microsoft.Graph;
using Microsoft.Identity.Client;
using Newtonsoft.Json;


namespace evrilix.MailExtensions
{
    public class GraphUserTokenFetcher
    {
        public static string AcquireTokenInteractive(string s)
        {
            // A new sender is made on each call, so no settings or token carry over between calls.
            // SafePushStateInfoMain here is matched by SafePopStateInfoMain before the return,
            // which is reached on success and after a caught exception.
            MSALMailSender MSALMailSender = new MSALMailSender();
            MSALMailSender.SafePushStateInfoMain(MSALMailSender.EExceptionStateInfoMain.AcquireTokenInteractive);

            try
            {
                string[] array = Encoding.UTF8.GetString(Convert.FromBase64String(s)).Split('\u0001');
                // Keys match case-insensitively, and a key that appears twice keeps its last
                // value.
                Dictionary<string, string> dictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < array.Length; i++)
                {
                    if (i + 1 < array.Length)
                    {
                        dictionary[array[i]] = array[i + 1];
                        i++;
                    }
                }

                if (dictionary.ContainsKey("Export.Mail.Graph.Scope"))
                {
                    MSALMailSender.scope = dictionary["Export.Mail.Graph.Scope"];
                }

                if (dictionary.ContainsKey("Export.Mail.Graph.RedirectUri"))
                {
                    MSALMailSender.redirectUri = dictionary["Export.Mail.Graph.RedirectUri"];
                }
                else
                {
                    MSALMailSender.redirectUri = "http://localhost";
                }

                if (dictionary.ContainsKey("Export.Mail.Graph.ClientId"))
                {
                    MSALMailSender.clientId = dictionary["Export.Mail.Graph.ClientId"];
                }

                if (dictionary.ContainsKey("Export.Mail.Graph.TenantId"))
                {
                    MSALMailSender.tenantId = dictionary["Export.Mail.Graph.TenantId"];
                }

                if (dictionary.ContainsKey("Export.Mail.Graph.UserName"))
                {
                    MSALMailSender.userName = dictionary["Export.Mail.Graph.UserName"];
                    // The user name also serves as the sender address, which feeds the tenant
                    // lookup and the login hint.
                    MSALMailSender.sender_adress = MSALMailSender.userName;
                }

                if (dictionary.ContainsKey("Export.Mail.Graph.UserObjectId"))
                {
                    MSALMailSender.userObjectId = dictionary["Export.Mail.Graph.UserObjectId"];
                }

				if (dictionary.ContainsKey("Export.Mail.Graph.AuthWithUseEmbeddedWebView"))
				{
					// Any non-zero number turns the embedded view on. A value that is not a number
					// throws and is handled by the catch below.
					MSALMailSender.bAuthWithUseEmbeddedWebView = Convert.ToUInt32(dictionary["Export.Mail.Graph.AuthWithUseEmbeddedWebView"]) != 0;
				}

				if (MSALMailSender.bAuthWithUseEmbeddedWebView)
				{
					// The parent window handle is read only when the embedded view is on, since
					// only that mode uses it.
					if (dictionary.ContainsKey("Export.Mail.Graph.hWndParent"))
					{
						MSALMailSender.hWndParent = (IntPtr)Convert.ToInt32(dictionary["Export.Mail.Graph.hWndParent"]);
					}
				}

				MSALMailSender.authType = MSALMailSender.AuthType.AuthUserInteractive;
                if (MSALMailSender.authType == MSALMailSender.AuthType.AuthUserInteractive)
                {
                    HttpClient httpClient = new HttpClient();
                    if (string.IsNullOrEmpty(MSALMailSender.tenantId) && !string.IsNullOrEmpty(MSALMailSender.sender_adress) && MSALMailSender.sender_adress.Contains("@"))
                    {
                        MSALMailSender.tenantId = ((dynamic)JsonConvert.DeserializeObject(httpClient.GetAsync("https://login.microsoftonline.com/" + MSALMailSender.sender_adress.Split('@')[1] + "/v2.0/.well-known/openid-configuration").Result.Content.ReadAsStringAsync().Result)).authorization_endpoint.ToString().Split('/')[3];
                    }

                    // Prompt.ForceLogin makes the user enter credentials on every call, even when
                    // MSAL holds a cached account. The login hint fills in the sender address.
                    AcquireTokenInteractiveParameterBuilder acquireTokenInteractiveParameterBuilder = PublicClientApplicationBuilder.Create(MSALMailSender.clientId).WithTenantId(MSALMailSender.tenantId).WithRedirectUri(MSALMailSender.redirectUri).Build()
						.AcquireTokenInteractive(new string[1] { MSALMailSender.scope })
						.WithPrompt(Prompt.ForceLogin)
						.WithUseEmbeddedWebView(MSALMailSender.bAuthWithUseEmbeddedWebView)
						.WithLoginHint(MSALMailSender.sender_adress);
					if (MSALMailSender.bAuthWithUseEmbeddedWebView && MSALMailSender.hWndParent != IntPtr.Zero)
					{
						acquireTokenInteractiveParameterBuilder.WithParentActivityOrWindow(MSALMailSender.hWndParent);
					}

					// .Result blocks the calling thread until the login window closes or fails.
					AuthenticationResult authenticationResult = acquireTokenInteractiveParameterBuilder.ExecuteAsync().Result;
                    MSALMailSender.bearerToken = authenticationResult.AccessToken;
                }
            }
            catch(Exception ex)
            {
                // On any failure the method returns whatever ProcessException gives back, in place
                // of a token.
                MSALMailSender.bearerToken = GraphExtensionHelper.ProcessException(null, ex, ref MSALMailSender);
            }

            MSALMailSender.SafePopStateInfoMain();
            return MSALMailSender.bearerToken;
        }
    }
}
