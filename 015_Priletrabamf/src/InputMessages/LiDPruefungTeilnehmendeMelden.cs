/*
 * Reports participants for an existing LiD examination. The caller sets the examination key in
 * pruefung and fills gefoerdert with funded participants by file number and birth date,
 * selbstzahlend with the full personal data of self-paying participants, or both. Send checks for
 * version 2.3 and delegates to Send_23, which converts both lists into the generated 2.3 types and
 * calls pruefungTeilnehmendeMelden. It then converts the reply's self-paying entries, each with
 * its assigned kennung, and its transaction data back into library types. Any exception in Send
 * goes to Helper.HandleWebRequestException and yields null outputs.
 */
using Priletra.bamf.Data;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Priletra.bamf.InputMessages
{
	/// <summary>
	/// LiD-Prüfung Teilnehmende melden.
	/// FaNIt-Website: Eingabenachricht -> 17.5 LiD-Prüfung Teilnehmende melden.
	/// </summary>
	[MessageDescription("LiD-Prüfung Tn melden", BamfDatentypen.LiDPruefungTeilnehmendeMelden)]
	public class LiDPruefungTeilnehmendeMelden : InputMessageBase
	{
		private LiDPrüfungIdentifikation pruefungField;

		private TeilnehmerIdentifikation[] gefoerdertField;

		private PersonendatenSelbstzahlend[] selbstzahlendField;

		public override string EndpointAddress
		{ get { return "LiDPruefungTeilnehmendeMelden/"; } }

		/// <summary>
		/// Public parameterless constructor that XmlSerializer needs for deserialization.
		/// </summary>
		public LiDPruefungTeilnehmendeMelden() { }

		/// <param name="UseTestEnvironment">
		/// True, um die Testumgebung von BAMF zu verwenden.
		/// </param>
		/// <param name="Username">
		/// Der Benutzername des BAMF-Portalkontos, welches für den Zugriff verwendet wird.
		/// </param>
		/// <param name="Password">
		/// Das Passwort des BAMF-Portalkontos, welches für den Zugriff verwendet wird.
		/// </param>
		public LiDPruefungTeilnehmendeMelden(bool UseTestEnvironment,
			string Username, string Password)
			: base(UseTestEnvironment, Username, Password)
		{
		}

		/// <summary>
		/// LiD-Prüfung
		/// </summary>
		[XmlElement(Order = 1)]
		public LiDPrüfungIdentifikation pruefung
		{
			get { return pruefungField; }
			set { pruefungField = value; }
		}

		/// <summary>
		/// Geförderte Teilnehmende, die gemeldet werden sollen.
		/// </summary>
		[XmlElement("gefoerdert", Order = 2)]
		public TeilnehmerIdentifikation[] gefoerdert
		{
			// Send_23 keeps a null array null and turns an empty array into an empty array, so
			// either form may be left here.
			get { return gefoerdertField; }
			set { gefoerdertField = value; }
		}

		/// <summary>
		/// Selbstzahlende Teilnehmende, die gemeldet werden sollen.
		/// </summary>
		[XmlElement("selbstzahlend", Order = 3)]
		public PersonendatenSelbstzahlend[] selbstzahlend
		{
			get { return selbstzahlendField; }
			set { selbstzahlendField = value; }
		}

		/// <summary>
		/// Dispatch on the major.minor version: for example, 2.3.0 gives "2.3" and goes to Send_23,
		/// while 2.2 throws inside the try and is handled like a failed request.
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
					throw new Exception(
						string.Concat("Version ", Version.Version.ToString(2), " is not implemented."));
				}
			}
			catch (Exception ex)
			{
				// If the handler returns, callers receive null for the result and for both out
				// parameters.
				Helper.HandleWebRequestException(ex);
				InputMessage = null;
				OriginalOutputMessage = null;
				return null;
			}
		}

		private OutputMessages.LiDPruefungTeilnehmendeMelden Send_23(
			out object InputMessage, out object OriginalOutputMessage)
		{
			// Client must be the 2.3 participant-reporting client; any other type raises
			// InvalidCastException, which is caught in Send.
			var serviceClient =
				(LiDPruefungTeilnehmendeMeldenService23.LiDPruefungTeilnehmendeMeldenClient)this.Client;

			// pruefung must be set, because its kennung is read without a null check. The ?. on
			// gefoerdert and selbstzahlend keeps a null list null, while an empty list becomes an
			// empty array. For example, with two funded participants and selbstzahlend null, the
			// request holds two TeilnehmerIdentifikation and no self-paying entries. Address,
			// state and nationality objects are rebuilt only when present, and state and
			// nationality carry their code alone.
			LiDPruefungTeilnehmendeMeldenService23.LiDPruefungTeilnehmendeMeldenInputMessage inputMessage =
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
				pruefung = new ()
				{
					kennung = this.pruefung.kennung
				},
				gefoerdert = this.gefoerdert?.Select(x =>
					new LiDPruefungTeilnehmendeMeldenService23.TeilnehmerIdentifikation
					{
						aktenzeichen = x.Aktenzeichen,
						geburtsdatum = x.Geburtsdatum
					}).ToArray(),
				selbstzahlend = this.selbstzahlend?.Select(x =>
					new LiDPruefungTeilnehmendeMeldenService23.PersonendatenSelbstzahlend
					{
						adresse = x.adresse is null ? null : new ()
						{
							adresszusatz = x.adresse.adresszusatz,
							bundesland = x.adresse.bundesland,
							careOf = x.adresse.careOf,
							hausnummer = x.adresse.hausnummer,
							ort = x.adresse.ort,
							plz = x.adresse.plz,
							postfach = x.adresse.postfach,
							staat = x.adresse.staat is null ? null : new ()
							{
								code = x.adresse.staat.code
							},
							strasse = x.adresse.strasse
						},
						familienname = x.familienname,
						familiennameNichtVorhanden = x.familiennameNichtVorhanden,
						geburtsdatum = x.geburtsdatum,
						geburtsort = x.geburtsort,
						staatsangehoerigkeit = x.staatsangehoerigkeit is null ? null : new ()
						{
							code = x.staatsangehoerigkeit.code
						},
						vorname = x.vorname,
						vornameNichtVorhanden = x.vornameNichtVorhanden
					}).ToArray()
			};

			// Set before the call; if the call throws, Send's catch replaces it with null.
			InputMessage = inputMessage;

			LiDPruefungTeilnehmendeMeldenService23.LiDPruefungTeilnehmendeMeldenOutputmessage
				outputMessage = serviceClient.pruefungTeilnehmendeMelden(inputMessage);

			OutputMessages.LiDPruefungTeilnehmendeMelden returnValue = new ();
			OriginalOutputMessage = outputMessage;

			// The reply is dereferenced without a null check here, so a null reply throws and ends
			// in Send's catch rather than yielding an empty result.
			if (outputMessage.selbstzahlend != null)
			{
				// Each self-paying entry keeps the kennung returned by the service next to the
				// echoed personal data, which is copied with the same null handling as the
				// request.
				returnValue.selbstzahlend = outputMessage.selbstzahlend.Select(
					x => new LiDPersonSelbstzahlend
					{
						kennung = x.kennung,
						personenDaten = x.personenDaten is null ? null : new ()
						{
							adresse = x.personenDaten.adresse is null ? null : new ()
							{
								adresszusatz = x.personenDaten.adresse.adresszusatz,
								bundesland = x.personenDaten.adresse.bundesland,
								careOf = x.personenDaten.adresse.careOf,
								hausnummer = x.personenDaten.adresse.hausnummer,
								ort = x.personenDaten.adresse.ort,
								plz = x.personenDaten.adresse.plz,
								postfach = x.personenDaten.adresse.postfach,
								staat = x.personenDaten.adresse.staat is null ? null : new ()
								{
									code = x.personenDaten.adresse.staat.code
								},
								strasse = x.personenDaten.adresse.strasse
							},
							familienname = x.personenDaten.familienname,
							familiennameNichtVorhanden = x.personenDaten.familiennameNichtVorhanden,
							vorname = x.personenDaten.vorname,
							vornameNichtVorhanden = x.personenDaten.vornameNichtVorhanden,
							geburtsdatum = x.personenDaten.geburtsdatum,
							geburtsort = x.personenDaten.geburtsort,
							staatsangehoerigkeit = x.personenDaten.staatsangehoerigkeit is null ?
							null : new ()
							{
								code = x.personenDaten.staatsangehoerigkeit.code
							}
						}
					}).ToArray();
			}

			if (outputMessage.transaktionsdaten != null)
			{
				returnValue.transaktionsdaten = new Transaktionsdaten
				{
					kennung = outputMessage.transaktionsdaten.kennung
				};

				if (outputMessage.transaktionsdaten.meldung != null)
				{
					// Service messages are copied field by field; an empty array stays empty.
					returnValue.transaktionsdaten.meldung = outputMessage.transaktionsdaten.meldung.Select(
						x => new Data.Meldung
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
