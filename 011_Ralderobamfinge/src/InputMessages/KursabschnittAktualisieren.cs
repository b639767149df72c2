/*
 * Sends a course-section update for one course to a versioned service. The object carries the
 * course identification and the section data, which are also serialized to XML in that order. Send
 * picks a per-version method from the two-part version string. That method copies the data into
 * the matching service's own types, adds transaction-control values and fixed producer/product
 * data, and calls the client. It then maps the reply's transaction data into a shared output type.
 * The four versions send the same core fields and differ mainly in the newer optional fields.
 */
using System;
using Raldero.bamf.inge.InputMessages;
using Raldero.bamf.inge.OutputMessages;
using System.Xml.Serialization;
using Raldero.bamf.inge.Data;
using System.Linq;
using System.Data.Common;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using System.ComponentModel.Design;
using System.ServiceModel.Description;

namespace Raldero.bamf.inge.InputMessages
{
	[MessageDescription("Kursabschnitt aktualisieren", BamfDatentypen.Kursabschnittsaktualisierung)]
	public class KursabschnittAktualisieren : InputMessageBase
	{
		/// <summary>
		/// XmlSerializer needs a public parameterless constructor, so this one is required for the
		/// XmlSerializer attributes below to work; it leaves both data properties null until they
		/// are set.
		/// </summary>
		public KursabschnittAktualisieren()
		{
		}

		/// <summary>
		/// Passes the environment choice and credentials straight to the base constructor; this
		/// class keeps no state of its own beyond the two data fields.
		/// </summary>
		public KursabschnittAktualisieren(bool UseTestEnvironment, String Username, String Password) : base(UseTestEnvironment, Username, Password)
		{
		}

        /// <summary>
        /// Relative address segment for this message type; only this segment is defined here.
        /// </summary>
        public override string EndpointAddress => "KursabschnittAktualisieren/";
        
		/// <summary>
		/// Backing field for kurs; every Send_xx method reads kurs.kennung from it without a null
		/// check, so it must be set before sending.
		/// </summary>
		private Raldero.bamf.inge.Data.KursIdentifikation kursField;

		/// <summary>
		/// Backing field for kursabschnitt, the whole section payload that each Send_xx method
		/// copies field by field into the version-specific request.
		/// </summary>
		private Raldero.bamf.inge.Data.Kursabschnittsbeginn kursabschnittField;

