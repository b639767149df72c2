/*
 * Reads courts and day bookings from a remote API and wraps them in response models. Each
 * synchronous method blocks on its async counterpart through SyncAsync.RunSync. Requests are
 * posted as JSON to MandantAccess.ApiUrl plus an endpoint name, using Datenbank.Connector.Proxy
 * and Datenbank.Token, and the answer is parsed with TryDeserializeResponse. Every PlatzAccess
 * handed out gets this instance as its BRARIBEXAccess. For a day's bookings, the assignments are
 * fetched first, then their resources in one batch, and any resource the batch did not deliver is
 * reloaded one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Priletra.sdk.DataAccess.Models.ResponseModels;
using Priletra.sdk.DataAccess.Libraries.Datenbank;
using Priletra.sdk.DataAccess.Libraries.Datenbank.DataBindings;
using Priletra.sdk.DataAccess.Models.Ressources.Models;
using Priletra.sdk.DataAccess.Models.Ressourcen.RequestModels;
using Priletra.sdk.DataAccess.Models.Kursleitungen.Requests.Models;
using Priletra.sdk.DataAccess.Models.Zusatzdaten.Models;
using Priletra.sdk.DataAccess.Models.Zusatzdaten.RequestModels;
using Priletra.sdk.DataAccess.Models;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using static Priletra.sdk.DataAccess.Essentials;
using Priletra.sdk.DataAccess.Models.Ressourcen.ResponseModels;

namespace Priletra.sdk.DataAccess
{
	/// <summary>
	/// Builds on ClubAccess for the API request, deserialisation and cancellation plumbing used
	/// below.
	/// </summary>
	public class BRARIBEXAccess : ClubAccess 
	{
		#region public SingleResponseModel<PlatzAccess> GetPlatz(int RessourcenID)
		/// <summary>
		/// Platzdaten synchron auslesen
		/// </summary>
		/// <param name="RessourcenID">ID des angefragten Platzes</param>
		/// <returns>Der Platz</returns>
		public SingleResponseModel<PlatzAccess> GetPlatz(int RessourcenID)
			=> SyncAsync.RunSync(() => GetPlatzAsync(RessourcenID, CancellationToken.None));
		#endregion

		#region public async Task<SingleResponseModel<PlatzAccess>> GetPlatzAsync(int RessourcenID, CancellationToken CancelToken)
		/// <summary>
		/// Platzdaten asynchron auslesen
		/// </summary>
		/// <param name="RessourcenID">ID des angefragten Platzes</param>
		/// <param name="CancelToken">Cancellationtoken</param>
		/// <returns>Der Platz</returns>
		public async Task<SingleResponseModel<PlatzAccess>> GetPlatzAsync(int RessourcenID, CancellationToken CancelToken)
		{
			// Filled through the out parameter of TryDeserializeResponse from the GetRessources
			// answer for a single ID.
			MultiResponseModel<PlatzAccess> Hallen = null;

			// Platzdaten Anfragen
			TryDeserializeResponse(Convert.ToString(
			await ApiRequestAsJson<string>(Datenbank.Connector.Proxy,
					MandantAccess.ApiUrl + "GetRessources",
					Datenbank.Token,
					Method._POST,
					new RessourcenRequestModel() { IDs = new[] { RessourcenID } },
					CancelToken))
				, out Hallen);

			// Platzdaten zurückgeben
			if (!Hallen.OK || Hallen.Count != 1)
				return new SingleResponseModel<PlatzAccess>() { ErrorCode = Hallen.ErrorCode, ErrorInfo = Hallen.ErrorInfo };
			
			// Reached only when the request succeeded and exactly one court came back; zero or two
			// results take the error branch above.
			SingleResponseModel<PlatzAccess> Platz = new SingleResponseModel<PlatzAccess>()
			{
				Result = Hallen.First()
			};
			// Gives the court a back-reference to this instance, as the booking method below does
			// before calling ReloadAsync.
			Platz.Result.BRARIBEXAccess = this;
			// OK is always true here, because the error branch handles every other case.
			Platz.OK = Hallen.OK;
			Platz.ErrorInfo = Hallen.ErrorInfo;
			Platz.ErrorCode = Hallen.ErrorCode;
			Platz.ServerTimestamp = Hallen.ServerTimestamp;

			return Platz;
		}
		#endregion	

		#region public MultiResponseModel<BuchungAccess> GetHallenbelegungen(DateTime Tag, IEnumerable<string> Kurzbezeichnungen)
		/// <summary>
		/// Hallenbelegungen anhand des Tagesdatums synchron auslesen
		/// </summary>
		/// <param name="Tag">Der angefragte Tag, für den Belegungen ausgelesen werden sollen</param>
		/// <param name="Kurzbezeichnungen">Kurzbezeichnung der ausgewählten Haupteinrichtungen</param>
		public MultiResponseModel<BuchungAccess> GetHallenbelegungen(DateTime Tag, IEnumerable<string> Kurzbezeichnungen)
			=> SyncAsync.RunSync(() => GetHallenbelegungenAsync(Tag, Kurzbezeichnungen, default(CancellationToken)));
		#endregion

		#region public async Task<MultiResponseModel<BuchungAccess>> GetHallenbelegungenAsync(DateTime Tag, IEnumerable<string> Kurzbezeichnungen, CancellationToken CancelToken)
		/// <summary>
		/// Hallenbelegungen anhand des Tagesdatums asynchron auslesen
		/// </summary>
		/// <param name="Tag">Der angefragte Tag, für den Belegungen ausgelesen werden sollen</param>
		/// <param name="Kurzbezeichnungen">Kurzbezeichnung der ausgewählten Haupteinrichtungen</param>
		/// <param name="CancelToken">Cancellationtoken</param>
		/// <returns>Die Buchungen für den angefragten Tag</returns>
		public async Task<MultiResponseModel<BuchungAccess>> GetHallenbelegungenAsync(DateTime Tag, IEnumerable<string> Kurzbezeichnungen, CancellationToken CancelToken)
		{
			// The request asks for the given day and short names with four statuses, so cancelled
			// assignments are returned alongside booked, billed and reserved ones.
			MultiResponseModel<RessourceZuweisungsModel> Zuweisungen = null;

			// Zuweisungen anfragen
			TryDeserializeResponse(Convert.ToString(
			await ApiRequestAsJson<string>(Datenbank.Connector.Proxy,
					MandantAccess.ApiUrl + "GetZuweisungen",
					Datenbank.Token,
					Method._POST,
					new RessourceZuweisungenRequestModel()
					{
						Status = new List<RessourcenZuweisungStatus>() { RessourcenZuweisungStatus.Gebucht, RessourcenZuweisungStatus.Abgerechnet, RessourcenZuweisungStatus.Reserviert, RessourcenZuweisungStatus.Storniert },
						Zeitraum = new Zeitraum() { Datum = Tag },
						RessourcenBezeichnungen = Kurzbezeichnungen
					},
					CancelToken))
				, out Zuweisungen);

			// Stays empty when the assignment request fails or returns nothing; the response below
			// still carries that request's status.
			List<BuchungAccess> Result = new List<BuchungAccess>();

			// Bei erfolg, Plätze anfragen
			if (Zuweisungen.OK && Zuweisungen.Any())
			{
				// All assignments with a RessourceID are resolved in one request; IDs are sent as
				// they occur, without removing duplicates.
				MultiResponseModel<PlatzAccess> PlatzRM = null;

				TryDeserializeResponse(
				await ApiRequestAsJson<string>(Datenbank.Connector.Proxy,
					MandantAccess.ApiUrl + "GetRessources",
					Datenbank.Token,
					Method._POST,
					new RessourcenRequestModel() { IDs = Zuweisungen.Where(x => x.RessourceID != null).Select(x => x.RessourceID.Value).ToArray() },
					CancelToken)
				, out PlatzRM);

				// Zuweisungen in Buchungen umwandeln
				foreach (var item in Zuweisungen)
				{
					// Stays null for an assignment without a RessourceID, so that booking ends up
					// with no court.
					PlatzAccess platz = null;

					// Prüfung ob RessourceID teil der Zuweisung ist
					if (item.RessourceID != null)
					{
						// Platz Erstellen
						platz = new PlatzAccess() { ID = item.RessourceID };

						// Wenn Platzdaten geliefert wurden, diese zuweisen
						if (PlatzRM?.OK == true && PlatzRM?.Any() == true)
						{
							// Picks the batch entry with the same ID; if the batch left this ID
							// out, the result is null and the court is reloaded alone.
							platz = PlatzRM.Where(x => x.ID == item.RessourceID).FirstOrDefault();

							// Wenn kein Platzdatum vorhanden, Platzdaten nachladen
							if (platz == null)
							{
								platz = new PlatzAccess() { ID = item.RessourceID };
								platz.BRARIBEXAccess = this;
								// The reload uses CancellationToken.None, so the caller's
								// CancelToken does not stop it.
								await platz.ReloadAsync(CancellationToken.None);
							}
							platz.BRARIBEXAccess = this;
						}
						else
						{
							// Keine Platzdaten geliefert, Platzdaten nachladen
							platz.BRARIBEXAccess = this;
							// When the batch failed or came back empty, every assignment with a
							// RessourceID triggers its own reload, one request each.
							await platz.ReloadAsync(CancellationToken.None);
						}
					}

					// Each assignment becomes exactly one booking, keeping the raw model next to
					// the copied fields.
					Result.Add(new BuchungAccess()
					{
						PlatzAccess = platz,
						RessourceZuweisungsModel = item,
						Bezeichnung = item.Bezeichnung,
						Bemerkungen = item.Bemerkungen,
						Status = item.Status,
						Zeitraum = item.Zeitraum,
						ZeitraumGeplant = item.ZeitraumGeplant,
						LastChanged = item.LastChanged
					});
				}
			}

			// Status, error data and ServerCount come only from the assignment request; a failed
			// resource batch is not reflected here.
			return new MultiResponseModel<BuchungAccess>(Result)
			{
				ServerCount = Zuweisungen.ServerCount,
				ErrorCode = Zuweisungen.ErrorCode,
				ErrorInfo = Zuweisungen.ErrorInfo,
				OK = Zuweisungen.OK
			};
		}
		#endregion
	}
}
