/*
 * Wraps one entry of a Berichtsheft and performs entry-level calls: adding a text, listing the
 * entry's texts and deleting the entry. Its URL and database come from the parent
 * BerichtsheftAccess, which must be assigned before any call; GetEinträgeAsync and AddEintragAsync
 * on the parent assign it. Unlike the parent, these async methods return null rather than an error
 * response when no database or token is available.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using Priletra.sdk.DataAccess.Models.Priletra.note.Models;

namespace Priletra.sdk.DataAccess
{
    public class BerichtshefteintragAccess : Berichtshefteintrag, BaseAccess
    {
        /// <summary>
        /// Parent link. Without it, ApiUrl and Datenbank throw on access.
        /// </summary>
        private BerichtsheftAccess _BerichtsheftAccess;


        #region BaseClass
        public BerichtsheftAccess BerichtsheftAccess
        {
            get { return _BerichtsheftAccess; }
            set { _BerichtsheftAccess = value; }
        }
        public string ApiUrl
        {
            // Example: a parent URL ending in "Berichtsheft/7/" with ID 12 gives that URL plus
            // "Eintrag/12/".
            get { return _BerichtsheftAccess.ApiUrl + "Eintrag/" + ID.ToString()+"/"; }
        }

        public DatenbankAccess Datenbank
        {
            get { return _BerichtsheftAccess.Datenbank; }
        }
        #endregion BaseClass

        public SingleResponseModel<BerichtshefteintragtextAccess> AddText(Berichtshefteintragtext Model)
        {
            return SyncAsync.RunSync(() => this.AddTextAsync(Model));
        }

        /// <summary>
        /// Posts the text under this entry's URL and returns the created text as an access object.
        /// </summary>
        public async Task<SingleResponseModel<BerichtshefteintragtextAccess>> AddTextAsync(Berichtshefteintragtext Model, CancellationToken CancelToken = new CancellationToken())
        {
            if (Datenbank == null || Datenbank.Token == null)
                return null;

            SingleResponseModel<BerichtshefteintragtextAccess> temp = null;
            Essentials.TryDeserializeResponse(
                Convert.ToString(
                    await Essentials.ApiRequestAsJson<string>(
                        Datenbank.Connector.Proxy,
                        this.ApiUrl + "/AddText",
                        Datenbank.Token,
                        Essentials.Method._POST,
                        Model,
                        CancelToken)), out temp);

            // The new text is linked back to this entry only when the reply is non-null and OK.
            if(temp != null && temp.OK)
                temp.Result.BerichtshefteintragAccess = this;

            return temp;
        }

        public MultiResponseModel<BerichtshefteintragtextAccess> GetEinträgeTexte()
        {
            return SyncAsync.RunSync(() => this.GetEinträgeTexteAsync());
        }

        public async Task<MultiResponseModel<BerichtshefteintragtextAccess>> GetEinträgeTexteAsync(CancellationToken CancelToken = new CancellationToken())
        {
            if (Datenbank == null || Datenbank.Token == null)
                return null;

            MultiResponseModel<BerichtshefteintragtextAccess> temp = null;
            // Texts are fetched from the parent's GetEinträgeTexte endpoint, filtered to this
            // entry's ID, rather than from an entry-level URL. ID must have a value, or ID.Value
            // throws.
            Essentials.TryDeserializeResponse(
                Convert.ToString(
                    await Essentials.ApiRequestAsJson<string>(
                        Datenbank.Connector.Proxy,
                        BerichtsheftAccess.ApiUrl + "/GetEinträgeTexte",
                        Datenbank.Token,
                        Essentials.Method._POST,
                        new Models.Priletra.note.RequestModels.BerichtshefteinträgeTexteRequestModel()
                        {
                            EinträgeIDs = new int[] {ID.Value }
                        },
                        CancelToken)),  out temp);

            if (temp != null && temp.OK)
                foreach(BerichtshefteintragtextAccess text in temp)
                {
                    // Each text gets this entry as its parent, mirroring how the parent links its
                    // entries.
                    text.BerichtshefteintragAccess = this;
                }

            return temp;
        }

        public ResponseModel Löschen()
        {
            return SyncAsync.RunSync(() => this.LöschenAsync());
        }

        public async Task<ResponseModel> LöschenAsync(CancellationToken CancelToken = new CancellationToken())
        {
            if (Datenbank == null || Datenbank.Token == null)
                return null;

            ResponseModel temp = null;
            // Delete sends no request body; the entry is identified only by the ID embedded in
            // ApiUrl.
            Essentials.TryDeserializeResponse(
                Convert.ToString(
                    await Essentials.ApiRequestAsJson<string>(
                        Datenbank.Connector.Proxy,
                        ApiUrl + "/Delete",
                        Datenbank.Token,
                        Essentials.Method._POST,
                        null,
                        CancelToken)), out temp);

            return temp;
        }

        public BerichtshefteintragAccess()
        {

        }
    }
}