		/// <summary>
		/// Order=1 here and Order=2 on kursabschnitt make XmlSerializer write the course
		/// identification element before the section element.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public Raldero.bamf.inge.Data.KursIdentifikation kurs
		{
			get
			{
				return this.kursField;
			}
			set
			{
				this.kursField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public Raldero.bamf.inge.Data.Kursabschnittsbeginn kursabschnitt
		{
			get
			{
				return this.kursabschnittField;
			}
			set
			{
				this.kursabschnittField = value;
			}
		}

		/// <summary>
		/// Dispatches on version, and returns null with both out values null whenever any step
		/// throws. Such failures include an unknown version, a client of the wrong type, null
		/// required data or a failed service call, provided Helper.HandleWebRequestException
		/// returns rather than rethrows.
		/// </summary>
		public override OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
		{
			try
			{
				// Compares only the two-part version string; for example "2.2" routes to Send_22.
				// Adding a new service version means adding a case here and a matching Send_xx
				// method.
				switch (Version.Version.ToString(2))
				{
					case "2.0": return Send_20(out InputMessage, out OriginalOutputMessage);
                    case "2.1": return Send_21(out InputMessage, out OriginalOutputMessage);
                    case "2.2": return Send_22(out InputMessage, out OriginalOutputMessage);
					case "2.3": return Send_23(out InputMessage, out OriginalOutputMessage);

					// Thrown inside the try, so an unsupported version such as "1.9" goes through
					// the same catch and handler as a transport error instead of reaching the
					// caller directly.
					default: throw new System.Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
					
				}
			}
			catch (System.Exception ex)
			{
				// The out parameters are reset after the handler runs. A caller therefore gets a
				// null InputMessage even when the request object was built and assigned before the
				// service call failed.
				Helper.HandleWebRequestException(ex);
				InputMessage = null;
				OriginalOutputMessage = null;
				return null;
			}
		}

		/// <summary>
		/// Builds the version 2.3 request. This is the only version that sends angabeKursform and
		/// the excursion destination (ziel), in addition to the KiBe and accessibility fields
		/// introduced with 2.2.
		/// </summary>
		private OutputMessages.Kursabschnitt Send_23(out object InputMessage, out object OriginalOutputMessage)
		{
			// Client must be the 2.3 proxy type; any other type throws InvalidCastException here,
			// which Send catches.
			var client = ((KursabschnittAktualisierenService23.KursabschnittAktualisierenClient)Client);

			// User, tenant, continued transaction and the two mode flags come from
			// Transaktionssteuerung. Their ...Specified flags are copied too, following the
			// XmlSerializer pattern for optional values. Producer, product and product version
			// always come from StaticData, not from the caller.
			var input = new Raldero.bamf.inge.KursabschnittAktualisierenService23.KursabschnittInputMessage
			{
				transaktionssteuerung = new KursabschnittAktualisierenService23.Transaktionssteuerung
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

				kurs = new KursabschnittAktualisierenService23.KursIdentifikation
				{
					kennung = this.kurs.kennung
				}
			};

			// aktuellerKursabschnitt is read without a null check, so it must be set;
			// gesamteAnzahlTN is copied unchanged.
			input.kursabschnitt = new KursabschnittAktualisierenService23.Kursabschnittsbeginn
			{
				aktuellerKursabschnitt = new KursabschnittAktualisierenService23.Abschnitt
				{
					beginn = kursabschnitt.aktuellerKursabschnitt.beginn,
					ende = kursabschnitt.aktuellerKursabschnitt.ende,
					kursabschnitt = kursabschnitt.aktuellerKursabschnitt.kursabschnitt
				},
				gesamteAnzahlTN = this.kursabschnitt.gesamteAnzahlTN
			};

            // abschnittPlanung, kursort and unterrichtszeiten have no null guard, so a null source
            // throws. The participant and interruption lists use ?. and stay null when absent.
            // angabeKiBeSpecified is copied with angabeKiBe, so the flag is sent only as the
            // caller marked it.
            input.kursabschnitt.kursdurchfuehrung = new KursabschnittAktualisierenService23.KursVerlauf
            {
                abschnittPlanung = kursabschnitt.kursdurchfuehrung.abschnittPlanung.Select(x => new KursabschnittAktualisierenService23.Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt }).ToArray(),
                kursort = new KursabschnittAktualisierenService23.KursortIdentifikation { kennung = kursabschnitt.kursdurchfuehrung.kursort.kennung },
                maximaleAnzahlTN = kursabschnitt.kursdurchfuehrung.maximaleAnzahlTN,
                angabeKiBe = kursabschnitt.kursdurchfuehrung.angabeKiBe,
                angabeKiBeSpecified = kursabschnitt.kursdurchfuehrung.angabeKiBeSpecified,
				angabeBarrierefreiheit = kursabschnitt.kursdurchfuehrung.angabeBarrierefreiheit,
                teilnehmer = kursabschnitt.kursdurchfuehrung.teilnehmer?.Select(x => new KursabschnittAktualisierenService23.TeilnehmerIdentifikation { aktenzeichen = x.Aktenzeichen, geburtsdatum = x.Geburtsdatum }).ToArray(),
                unterbrechungen = kursabschnitt.kursdurchfuehrung.unterbrechungen?.Select(x => new KursabschnittAktualisierenService23.Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund }).ToArray(),
                unterbrechungInSchulferien = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferien,
                unterbrechungInSchulferienSpecified = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                unterrichtszeiten = kursabschnitt.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursabschnittAktualisierenService23.Unterrichtszeit { von = x.von, bis = x.bis, pauseVon = x.pauseVon, pauseBis = x.pauseBis, stundenzahl = x.stundenzahl, wochentag = x.wochentag }).ToArray(),
                angabeKursform = kursabschnitt.kursdurchfuehrung.angabeKursform
            };

