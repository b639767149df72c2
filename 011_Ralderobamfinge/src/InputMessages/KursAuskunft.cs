/*
 * Sends a course information request (Kursauskunft) for one course identifier to a
 * version-specific service client and maps the reply onto the program's own output message. Send
 * picks one of four private methods by a two-part version string. Each of them builds that
 * version's request from the shared Transaktionssteuerung settings, the StaticData producer values
 * and the kurs identifier, calls kursAuskunftAnfordern, and copies the reply sections it knows
 * into an OutputMessages.Kursauskunft. The raw request and the raw reply go back through out
 * parameters next to the mapped result. Any exception, including an unsupported version, goes to
 * Helper.HandleWebRequestException; if that handler returns, all three results are null.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Raldero.bamf.inge.InputMessages
{
    /// <summary>
    /// <para>Hinweis 1: Es werden nur Kurse zurückgegeben, die folgende Voraussetzungen erfüllen:</para>
    /// <para>- Zum Abfragezeitpunkt gültiger Kursabschnitt ist beantragt (Status 1), bewilligt (Status 2), laufend (Status 3) oder abgerechnet (Status 4).</para>
    /// <para>- Der Maßnahmeträger hat den letzten Abrechnungsstichtag überschritten, d.h. die Einreichungsfrist für den Abrechnungsstichtag und die Verlängerung ist abgelaufen.</para>
    /// <para>---- WICHTIG ---- Wenn der Kurs zum Stichtag noch nicht abgerechnet wurde, kann eine Kursabschnittsauskunft zu diesem Kurs ohne Angabe eines Bilanzierungsdatums ausgeführt werden.</para>
    /// <para>Hinweis 2: Falls ein Kurs nicht abgerechnet wurde bzw. zu einem Abfragezeitpunkt nicht die genannten Bedingungen erfüllt, wird ein Fehler zurückgegeben.</para>
    /// </summary>
    [MessageDescription("Kursauskunft", BamfDatentypen.Kursauskunft)]
    public class KursAuskunft : InputMessageBase
    {
        /// <summary>
        /// <para>Kurs</para>
        /// <para>Kursidentifikation</para>
        /// </summary>
        private Data.KursIdentifikation kursField;

        /// <summary>
        /// Relative endpoint segment for this message type, returned as a fixed string with its
        /// trailing slash. It is the same for every version and for both environments.
        /// </summary>
        public override string EndpointAddress => "KursAuskunft/";

        /// <summary>
        /// XmlSerializer requires a public parameterless constructor for a type it handles. This
        /// one only runs the base constructor and leaves kurs unset.
        /// </summary>
        public KursAuskunft() : base() { }

        /// <summary>
        /// Passes the test-environment switch and the credentials unchanged to the base class.
        /// Nothing is stored, checked or derived in this class itself.
        /// </summary>
        public KursAuskunft(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password) { }

        /// <summary>
        /// Order = 1 places this element first when the message is serialized with XmlSerializer.
        /// The property is the only input each Send_2x method takes from this class itself, since
        /// each copies kurs.kennung into its request. So kurs must be set before Send is called;
        /// otherwise the null access throws inside the try and ends in Send's catch.
        /// </summary>
        [XmlElement(Order = 1)]
        public Data.KursIdentifikation kurs
        {
            // Plain accessors over the backing field with no validation. A null value is accepted
            // here and only shows up later, when a Send_2x method reads kurs.kennung.
            get
            {
                return this.kursField;
            }
            set
            {
                this.kursField = value;
            }
        }

        /// <summary>
        /// <para>Kursauskunft</para>
        /// <para>Diese Nachricht kann vom Maßnahmeträger eingesetzt werden, um Informationen über einen Kurs zu erhalten. Folgende Informationen sind abrufbar:</para>
        /// <para></para>
        /// <para>- Status des Kurses</para>
        /// <para>- Beginn</para>
        /// <para>- Kursart</para>
        /// <para>- Kursträger</para>
        /// <para>- Kursblock (in Bearbeitung)</para>
        /// <para>- Zusatzangabe</para>
        /// <para>- Kursort (aktuell und eventuelle Änderungen)</para>
        /// <para>- aktueller Kursabschnitt</para>
        /// <para>- Kursdurchführung für den aktuellem Kursabschnitt und die Kursplanung (nachdem ein Kursabschnitt angelegt wurde)</para>
        /// <para></para>
        /// <para>- Kursleiter für den aktuellen Kursabschnitt</para>
        /// <para>- Lehrmittel für den aktuellen Kursabschnitt</para>
        /// <para>- gesamte Anzahl der Teilnehmenden (wenn der Kurs beendet ist)</para>
        /// <para>- vorzeitiges Kursende (wenn der Kurs beendet ist)</para>
        /// <para></para>
        /// <para>Hinweis: Je nachdem, ob ein Bilanzierungsdatum angegeben wurde, liefert die Kursauskunft unterschiedliche Rückgabenachrichten zurück.</para>
        /// </summary>
        public override OutputMessages.OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            // The version dispatch runs inside this try as well, so every failure reaches the same
            // handler. That handler path also assigns both out parameters, which C# requires
            // before any normal return.
            try
            {
                // The dispatch key is the version rendered with two components, the form the case
                // labels use. For example, a version of 2.3 matches "2.3" and runs Send_23. Only
                // the four listed strings are recognized.
                switch (Version.Version.ToString(2))
                {
                    // Each case returns directly, so no break is needed. Leaving the switch means
                    // that no label matched.
                    case "2.0":
                        return Send_20(out InputMessage, out OriginalOutputMessage);
                    // The 2.1 request has the same shape as the 2.0 request. Its reply mapping
                    // differs by also filling kursDaten.
                    case "2.1":
                        return Send_21(out InputMessage, out OriginalOutputMessage);
                    // From 2.2 on, the course-run and plan mappings also copy the angabeKiBe flags
                    // and angabeBarrierefreiheit.
                    case "2.2":
                        return Send_22(out InputMessage, out OriginalOutputMessage);
                    // 2.3 adds angabeKursform on top of the 2.2 mapping, both in kursdurchfuehrung
                    // and in kursplanung.verlauf.
                    case "2.3":
                        return Send_23(out InputMessage, out OriginalOutputMessage);
                }
                // Reached only when no case matched, for example with a version of 1.9 or 2.4. The
                // exception is thrown inside the try, so it takes the same path as a failed
                // service call instead of escaping directly to the caller.
                throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
            }
            catch (Exception ex)
            {
                // The handler receives every exception type, not only web errors. Whether it
                // rethrows is decided there; the lines below run only if it returns.
                Helper.HandleWebRequestException(ex);
                // Resetting here matters because a Send_2x method may already have set
                // InputMessage before its service call failed. A caller therefore never gets a
                // request object paired with a missing reply from this path.
                InputMessage = null;
                OriginalOutputMessage = null;
                // A null result is the failure signal for callers whenever the handler returns
                // instead of throwing.
                return null;
            }
        }

        /// <summary>
        /// Builds and sends the version 2.3 request, then maps four reply sections:
        /// kursabschnittsbeginn, kursDaten, kursplanung and transaktionsdaten. It is the only
        /// variant that copies angabeKursform into the KursVerlauf objects.
        /// </summary>
        private OutputMessages.Kursauskunft Send_23(out object InputMessage, out object OriginalOutputMessage)
        {
            // Client is cast to the 2.3 proxy type. If the base holds a client of another type,
            // the cast throws InvalidCastException, which Send's catch handles like any other
            // failure.
            var client = (KursAuskunftService23.KursAuskunftClient)Client;
            // User, mandant, continuation and mode flags come from the shared
            // Transaktionssteuerung. hersteller, produkt and version always come from StaticData,
            // so a caller cannot set them per request. The ...Specified flags follow the
            // XmlSerializer convention and decide whether nurSynchron and nurValidieren are sent
            // at all. For example, NurValidieren true with its flag false is not sent.
            var rm = new KursAuskunftService23.KursAuskunftInputMessage()
            {
                transaktionssteuerung = new KursAuskunftService23.Transaktionssteuerung()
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
                kurs = new KursAuskunftService23.KursIdentifikation
                { kennung = kurs.kennung }
            };
            // InputMessage is assigned before the call, so the caller gets the exact request
            // object on success. On failure, Send's catch overwrites it with null.
            InputMessage = rm;
            // Synchronous call to the 2.3 service. A transport or fault exception leaves the
            // method here, so none of the mapping below runs.
            var om = client.kursAuskunftAnfordern(rm);
            // The result starts empty. Each section below is assigned only when the matching reply
            // part exists, so absent parts keep the output type's defaults.
            var ret = new OutputMessages.Kursauskunft();
            // The untouched proxy reply goes back to the caller. That keeps reply fields available
            // that the mapping below does not copy.
            OriginalOutputMessage = om;
            // Maps the current-section view. A missing aktuellerKursabschnitt does not skip the
            // Abschnitt: beginn and ende fall back to DateTime.MinValue and kursabschnitt to null.
            // For example, a reply with only kursleiter still yields an Abschnitt with two
            // MinValue dates. Nested lists use ?.Select(...)?.ToArray(), so a missing list becomes
            // null, not an empty array.
            if (om?.kursabschnittsbeginn != null)
            {
                // kursdurchfuehrung and its kursort wrapper are always created, even when the
                // reply has no kursdurchfuehrung. In that case maximaleAnzahlTN is 0, the bool
                // flags are false and the rest is null. Only the ...Specified flags tell that
                // apart from a reply that really sent false. Each kursortAenderungen entry is read
                // through x.kursort.kennung without a null check, so an entry must carry a
                // kursort.
                ret.kursabschnittsbeginn = new Data.Kursabschnittsbeginn
                {
                    aktuellerKursabschnitt = new Abschnitt
                    {
                        beginn = om.kursabschnittsbeginn.aktuellerKursabschnitt?.beginn ?? DateTime.MinValue,
                        ende = om.kursabschnittsbeginn.aktuellerKursabschnitt?.ende ?? DateTime.MinValue,
                        kursabschnitt = om.kursabschnittsbeginn.aktuellerKursabschnitt?.kursabschnitt
                    },
                    gesamteAnzahlTN = om.kursabschnittsbeginn.gesamteAnzahlTN,
                    vorzeitigesKursende = om.kursabschnittsbeginn.vorzeitigesKursende,
                    kursdurchfuehrung = new Data.KursVerlauf
                    {
                        abschnittPlanung = om.kursabschnittsbeginn.kursdurchfuehrung?.abschnittPlanung?.Select(x => new Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        })?.ToArray(),
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = om?.kursabschnittsbeginn.kursdurchfuehrung?.kursort?.kennung
                        },
                        maximaleAnzahlTN = om.kursabschnittsbeginn.kursdurchfuehrung?.maximaleAnzahlTN ?? 0,
                        angabeKiBe = om.kursabschnittsbeginn.kursdurchfuehrung?.angabeKiBe ?? false,
                        angabeKiBeSpecified = om.kursabschnittsbeginn.kursdurchfuehrung?.angabeKiBeSpecified ?? false,
                        angabeBarrierefreiheit = om.kursabschnittsbeginn.kursdurchfuehrung?.angabeBarrierefreiheit,
                        teilnehmer = om.kursabschnittsbeginn.kursdurchfuehrung?.teilnehmer?.Select(x => new Data.TeilnehmerIdentifikation
                        {
                            Aktenzeichen = x.aktenzeichen,
                            Geburtsdatum = x.geburtsdatum
                        })?.ToArray(),
                        unterbrechungen = om.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungen?.Select(x => new Data.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        })?.ToArray(),
                        unterbrechungInSchulferien = om.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferien ?? false,
                        unterbrechungInSchulferienSpecified = om.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferienSpecified ?? false,
                        unterrichtszeiten = om.kursabschnittsbeginn.kursdurchfuehrung?.unterrichtszeiten?.Select(x => new Data.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        })?.ToArray(),
                        angabeKursform = om.kursabschnittsbeginn.kursdurchfuehrung?.angabeKursform
                    },
                    kursleiter = om.kursabschnittsbeginn.kursleiter?.Select(x => new Data.LehrkraftIdentifikation
                    {
                        kennung = x.kennung
                    })?.ToArray(),
                    kursortAenderungen = om.kursabschnittsbeginn.kursortAenderungen?.Select(x => new Data.KursortÄnderung
                    {
                        gueltigAb = x.gueltigAb,
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = x.kursort.kennung
                        }
                    })?.ToArray(),
                    lehrmittel = om.kursabschnittsbeginn.lehrmittel?.Select(x => new Data.LehrmittelIdentifikation
                    {
                        kennung = x.kennung
                    })?.ToArray()
                };
            }
            // kursDaten is the whole-course view: beginn, kursart, zusatzangabe and location
            // changes. These are copied flatly with no fallback values. As above, each location
            // change needs a kursort, or the dereference throws into Send's catch.
            if (om?.kursDaten != null)
            {
                ret.kursDaten = new Data.KursGesamtAuskunft
                {
                    beginn = om.kursDaten.beginn,
                    kursart = om.kursDaten.kursart,
                    kursortAenderungen = om.kursDaten.kursortAenderungen?.Select(x => new Data.KursortÄnderung
                    {
                        gueltigAb = x.gueltigAb,
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = x.kursort.kennung
                        }
                    })?.ToArray(),
                    zusatzangabe = om.kursDaten.zusatzangabe
                };
            }

            // When kursplanung exists, allgemein and verlauf are always created. For example, a
            // plan without allgemein still produces a KursGesamt whose kursart, zusatzangabe and
            // traeger.kennung are all null.
            if (om?.kursplanung != null)
            {
                // The verlauf mapping mirrors the kursdurchfuehrung block above field by field,
                // including angabeKursform. A change to one of the two blocks usually needs the
                // same change in the other, and in the older Send_2x variants where the field
                // exists.
                ret.kursplanung = new Data.Kursplanung
                {
                    allgemein = new Data.KursGesamt
                    {
                        kursart = om.kursplanung.allgemein?.kursart,
                        traeger = new Data.KursträgerIdentifikation
                        {
                            kennung = om.kursplanung.allgemein?.traeger?.kennung
                        },
                        zusatzangabe = om.kursplanung.allgemein?.zusatzangabe
                    },
                    verlauf = new Data.KursVerlauf
                    {
                        abschnittPlanung = om.kursplanung.verlauf?.abschnittPlanung?.Select(x => new Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        })?.ToArray(),
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = om.kursplanung.verlauf?.kursort?.kennung
                        },
                        maximaleAnzahlTN = om.kursplanung.verlauf?.maximaleAnzahlTN ?? 0,
                        angabeKiBe = om.kursplanung.verlauf?.angabeKiBe ?? false,
                        angabeKiBeSpecified = om.kursplanung.verlauf?.angabeKiBeSpecified ?? false,
                        angabeBarrierefreiheit = om.kursplanung.verlauf?.angabeBarrierefreiheit,
                        teilnehmer = om.kursplanung.verlauf?.teilnehmer?.Select(x => new Data.TeilnehmerIdentifikation
                        {
                            Aktenzeichen = x.aktenzeichen,
                            Geburtsdatum = x.geburtsdatum
                        })?.ToArray(),
                        unterbrechungen = om.kursplanung.verlauf?.unterbrechungen?.Select(x => new Data.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        })?.ToArray(),
                        unterbrechungInSchulferien = om.kursplanung.verlauf?.unterbrechungInSchulferien ?? false,
                        unterbrechungInSchulferienSpecified = om.kursplanung.verlauf?.unterbrechungInSchulferienSpecified ?? false,
                        unterrichtszeiten = om.kursplanung.verlauf?.unterrichtszeiten?.Select(x => new Data.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        })?.ToArray(),
                        angabeKursform = om.kursplanung.verlauf?.angabeKursform
                    }
                };
            }

	        // Transaction data is mapped last. Only its kennung and its Meldung entries are copied
	        // into the result's own Transaktionsdaten type.
	        if (om.transaktionsdaten != null)
	        {
				ret.transaktionsdaten = new Raldero.bamf.inge.Transaktionsdaten
				{
					kennung = om.transaktionsdaten.kennung
				};
		        // The message list has its own null test because it is mapped with plain Select
		        // and ToArray, without the null-conditional chain the sections above use. A reply
		        // without messages leaves meldung unset.
		        if (om.transaktionsdaten.meldung != null)
		        {
			        // Each Meldung keeps kennung, beschreibung, meldung and sequenz as received
			        // and stays in reply order. No sorting by sequenz takes place.
			        ret.transaktionsdaten.meldung = om.transaktionsdaten.meldung.Select(x => new Meldung
			        {
				        kennung = x.kennung,
				        beschreibung = x.beschreibung,
				        meldung = x.meldung,
				        sequenz = x.sequenz
					}).ToArray();
		        }
			}

			// If the reply carried none of the sections, the returned object has all of them
			// unset. A caller sees that as an empty result, not as null.
			return ret;
        }

        /// <summary>
        /// Same flow as Send_23, but with the 2.2 proxy types. The course-run and plan mappings
        /// copy the angabeKiBe flags and angabeBarrierefreiheit but not angabeKursform, so that
        /// property keeps its default for 2.2 replies.
        /// </summary>
        private OutputMessages.Kursauskunft Send_22(out object InputMessage, out object OriginalOutputMessage)
        {
            // Cast to the 2.2 client. A Client of another type throws InvalidCastException into
            // Send's catch.
            var client = (KursAuskunftService22.KursAuskunftClient)Client;
            // The request fields are the same as in Send_23; only the namespace of the proxy types
            // differs. So the same Transaktionssteuerung and StaticData values travel with every
            // version.
            var rm = new KursAuskunftService22.KursAuskunftInputMessage()
            {
                transaktionssteuerung = new KursAuskunftService22.Transaktionssteuerung()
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
                kurs = new KursAuskunftService22.KursIdentifikation
                { kennung = kurs.kennung }
            };
            // Set before the call so the caller gets the request on success. Send's catch resets
            // it to null if the call fails.
            InputMessage = rm;
            // The reply is the 2.2 proxy type. Its members read below have the same names as in
            // the 2.3 reply, which is why the mapping repeats Send_23's structure.
            var om = client.kursAuskunftAnfordern(rm);
            var ret = new OutputMessages.Kursauskunft();
            // The raw 2.2 reply is returned alongside the mapped result.
            OriginalOutputMessage = om;
            // Current-section mapping as in Send_23. A missing aktuellerKursabschnitt gives
            // MinValue dates, missing lists give null arrays, and the KursVerlauf wrapper is
            // created in every case.
            if (om?.kursabschnittsbeginn != null)
            {
                ret.kursabschnittsbeginn = new Data.Kursabschnittsbeginn
                {
                    aktuellerKursabschnitt = new Abschnitt
                    {
                        beginn = om.kursabschnittsbeginn.aktuellerKursabschnitt?.beginn ?? DateTime.MinValue,
                        ende = om.kursabschnittsbeginn.aktuellerKursabschnitt?.ende ?? DateTime.MinValue,
                        kursabschnitt = om.kursabschnittsbeginn.aktuellerKursabschnitt?.kursabschnitt
                    },
                    gesamteAnzahlTN = om.kursabschnittsbeginn.gesamteAnzahlTN,
                    vorzeitigesKursende = om.kursabschnittsbeginn.vorzeitigesKursende,
                    kursdurchfuehrung = new Data.KursVerlauf
                    {
                        abschnittPlanung = om.kursabschnittsbeginn.kursdurchfuehrung?.abschnittPlanung?.Select(x => new Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        })?.ToArray(),
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = om?.kursabschnittsbeginn.kursdurchfuehrung?.kursort?.kennung
                        },
                        maximaleAnzahlTN = om.kursabschnittsbeginn.kursdurchfuehrung?.maximaleAnzahlTN ?? 0,
                        angabeKiBe = om.kursabschnittsbeginn.kursdurchfuehrung?.angabeKiBe ?? false,
                        angabeKiBeSpecified = om.kursabschnittsbeginn.kursdurchfuehrung?.angabeKiBeSpecified ?? false,
                        angabeBarrierefreiheit = om.kursabschnittsbeginn.kursdurchfuehrung?.angabeBarrierefreiheit,
                        teilnehmer = om.kursabschnittsbeginn.kursdurchfuehrung?.teilnehmer?.Select(x => new Data.TeilnehmerIdentifikation
                        {
                            Aktenzeichen = x.aktenzeichen,
                            Geburtsdatum = x.geburtsdatum
                        })?.ToArray(),
                        unterbrechungen = om.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungen?.Select(x => new Data.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        })?.ToArray(),
                        unterbrechungInSchulferien = om.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferien ?? false,
                        unterbrechungInSchulferienSpecified = om.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferienSpecified ?? false,
                        unterrichtszeiten = om.kursabschnittsbeginn.kursdurchfuehrung?.unterrichtszeiten?.Select(x => new Data.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        })?.ToArray(),
                    },
                        kursleiter = om.kursabschnittsbeginn.kursleiter?.Select(x => new Data.LehrkraftIdentifikation
                    {
                        kennung = x.kennung
                    })?.ToArray(),
                    kursortAenderungen = om.kursabschnittsbeginn.kursortAenderungen?.Select(x => new Data.KursortÄnderung
                    {
                        gueltigAb = x.gueltigAb,
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = x.kursort.kennung
                        }
                    })?.ToArray(),
                    lehrmittel = om.kursabschnittsbeginn.lehrmittel?.Select(x => new Data.LehrmittelIdentifikation
                    {
                        kennung = x.kennung
                    })?.ToArray()
                };
            }
            // kursDaten is copied the same way as in Send_23, with the same requirement that each
            // location change carries a kursort.
            if (om?.kursDaten != null)
            {
                ret.kursDaten = new Data.KursGesamtAuskunft
                {
                    beginn = om.kursDaten.beginn,
                    kursart = om.kursDaten.kursart,
                    kursortAenderungen = om.kursDaten.kursortAenderungen?.Select(x => new Data.KursortÄnderung
                    {
                        gueltigAb = x.gueltigAb,
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = x.kursort.kennung
                        }
                    })?.ToArray(),
                    zusatzangabe = om.kursDaten.zusatzangabe
                };
            }

            // Plan mapping as in Send_23, without angabeKursform. For example, a verlauf without
            // angabeKiBe yields both angabeKiBe and angabeKiBeSpecified as false.
            if (om?.kursplanung != null)
            {
                ret.kursplanung = new Data.Kursplanung
                {
                    allgemein = new Data.KursGesamt
                    {
                        kursart = om.kursplanung.allgemein?.kursart,
                        traeger = new Data.KursträgerIdentifikation
                        {
                            kennung = om.kursplanung.allgemein?.traeger?.kennung
                        },
                        zusatzangabe = om.kursplanung.allgemein?.zusatzangabe
                    },
                    verlauf = new Data.KursVerlauf
                    {
                        abschnittPlanung = om.kursplanung.verlauf?.abschnittPlanung?.Select(x => new Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        })?.ToArray(),
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = om.kursplanung.verlauf?.kursort?.kennung
                        },
                        maximaleAnzahlTN = om.kursplanung.verlauf?.maximaleAnzahlTN ?? 0,
                        angabeKiBe = om.kursplanung.verlauf?.angabeKiBe ?? false,
                        angabeKiBeSpecified = om.kursplanung.verlauf?.angabeKiBeSpecified ?? false,
                        angabeBarrierefreiheit = om.kursplanung.verlauf?.angabeBarrierefreiheit,
                        teilnehmer = om.kursplanung.verlauf?.teilnehmer?.Select(x => new Data.TeilnehmerIdentifikation
                        {
                            Aktenzeichen = x.aktenzeichen,
                            Geburtsdatum = x.geburtsdatum
                        })?.ToArray(),
                        unterbrechungen = om.kursplanung.verlauf?.unterbrechungen?.Select(x => new Data.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        })?.ToArray(),
                        unterbrechungInSchulferien = om.kursplanung.verlauf?.unterbrechungInSchulferien ?? false,
                        unterbrechungInSchulferienSpecified = om.kursplanung.verlauf?.unterbrechungInSchulferienSpecified ?? false,
                        unterrichtszeiten = om.kursplanung.verlauf?.unterrichtszeiten?.Select(x => new Data.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        })?.ToArray()
                    }
                };
            }

			// Transaction data and its messages are mapped exactly as in Send_23. The explicit
			// null test on meldung again guards the plain Select.
			if (om.transaktionsdaten != null)
			{
				ret.transaktionsdaten = new Raldero.bamf.inge.Transaktionsdaten
				{
					kennung = om.transaktionsdaten.kennung
				};
				if (om.transaktionsdaten.meldung != null)
				{
					ret.transaktionsdaten.meldung = om.transaktionsdaten.meldung.Select(x => new Meldung
					{
						kennung = x.kennung,
						beschreibung = x.beschreibung,
						meldung = x.meldung,
						sequenz = x.sequenz
					}).ToArray();
				}
			}

			return ret;
		}

        /// <summary>
        /// Version 2.1 variant. It sends the same request and maps kursabschnittsbeginn, kursDaten,
        /// kursplanung and transaktionsdaten. Its KursVerlauf objects get no angabeKiBe,
        /// angabeBarrierefreiheit or angabeKursform, so those keep whatever defaults the Data type
        /// gives them.
        /// </summary>
        private OutputMessages.Kursauskunft Send_21(out object InputMessage, out object OriginalOutputMessage)
        {
            // Cast to the 2.1 client. A mismatched Client type throws InvalidCastException, which
            // Send handles.
            var client = (KursAuskunftService21.KursAuskunftClient)Client;
            // The request is built from the same Transaktionssteuerung and StaticData values as in
            // the newer variants, with the 2.1 proxy types.
            var rm = new KursAuskunftService21.KursAuskunftInputMessage()
            {
                transaktionssteuerung = new KursAuskunftService21.Transaktionssteuerung()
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
                kurs = new KursAuskunftService21.KursIdentifikation
                { kennung = kurs.kennung }
            };
            // Assigned before the call. If the call throws, Send's catch replaces it with null.
            InputMessage = rm;
            // Synchronous 2.1 service call. Any exception skips the mapping and goes to Send's
            // catch.
            var om = client.kursAuskunftAnfordern(rm);
            var ret = new OutputMessages.Kursauskunft();
            OriginalOutputMessage = om;
            // Current-section mapping without the newer flags. The fallbacks still apply: MinValue
            // dates for a missing current section, 0 for a missing maximaleAnzahlTN, and null for
            // missing lists.
            if (om?.kursabschnittsbeginn != null)
            {
                ret.kursabschnittsbeginn = new Data.Kursabschnittsbeginn
                {
                    aktuellerKursabschnitt = new Abschnitt
                    {
                        beginn = om.kursabschnittsbeginn.aktuellerKursabschnitt?.beginn ?? DateTime.MinValue,
                        ende = om.kursabschnittsbeginn.aktuellerKursabschnitt?.ende ?? DateTime.MinValue,
                        kursabschnitt = om.kursabschnittsbeginn.aktuellerKursabschnitt?.kursabschnitt
                    },
                    gesamteAnzahlTN = om.kursabschnittsbeginn.gesamteAnzahlTN,
                    vorzeitigesKursende = om.kursabschnittsbeginn.vorzeitigesKursende,
                    kursdurchfuehrung = new Data.KursVerlauf
                    {
                        abschnittPlanung = om.kursabschnittsbeginn.kursdurchfuehrung?.abschnittPlanung?.Select(x => new Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        })?.ToArray(),
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = om?.kursabschnittsbeginn.kursdurchfuehrung?.kursort?.kennung
                        },
                        maximaleAnzahlTN = om.kursabschnittsbeginn.kursdurchfuehrung?.maximaleAnzahlTN ?? 0,
                        teilnehmer = om.kursabschnittsbeginn.kursdurchfuehrung?.teilnehmer?.Select(x => new Data.TeilnehmerIdentifikation
                        {
                            Aktenzeichen = x.aktenzeichen,
                            Geburtsdatum = x.geburtsdatum
                        })?.ToArray(),
                        unterbrechungen = om.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungen?.Select(x => new Data.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        })?.ToArray(),
                        unterbrechungInSchulferien = om.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferien ?? false,
                        unterbrechungInSchulferienSpecified = om.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferienSpecified ?? false,
                        unterrichtszeiten = om.kursabschnittsbeginn.kursdurchfuehrung?.unterrichtszeiten?.Select(x => new Data.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        })?.ToArray()
                    },
                    kursleiter = om.kursabschnittsbeginn.kursleiter?.Select(x => new Data.LehrkraftIdentifikation
                    {
                        kennung = x.kennung
                    })?.ToArray(),
                    kursortAenderungen = om.kursabschnittsbeginn.kursortAenderungen?.Select(x => new Data.KursortÄnderung
                    {
                        gueltigAb = x.gueltigAb,
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = x.kursort.kennung
                        }
                    })?.ToArray(),
                    lehrmittel = om.kursabschnittsbeginn.lehrmittel?.Select(x => new Data.LehrmittelIdentifikation
                    {
                        kennung = x.kennung
                    })?.ToArray()
                };
            }

            // kursDaten is mapped as in the newer variants. 2.1 is the oldest version here that
            // fills this section.
            if (om?.kursDaten != null)
            {
                ret.kursDaten = new Data.KursGesamtAuskunft
                {
                    beginn = om.kursDaten.beginn,
                    kursart = om.kursDaten.kursart,
                    kursortAenderungen = om.kursDaten.kursortAenderungen?.Select(x => new Data.KursortÄnderung
                    {
                        gueltigAb = x.gueltigAb,
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = x.kursort.kennung
                        }
                    })?.ToArray(),
                    zusatzangabe = om.kursDaten.zusatzangabe
                };


            }

            // Plan mapping with the 2.1 field set. allgemein and verlauf are created whenever
            // kursplanung exists, even if both parts are missing in the reply.
            if (om?.kursplanung != null)
            {
                ret.kursplanung = new Data.Kursplanung
                {
                    allgemein = new Data.KursGesamt
                    {
                        kursart = om.kursplanung.allgemein?.kursart,
                        traeger = new Data.KursträgerIdentifikation
                        {
                            kennung = om.kursplanung.allgemein?.traeger?.kennung
                        },
                        zusatzangabe = om.kursplanung.allgemein?.zusatzangabe
                    },
                    verlauf = new Data.KursVerlauf
                    {
                        abschnittPlanung = om.kursplanung.verlauf?.abschnittPlanung?.Select(x => new Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        })?.ToArray(),
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = om.kursplanung.verlauf?.kursort?.kennung
                        },
                        maximaleAnzahlTN = om.kursplanung.verlauf?.maximaleAnzahlTN ?? 0,
                        teilnehmer = om.kursplanung.verlauf?.teilnehmer?.Select(x => new Data.TeilnehmerIdentifikation
                        {
                            Aktenzeichen = x.aktenzeichen,
                            Geburtsdatum = x.geburtsdatum
                        })?.ToArray(),
                        unterbrechungen = om.kursplanung.verlauf?.unterbrechungen?.Select(x => new Data.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        })?.ToArray(),
                        unterbrechungInSchulferien = om.kursplanung.verlauf?.unterbrechungInSchulferien ?? false,
                        unterbrechungInSchulferienSpecified = om.kursplanung.verlauf?.unterbrechungInSchulferienSpecified ?? false,
                        unterrichtszeiten = om.kursplanung.verlauf?.unterrichtszeiten?.Select(x => new Data.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        })?.ToArray()
                    }
                };

            }
			// Transaction data is copied the same way as in every other variant, so callers can
			// read messages uniformly across versions.
			if (om.transaktionsdaten != null)
			{
				ret.transaktionsdaten = new Raldero.bamf.inge.Transaktionsdaten
				{
					kennung = om.transaktionsdaten.kennung
				};
				if (om.transaktionsdaten.meldung != null)
				{
					ret.transaktionsdaten.meldung = om.transaktionsdaten.meldung.Select(x => new Meldung
					{
						kennung = x.kennung,
						beschreibung = x.beschreibung,
						meldung = x.meldung,
						sequenz = x.sequenz
					}).ToArray();
				}
			}

			return ret;
        }

        /// <summary>
        /// Version 2.0 variant with the same request and the 2.1 field set. It maps only
        /// kursabschnittsbeginn, kursplanung and transaktionsdaten, so ret.kursDaten is never
        /// assigned here.
        /// </summary>
        private OutputMessages.Kursauskunft Send_20(out object InputMessage, out object OriginalOutputMessage)
        {
            // Cast to the 2.0 client. A mismatched Client type throws InvalidCastException into
            // Send's catch.
            var client = (KursAuskunftService20.KursAuskunftClient)Client;
            var rm = new KursAuskunftService20.KursAuskunftInputMessage()
            {
                transaktionssteuerung = new KursAuskunftService20.Transaktionssteuerung()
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
                kurs = new KursAuskunftService20.KursIdentifikation
                { kennung = kurs.kennung }
            };
            // Assigned before the call. Send's catch replaces it with null on failure.
            InputMessage = rm;
            // Synchronous 2.0 service call. Any exception leaves before ret is built.
            var om = client.kursAuskunftAnfordern(rm);
            var ret = new OutputMessages.Kursauskunft();
            OriginalOutputMessage = om;
            // Current-section mapping identical to Send_21, with the same MinValue, 0 and null
            // fallbacks.
            if (om?.kursabschnittsbeginn != null)
            {
                ret.kursabschnittsbeginn = new Data.Kursabschnittsbeginn
                {
                    aktuellerKursabschnitt = new Abschnitt
                    {
                        beginn = om.kursabschnittsbeginn.aktuellerKursabschnitt?.beginn ?? DateTime.MinValue,
                        ende = om.kursabschnittsbeginn.aktuellerKursabschnitt?.ende ?? DateTime.MinValue,
                        kursabschnitt = om.kursabschnittsbeginn.aktuellerKursabschnitt?.kursabschnitt
                    },
                    gesamteAnzahlTN = om.kursabschnittsbeginn.gesamteAnzahlTN,
                    vorzeitigesKursende = om.kursabschnittsbeginn.vorzeitigesKursende,
                    kursdurchfuehrung = new Data.KursVerlauf
                    {
                        abschnittPlanung = om.kursabschnittsbeginn.kursdurchfuehrung?.abschnittPlanung?.Select(x => new Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        })?.ToArray(),
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = om?.kursabschnittsbeginn.kursdurchfuehrung?.kursort?.kennung
                        },
                        maximaleAnzahlTN = om.kursabschnittsbeginn.kursdurchfuehrung?.maximaleAnzahlTN ?? 0,
                        teilnehmer = om.kursabschnittsbeginn.kursdurchfuehrung?.teilnehmer?.Select(x => new Data.TeilnehmerIdentifikation
                        {
                            Aktenzeichen = x.aktenzeichen,
                            Geburtsdatum = x.geburtsdatum
                        })?.ToArray(),
                        unterbrechungen = om.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungen?.Select(x => new Data.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        })?.ToArray(),
                        unterbrechungInSchulferien = om.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferien ?? false,
                        unterbrechungInSchulferienSpecified = om.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferienSpecified ?? false,
                        unterrichtszeiten = om.kursabschnittsbeginn.kursdurchfuehrung?.unterrichtszeiten?.Select(x => new Data.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        })?.ToArray()
                    },
                    kursleiter = om.kursabschnittsbeginn.kursleiter?.Select(x => new Data.LehrkraftIdentifikation
                    {
                        kennung = x.kennung
                    })?.ToArray(),
                    kursortAenderungen = om.kursabschnittsbeginn.kursortAenderungen?.Select(x => new Data.KursortÄnderung
                    {
                        gueltigAb = x.gueltigAb,
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = x.kursort.kennung
                        }
                    })?.ToArray(),
                    lehrmittel = om.kursabschnittsbeginn.lehrmittel?.Select(x => new Data.LehrmittelIdentifikation
                    {
                        kennung = x.kennung
                    })?.ToArray()
                };
            }

            // Plan mapping identical to Send_21. For a 2.0 reply this and kursabschnittsbeginn are
            // the only course sections the result can carry.
            if (om?.kursplanung != null)
            {
                ret.kursplanung = new Data.Kursplanung
                {
                    allgemein = new Data.KursGesamt
                    {
                        kursart = om.kursplanung.allgemein?.kursart,
                        traeger = new Data.KursträgerIdentifikation
                        {
                            kennung = om.kursplanung.allgemein?.traeger?.kennung
                        },
                        zusatzangabe = om.kursplanung.allgemein?.zusatzangabe
                    },
                    verlauf = new Data.KursVerlauf
                    {
                        abschnittPlanung = om.kursplanung.verlauf?.abschnittPlanung?.Select(x => new Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        })?.ToArray(),
                        kursort = new Data.KursortIdentifikation
                        {
                            kennung = om.kursplanung.verlauf?.kursort?.kennung
                        },
                        maximaleAnzahlTN = om.kursplanung.verlauf?.maximaleAnzahlTN ?? 0,
                        teilnehmer = om.kursplanung.verlauf?.teilnehmer?.Select(x => new Data.TeilnehmerIdentifikation
                        {
                            Aktenzeichen = x.aktenzeichen,
                            Geburtsdatum = x.geburtsdatum
                        })?.ToArray(),
                        unterbrechungen = om.kursplanung.verlauf?.unterbrechungen?.Select(x => new Data.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        })?.ToArray(),
                        unterbrechungInSchulferien = om.kursplanung.verlauf?.unterbrechungInSchulferien ?? false,
                        unterbrechungInSchulferienSpecified = om.kursplanung.verlauf?.unterbrechungInSchulferienSpecified ?? false,
                        unterrichtszeiten = om.kursplanung.verlauf?.unterrichtszeiten?.Select(x => new Data.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        })?.ToArray()
                    }
                };
            }

			// Transaction data and messages are mapped as in the other variants, with the same
			// null test on meldung.
			if (om.transaktionsdaten != null)
			{
				ret.transaktionsdaten = new Raldero.bamf.inge.Transaktionsdaten
				{
					kennung = om.transaktionsdaten.kennung
				};
				if (om.transaktionsdaten.meldung != null)
				{
					ret.transaktionsdaten.meldung = om.transaktionsdaten.meldung.Select(x => new Meldung
					{
						kennung = x.kennung,
						beschreibung = x.beschreibung,
						meldung = x.meldung,
						sequenz = x.sequenz
					}).ToArray();
				}
			}

			// For 2.0 the result can only have kursabschnittsbeginn, kursplanung and
			// transaktionsdaten set. Callers reading kursDaten get the output type's default.
			return ret;
        }
    }
}
