/*
 * Sends passwords to the data-access server for checking and asks it to generate new ones, with
 * query strings built from the arguments or from stored settings. Each async method has a blocking
 * twin that runs it through AsyncHelper.RunSync. Checking never throws, because any exception is
 * logged and returned as a failed result with an empty description. Generation lets exceptions
 * propagate and returns an empty string when the server answers with a non-success status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using Raldero.connect.core;
using Raldero.connect.core.Clients;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.Identity;

namespace Priletra.life.Components.Passwordview;

public class PasswordController
{
    /// <summary>
    ///     Check Password
    /// </summary>
    /// <param name="Sec"></param>
    /// <returns></returns>
    public static async Task<PasswordCheckResult> CheckAsync(string Sec)
    {
        try
        {
            var Client = IdentityManager.GetSpecialDataClient();
            // The password is URL-encoded in the query string, so characters such as & or + cannot
            // split or change the id parameter.
            var Result = await Client.GetAsync(ServiceUrlManager.DataAccessServerUrl + "/password/check?id=" +
                                               HttpUtility.UrlEncode(Sec));
            var Response = await Result.Content.ReadAsStringAsync();
            // Only status 200 counts as valid. Any other status, including other 2xx codes, gives
            // a failed result that carries the response body as its description.
            if (Result.StatusCode == HttpStatusCode.OK) return new PasswordCheckResult(true, Response);
            return new PasswordCheckResult(false, Response);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error Check Password ");
            return new PasswordCheckResult(false, string.Empty);
        }
    }

    /// <summary>
    ///     Check Password
    /// </summary>
    /// <param name="Sec"></param>
    /// <returns></returns>
    public static PasswordCheckResult Check(string Sec)
    {
        // Blocks the calling thread until CheckAsync completes and returns the same result,
        // including the empty-description failure when an exception was logged.
        return AsyncHelper.RunSync(async () => await CheckAsync(Sec));
    }

    public static async Task<string> GenerateAsync(PasswordGenerationStrategies? Strategy = null, int? Length = null,
        string ForbiddenPhrases = null)
    {
        var Client = IdentityManager.GetSpecialDataClient();
        var Params = new List<string>();
        // Strategy and Length fall back to the stored settings when null, so both parameters are
        // always sent.
        if (Strategy != null)
            Params.Add($"{nameof(Strategy)}={Strategy}");
        else
            Params.Add($"{nameof(Strategy)}={App.DbSettings.PasswordGenerationStrategy}");
        if (Length != null)
            Params.Add($"{nameof(Length)}={Length}");
        else
            Params.Add($"{nameof(Length)}={App.DbSettings.PasswordLength}");

        var Phrases = ForbiddenPhrases;
        // Caller phrases are appended to the stored list with a semicolon, which is added only
        // when the stored list does not already end with one. For example, stored "abc;" plus "x"
        // gives "abc;x", and stored "abc" plus "x" also gives "abc;x".
        if (!string.IsNullOrEmpty(Phrases))
        {
            // Erweitern von DB Phrases
            var dbPhrases = App.DbSettings.PasswordForbiddenPhrases;
            if (string.IsNullOrEmpty(dbPhrases))
                Params.Add("ForbiddenPhrases=" + ForbiddenPhrases);
            else
            {
                if (dbPhrases.Last() == ';')
                    dbPhrases += Phrases;
                else
                    dbPhrases = dbPhrases + ";" + Phrases;
                Params.Add("ForbiddenPhrases=" + dbPhrases);
            }
        }
        else
        {
            // Without caller phrases the stored list is sent unchanged; an empty or null setting
            // leaves "ForbiddenPhrases=" with no value.
            Params.Add("ForbiddenPhrases=" + App.DbSettings.PasswordForbiddenPhrases);
        }

        var ReqString =
            ServiceUrlManager.DataAccessServerUrl + "/password/generate";

        // This is always true here, because three parameters were added above.
        if (Params.Any())
            ReqString += "?" + Params.ConcatString("&");

        var Result = await Client.GetAsync(ReqString);
        if (Result.IsSuccessStatusCode)
        {
            // The body is read only on success, and every double quote is stripped so that a
            // quoted string body comes back as bare text.
            var Response = await Result.Content.ReadAsStringAsync();
            // removing all " characters
            return Response.Replace("\"", "");
        }

        return string.Empty;
    }

    public static string Generate(PasswordGenerationStrategies? Strategy = null, int? Length = null,
        string ForbiddenPhrases = null)
    {
        return AsyncHelper.RunSync(async () => await GenerateAsync(Strategy, Length, ForbiddenPhrases));
    }
}
