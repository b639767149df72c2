/*
 * Wraps one resource assignment (a booking on a place) from a web API, keeping editable copies of
 * its fields. GetBuchungAsync creates an instance for a place and ID and calls ReloadAsync.
 * ReloadAsync posts to GetZuweisungen. If the booking now sits on another resource, it reloads
 * that place and swaps PlatzAccess before assigning the model. Assigning the model copies its
 * fields and starts a background lookup of the source's display name. Saving and deleting post to
 * URLs built from ApiUrl, which reads PlatzAccess and ID, so PlatzAccess must be set before any
 * call.
 */
namespace Priletra.sdk.DataAccess
{
	#region NameSpaces
	using Priletra.sdk.DataAccess.Models.ResponseModels;
	using Priletra.sdk.DataAccess.Models.Ressources.Models;
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.IO;
	using System.Linq;
	using System.Net.Http.Headers;
	using System.Threading;
	using System.Threading.Tasks;
    using Priletra.sdk.DataAccess.Models.Ressourcen.RequestModels; 
	#endregion

	public class BuchungAccess : BaseAccess
    {
		#region Variables

		public Int32? ID { get; private set; }
		public Priletra.sdk.DataAccess.Models.Ressources.Models.RessourcenZuweisungsQuelleModel Quelle { get; private set; }
		public int? PlatzID { get; private set; }
		public Priletra.sdk.DataAccess.Models.ValueTypes.Zeitraum Zeitraum { get; set; }
		public Priletra.sdk.DataAccess.Models.ValueTypes.Zeitraum ZeitraumGeplant { get; set; }
		public RessourcenZuweisungStatus? Status { get; set; }
		public string Bezeichnung { get; set; }
		public String Bemerkungen { get; set; }
		public DateTime? LastChanged { get; set; }
		
		/// <summary>
		/// Starts as an empty model, so SpeichernAsync has a target to copy the fields into even
		/// when nothing was loaded.
		/// </summary>
		RessourceZuweisungsModel _RessourceZuweisungsModel = new RessourceZuweisungsModel();
		public Priletra.sdk.DataAccess.Models.Ressources.Models.RessourceZuweisungsModel RessourceZuweisungsModel
		{
			get
			{
				return _RessourceZuweisungsModel;
			}
			set
			{
				// A null assignment is ignored, so the previous model and all copied fields stay
				// as they were.
				if (value == null) return;
				_RessourceZuweisungsModel = value;

				ID = value.ID;
				// Quelle is replaced and its name fetched again only when the source kind or ID
				// differs, so reloading the same booking keeps an Anzeigename that was already
				// fetched.
				if (Quelle == null || value.QuelleArt != Quelle.QuellArt || value.QuelleID != Quelle.QuellID)
				{
					Quelle = new Priletra.sdk.DataAccess.Models.Ressources.Models.RessourcenZuweisungsQuelleModel() { QuellArt = value.QuelleArt, QuellID = value.QuelleID };
					// The lookup runs on a started but never awaited task, so Anzeigename may
					// still be empty when the setter returns and is filled in later.
					Task Loading = new Task(() => {
						Essentials.TryDeserializeResponse(
							SyncAsync.RunSync(() => Essentials.ApiRequestAsJson<string>(
									Datenbank.Connector.Proxy,
									PlatzAccess.BRARIBEXAccess.MandantAccess.ApiUrl + "FindeRessourcenZuweisungsQuelleViaMerkmale",
									Datenbank.Token,
									Essentials.Method._POST,
									new Priletra.sdk.DataAccess.Models.Ressourcen.RequestModels.RessourcenZuweisungsQuelleRequestModel()
									{
										IDs = new Tuple<Int32, RessourcenZuweisungQuelleArten>[] { Tuple.Create(value.QuelleID.Value, value.QuelleArt.Value) }
									}, CancellationToken.None)),
							out MultiResponseModel<RessourcenZuweisungsQuelleModel> Response);
						if (Response.OK && Response.Count == 1)
						{
							// Compares against the current Quelle rather than the captured value,
							// because a later assignment may have replaced Quelle while the
							// request ran; an answer for an older source is then dropped.
							if (Quelle != null && Quelle.QuellID == Response.Single().QuellID && Quelle.QuellArt == Response.Single().QuellArt)
								Quelle.Anzeigename = Response.Single().Anzeigename;
						}
					});
					Loading.Start();
				}

				// PlatzID follows the model's RessourceID, so after a reload it names the place
				// the server reports.
				PlatzID = value.RessourceID;
				Zeitraum = value.Zeitraum;
				ZeitraumGeplant = value.ZeitraumGeplant;
				Bemerkungen = value.Bemerkungen;
				LastChanged = value.LastChanged;
			}
		}

