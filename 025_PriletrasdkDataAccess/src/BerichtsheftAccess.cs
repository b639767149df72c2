/*
 * Wraps one Berichtsheft record with the database access needed to query and extend it over the
 * HTTP API. Each async method checks for a database with a token, posts its request model to an
 * endpoint below ApiUrl, and deserializes the reply into a response model. Results that are
 * themselves access objects get a back reference to this instance, so they can build their own
 * URLs. Each sync method runs its async twin through SyncAsync.RunSync with a token that is never
 * cancelled. DatenbankAccess must be assigned before any call, since ApiUrl and every request
 * depend on it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Priletra.sdk.DataAccess.Models;
using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using Priletra.sdk.DataAccess.Models.Priletra.life.Models;
using Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels;
using Priletra.sdk.DataAccess.Models.Priletra.note.Models;
using Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels;

namespace Priletra.sdk.DataAccess
{
    public class BerichtsheftAccess : Berichtsheft, BaseAccess
    {
        /// <summary>
        /// Set by the caller. Both Datenbank and ApiUrl read it, so it supplies the connection
        /// proxy, base URL and token for every request.
        /// </summary>
        private DatenbankAccess _DatenbankAccess;

        #region BaseClass
        public DatenbankAccess DatenbankAccess
        {
            get { return _DatenbankAccess; }
            set { _DatenbankAccess = value; }
        }
        public string ApiUrl
        {
            // Example: Id 7 gives the database URL followed by "Berichtsheft/7/", and endpoint
            // names are appended after that.
            get { return _DatenbankAccess.ApiUrl + "Berichtsheft/" + this.Id.ToString() + "/"; }
        }
        public DatenbankAccess Datenbank
        {
            get { return _DatenbankAccess; }
        }
        #endregion BaseClass

        public MultiResponseModel<BerichtshefteintragAccess> GetEinträge(BerichtshefteinträgeRequestModel Model)
        {
            // Blocks on the async call with a default CancellationToken, which can never be
            // cancelled.
            return SyncAsync.RunSync(() => this.GetEinträgeAsync(Model));
        }

        public async Task<MultiResponseModel<BerichtshefteintragAccess>> GetEinträgeAsync(BerichtshefteinträgeRequestModel Model, CancellationToken CancelToken = new CancellationToken())
        {
            // Without a token no request is sent. The caller gets an empty result carrying
            // AuthenticationRequired rather than null.
            if (Datenbank == null || Datenbank.Token == null)
                return new MultiResponseModel<BerichtshefteintragAccess>() { ErrorCode = ErrorCodes.AuthenticationRequired };

            MultiResponseModel<BerichtshefteintragAccess> temp = null;
            Essentials.TryDeserializeResponse(
                Convert.ToString(
                    await Essentials.ApiRequestAsJson<string>(
                        Datenbank.Connector.Proxy,
                        this.ApiUrl + "/GetEinträge",
                        Datenbank.Token,
                        Essentials.Method._POST,
                        Model,
                        CancelToken)), out temp);

            // Entries are linked back to this Berichtsheft only on a non-null, OK reply. That
            // gives each entry the parent from which its ApiUrl and Datenbank are derived.
            if (temp != null && temp.OK)
                foreach (BerichtshefteintragAccess eintrag in temp)
                {
                    eintrag.BerichtsheftAccess = this;
                }

            return temp;
        }

        public SingleResponseModel<BerichtshefteintragAccess> AddEintrag(Berichtshefteintrag Model)
        {
            return SyncAsync.RunSync(() => this.AddEintragAsync(Model));
        }

        /// <summary>
        /// Posts the new entry's model under this Berichtsheft's URL and returns the created entry
        /// wrapped as an access object.
        /// </summary>
        public async Task<SingleResponseModel<BerichtshefteintragAccess>> AddEintragAsync(Berichtshefteintrag Model, CancellationToken CancelToken = new CancellationToken())
        {
            if (Datenbank == null || Datenbank.Token == null)
                return new SingleResponseModel<BerichtshefteintragAccess>() { ErrorCode = ErrorCodes.AuthenticationRequired };

            SingleResponseModel<BerichtshefteintragAccess> temp = null;
            Essentials.TryDeserializeResponse(
                Convert.ToString(
                    await Essentials.ApiRequestAsJson<string>(
                        Datenbank.Connector.Proxy,
                        this.ApiUrl + "/AddEintrag",
                        Datenbank.Token,
                        Essentials.Method._POST,
                        Model,
                        CancelToken)), out temp);

            // The created entry is linked to this Berichtsheft so that AddText, GetEinträgeTexte
            // or Löschen on it can build URLs and find the token.
            if (temp != null && temp.OK)
                temp.Result.BerichtsheftAccess = this;

            return temp;
        }

        public MultiResponseModel<Berichtshefteintragtext> GetEinträgeTexte(BerichtshefteinträgeTexteRequestModel Model)
        {
            return SyncAsync.RunSync(() => this.GetEinträgeTexteAsync(Model));
        }

        /// <summary>
        /// Returns plain text models, so unlike GetEinträgeAsync there is no back reference to set
        /// and the reply is returned as deserialized.
        /// </summary>
        public async Task<MultiResponseModel<Berichtshefteintragtext>> GetEinträgeTexteAsync(BerichtshefteinträgeTexteRequestModel Model, CancellationToken CancelToken = new CancellationToken())
        {
            if (Datenbank == null || Datenbank.Token == null)
                return new MultiResponseModel<Berichtshefteintragtext>() { ErrorCode = ErrorCodes.AuthenticationRequired };

            MultiResponseModel<Berichtshefteintragtext> temp = null;
            Essentials.TryDeserializeResponse(
                Convert.ToString(
                    await Essentials.ApiRequestAsJson<string>(
                        Datenbank.Connector.Proxy,
                        this.ApiUrl + "/GetEinträgeTexte",
                        Datenbank.Token,
                        Essentials.Method._POST,
                        Model,
                        CancelToken)), out temp);

            return temp;
        }

        public MultiResponseModel<LehrplanInhalt> GetLehrplanInhalte(BerichtsheftLehrplanInhalteRequestModel Model)
        {
            return SyncAsync.RunSync(() => this.GetLehrplanInhalteAsync(Model));
        }

        /// <summary>
        /// Same guard, post and deserialize sequence as the other queries. LehrplanInhalt results
        /// are plain models and need no linking.
        /// </summary>
        public async Task<MultiResponseModel<LehrplanInhalt>> GetLehrplanInhalteAsync(BerichtsheftLehrplanInhalteRequestModel Model, CancellationToken CancelToken = new CancellationToken())
        {
            if (Datenbank == null || Datenbank.Token == null)
                return new MultiResponseModel<LehrplanInhalt>() { ErrorCode = ErrorCodes.AuthenticationRequired };

            MultiResponseModel<LehrplanInhalt> temp = null;
            Essentials.TryDeserializeResponse(
                Convert.ToString(
                    await Essentials.ApiRequestAsJson<string>(
                        Datenbank.Connector.Proxy,
                        this.ApiUrl + "/GetLehrplanInhalte",
                        Datenbank.Token,
                        Essentials.Method._POST,
                        Model,
                        CancelToken)), out temp);

            return temp;
        }

        public MultiResponseModel<BausteinTn> GetBausteine(BausteineTnRequestModel Model)
        {
            return SyncAsync.RunSync(() => this.GetBausteineAsync(Model));
        }

        /// <summary>
        /// Sends the caller's filter unchanged to the Berichtsheft-level GetBausteine endpoint and
        /// returns the list as received.
        /// </summary>
        public async Task<MultiResponseModel<BausteinTn>> GetBausteineAsync(BausteineTnRequestModel Model, CancellationToken CancelToken = new CancellationToken())
        {
            if (Datenbank == null || Datenbank.Token == null)
                return new MultiResponseModel<BausteinTn>() { ErrorCode = ErrorCodes.AuthenticationRequired };

            MultiResponseModel<BausteinTn> temp = null;
            Essentials.TryDeserializeResponse(
                Convert.ToString(
                    await Essentials.ApiRequestAsJson<string>(
                        Datenbank.Connector.Proxy,
                        this.ApiUrl + "/GetBausteine",
                        Datenbank.Token,
                        Essentials.Method._POST,
                        Model,
                        CancelToken)), out temp);

            return temp;
        }
        
        public MultiResponseModel<TeilnahmeverlaufModel> GetAktivenTeilnahmeverlauf(AktiverTeilnahmeverlaufRequestModel Model)
        {
            return SyncAsync.RunSync(() => this.GetAktivenTeilnahmeverlaufAsync(Model));
        }

        /// <summary>
        /// The endpoint name is AktiverTeilnahmeverlauf, without the Get prefix the method name
        /// carries.
        /// </summary>
        public async Task<MultiResponseModel<TeilnahmeverlaufModel>> GetAktivenTeilnahmeverlaufAsync(AktiverTeilnahmeverlaufRequestModel Model, CancellationToken CancelToken = new CancellationToken())
        {
            if (Datenbank == null || Datenbank.Token == null)
                return new MultiResponseModel<TeilnahmeverlaufModel>() { ErrorCode = ErrorCodes.AuthenticationRequired };

            MultiResponseModel<TeilnahmeverlaufModel> temp = null;
            Essentials.TryDeserializeResponse(
                Convert.ToString(
                    await Essentials.ApiRequestAsJson<string>(
                        Datenbank.Connector.Proxy,
                        this.ApiUrl + "/AktiverTeilnahmeverlauf",
                        Datenbank.Token,
                        Essentials.Method._POST,
                        Model,
                        CancelToken)), out temp);

            return temp;
        }

        public SingleResponseModel<MitarbeiterModel> GetMitarbeiter(MitarbeiterRequestModel Model)
        {
            // Passes CancellationToken.None explicitly, which behaves the same as the default
            // token used by the other wrappers.
            return SyncAsync.RunSync(() => this.GetMitarbeiterAsync(Model, CancellationToken.None));
        }

        /// <summary>
        /// Looks up the employee referenced by this record's MitarbeiterID through a list query and
        /// narrows the reply to a single response.
        /// </summary>
        public async Task<SingleResponseModel<MitarbeiterModel>> GetMitarbeiterAsync(MitarbeiterRequestModel Model, CancellationToken CancelToken = new CancellationToken())
        {
            // Without MitarbeiterID there is nothing to look up, so ArgumentMissing is returned
            // before any request is made.
            if(this.MitarbeiterID == null)
                return new SingleResponseModel<MitarbeiterModel>() { ErrorCode = ErrorCodes.ArgumentMissing, ErrorInfo = new string[] { "MitarbeiterID muss gesetzt sein." }.ToList() };

            // A null model is replaced by a fresh one. A supplied model is modified in place, so
            // the caller's object ends up with these IDs and with its other filters cleared.
            if (Model == null)
            {
                Model = new MitarbeiterRequestModel();

                Model.IDs = new int[] { this.MitarbeiterID.Value };
                Model.Limit = 1;
            }
            else
            {
                // Clearing the reference and name filters leaves the ID as the only selector, and
                // Limit 1 caps the list at one entry.
                Model.IDs = new int[] { this.MitarbeiterID.Value };
                Model.Referenznummer = null;
                Model.ReferenznummerTyp = null;
                Model.Name = null;
                Model.Limit = 1;
            }



            // The reply is read as a list and is posted to the database-level URL, not below this
            // Berichtsheft's ApiUrl.
            MultiResponseModel<MitarbeiterModel> temp = null;
            Essentials.TryDeserializeResponse(
                Convert.ToString(
                    await Essentials.ApiRequestAsJson<string>(
                        Datenbank.Connector.Proxy,
                        this.Datenbank.ApiUrl + "/GetMitarbeiter",
                        Datenbank.Token,
                        Essentials.Method._POST,
                        Model,
                        CancelToken)),  out temp);

            // Exactly one match becomes Result, with OK and error fields copied over. Any other
            // count yields a response with no Result and OK left at its default, carrying only the
            // timestamp and error details.
            if(temp.Count == 1)
            {
                return new SingleResponseModel<MitarbeiterModel>()
                {
                    ServerTimestamp = temp.ServerTimestamp,
                    Result = temp.First(),
                    OK = temp.OK,
                    ErrorCode = temp.ErrorCode,
                    ErrorInfo = temp.ErrorInfo
                };
            }

            return new SingleResponseModel<MitarbeiterModel>()
            {
                ServerTimestamp = temp.ServerTimestamp,

                ErrorCode = temp.ErrorCode,
                ErrorInfo = temp.ErrorInfo
            };
        }
    }

}
