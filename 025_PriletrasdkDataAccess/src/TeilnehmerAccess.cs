/*
 * Participant record bound to a MandantAccess, from which its URL and Datenbank come, so Mandant
 * must be set before calls. GetStammdaten sends Options as a GET to the participant's
 * GetStammdaten endpoint and reads the answer into a shadow of the master data model that also
 * takes the group assignments. On success each of those groups is given this participant's
 * Mandant, because a TeilnehmerGruppeAccess builds its own URL and Datenbank from that Mandant.
 */
using Priletra.sdk.DataAccess.Models.Priletra.life.Models;
using Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Priletra.sdk.DataAccess
{
    public class TeilnehmerAccess: TeilnehmerModel, BaseAccess
    {
        MandantAccess _Mandant;
        public MandantAccess Mandant
        {
            set { _Mandant = value; }
            get { return _Mandant; }
        }

        /// <summary>
        /// A null ID leaves the URL ending in "/Teilnehmer/".
        /// </summary>
        public string ApiUrl => _Mandant.ApiUrl + "/Teilnehmer/" + ID;

        public DatenbankAccess Datenbank => _Mandant.Datenbank;

        #region - Classes -
        /// <summary>
        /// Shadow class to catch the JSON from the stammdaten call
        /// </summary>
        public class PersonenstammdatenModelShadow : PersonenstammdatenModel
        {
            public IEnumerable<TeilnehmerGruppeAccess> GruppenZuordnungen { get; set; }
        }
        #endregion

        #region - Personenstammdaten als Stream -
        /// <summary>
        /// Blocks on the async call with no cancellation.
        /// </summary>
        public SingleResponseModel<PersonenstammdatenModelShadow> GetStammdaten (PersonenstammdatenRequestModel Options) => SyncAsync.RunSync<SingleResponseModel<PersonenstammdatenModelShadow>>(() => { return GetStammdatenAsync(Options, CancellationToken.None); });
        public async System.Threading.Tasks.Task<SingleResponseModel<PersonenstammdatenModelShadow>> GetStammdatenAsync(PersonenstammdatenRequestModel Options, CancellationToken CancelToken)
        {
            SingleResponseModel<PersonenstammdatenModelShadow> rtn = null;
            var Result = await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "/GetStammdaten", Datenbank.Token, Essentials.Method._GET, Options, CancelToken);
            Essentials.TryDeserializeResponse(Convert.ToString(Result), out rtn);

            /// Für untergeordnete Gruppen den Mandanten setzen !!!
            if (rtn.OK)
            {
                // A null or empty group list is skipped.
                if (rtn.Result.GruppenZuordnungen?.Any() ?? false)
                {
                    foreach (var itm in rtn.Result.GruppenZuordnungen)
                        itm.Mandant = this.Mandant;
                    };
            }

            return rtn;
        }
        #endregion
    }
}
