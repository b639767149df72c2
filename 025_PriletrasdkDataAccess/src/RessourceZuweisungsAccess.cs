/*
 * Assignment record that saves and deletes itself through the server, reached via its parent
 * RessourceAccess. Both the URL and Datenbank are read from that parent without a null check, so
 * RessourceAccess must be set before any call. Speichern posts the model to SaveChanges, while
 * Löschen posts without a body to Delete and relies on the ID in the URL. Both hand back the
 * deserialized ResponseModel, and the sync forms run the async ones with no cancellation.
 */
using Priletra.sdk.DataAccess.Models.Ressources.Models;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using System;
using System.Threading;

namespace Priletra.sdk.DataAccess
{
    public class RessourceZuweisungsAccess : RessourceZuweisungsModel, BaseAccess
    {
        RessourceAccess _RessourceAccess;
        public RessourceAccess RessourceAccess
        {
            set { _RessourceAccess = value; }
            get { return _RessourceAccess; }
        }


        /// <summary>
        /// The segment is appended directly after the parent URL, and a null ID yields
        /// "RessourceZuweisung//".
        /// </summary>
        public string ApiUrl => RessourceAccess.ApiUrl + $"RessourceZuweisung/{ID}/";
        public DatenbankAccess Datenbank => RessourceAccess.Datenbank;


        public ResponseModel Speichern() => SyncAsync.RunSync(() => SpeichernAsync(CancellationToken.None));
        public async System.Threading.Tasks.Task<ResponseModel> SpeichernAsync(CancellationToken CancelToken)
        {
            ResponseModel rtn = null;

            var Result = await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "SaveChanges", Datenbank.Token, Essentials.Method._POST, Essentials.Upcast<RessourceZuweisungsModel, RessourceZuweisungsAccess>(this), CancelToken);
            Essentials.TryDeserializeResponse<ResponseModel>(Convert.ToString(Result), out rtn);

            return rtn;
        }

        public ResponseModel Löschen() => SyncAsync.RunSync(() => LöschenAsync(CancellationToken.None));
        public async System.Threading.Tasks.Task<ResponseModel> LöschenAsync(CancellationToken CancelToken)
        {
            ResponseModel rtn = null;

            var Result = await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "Delete", Datenbank.Token, Essentials.Method._POST, null, CancelToken);
            Essentials.TryDeserializeResponse<ResponseModel>(Convert.ToString(Result), out rtn);

            return rtn;
        }
        
    }
}