			// kursleiter is required, because Select on a null list throws ArgumentNullException.
			// kursortAenderungen and lehrmittel are optional and pass through as null; each
			// location change also needs a non-null kursort.
			input.kursabschnitt.kursleiter = kursabschnitt.kursleiter.Select(x => new KursabschnittAktualisierenService23.LehrkraftIdentifikation { kennung = x.kennung }).ToArray();
			input.kursabschnitt.kursortAenderungen = kursabschnitt.kursortAenderungen?.Select(x => new KursabschnittAktualisierenService23.KursortAenderung { gueltigAb = x.gueltigAb, kursort = new KursabschnittAktualisierenService23.KursortIdentifikation { kennung = x.kursort.kennung } }).ToArray();
			input.kursabschnitt.lehrmittel = kursabschnitt.lehrmittel?.Select(x => new KursabschnittAktualisierenService23.LehrmittelIdentifikation { kennung = x.kennung }).ToArray();
			input.kursabschnitt.vorzeitigesKursende = kursabschnitt.vorzeitigesKursende;
            // A missing excursion list becomes an empty array rather than null, so the request
            // always carries an exkursion array. For example, null input gives zero elements,
            // while two excursions give two entries with datum and ziel copied.
            input.kursabschnitt.exkursion = kursabschnitt.exkursion?
                .Select(x => new KursabschnittAktualisierenService23.Exkursion { datum = x.datum, ziel = x.ziel}).ToArray()
                ?? [];

			// Assigned before the call so the caller can inspect the exact request sent, but only
			// on success, because Send overwrites it with null if the call throws.
			InputMessage = input;
			// Synchronous service call; any fault it raises propagates to the catch in Send.
			KursabschnittAktualisierenService23.KursabschnittOutputMessage response = client.kursabschnittAktualisieren(input);

			// Starts with an empty output; if the reply has no transaction data, this default
			// object is returned as it is.
			OutputMessages.Kursabschnitt outputMessage = new OutputMessages.Kursabschnitt();

			OriginalOutputMessage = response;
			// Only kennung and the messages are taken from the reply; the full reply stays
			// available through OriginalOutputMessage.
			if (response.transaktionsdaten != null)
			{
				outputMessage.transaktionsdaten = new Raldero.bamf.inge.Transaktionsdaten
				{
					kennung = response.transaktionsdaten.kennung,
				};
				// Each message keeps its kennung, description, text and sequence number, so a
				// reply with three messages yields three Meldung entries in the same order. The
				// outer null check keeps meldung null, not empty, when the reply has none.
				if (response.transaktionsdaten.meldung != null) outputMessage.transaktionsdaten.meldung = response?.transaktionsdaten?.meldung?.Select(x => new Raldero.bamf.inge.Meldung { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz }).ToArray();
			}

			return outputMessage;
		}

