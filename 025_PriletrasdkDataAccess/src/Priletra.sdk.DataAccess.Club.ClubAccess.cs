using System.Threading.Tasks;
using System.Threading;
using Priletra.sdk.DataAccess.Models.Club.RequestModels;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using System.Linq;

namespace Priletra.sdk.DataAccess
{
    /// <summary>
    /// Ein Sportverein
    /// </summary>
    public class ClubAccess : BaseAccess
    {
        /// <summary>
        /// Mandant, zu dem der Sportverein gehört
        /// </summary>
        private MandantAccess _MandantAccess = null;
        /// <summary>
        /// Must be set before any call, since ApiUrl and Datenbank read through it without a null
        /// check.
        /// </summary>
        public MandantAccess MandantAccess { get { return _MandantAccess; } set { _MandantAccess = value; } }

        // Interface properties

        public string ApiUrl => MandantAccess.ApiUrl + "Club/";

        /// <summary>
        /// Unlike the entry-text calls, there is no null check on the database or its token here,
        /// so a missing mandant or database throws instead of returning null.
        /// </summary>
        public DatenbankAccess Datenbank => MandantAccess.Datenbank;

        /// <summary>
        /// Alle Mitgliedschaften vom Benutzer abfragen
        /// </summary>
        /// <param name="RequestModel">Modell für die Abfrageart</param>
        /// <returns>Menge aller Mitgliedschaften des Benutzers</returns>
        public MultiResponseModel<MitgliedschaftAccess> Mitgliedschaften(MitgliedschaftRequestModel RequestModel)
             => SyncAsync.RunSync(() => MitgliedschaftenAsync(RequestModel, default(CancellationToken)));

        /// <summary>
        /// Async: Alle Mitgliedschaften vom Benutzer abfragen
        /// </summary>
        /// <param name="RequestModel">Modell für die Abfrageart</param>
        /// <param name="CancelToken">CancellationToken zum Abbrechen der Anfrage</param>
        /// <returns>Menge aller Mitgliedschaften des Benutzers</returns>
        public async Task<MultiResponseModel<MitgliedschaftAccess>> MitgliedschaftenAsync(MitgliedschaftRequestModel RequestModel, CancellationToken CancelToken)
        {
            // The request model goes in the POST body, and the call is authorised with the
            // mandant's database token.
            Essentials.TryDeserializeResponse(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "FindMitgliedschaften", Datenbank.Token, Essentials.Method._POST, RequestModel, CancelToken), out MultiResponseModel<MitgliedschaftAccess> Result);

            // Bei allen Mitgliedschaften den Sportverein als Parent-Access-Objekt setzen.
            if (Result.Any())
            {
                // Each membership gets this club as its parent so that its own ApiUrl and
                // Datenbank can be resolved; without this they would throw on first use.
                foreach (var item in Result)
                {
                    item.ClubAccess = this;
                }
            }

            return Result;
        }
    }
}
