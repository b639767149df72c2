/*
 * Wraps a Berichtshefteintragtext with database access; ApiUrl and Datenbank both come from the
 * parent BerichtshefteintragAccess, so the parent must be set before saving or deleting. Speichern
 * and Löschen block on their async versions through SyncAsync.RunSync without cancellation.
 * SpeichernAsync posts the text, upcast to its plain model, to UpdateText, and detaches the parent
 * when the returned EintragID matches the parent's ID. LöschenAsync posts an empty body to Delete.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.sdk.DataAccess.Models.Priletra.note.Models;
using System.Threading.Tasks;
using System.Threading;
using Priletra.sdk.DataAccess.Models.ResponseModels;

namespace Priletra.sdk.DataAccess
{
    /// <summary>
    /// Berichtshefteintragstext mit Datenbank-Zugriff
    /// </summary>
    public class BerichtshefteintragtextAccess : Berichtshefteintragtext, BaseAccess
    {
        /// <summary>
        /// The parent entry; ApiUrl and Datenbank both read through it. While it is null, including
        /// after a successful save has cleared it, ApiUrl throws and Datenbank is null.
        /// </summary>
        private BerichtshefteintragAccess _BerichtshefteintragAccess = null;
        public BerichtshefteintragAccess BerichtshefteintragAccess { get { return _BerichtshefteintragAccess; } set { _BerichtshefteintragAccess = value; } }

        /// <summary>
        /// A parent URL P and ID 3 give P + "Text/3/". The parent is read without a null check, so
        /// this throws once the parent is cleared.
        /// </summary>
        public string ApiUrl => _BerichtshefteintragAccess.ApiUrl + "Text/" + ID.ToString() + "/";

        public DatenbankAccess Datenbank => _BerichtshefteintragAccess?.Datenbank;

        public ResponseModel Speichern()
             => SyncAsync.RunSync(() => SpeichernAsync(CancellationToken.None));
        public async Task<ResponseModel> SpeichernAsync(CancellationToken CancelToken)
        {
            // Returns null without sending a request when there is no parent, database or token;
            // this includes any call after a successful save.
            if (Datenbank == null || Datenbank.Token == null) { return null; }
            Essentials.TryDeserializeResponse(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "/UpdateText", Datenbank.Token, Essentials.Method._POST, this.Upcast<Berichtshefteintragtext, BerichtshefteintragtextAccess>(), CancelToken), out SingleResponseModel<Berichtshefteintragtext> Result);

            // Wenn es erfolgreich war, dann die Access-Klasse löschen.
            if (Result.OK)
                if (Result.Result.EintragID == BerichtshefteintragAccess.ID)
                    BerichtshefteintragAccess = null;

            return Result.Upcast<ResponseModel, SingleResponseModel<Berichtshefteintragtext>>();
        }

        public ResponseModel Löschen()
             => SyncAsync.RunSync(() => LöschenAsync(CancellationToken.None));
        public async Task<ResponseModel> LöschenAsync(CancellationToken CancelToken)
        {
            if (Datenbank == null || Datenbank.Token == null) { return null; }
            Essentials.TryDeserializeResponse(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "/Delete", Datenbank.Token, Essentials.Method._POST, null, CancelToken), out ResponseModel Result);

            return Result;
        }
    }
}
