/*
 * Represents one bookable court resource and turns its booking and reload operations into server
 * calls. Each operation posts a request model to a URL built from the tenant's base URL, using the
 * proxy and token of the database reached through the BRARIBEXAccess parent. It then deserializes
 * the JSON reply and copies the status, error code and error info into a response for the caller.
 * Every synchronous method runs its async counterpart through SyncAsync.RunSync. All booking
 * overloads end in AddAboBuchungAsync, and each returned BuchungAccess keeps a back reference to
 * this instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Priletra.sdk.DataAccess.Models.Club.Models;
using Priletra.sdk.DataAccess.Models.Ressourcen.RequestModels;
using Priletra.sdk.DataAccess.Models.Ressources.Models;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using Priletra.sdk.DataAccess.Models.ValueTypes;

namespace Priletra.sdk.DataAccess
{
    /// <summary>
    /// Stellt einen Zugriff auf einen Plätz dar.
    /// </summary>
    public class PlatzAccess : RessourceModel, BaseAccess
    {
        /// <summary>
        /// Parent access object. ApiUrl, Datenbank and Reload all dereference it, so it must be set
        /// before any server call.
        /// </summary>
        private BRARIBEXAccess _BRARIBEXAccess;
        public BRARIBEXAccess BRARIBEXAccess
        {
            get
            {
                return _BRARIBEXAccess;
            }
            set
            {
                _BRARIBEXAccess = value;
            }
        }

        public string ApiUrl
        {
            get
            {
                // The URL is rebuilt on every access from the tenant's base URL and this court's
                // ID. It therefore requires BRARIBEXAccess and its MandantAccess to be set.
                return BRARIBEXAccess.MandantAccess.ApiUrl + $"Ressource/{ID}/";
            }
        }

        /// <summary>
        /// Database of the tenant, reached through the parent. Its Connector.Proxy and Token are
        /// passed to every request in this class.
        /// </summary>
        public DatenbankAccess Datenbank
        {
            get
            {
                return BRARIBEXAccess.MandantAccess.Datenbank;
            }
        }

        #region Buchung

        /// <summary>
        /// Gibt eine Platzbuchung zurück.
        /// </summary>
        public SingleResponseModel<BuchungAccess> GetBuchung(int ID)
        {
            // Blocks the calling thread until the async lookup completes; no cancellation token
            // exists on this path.
            return SyncAsync.RunSync(async () => await GetBuchungAsync(ID));
        }

        /// <summary>
        /// Gibt eine Platzbuchung zurück.
        /// </summary>
        public async Task<SingleResponseModel<BuchungAccess>> GetBuchungAsync(int ID)
        {
            // The lookup itself is done by BuchungAccess, with this court passed in as context.
            return await BuchungAccess.GetBuchungAsync(this, ID);
        }

        /// <summary>
        /// Gibt die Buchungen an einem Tag zurück.
        /// </summary>
        public MultiResponseModel<BuchungAccess> GetHallenbelegung(System.DateTime Tag)
        {
            // Passes default(CancellationToken), so the synchronous call cannot be cancelled.
            return SyncAsync.RunSync(async () => await GetHallenbelegungAsync(Tag, default(CancellationToken)));
        }

        /// <summary>
        /// Gibt die Buchungen für einen Tag zurück.
        /// </summary>
        /// <param name="Tag">Der Tag der abgefragt werden soll.</param>
        public async Task<MultiResponseModel<BuchungAccess>> GetHallenbelegungAsync(System.DateTime Tag, CancellationToken CancelToken)
        {
            MultiResponseModel<RessourceZuweisungsModel> ret1 = null;
            // Only assignments in the statuses Gebucht, Abgerechnet or Reserviert are requested,
            // so assignments in any other status are never returned. The period is sent only as
            // Datum = Tag, without Von or Bis.
            Essentials.TryDeserializeResponse(
                    System.Convert.ToString(
                        await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "GetZuweisungen", Datenbank.Token, Essentials.Method._POST,
                            new RessourceZuweisungenRequestModel()
                            {
                                Status = new RessourcenZuweisungStatus[]
                                {
                                    RessourcenZuweisungStatus.Gebucht,
                                    RessourcenZuweisungStatus.Abgerechnet,
                                    RessourcenZuweisungStatus.Reserviert
                                }.ToList(),
                                Zeitraum = new Zeitraum() { Datum = Tag },
                            },
                            CancelToken)),
                    out ret1);

            // The list stays empty when the request failed or returned no assignments, so callers
            // get an empty list rather than null in both cases.
            var Buchungen = new List<BuchungAccess>();
            if (ret1.OK && ret1.Any())
            {
                foreach (var rüm in ret1)
                {
                    // Each assignment is wrapped with this court as PlatzAccess, so the booking
                    // keeps a back reference to this instance.
                    Buchungen.Add(new BuchungAccess()
                    {
                        PlatzAccess = this,
                        RessourceZuweisungsModel = rüm,
                    });
                }
            }
            // ServerCount, OK and the error details are copied even on failure, so the caller sees
            // the server's error alongside an empty list.
            return new MultiResponseModel<BuchungAccess>(Buchungen) {  ServerCount = ret1.ServerCount, ErrorCode = ret1.ErrorCode, ErrorInfo = ret1.ErrorInfo, OK = ret1.OK };
        }

        /// <summary>
        /// Legt einen neue Platzbuchung an.
        /// </summary>
        public SingleResponseModel<BuchungAccess> AddBuchung(
            RessourcenZuweisungsQuelleModel Quelle, RessourcenZuweisungStatus Status, string Bezeichnung, 
            System.DateTime Tag, double Dauer, System.DateTime? LetzteÄnderung, string Bemerkungen = null)
        {
            // ZeitraumGeplant is sent as null here. Convert.ToDateTime on a null nullable yields
            // DateTime.MinValue, so a missing LetzteÄnderung reaches the request as MinValue
            // rather than null.
            return AddAboBuchung((Zeitraum)null, Quelle, Status, Bezeichnung, Tag, Dauer, System.Convert.ToDateTime(LetzteÄnderung), Bemerkungen);
        }

        /// <summary>
        /// Legt einen neue Platzbuchung an.
        /// </summary>
        public async Task<SingleResponseModel<BuchungAccess>> AddBuchungAsync(
            RessourcenZuweisungsQuelleModel Quelle, RessourcenZuweisungStatus Status, string Bezeichnung,
            System.DateTime Tag, double Dauer, System.DateTime? LetzteÄnderung, string Bemerkungen, CancellationToken CancelToken)
        {
            return await AddAboBuchungAsync(null, Quelle, Status, Bezeichnung, Tag, Dauer, System.Convert.ToDateTime(LetzteÄnderung), Bemerkungen, CancelToken);
        }


        /// <summary>
        /// Legt einen neue Platzbuchung an.
        /// </summary>
        public SingleResponseModel<BuchungAccess> AddAboBuchung(Zeitraum AboZeitraum,
             RessourcenZuweisungsQuelleModel Quelle, RessourcenZuweisungStatus Status, string Bezeichnung,
            System.DateTime Tag, double Dauer, System.DateTime? LetzteÄnderung, string Bemerkungen = null)
        {
            // Runs with default(CancellationToken). Converting LetzteÄnderung again leaves a value
            // that is already set unchanged.
            return SyncAsync.RunSync(async () => await AddAboBuchungAsync(AboZeitraum, Quelle, Status, Bezeichnung, Tag, Dauer, System.Convert.ToDateTime(LetzteÄnderung), Bemerkungen, default(CancellationToken)));
        }

        /// <summary>
        /// Legt einen neue Platzbuchung an.
        /// </summary>
        public async Task<SingleResponseModel<BuchungAccess>> AddAboBuchungAsync(Zeitraum AboZeitraum,
             RessourcenZuweisungsQuelleModel Quelle, RessourcenZuweisungStatus Status, string Bezeichnung,
            System.DateTime Tag, double Dauer, System.DateTime? LetzteÄnderung, string Bemerkungen, CancellationToken CancelToken)
        {
            SingleResponseModel<RessourceZuweisungsModel> ret1 = null;
            // The end is derived from the start as Tag.AddHours(Dauer). For example, Tag at 18:00
            // with Dauer 1.5 gives Von 18:00 and Bis 19:30, so fractional hours are allowed.
            // Anzahl is always 1, RessourceID is this court's ID, and AboZeitraum is sent as the
            // planned period.
            Essentials.TryDeserializeResponse(
                    System.Convert.ToString(
                        await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "AddZuweisung", Datenbank.Token, Essentials.Method._POST,
                            new RessourceZuweisungsModel()
                            {
                                Status = Status,
                                Zeitraum = new Zeitraum() { Von = Tag, Bis= Tag.AddHours(Dauer) },
                                Anzahl = 1,
                                QuelleArt = Quelle.QuellArt,
                                QuelleID = Quelle.QuellID,
                                ZeitraumGeplant =AboZeitraum,
                                LastChanged = LetzteÄnderung,
                                RessourceID = ID,
                                Bezeichnung = Bezeichnung,
                                Bemerkungen = Bemerkungen,
                            },
                            CancelToken)),
                    out ret1);
            // Result stays unset when the server reports failure. In that case only OK, ErrorCode
            // and ErrorInfo carry information.
            var ret2 = new SingleResponseModel<BuchungAccess>();
            if(ret1.OK)
            {
                ret2.Result = new BuchungAccess()
                {
                    PlatzAccess = this,
                    RessourceZuweisungsModel = ret1.Result,
                };
            }
            ret2.OK = ret1.OK;
            ret2.ErrorCode = ret1.ErrorCode;
            ret2.ErrorInfo = ret1.ErrorInfo;
            return ret2;
        }

        /// <summary>
        /// Legt einen neue Platzbuchung an.
        /// </summary>
        public SingleResponseModel<BuchungAccess> AddBuchung(
            Mitgliedschaft Mitgliedschaft, RessourcenZuweisungStatus Status, string Bezeichnung,
            System.DateTime Tag, double Dauer, System.DateTime? LetzteÄnderung, string Bemerkungen = null)
        {
            // Turns the membership into a source of kind Mitgliedschaften, using its ID and
            // display name, then continues with the source-based overload.
            return AddBuchung(new RessourcenZuweisungsQuelleModel() { QuellID = Mitgliedschaft.ID, QuellArt = RessourcenZuweisungQuelleArten.Mitgliedschaften, Anzeigename = Mitgliedschaft.Anzeigename }, Status, Bezeichnung, Tag, Dauer, System.Convert.ToDateTime(LetzteÄnderung), Bemerkungen);
        }

        /// <summary>
        /// Legt einen neue Platzbuchung an.
        /// </summary>
        public async Task<SingleResponseModel<BuchungAccess>> AddBuchungAsync(
            Mitgliedschaft Mitgliedschaft, RessourcenZuweisungStatus Status, string Bezeichnung,
            System.DateTime Tag, double Dauer, System.DateTime? LetzteÄnderung, string Bemerkungen, CancellationToken CancelToken)
        {
            // Builds the same membership source as the synchronous overload and passes the
            // caller's token on.
            return await AddBuchungAsync(new RessourcenZuweisungsQuelleModel() { QuellID = Mitgliedschaft.ID, QuellArt = RessourcenZuweisungQuelleArten.Mitgliedschaften, Anzeigename = Mitgliedschaft.Anzeigename }, Status, Bezeichnung, Tag, Dauer, System.Convert.ToDateTime(LetzteÄnderung), Bemerkungen, CancelToken);
        }


        /// <summary>
        /// Legt einen neue Platzbuchung an.
        /// </summary>
        public SingleResponseModel<BuchungAccess> AddAboBuchung(Zeitraum AboZeitraum,
             Mitgliedschaft Mitgliedschaft, RessourcenZuweisungStatus Status, string Bezeichnung,
            System.DateTime Tag, double Dauer, System.DateTime? LetzteÄnderung, string Bemerkungen = null)
        {
            // Builds the membership source in the same way but keeps AboZeitraum as the planned
            // period.
            return AddAboBuchung(AboZeitraum, new RessourcenZuweisungsQuelleModel() { QuellID = Mitgliedschaft.ID, QuellArt = RessourcenZuweisungQuelleArten.Mitgliedschaften, Anzeigename = Mitgliedschaft.Anzeigename}, Status, Bezeichnung, Tag, Dauer, System.Convert.ToDateTime(LetzteÄnderung), Bemerkungen);
        }

        /// <summary>
        /// Legt einen neue Platzbuchung an.
        /// </summary>
        public async Task<SingleResponseModel<BuchungAccess>> AddAboBuchung(Zeitraum AboZeitraum,
            Mitgliedschaft Mitgliedschaft, RessourcenZuweisungStatus Status, string Bezeichnung,
            System.DateTime Tag, double Dauer, System.DateTime? LetzteÄnderung, string Bemerkungen, CancellationToken CancelToken)
        {
            // Despite its name this is the asynchronous variant. It differs from the synchronous
            // AddAboBuchung by returning a Task and taking the trailing CancellationToken.
            return await AddAboBuchungAsync(AboZeitraum, new RessourcenZuweisungsQuelleModel() { QuellID = Mitgliedschaft.ID, QuellArt = RessourcenZuweisungQuelleArten.Mitgliedschaften, Anzeigename = Mitgliedschaft.Anzeigename }, Status, Bezeichnung, Tag, Dauer, System.Convert.ToDateTime(LetzteÄnderung), Bemerkungen, CancelToken);
        }

        #endregion

        #region Reload

        /// <summary>
        /// Lädt die Daten des Platzes neu vom Server.
        /// </summary>
        public ResponseModel Reload()
        {
            // Blocks on ReloadAsync with a default token.
            return SyncAsync.RunSync(async () => await ReloadAsync(default(CancellationToken)));
        }

        /// <summary>
        /// Lädt die Daten des Platzes neu vom Server.
        /// </summary>
        public async Task<ResponseModel> ReloadAsync(CancellationToken CancelToken)
        {
            MultiResponseModel<RessourceModel> ret1 = null;
            // Unlike the booking calls, this request goes to the tenant's base URL instead of
            // ApiUrl and asks for this court's ID only. ID.Value throws InvalidOperationException
            // if the court has no ID.
            Essentials.TryDeserializeResponse(
                    System.Convert.ToString(
                        await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, BRARIBEXAccess.MandantAccess.ApiUrl + "GetRessources", Datenbank.Token, Essentials.Method._POST,
                            new RessourcenRequestModel()
                            {
                                IDs = new int[] { ID.Value},
                            },
                            CancelToken)),
                    out ret1);
            var ret2 = new ResponseModel();
            // Fields are overwritten only when exactly one resource comes back. A successful reply
            // with zero or several entries falls into the else branch and leaves this court
            // unchanged.
            if (ret1.OK && ret1.Count == 1)
            {
                // Only Kürzel, Bezeichnung, Merkmale, Beschreibung and KurzBeschreibung are
                // refreshed; ID is not overwritten.
                base.Kürzel = ret1.First().Kürzel;
                base.Bezeichnung = ret1.First().Bezeichnung;
                base.Merkmale = ret1.First().Merkmale;
                base.Beschreibung = ret1.First().Beschreibung;
                base.KurzBeschreibung = ret1.First().KurzBeschreibung;
                ret2.OK = true;
            }
            else
            {
                // ErrorCode and ErrorInfo are copied from the reply, and OK is not set on this
                // path.
                ret2.ErrorCode = ret1.ErrorCode;
                ret2.ErrorInfo = ret1.ErrorInfo;
                return ret2;
            }
            return ret2;
        }

        #endregion
    }
}