		public PlatzAccess PlatzAccess { get; set; }

		/// <summary>
		/// With ID 12 the URL ends in "RessourceZuweisung/12/"; the save and delete actions are
		/// appended to it.
		/// </summary>
		public string ApiUrl => PlatzAccess.ApiUrl + "RessourceZuweisung/" + ID?.ToString() + "/";

		#region Database Connectors

		public DatenbankAccess Datenbank => PlatzAccess.Datenbank;

		#endregion
		#endregion

		#region Methods

		internal static async Task<SingleResponseModel<BuchungAccess>> GetBuchungAsync(PlatzAccess Platz, int ID)
		{
			// ID must be set before ReloadAsync, which reads ID.Value and fails when it is null;
			// PlatzID names the place asked, so a booking still on it is not taken as moved.
			var Buchung = new BuchungAccess() { PlatzAccess = Platz, ID = ID, PlatzID = Platz.ID };

			// Result is the instance even when the reload failed, so callers must check OK before
			// using its fields.
			ResponseModel Response = await Buchung.ReloadAsync();
			return new SingleResponseModel<BuchungAccess>()
			{
				ErrorCode = Response.ErrorCode,
				ErrorInfo = Response.ErrorInfo,
				OK = Response.OK,
				Result = Buchung,
				ServerTimestamp = Response.ServerTimestamp
			};
		}

		/// <summary>
		/// Blocks the caller until ReloadAsync has finished.
		/// </summary>
		public ResponseModel Reload() =>
			SyncAsync.RunSync(() => ReloadAsync());

