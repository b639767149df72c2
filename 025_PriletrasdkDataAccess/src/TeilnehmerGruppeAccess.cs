/*
 * Participant group bound to a MandantAccess that supplies its URL and Datenbank.
 * GetMitgliederAsync checks that the group ID and the Mandant's ID are set. It then posts a
 * TeilnehmerRequestModel limited to this group and Mandant to the database-level GetTeilnehmer
 * endpoint and hands each returned participant this Mandant, so TeilnehmerAccess calls on them
 * work. GetMitglieder runs it synchronously with the Standard field set.
 */
using Priletra.sdk.DataAccess.Models;
using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.Priletra.life.Models;
using Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using System;
using System.Threading;
using static Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels.TeilnehmerRequestModel;

namespace Priletra.sdk.DataAccess
{
    public class TeilnehmerGruppeAccess: TeilnehmerGruppe, BaseAccess
    {
        MandantAccess _MandantAccess;
        public MandantAccess Mandant
        {
            set { _MandantAccess = value; }
            get { return _MandantAccess; }
        }

        public string ApiUrl => _MandantAccess.ApiUrl + "/TeilnehmerGruppe/" + ID;

        public DatenbankAccess Datenbank => _MandantAccess.Datenbank;


        #region - Gruppenmitglieder als Objekte -
        public MultiResponseModel<TeilnehmerAccess> GetMitglieder() => SyncAsync.RunSync<MultiResponseModel<TeilnehmerAccess>>(() => { return GetMitgliederAsync(TeilnehmerRequestModel.Fields.Standard, CancellationToken.None); });
        public async System.Threading.Tasks.Task<MultiResponseModel<TeilnehmerAccess>> GetMitgliederAsync (TeilnehmerRequestModel.Fields Fields, CancellationToken CancelToken)
        {
            var Result = new MultiResponseModel<TeilnehmerAccess>();
            // Both checks run before returning, so a call missing both the group and Mandant IDs
            // reports both messages under ArgumentMissing.
            if (ID == null)
            {
                Result.ErrorCode = ErrorCodes.ArgumentMissing;
                Result.ErrorInfo.Add("GruppenID muss gesetzt sein");
            }
            // A null Mandant also counts as a missing ID through the ?. operator.
            if (this.Mandant?.ID == null)
            {
                Result.ErrorCode = ErrorCodes.ArgumentMissing;
                Result.ErrorInfo.Add("MandantenID muss gesetzt sein");
            }
            if (Result.ErrorCode != ErrorCodes._NONE) return Result;


            MultiResponseModel<TeilnehmerAccess> rtn = null;
            // Uses Datenbank.ApiUrl rather than this group's ApiUrl, and each filter list holds
            // the single ID.
            var Response = await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, Datenbank.ApiUrl + "/GetTeilnehmer", Datenbank.Token, Essentials.Method._POST, new TeilnehmerRequestModel { TnGruppenIDs = new int[] { ID.Value}, MandantenIDs = new int[] { this.Mandant.ID.Value }, RequestedFields = Fields }, CancelToken);
            Essentials.TryDeserializeResponse(Convert.ToString(Response), out rtn);

            /// Für untergeordnete Gruppen den Mandanten setzen !!!
            if (rtn.Count > 0)
            {
                // Members arrive without a Mandant, and their ApiUrl and Datenbank dereference it
                // directly.
                foreach (var itm in rtn)
                    itm.Mandant = this.Mandant;
            };

            return rtn;
        }
        #endregion
    }
}