		/// <summary>
		/// Builds the version 2.2 request. It matches 2.3 except that angabeKursform is not sent
		/// and excursions carry only their date.
		/// </summary>
		private OutputMessages.Kursabschnitt Send_22(out object InputMessage, out object OriginalOutputMessage)
		{
			var client = ((KursabschnittAktualisierenService22.KursabschnittAktualisierenClient)Client);

			var input = new Raldero.bamf.inge.KursabschnittAktualisierenService22.KursabschnittInputMessage
			{
				transaktionssteuerung = new KursabschnittAktualisierenService22.Transaktionssteuerung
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

				kurs = new KursabschnittAktualisierenService22.KursIdentifikation
				{
					kennung = this.kurs.kennung
				}
			};

			input.kursabschnitt = new KursabschnittAktualisierenService22.Kursabschnittsbeginn
			{
				aktuellerKursabschnitt = new KursabschnittAktualisierenService22.Abschnitt
				{
					beginn = kursabschnitt.aktuellerKursabschnitt.beginn,
					ende = kursabschnitt.aktuellerKursabschnitt.ende,
					kursabschnitt = kursabschnitt.aktuellerKursabschnitt.kursabschnitt
				},
				gesamteAnzahlTN = this.kursabschnitt.gesamteAnzahlTN
			};

			// Same null rules as in 2.3: the planned sections, course location and teaching times
			// are required, while participants and interruptions may be null.
			input.kursabschnitt.kursdurchfuehrung = new KursabschnittAktualisierenService22.KursVerlauf
			{
				abschnittPlanung = kursabschnitt.kursdurchfuehrung.abschnittPlanung.Select(x => new KursabschnittAktualisierenService22.Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt }).ToArray(),
				kursort = new KursabschnittAktualisierenService22.KursortIdentifikation { kennung = kursabschnitt.kursdurchfuehrung.kursort.kennung },
				maximaleAnzahlTN = kursabschnitt.kursdurchfuehrung.maximaleAnzahlTN,
				angabeKiBe = kursabschnitt.kursdurchfuehrung.angabeKiBe,
				angabeKiBeSpecified = kursabschnitt.kursdurchfuehrung.angabeKiBeSpecified,
				angabeBarrierefreiheit = kursabschnitt.kursdurchfuehrung.angabeBarrierefreiheit,
				teilnehmer = kursabschnitt.kursdurchfuehrung.teilnehmer?.Select(x => new KursabschnittAktualisierenService22.TeilnehmerIdentifikation { aktenzeichen = x.Aktenzeichen, geburtsdatum = x.Geburtsdatum }).ToArray(),
				unterbrechungen = kursabschnitt.kursdurchfuehrung.unterbrechungen?.Select(x => new KursabschnittAktualisierenService22.Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund }).ToArray(),
				unterbrechungInSchulferien = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferien,
                unterbrechungInSchulferienSpecified = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                unterrichtszeiten = kursabschnitt.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursabschnittAktualisierenService22.Unterrichtszeit { von = x.von, bis = x.bis, pauseVon = x.pauseVon, pauseBis = x.pauseBis, stundenzahl = x.stundenzahl, wochentag = x.wochentag }).ToArray()
			};

			input.kursabschnitt.kursleiter = kursabschnitt.kursleiter.Select(x => new KursabschnittAktualisierenService22.LehrkraftIdentifikation { kennung = x.kennung }).ToArray();
			input.kursabschnitt.kursortAenderungen = kursabschnitt.kursortAenderungen?.Select(x => new KursabschnittAktualisierenService22.KursortAenderung { gueltigAb = x.gueltigAb, kursort = new KursabschnittAktualisierenService22.KursortIdentifikation { kennung = x.kursort.kennung } }).ToArray();
			input.kursabschnitt.lehrmittel = kursabschnitt.lehrmittel?.Select(x => new KursabschnittAktualisierenService22.LehrmittelIdentifikation { kennung = x.kennung }).ToArray();
			input.kursabschnitt.vorzeitigesKursende = kursabschnitt.vorzeitigesKursende;
			// Only datum is copied, so any ziel set on an excursion is dropped for this version; a
			// null list still becomes an empty array.
			input.kursabschnitt.exkursion = kursabschnitt.exkursion?
				.Select(x => new KursabschnittAktualisierenService22.Exkursion { datum = x.datum }).ToArray()
				?? [];

			// Set before the call, as in 2.3, and cleared by Send if the call fails.
			InputMessage = input;
			KursabschnittAktualisierenService22.KursabschnittOutputMessage response = client.kursabschnittAktualisieren(input);

			OutputMessages.Kursabschnitt outputMessage = new OutputMessages.Kursabschnitt();

			OriginalOutputMessage = response;
			// Same reply mapping as the other versions: transaction id plus messages, when
			// present.
			if (response.transaktionsdaten != null)
			{
				outputMessage.transaktionsdaten = new Raldero.bamf.inge.Transaktionsdaten
				{
					kennung = response.transaktionsdaten.kennung,
				};
				if (response.transaktionsdaten.meldung != null) outputMessage.transaktionsdaten.meldung = response?.transaktionsdaten?.meldung?.Select(x => new Raldero.bamf.inge.Meldung { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz }).ToArray();
			}

			return outputMessage;
		}

		/// <summary>
		/// Builds the version 2.1 request: like 2.2, but without the KiBe and accessibility fields.
		/// </summary>
		private OutputMessages.Kursabschnitt Send_21(out object InputMessage, out object OriginalOutputMessage)
		{
			// Requires the 2.1 proxy type; a mismatch throws and is handled by Send.
			var client = ((KursabschnittAktualisierenService21.KursabschnittAktualisierenClient)Client);

			var input = new Raldero.bamf.inge.KursabschnittAktualisierenService21.KursabschnittInputMessage
			{
				transaktionssteuerung = new KursabschnittAktualisierenService21.Transaktionssteuerung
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

				kurs = new KursabschnittAktualisierenService21.KursIdentifikation
				{
					kennung = this.kurs.kennung
				}
			};

			input.kursabschnitt = new KursabschnittAktualisierenService21.Kursabschnittsbeginn
			{
				aktuellerKursabschnitt = new KursabschnittAktualisierenService21.Abschnitt
				{
					beginn = kursabschnitt.aktuellerKursabschnitt.beginn,
					ende = kursabschnitt.aktuellerKursabschnitt.ende,
					kursabschnitt = kursabschnitt.aktuellerKursabschnitt.kursabschnitt
				},
				gesamteAnzahlTN = this.kursabschnitt.gesamteAnzahlTN
			};

			// angabeKiBe, angabeKiBeSpecified and angabeBarrierefreiheit are not mapped here, so
			// values set for them have no effect under 2.1.
			input.kursabschnitt.kursdurchfuehrung = new KursabschnittAktualisierenService21.KursVerlauf
			{
				abschnittPlanung = kursabschnitt.kursdurchfuehrung.abschnittPlanung.Select(x => new KursabschnittAktualisierenService21.Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt }).ToArray(),
				kursort = new KursabschnittAktualisierenService21.KursortIdentifikation { kennung = kursabschnitt.kursdurchfuehrung.kursort.kennung },
				maximaleAnzahlTN = kursabschnitt.kursdurchfuehrung.maximaleAnzahlTN,
				teilnehmer = kursabschnitt.kursdurchfuehrung.teilnehmer?.Select(x => new KursabschnittAktualisierenService21.TeilnehmerIdentifikation { aktenzeichen = x.Aktenzeichen, geburtsdatum = x.Geburtsdatum }).ToArray(),
				unterbrechungen = kursabschnitt.kursdurchfuehrung.unterbrechungen?.Select(x => new KursabschnittAktualisierenService21.Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund }).ToArray(),
				unterbrechungInSchulferien = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferien,
				unterbrechungInSchulferienSpecified = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
				unterrichtszeiten = kursabschnitt.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursabschnittAktualisierenService21.Unterrichtszeit { von = x.von, bis = x.bis, pauseVon = x.pauseVon, pauseBis = x.pauseBis, stundenzahl = x.stundenzahl, wochentag = x.wochentag }).ToArray()
			};

			input.kursabschnitt.kursleiter = kursabschnitt.kursleiter.Select(x => new KursabschnittAktualisierenService21.LehrkraftIdentifikation { kennung = x.kennung }).ToArray();
			input.kursabschnitt.kursortAenderungen = kursabschnitt.kursortAenderungen?.Select(x => new KursabschnittAktualisierenService21.KursortAenderung { gueltigAb = x.gueltigAb, kursort = new KursabschnittAktualisierenService21.KursortIdentifikation { kennung = x.kursort.kennung } }).ToArray();
			input.kursabschnitt.lehrmittel = kursabschnitt.lehrmittel?.Select(x => new KursabschnittAktualisierenService21.LehrmittelIdentifikation { kennung = x.kennung }).ToArray();
			input.kursabschnitt.vorzeitigesKursende = kursabschnitt.vorzeitigesKursende;
			// Date-only excursions, with null turned into an empty array, the same as in 2.2.
			input.kursabschnitt.exkursion = kursabschnitt.exkursion?
				.Select(x => new KursabschnittAktualisierenService21.Exkursion { datum = x.datum }).ToArray()
				?? [];
			
			// Recorded before the call and reset to null by Send on failure.
			InputMessage = input;
			KursabschnittAktualisierenService21.KursabschnittOutputMessage response = client.kursabschnittAktualisieren(input);

			OutputMessages.Kursabschnitt outputMessage = new OutputMessages.Kursabschnitt();

			OriginalOutputMessage = response;
			// Transaction data and messages are mapped only when the reply contains them.
			if (response.transaktionsdaten != null)
			{
				outputMessage.transaktionsdaten = new Raldero.bamf.inge.Transaktionsdaten
				{
					kennung = response.transaktionsdaten.kennung,
				};
				if (response.transaktionsdaten.meldung != null) outputMessage.transaktionsdaten.meldung = response?.transaktionsdaten?.meldung?.Select(x => new Raldero.bamf.inge.Meldung { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz }).ToArray();
			}

			return outputMessage;
		}

		/// <summary>
		/// Builds the version 2.0 request, which has the smallest field set: no KiBe,
		/// accessibility, course-form or excursion data.
		/// </summary>
		private OutputMessages.Kursabschnitt Send_20(out object InputMessage, out object OriginalOutputMessage)
		{
			// Requires the 2.0 proxy type; any other client type ends in Send's catch.
			var client = ((KursabschnittAktualisierenService20.KursabschnittAktualisierenClient)Client);

			var input = new Raldero.bamf.inge.KursabschnittAktualisierenService20.KursabschnittInputMessage
			{
				transaktionssteuerung = new KursabschnittAktualisierenService20.Transaktionssteuerung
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

				kurs = new KursabschnittAktualisierenService20.KursIdentifikation
				{
					kennung = this.kurs.kennung
				}
			};

			input.kursabschnitt = new KursabschnittAktualisierenService20.Kursabschnittsbeginn
			{
				aktuellerKursabschnitt = new KursabschnittAktualisierenService20.Abschnitt
				{
					beginn = kursabschnitt.aktuellerKursabschnitt.beginn,
					ende = kursabschnitt.aktuellerKursabschnitt.ende,
					kursabschnitt = kursabschnitt.aktuellerKursabschnitt.kursabschnitt
				},
				gesamteAnzahlTN = this.kursabschnitt.gesamteAnzahlTN
			};

			// The same required and optional rules as in the later versions apply to the course
			// schedule, location, participants and interruptions.
			input.kursabschnitt.kursdurchfuehrung = new KursabschnittAktualisierenService20.KursVerlauf
			{
				abschnittPlanung = kursabschnitt.kursdurchfuehrung.abschnittPlanung.Select(x => new KursabschnittAktualisierenService20.Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt }).ToArray(),
				kursort = new KursabschnittAktualisierenService20.KursortIdentifikation { kennung = kursabschnitt.kursdurchfuehrung.kursort.kennung },
				maximaleAnzahlTN = kursabschnitt.kursdurchfuehrung.maximaleAnzahlTN,
				teilnehmer = kursabschnitt.kursdurchfuehrung.teilnehmer?.Select(x => new KursabschnittAktualisierenService20.TeilnehmerIdentifikation { aktenzeichen = x.Aktenzeichen, geburtsdatum = x.Geburtsdatum }).ToArray(),
				unterbrechungen = kursabschnitt.kursdurchfuehrung.unterbrechungen?.Select(x => new KursabschnittAktualisierenService20.Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund }).ToArray(),
				unterbrechungInSchulferien = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferien,
				unterbrechungInSchulferienSpecified = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
				unterrichtszeiten = kursabschnitt.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursabschnittAktualisierenService20.Unterrichtszeit { von = x.von, bis = x.bis, pauseVon = x.pauseVon, pauseBis = x.pauseBis, stundenzahl = x.stundenzahl, wochentag = x.wochentag }).ToArray()
			};

			// Teachers are required here as well; location changes and teaching materials may be
			// null.
			input.kursabschnitt.kursleiter = kursabschnitt.kursleiter.Select(x => new KursabschnittAktualisierenService20.LehrkraftIdentifikation { kennung = x.kennung }).ToArray();
			input.kursabschnitt.kursortAenderungen = kursabschnitt.kursortAenderungen?.Select(x => new KursabschnittAktualisierenService20.KursortAenderung { gueltigAb = x.gueltigAb, kursort = new KursabschnittAktualisierenService20.KursortIdentifikation { kennung = x.kursort.kennung } }).ToArray();
			input.kursabschnitt.lehrmittel = kursabschnitt.lehrmittel?.Select(x => new KursabschnittAktualisierenService20.LehrmittelIdentifikation { kennung = x.kennung }).ToArray();
			// The request ends with vorzeitigesKursende; no excursion element is set, so excursion
			// data on this object is ignored for 2.0.
			input.kursabschnitt.vorzeitigesKursende = kursabschnitt.vorzeitigesKursende;

			// Exposed to the caller as the sent request unless the call below throws.
			InputMessage = input;
			KursabschnittAktualisierenService20.KursabschnittOutputMessage response = client.kursabschnittAktualisieren(input);

			OutputMessages.Kursabschnitt outputMessage = new OutputMessages.Kursabschnitt();

			OriginalOutputMessage = response;
			// A reply without transaction data yields an output whose transaktionsdaten stays
			// unset.
			if (response.transaktionsdaten != null)
			{
				outputMessage.transaktionsdaten = new Raldero.bamf.inge.Transaktionsdaten
				{
					kennung = response.transaktionsdaten.kennung,
				};
				if (response.transaktionsdaten.meldung != null) outputMessage.transaktionsdaten.meldung = response?.transaktionsdaten?.meldung?.Select(x => new Raldero.bamf.inge.Meldung { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz }).ToArray();
			}

			return outputMessage;
		}
	}
}
