/*
 * Holds one Auftrag bound to a MandantAccess and loads its participants from the API. Mandant must
 * be set before ApiUrl or Datenbank is read, because both are derived from it. GetTnListe runs the
 * async query synchronously. The async version checks both IDs, posts a filter to the
 * database-level endpoint, and then hands the Mandant to each returned participant.
 */
using System;
using System.Threading.Tasks;

using System.Net.Http;
using System.Threading;

using Newtonsoft.Json;

using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using Priletra.sdk.DataAccess.Models.Priletra.life.Models;
using Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels;

namespace Priletra.sdk.DataAccess
{
    public class AuftragAccess : AuftragModel, BaseAccess
    {
        private MandantAccess _MandantAccess;

        public MandantAccess Mandant
        {
            get { return _MandantAccess; }
            set { _MandantAccess = value; }
        }

        /// <summary>
        /// Example: ID 42 gives the Mandant URL followed by "Auftrag/42/". Reading this throws if
        /// Mandant is unset, since _MandantAccess is dereferenced directly.
        /// </summary>
        public string ApiUrl
        {
            get { return _MandantAccess.ApiUrl + "Auftrag/" + ID.ToString() + "/"; }
        }

        public DatenbankAccess Datenbank
        {
            get { return _MandantAccess.Datenbank; }
        }

        public MultiResponseModel<TeilnehmerAccess> GetTnListe()
        {
            // Requests the standard field set and cannot be cancelled; the caller blocks until the
            // async call finishes.
            return SyncAsync.RunSync(() => GetTnListeAsync(TeilnehmerRequestModel.Fields.Standard, CancellationToken.None));
        }

        public async Task<MultiResponseModel<TeilnehmerAccess>> GetTnListeAsync(TeilnehmerRequestModel.Fields Fields, CancellationToken CancelToken)
        {
            ResponseModel y = new ResponseModel();
            MultiResponseModel<TeilnehmerAccess> x;

            // Both checks run before any return, so ErrorInfo names every missing ID rather than
            // only the first.
            if (!ID.HasValue)
            {
                y.ErrorCode = ErrorCodes.ArgumentMissing;
                y.ErrorInfo.Add("AuftragsID muss gesetzt sein");
            }

            if(Mandant == null || !Mandant.ID.HasValue)
            {
                y.ErrorCode = ErrorCodes.ArgumentMissing;
                y.ErrorInfo.Add("MandantenID muss gesetzt sein");
            }

            // Any validation failure is copied into an empty participant-list response, and no
            // request is sent.
            if (y.ErrorCode != ErrorCodes.Undefined)
            {
                return new MultiResponseModel<TeilnehmerAccess>() { ErrorCode = y.ErrorCode, ErrorInfo = y.ErrorInfo };
            }

            x = null;
            // The request goes to the database-level GetTeilnehmer endpoint rather than this
            // object's ApiUrl, filtered to this Auftrag and its Mandant.
            Essentials.TryDeserializeResponse(
                Convert.ToString(
                    await Essentials.ApiRequestAsJson<string>(
                        Datenbank.Connector.Proxy,
                        Datenbank.ApiUrl + "/GetTeilnehmer",
                        Datenbank.Token,
                        Essentials.Method._POST,
                        new TeilnehmerRequestModel()
                        {
                            AuftragsIDs = new int[] { this.ID.Value },
                            MandantenIDs = new int[] { Mandant.ID.Value },
                            RequestedFields = Fields
                        },
                        CancelToken)), out x);

            if(x.Count > 0)
            {
                // Each participant receives this Mandant so that its own URL and database lookups
                // resolve through the same chain.
                foreach(TeilnehmerAccess tn in x)
                {
                    tn.Mandant = Mandant;
                }
            }

            return x;
        }
    }
}
