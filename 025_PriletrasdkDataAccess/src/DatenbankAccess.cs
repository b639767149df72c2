/*
 * Treats one database on a remote service as a session object. Login or InitializeByToken stores a
 * token, and most other calls send that token with a request to a URL built from the connector's
 * URL and the database ID. Each operation comes as a pair: an async method, and a synchronous one
 * that blocks on it through SyncAsync.RunSync. The async method calls Essentials.ApiRequestAsJson
 * and passes the returned text to Essentials.TryDeserializeResponse, which fills a typed response
 * model. Connector must be set before any request, because its Proxy and URL are read on each
 * call. Club and BRARIBEX access objects are cached per instance and dropped when the session is
 * re-initialized.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.RequestModels;
using Priletra.sdk.DataAccess.Models.Priletra.life;
using Priletra.sdk.DataAccess.Models.Priletra.life.Models;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels;
using Priletra.sdk.DataAccess;
using Priletra.sdk.DataAccess.Models.Priletra.note.RequestModels;
using Priletra.sdk.DataAccess.Models.Priletra.note.Models;

namespace Priletra.sdk.DataAccess
{
    public class DatenbankAccess : DbInfo, BaseAccess
    {
        #region Props
        /// <summary>
        /// Session token. Login and InitializeByTokenAsync set it, logout sets it to null, and a
        /// refused refresh sets it to an empty string. It can only be written from inside this
        /// class, and Token exposes it read-only.
        /// </summary>
        private string _Token;
        public string Token
        {
            get
            {
                return _Token;
            }
        }

        private Connector _Connector;
        public Connector Connector
        {
            get
            {
                return _Connector;
            }
            set
            {
                _Connector = value;
            }
        }
        /// <summary>
        /// Base endpoint for calls scoped to this database. With connector URL U and ID 7 it yields
        /// U + "/sdk/DB/7/". A null nullable ID prints as an empty string, which would leave an
        /// empty path segment. If no Connector is set, GetConnector returns null and this getter
        /// throws.
        /// </summary>
        public string ApiUrl
        {
            get
            {
                return GetConnector.URL + "/sdk/DB/" + this.ID.ToString() + "/";
            }
        }

        public Connector GetConnector
        {
            get
            {
                if (_Connector != null)
                    return _Connector;
                return null;
            }
        }
        /// <summary>
        /// Returns this instance itself, so Datenbank.Token and Token are the same value.
        /// </summary>
        public DatenbankAccess Datenbank
        {
            get
            {
                return this;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Blocking wrapper. Each synchronous method below follows this same SyncAsync.RunSync
        /// pattern.
        /// </summary>
        public SingleResponseModel<UserModel> GetActiveUser()
        {
            return SyncAsync.RunSync(() => GetActiveUserAsync());
        }
        public async Task<SingleResponseModel<UserModel>> GetActiveUserAsync(CancellationToken CancelToken = new CancellationToken())
        {
            // Without a token, the method sends no request and returns AuthenticationRequired
            // locally.
            if (String.IsNullOrWhiteSpace(this.Token))
                return new SingleResponseModel<UserModel>()
                {
                    ErrorCode = ErrorCodes.AuthenticationRequired,
                    OK = false
                };

            SingleResponseModel<UserModel> ret = null;
            // Sends a GET carrying the token. The reply is converted to a string and deserialized
            // into ret through the out parameter.
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(_Connector.Proxy, ApiUrl + "/GetActiveUserPerson", Convert.ToString(this.Token), Essentials.Method._GET, null, CancelToken)), out ret);

            return ret;

        }

        public SingleResponseModel<LoginModel> Login(String Benutzername, String Passwort, String BekanntesToken = null)
        {
            return SyncAsync.RunSync(() => LoginAsync(Benutzername, Passwort, BekanntesToken));
        }

        /// <summary>
        /// Posts the credentials with an empty token argument, since no session exists yet;
        /// BekanntesToken goes in the request body instead. On an OK reply, the returned token
        /// becomes this session's token, so later calls authenticate with it. On failure, the
        /// previous token stays in place.
        /// </summary>
        public async Task<SingleResponseModel<LoginModel>> LoginAsync(String Benutzername, String Passwort, String BekanntesToken, CancellationToken CancelToken = default(CancellationToken))
        {
            SingleResponseModel<LoginModel> ret = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(_Connector.Proxy, ApiUrl + "/Login", "", 
                Essentials.Method._POST, new LoginRequestModel() { Password = Passwort, Username = Benutzername, Token = BekanntesToken }, CancelToken)), out ret);
            if (ret != null && ret.OK)
                this._Token = Convert.ToString(ret.Result.Token);
            return ret;
        }
        public ResponseModel ChangePassword(ChangePasswordRequestModel Model)
        {
            return SyncAsync.RunSync(() => ChangePasswordAsync(Model,CancellationToken.None));
        }
        /// <summary>
        /// Unlike GetActiveUserAsync, this method has no local token check, so the request is sent
        /// even when no token is held.
        /// </summary>
        public async Task<ResponseModel> ChangePasswordAsync(ChangePasswordRequestModel Model, CancellationToken CancelToken)
        {
            ResponseModel ret = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(_Connector.Proxy, ApiUrl + "ChangePassword", Convert.ToString(this.Token), Essentials.Method._POST, Model, CancelToken)), out ret);

            return ret;
        }
        public void Logout()
        {
            SyncAsync.RunSync(() => LogoutAsync());
        }
        /// <summary>
        /// The reply is parsed but never inspected. Once the request returns, the local token is
        /// set to null whatever the server answered.
        /// </summary>
        public async Task LogoutAsync()
        {
            ResponseModel message = null;
            Essentials.TryDeserializeResponse(await Essentials.ApiRequestAsJson<string>(_Connector.Proxy, ApiUrl + "/Logout", Convert.ToString(this.Token), Essentials.Method._GET, null, CancellationToken.None), out message);
            this._Token = null;
        }
        public SingleResponseModel<PingModel> IsLoggedIn()
        {
            return SyncAsync.RunSync(() => IsLoggedInAsync());
        }
        public async Task<SingleResponseModel<PingModel>> IsLoggedInAsync(CancellationToken CancelToken = new CancellationToken())
        {
            // Returns AuthenticationRequired without contacting the server when no token is held.
            // So an OK reply always means the server accepted the stored token.
            if (String.IsNullOrWhiteSpace(this.Token))
                return new SingleResponseModel<PingModel>()
                {
                    ErrorCode = ErrorCodes.AuthenticationRequired,
                    OK = false
                };

            SingleResponseModel<PingModel> ret = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(_Connector.Proxy, ApiUrl + "/IsLoggedIn", Convert.ToString(this.Token), Essentials.Method._GET, null, CancelToken)), out ret);

            return ret;

        }
        public SingleResponseModel<DatenbankAccess> InitializeByToken(string Token)
        {
            return SyncAsync.RunSync(() => InitializeByTokenAsync(Token));
        }
        /// <summary>
        /// Adopts an existing token. The token is set provisionally, the Refresh endpoint is asked
        /// for this database's details, and on success those details are copied onto this instance.
        /// </summary>
        public async Task<SingleResponseModel<DatenbankAccess>> InitializeByTokenAsync(string Token, CancellationToken CancelToken = new CancellationToken())
        {
            // An unset ID is forced to 0, so ApiUrl builds ".../sdk/DB/0/" instead of an empty
            // segment.
            if (this.ID == null)
                this.ID = 0;

            // The previous token is kept so it can be restored if the refresh fails for a reason
            // other than authentication.
            String oldToken = _Token;
            _Token = Token;

            SingleResponseModel<DatenbankAccess> ret = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(_Connector?.Proxy, ApiUrl + "/Refresh", Convert.ToString(Token), Essentials.Method._GET, null, CancelToken)), out ret);



            // Copies the fields onto this instance rather than replacing it, so existing
            // references to it stay valid. Cached club and BRARIBEX access is dropped because it
            // belonged to the previous session.
            if (ret != null && ret.OK)
            {
                DatenbankAccess t = ret.Result;
                this._Token = Token;
                this.DbName = Convert.ToString(t.DbName);
                this.ID = t.ID;
                this.KundenNr = t.KundenNr;
                this.Bezeichnung = Convert.ToString(t.Bezeichnung);
                this.Anzeigename = Convert.ToString(t.Anzeigename);
                this.BRARIBEXAccessCache = null;
                this.ClubAccessCache = null;
                this.DbConnectionString = Convert.ToString(t.DbConnectionString);
                ret.Result = this;

            }
            else if (ret.ErrorCode.HasFlag(ErrorCodes.AuthenticationRequired))
            {
                // The server demanded authentication, so the token is cleared to an empty string.
                // Later checks such as the one in GetActiveUserAsync then short-circuit, because
                // IsNullOrWhiteSpace is true for "".
                _Token = "";
            }
            else
            {
                // For any other failure code, the token held before the call is restored.
                _Token = oldToken;
            }
            return ret;
        }


        public SingleResponseModel<LicensingInfo> GetLicensingInfo(string Appname, string AppVersion)
        {

            return SyncAsync.RunSync(() => GetLicensingInfoAsync(Appname, AppVersion));

        }

        /// <summary>
        /// Uses the global /sdk/GetLicensingInfo endpoint rather than ApiUrl. It asks only for this
        /// database's ID and reduces the multi-result to one entry.
        /// </summary>
        public async Task<SingleResponseModel<LicensingInfo>> GetLicensingInfoAsync(string Appname, string AppVersion, CancellationToken CancelToken = default(CancellationToken))
        {
            SingleResponseModel<LicensingInfo> ret = null;
            // Refuses without a request when ID is null, since the request body needs ID.Value.
            if (this.ID == null)
            {
                ret = new SingleResponseModel<LicensingInfo>() { OK = false };
                ret.ErrorCode = ErrorCodes.InternalError;
                ret.ErrorInfo.Add("ID muss gesetzt sein");
                return ret;
            }

            MultiResponseModel<LicensingInfo> mret;

            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(this._Connector?.Proxy, this.GetConnector.URL + "/sdk/GetLicensingInfo", Convert.ToString(this.Token), Essentials.Method._POST,
                new LicensingInfoRequestModel() { Appname = Appname, AppVersion = AppVersion, DBIDs = new int[] { this.ID.Value }, RequestedFields = LicensingInfoRequestModel.Fields.Standard }, CancelToken)), out mret);
            // An empty result still produces a Result object, with Status false, DBID set and the
            // first error message as StatusMessage. Callers can therefore read the status without
            // a null check on Result. Both branches copy OK, ErrorCode and ErrorInfo from the
            // multi-response.
            if (!mret.Any())
            {
                ret = new SingleResponseModel<LicensingInfo>()
                {
                    Result = new LicensingInfo() { Status = false, StatusMessage = mret.ErrorInfo.FirstOrDefault(), DBID = this.ID.Value },
                    ErrorCode = mret.ErrorCode,
                    ErrorInfo = mret.ErrorInfo,
                    OK = mret.OK
                };

            }
            else
            {
                ret = new SingleResponseModel<LicensingInfo>()
                {
                    Result = mret.First(),
                    ErrorCode = mret.ErrorCode,
                    ErrorInfo = mret.ErrorInfo,
                    OK = mret.OK
                };
            }
            return ret;
        }
        public MultiResponseModel<MandantAccess> GetMandanten()
        {

            return SyncAsync.RunSync(() => GetMandantenAsync());
        }
        /// <summary>
        /// Each client returned by the server gets a back-reference to this instance through its
        /// Datenbank property.
        /// </summary>
        public async Task<MultiResponseModel<MandantAccess>> GetMandantenAsync(CancellationToken CancelToken = default(CancellationToken))
        {
            MultiResponseModel<MandantAccess> ret = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(_Connector.Proxy, ApiUrl + "/GetMandanten", Convert.ToString(this.Token), Essentials.Method._GET, null, CancelToken)), out ret);

            if (ret.Count > 0)
            {
                foreach (var mand in ret)

                    mand.Datenbank = this;

            }
            return ret;

        }

        /// <summary>
        /// Filled after the first successful lookup and reset by InitializeByTokenAsync.
        /// </summary>
        ClubAccess ClubAccessCache;
        public ClubAccess GetClubAccess()
        {
            return SyncAsync.RunSync(() => GetClubAccessAsync());
        }

        /// <summary>
        /// Works only when the database has exactly one client. With zero or several clients, or a
        /// failed reply, it returns null and caches nothing, so the next call asks the server
        /// again.
        /// </summary>
        public async Task<ClubAccess> GetClubAccessAsync()
        {
            if (ClubAccessCache != null)
                return ClubAccessCache;

            var ret = await GetMandantenAsync();

            if (!ret.OK || ret.Count != 1)
                return null;

            ClubAccessCache = ret.First().GetClubAccess();

            return ClubAccessCache;
        }
        BRARIBEXAccess BRARIBEXAccessCache;
        public BRARIBEXAccess GetBRARIBEXAccess()
        {
            return SyncAsync.RunSync(() => GetBRARIBEXAccessAsync());
        }

        /// <summary>
        /// Follows the same single-client rule and caching as GetClubAccessAsync, but with its own
        /// cache field.
        /// </summary>
        public async Task<BRARIBEXAccess> GetBRARIBEXAccessAsync()
        {
            if (BRARIBEXAccessCache != null)
                return BRARIBEXAccessCache;

            var ret = await GetMandantenAsync();

            if (!ret.OK || ret.Count != 1)
                return null;

            BRARIBEXAccessCache = ret.First().GetBRARIBEXAccess();

            return BRARIBEXAccessCache;
        }

        public SingleResponseModel<ResourcesResponseModel> GetRessourceAvailble(RessourceAvailableRequestModel Model)
        {
            return SyncAsync.RunSync(() => GetRessourceAvailbleAsync(Model));
        }
        /// <summary>
        /// Posts the availability query with the token. The result uses the same
        /// ResourcesResponseModel type as the reservation call below.
        /// </summary>
        public async Task<SingleResponseModel<Priletra.sdk.DataAccess.Models.Priletra.life.Models.ResourcesResponseModel>> GetRessourceAvailbleAsync(RessourceAvailableRequestModel Model, CancellationToken CancelToken = default(CancellationToken))
        {
            SingleResponseModel<Priletra.sdk.DataAccess.Models.Priletra.life.Models.ResourcesResponseModel> ret = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(_Connector.Proxy, ApiUrl + "/RessourceAvailable", Convert.ToString(this.Token), Essentials.Method._POST, Model, CancelToken)), out ret);

            return ret;
        }

        public SingleResponseModel<ResourcesResponseModel> GetRessourceReservation(RessourceReservationRequestModel Model)
        {
            return SyncAsync.RunSync(() => GetRessourceReservationAsync(Model));
        }
        /// <summary>
        /// Posts the reservation request with the current token. No local token check is made here
        /// either.
        /// </summary>
        public async Task<SingleResponseModel<Priletra.sdk.DataAccess.Models.Priletra.life.Models.ResourcesResponseModel>> GetRessourceReservationAsync(RessourceReservationRequestModel Model, CancellationToken CancelToken = default(CancellationToken))
        {
            SingleResponseModel<Priletra.sdk.DataAccess.Models.Priletra.life.Models.ResourcesResponseModel> ret = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(_Connector.Proxy, ApiUrl + "/RessourceReservation", Convert.ToString(this.Token), Essentials.Method._POST, Model, CancelToken)), out ret);

            return ret;
        }

        public MultiResponseModel<AdresseModel> GetAddressen(AdressenRequestModel Model)
        {
            return SyncAsync.RunSync(() => GetAddressenAsync(Model, CancellationToken.None));
        }
        /// <summary>
        /// Posts the filter model as the request body and returns the deserialized list as
        /// delivered.
        /// </summary>
        public async Task<MultiResponseModel<AdresseModel>> GetAddressenAsync(AdressenRequestModel Model, CancellationToken CancelToken)
        {
            MultiResponseModel<AdresseModel> ret = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(_Connector.Proxy, ApiUrl + "/GetAddressen", Convert.ToString(this.Token), Essentials.Method._POST, Model, CancelToken)), out ret);
            return ret;
        }

        public MultiResponseModel<Lehrplan> GetLehrpläne(BerichtsheftLehrpläneRequestModel Model)
        {
            return SyncAsync.RunSync(() => GetLehrpläneAsync(Model, CancellationToken.None));
        }
        public async Task<MultiResponseModel<Lehrplan>> GetLehrpläneAsync(BerichtsheftLehrpläneRequestModel Model, CancellationToken CancelToken)
        {
            MultiResponseModel<Lehrplan> ret = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(_Connector.Proxy, ApiUrl + "/GetLehrpläne", Convert.ToString(this.Token), Essentials.Method._POST, Model, CancelToken)), out ret);
            return ret;
        }
        public MultiResponseModel<DokumentMeta> GetDokumentenMeta(DokumentenMetaRequestModel Model)
        {
            return SyncAsync.RunSync(() => GetDokumentenMetaAsync(Model, CancellationToken.None));
        }
        public async Task<MultiResponseModel<DokumentMeta>> GetDokumentenMetaAsync(DokumentenMetaRequestModel Model, CancellationToken CancelToken)
        {
            MultiResponseModel<DokumentMeta> ret = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(_Connector.Proxy, ApiUrl + "/GetDokumentenMeta", Convert.ToString(this.Token), Essentials.Method._POST, Model, CancelToken)), out ret);
            return ret;
        }
        public byte[] GetDokumentenData(int DocumentMetaID)
        {
            return SyncAsync.RunSync(() => GetDokumentenDataAsync(DocumentMetaID, CancellationToken.None));
        }
        /// <summary>
        /// Returns the raw bytes from ApiRequestAsJson&lt;byte[]&gt; directly, with no response
        /// model, so there is no OK flag or ErrorInfo to inspect. The ID becomes a path segment: 42
        /// gives ApiUrl + "DokumentenMeta/42/GetDokumentenDaten".
        /// </summary>
        public async Task<byte[]> GetDokumentenDataAsync(int DocumentMetaID, CancellationToken CancelToken)
        {
            return await Essentials.ApiRequestAsJson<byte[]>(_Connector.Proxy, ApiUrl + "DokumentenMeta/" + DocumentMetaID.ToString() + "/GetDokumentenDaten", Convert.ToString(this.Token), Essentials.Method._GET, null, CancelToken);
        }
        public SingleResponseModel<BerichtsheftAccess> GetAktivesBerichtsheft(AktivesBerichtsheftRequestModel Model)
        {
            return SyncAsync.RunSync(() => GetAktivesBerichtsheftAsync(Model, default(CancellationToken)));
        }
        /// <summary>
        /// Returns null rather than a response model when no token is held, so callers must check
        /// for null as well as OK.
        /// </summary>
        public async Task<SingleResponseModel<BerichtsheftAccess>> GetAktivesBerichtsheftAsync(AktivesBerichtsheftRequestModel Model, CancellationToken CancelToken)
        {
            if (this.Datenbank == null || this.Datenbank.Token == null)
                return null;

            SingleResponseModel<BerichtsheftAccess> ret = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(this.Datenbank.Connector.Proxy, ApiUrl + "/AktivesBerichtsheft", Datenbank.Token, Essentials.Method._POST, Model, CancelToken)), out ret);
            // On success, the returned BerichtsheftAccess is linked to this instance through its
            // DatenbankAccess property.
            if (ret.OK == true)
                ret.Result.DatenbankAccess = this;
            return ret;
        }
        public MultiResponseModel<MitarbeiterModel> GetMitarbeiter(MitarbeiterRequestModel Model)
        {
            return SyncAsync.RunSync(() => GetMitarbeiterAsync(Model, CancellationToken.None));
        }
        /// <summary>
        /// Uses the same POST pattern as GetAddressenAsync: the model is the request body, and no
        /// local token check is made.
        /// </summary>
        public async Task<MultiResponseModel<MitarbeiterModel>> GetMitarbeiterAsync(MitarbeiterRequestModel Model, CancellationToken CancelToken)
        {
            MultiResponseModel<MitarbeiterModel> ret = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(_Connector.Proxy, ApiUrl + "/GetMitarbeiter", Convert.ToString(this.Token), Essentials.Method._POST, Model, CancelToken)), out ret);
            return ret;
        }
        #endregion
    }
}
