/*
 * Registers a LiD examination with the BAMF service. The caller sets pruefungDaten and then calls
 * Send, which checks that the first two components of Version.Version read "2.3" and hands over to
 * Send_23. Send_23 copies the shared Transaktionssteuerung values, the StaticData producer details
 * and the examination data into the generated 2.3 request. It then calls the service client and
 * turns the reply's examination key and transaction data into the library's own output message.
 * Any exception raised inside Send's try, including an unsupported version, goes to
 * Helper.HandleWebRequestException.
 */
using Priletra.bamf.Data;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Priletra.bamf.InputMessages
{
	/// <summary>
	/// LiD-Prüfung erfassen.
	/// FaNIt-Website: Eingabenachricht -> 17.4 LiD-Prüfung erfassen.
	/// </summary>
	[MessageDescription("LiD-Prüfung erfassen", BamfDatentypen.LiDPruefungErfassen)]
	public class LiDPruefungErfassen : InputMessageBase
	{
		private LiDPrüfung pruefungDatenField;

		public override string EndpointAddress { get { return "LiDPruefungErfassen/"; } }

		/// <summary>
		/// Public parameterless constructor, which XmlSerializer needs to create the message when
		/// deserializing it.
		/// </summary>
		public LiDPruefungErfassen() { }

		/// <param name="UseTestEnvironment">
		/// True, um die Testumgebung von BAMF zu verwenden.
		/// </param>
		/// <param name="Username">
		/// Der Benutzername des BAMF-Portalkontos, welches für den Zugriff verwendet wird.
		/// </param>
		/// <param name="Password">
		/// Das Passwort des BAMF-Portalkontos, welches für den Zugriff verwendet wird.
		/// </param>
		public LiDPruefungErfassen(bool UseTestEnvironment,
			string Username, string Password)
			: base(UseTestEnvironment, Username, Password)
		{
		}

		/// <summary>
		/// LiD-Prüfung
		/// </summary>
		[XmlElement(Order = 1)]
		public LiDPrüfung pruefungDaten
		{
			get { return this.pruefungDatenField; }
			set { this.pruefungDatenField = value; }
		}

		/// <summary>
		/// Returns the converted reply and also hands back, through the out parameters, the
		/// generated request and the raw service reply. ToString(2) keeps only major.minor, so a
		/// version of 2.3.5 still matches "2.3".
		/// </summary>
		public override OutputMessages.OutputMessageBase Send(
			out object InputMessage, out object OriginalOutputMessage)
		{
			try
			{
				if (Version.Version.ToString(2) == "2.3")
					return this.Send_23(out InputMessage, out OriginalOutputMessage);
				else
				{
					// Thrown inside the try, so an unsupported version such as 2.4 is handled by
					// the same catch as a failed web request.
					throw new Exception(
						string.Concat("Version ", Version.Version.ToString(2), " is not implemented."));
				}
			}
			catch (Exception ex)
			{
				// If the handler returns instead of throwing, both out parameters are set to null
				// and null is returned, so callers must check for a null result.
				Helper.HandleWebRequestException(ex);
				InputMessage = null;
				OriginalOutputMessage = null;
				return null;
			}
		}

		private OutputMessages.LiDPruefungErfassen Send_23(
			out object InputMessage, out object OriginalOutputMessage)
		{
			// The cast requires Client to be the 2.3 client for this message; any other type
			// raises InvalidCastException, which reaches Send's catch.
			var serviceClient = (LiDPruefungErfassenService23.LiDPruefungErfassenClient)this.Client;

			// pruefungDaten must be set before sending, because its members are read without a
			// null check. The Specified flags tell XmlSerializer whether to emit the optional
			// nurSynchron and nurValidieren elements. Nested references are rebuilt as new objects
			// that carry only kennung, and a null reference stays null.
			LiDPruefungErfassenService23.LiDPruefungErfassenInputMessage inputMessage =
			new ()
			{
				transaktionssteuerung = new ()
				{
					benutzer = Transaktionssteuerung.Benutzer,
					fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
					mandant = Transaktionssteuerung.Mandant,
					nurSynchron = Transaktionssteuerung.NurSynchron,
					nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
					nurValidieren = Transaktionssteuerung.NurValidieren,
					nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified,
					hersteller = StaticData.Producer,
					produkt = StaticData.Product,
					version = StaticData.ProductVersion
				},
				pruefungDaten = new ()
				{
					datum = this.pruefungDaten.datum,
					email = this.pruefungDaten.email,
					kurstraeger = this.pruefungDaten.kurstraeger is null ? null : new ()
					{
						kennung = this.pruefungDaten.kurstraeger.kennung
					},
					lieferungStandort = this.pruefungDaten.lieferungStandort is null ? null : new ()
					{
						kennung = this.pruefungDaten.lieferungStandort.kennung
					},
					pruefungsort = this.pruefungDaten.pruefungsort is null ? null : new ()
					{
						kennung = this.pruefungDaten.pruefungsort.kennung
					},
					raumnummer = this.pruefungDaten.raumnummer,
					rechnungStandort = this.pruefungDaten.rechnungStandort is null ? null : new ()
					{
						kennung = this.pruefungDaten.rechnungStandort.kennung
					},
					uhrzeit = this.pruefungDaten.uhrzeit
				}
			};

			// Assigned before the call, but if the call throws, the catch in Send overwrites it
			// with null.
			InputMessage = inputMessage;

			LiDPruefungErfassenService23.LiDPruefungErfassenOutputMessage outputMessage =
				serviceClient.pruefungErfassen(inputMessage);

			OutputMessages.LiDPruefungErfassen returnValue = new();
			OriginalOutputMessage = outputMessage;

			// The null-conditional checks let a null reply produce an empty result object instead
			// of an exception.
			if (outputMessage?.pruefung != null)
			{
				returnValue.pruefung = new ()
				{
					kennung = outputMessage.pruefung.kennung
				};
			}

			if (outputMessage?.transaktionsdaten != null)
			{
				returnValue.transaktionsdaten = new Transaktionsdaten
				{
					kennung = outputMessage.transaktionsdaten.kennung
				};

				if (outputMessage.transaktionsdaten.meldung != null)
				{
					// Each service message is copied field by field into a Meldung; an empty array
					// yields an empty array.
					returnValue.transaktionsdaten.meldung = outputMessage.transaktionsdaten.meldung.Select(
						x => new Meldung
						{
							kennung = x.kennung,
							beschreibung = x.beschreibung,
							meldung = x.meldung,
							sequenz = x.sequenz
						}).ToArray();
				}
			}

			return returnValue;
		}
	}
}
