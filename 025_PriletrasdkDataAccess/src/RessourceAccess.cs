/*
 * Wraps one resource record for a tenant: its URL and its database credentials both come from the
 * MandantAccess it is attached to, and it can add and list allocations for this resource.
 * MandantAccess must be set, as the tenant's resource and allocation queries do, before ApiUrl or
 * Datenbank is read; otherwise those reads throw a NullReferenceException. Allocations that come
 * back are linked to this resource.
 */
using Newtonsoft.Json;
using Priletra.sdk.DataAccess.Models.Ressourcen.RequestModels;
using Priletra.sdk.DataAccess.Models.Ressources.Models;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Priletra.sdk.DataAccess
{
    public class RessourceAccess : Models.Ressources.Models.RessourceModel, BaseAccess
    {
        #region Properties
        private MandantAccess _MandantAccess { get; set; }
        public MandantAccess MandantAccess
        {
            get
            {
                return _MandantAccess;
            }
            set
            {
                _MandantAccess = value;
            }
        }

        public string ApiUrl
        {
            get
            {
                // Example: the tenant URL "B/Mandant/7/" and ID 3 give "B/Mandant/7/Ressource/3/".
                return this.MandantAccess.ApiUrl + $"Ressource/{ID}/";
            }
        }
        /// <summary>
        /// Has no setter, so the database is always the tenant's own.
        /// </summary>
        public DatenbankAccess Datenbank
        {
            get
            {
                return this.MandantAccess.Datenbank;
            }
        }
        #endregion Properties

        #region Methods

        public SingleResponseModel<RessourceZuweisungsAccess> AddZuweisung(RessourceZuweisungsModel Model)
        {
            return SyncAsync.RunSync(() => AddZuweisungAsync(Model, default(CancellationToken)));
        }
        public async Task<SingleResponseModel<RessourceZuweisungsAccess>> AddZuweisungAsync(RessourceZuweisungsModel Model, CancellationToken CancelToken)
        {
            SingleResponseModel<RessourceZuweisungsAccess> Response = null;

            // The caller's model is changed in place: its RessourceID is overwritten with this
            // resource's ID, so the allocation is filed under this resource whatever the caller
            // set.
            Model.RessourceID = ID;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "AddZuweisung", Datenbank.Token, Essentials.Method._POST, Model, CancelToken)), out Response);
            if (Response.OK)
            {
                // The new allocation is linked to this resource only when the reply is OK.
                Response.Result.RessourceAccess = this;
            }

            return Response;
        }
        public MultiResponseModel<RessourceZuweisungsAccess> GetZuweisungen(RessourceZuweisungenRequestModel Model)
        {
            return SyncAsync.RunSync(() => GetZuweisungenAsync(Model, default(CancellationToken)));
        }
        public async Task<MultiResponseModel<RessourceZuweisungsAccess>> GetZuweisungenAsync(RessourceZuweisungenRequestModel Model, CancellationToken CancelToken)
        {
            MultiResponseModel<RessourceZuweisungsAccess> Response = null;

            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "GetZuweisungen", Datenbank.Token, Essentials.Method._POST, Model, CancelToken)), out Response);
            // Linking happens only for an OK, non-empty reply; each allocation then points to this
            // same instance.
            if (Response.OK && Response.Any())
            {
                foreach (var Item in Response)
                {
                    Item.RessourceAccess = this;
                }
            }

            return Response;
        }
        #endregion Methods
    }
}