		public async Task<ResponseModel> ReloadAsync(CancellationToken CancelToken = new CancellationToken())
		{
			Priletra.sdk.DataAccess.Models.ResponseModels.MultiResponseModel<RessourceZuweisungsModel> Response;
            // Asks for exactly this one ID; anything other than a single returned entry is treated
            // as failure below.
            Essentials.TryDeserializeResponse(
                Convert.ToString(await Essentials.ApiRequestAsJson<string>(
                    Datenbank.Connector.Proxy,
                    PlatzAccess.BRARIBEXAccess.MandantAccess.ApiUrl + "GetZuweisungen",
                    Datenbank.Token,
                    Essentials.Method._POST,
                    new RessourceZuweisungenRequestModel() { IDs = new int[] { ID.Value, } },
                    CancelToken)), out Response);
            ResponseModel realresponse = new ResponseModel();
            if (Response.OK && Response.Count == 1)
            {
                if (this.PlatzID != Response.First().RessourceID) // in diesem fall gehört die Buchung zu einem anderen Platz (vermutlich rechter Klick->verschieben)
                {
                    // The message is added only when the booking now has a place; it makes OK
                    // false below even if that place is then loaded.
                    if (Response.First().RessourceID.HasValue)
                        realresponse.ErrorInfo.Add("Neuer Platz konnte nicht zugeordnet werden. Bitte die Buchung vom entsprechendem Platz aus suchen.");

                    // Das Platz Datenmodel prüfen, ob anzupassen ist.
                    Priletra.sdk.DataAccess.Models.ResponseModels.MultiResponseModel<PlatzAccess> RetrivedRessource; // Platz Daten nachladen
                    Essentials.TryDeserializeResponse(
                        Convert.ToString(await Essentials.ApiRequestAsJson<string>(
                            Datenbank.Connector.Proxy,
                            PlatzAccess.BRARIBEXAccess.MandantAccess.ApiUrl + "GetRessources",
                            Datenbank.Token,
                            Essentials.Method._POST,
                            new Priletra.sdk.DataAccess.Models.Ressourcen.RequestModels.RessourcenRequestModel() { IDs = new int[] { (int)Response.First().RessourceID } },
                            CancelToken)),
                        out RetrivedRessource);
                    if (RetrivedRessource.OK && RetrivedRessource.Count == 1)
                    {
                        // The loaded place gets the current BRARIBEXAccess so that the API URLs and the
                        // database built from it keep working.
                        RetrivedRessource.First().BRARIBEXAccess = PlatzAccess.BRARIBEXAccess;
                        // From here on, ApiUrl and Datenbank resolve through the newly loaded
                        // place.
                        PlatzAccess = RetrivedRessource.First();
                    }
                }

                // Assigned after the place swap, so PlatzID takes the new RessourceID and the
                // source lookup uses the current connection.
                RessourceZuweisungsModel = Response.First();
				// With PlatzID 5 and a returned RessourceID of 5 no message exists and OK is true;
				// with RessourceID 7 the fields are still loaded but OK is false.
				realresponse.OK = !realresponse.ErrorInfo.Any();
			}
			else 
			{ 
                // The server's error code and info are passed on, OK keeps its default, and the
                // booking's fields are left unchanged.
                realresponse.ErrorCode = Response.ErrorCode;
                realresponse.ErrorInfo = Response.ErrorInfo;
            }
			return realresponse;
		}

		public ResponseModel Speichern() =>
			SyncAsync.RunSync(() => SpeichernAsync());

		public async Task<ResponseModel> SpeichernAsync(CancellationToken CancelToken = new CancellationToken())
		{
            Priletra.sdk.DataAccess.Models.ResponseModels.ResponseModel Response;

            // Every editable property is copied into the model before posting, so the server
            // receives the current property values rather than those of the last load.
            RessourceZuweisungsModel.ID = ID;
            RessourceZuweisungsModel.RessourceID = PlatzID;
			RessourceZuweisungsModel.Zeitraum = Zeitraum;
			RessourceZuweisungsModel.ZeitraumGeplant = ZeitraumGeplant;
			RessourceZuweisungsModel.Bezeichnung = Bezeichnung;
			RessourceZuweisungsModel.Bemerkungen = Bemerkungen;
			RessourceZuweisungsModel.Status = Status;
			RessourceZuweisungsModel.LastChanged = LastChanged;

            // The deserialized server response is returned as it is, without further checks.
            Essentials.TryDeserializeResponse(
                Convert.ToString(await Essentials.ApiRequestAsJson<string>(
                    Datenbank.Connector.Proxy,
                    ApiUrl + "SaveChanges",
                    Datenbank.Token,
                    Essentials.Method._POST,
                    RessourceZuweisungsModel,
                    CancelToken)), out Response);

            return Response;
        }

		public ResponseModel Löschen() =>
			SyncAsync.RunSync(() => LöschenAsync());

		public async Task<ResponseModel> LöschenAsync(CancellationToken CancelToken = new CancellationToken())
		{
            Priletra.sdk.DataAccess.Models.ResponseModels.ResponseModel Response;

            // No body is sent; the booking is identified only by the ID inside ApiUrl.
            Essentials.TryDeserializeResponse(
                Convert.ToString(await Essentials.ApiRequestAsJson<string>(
                    Datenbank.Connector.Proxy,
                    ApiUrl + "Delete",
                    Datenbank.Token,
                    Essentials.Method._POST,
                    null,
                    CancelToken)), out Response);

            return Response; 
        }

        #endregion
    }
}
