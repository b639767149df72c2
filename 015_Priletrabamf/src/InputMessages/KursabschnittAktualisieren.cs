/*
 * Submits a Kursabschnitt update through a generated service client, in one of four interface
 * versions. Callers fill kurs and kursabschnitt with version-neutral data types and then call
 * Send. Send picks Send_20, Send_21, Send_22 or Send_23 from the major and minor parts of the
 * configured version. Each of these casts the base class's Client to the matching generated client
 * and copies the transaction control values and all section data into that version's request
 * types. It then calls kursabschnittAktualisieren synchronously and maps only the returned
 * transaktionsdaten into a Kursabschnitt result. Any exception on this path, including an
 * unsupported version, ends in Send's catch, which returns null and sets both out values to null.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Priletra.bamf.OutputMessages;
using System.ServiceModel;
using Priletra.bamf.Data;
using Priletra.life.Data;

namespace Priletra.bamf.InputMessages
{
    /// <summary>
    /// Holds the version-neutral request data and turns it into the request type of whichever
    /// generated client the base class supplies. The attribute attaches a description text and a
    /// BamfDatentypen value to the class.
    /// </summary>
    [Priletra.life.Attributes.MessageDescription("Kursabschnitt aktualisieren", bamf.BamfDatentypen.Kursabschnittsaktualisierung)]
    public class KursabschnittAktualisieren : InputMessageBase
    {

        /// <summary>
        /// Parameterless constructor, which XmlSerializer needs in order to create instances; the
        /// base part is set up by the base class's parameterless constructor, which C# calls
        /// implicitly.
        /// </summary>
        public KursabschnittAktualisieren()
        { }

        /// <summary>
        /// Passes the environment choice and the credentials straight to the base constructor; this
        /// class stores none of them itself.
        /// </summary>
        public KursabschnittAktualisieren(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password)
        { }

        /// <summary>
        /// Backing field for kurs; only its kennung is read when a request is built, so a null kurs
        /// throws in every Send_XX.
        /// </summary>
        private Data.KursIdentifikation kursField;
        /// <summary>
        /// Backing field for kursabschnitt, the source of every field in the request's
        /// kursabschnitt part; Send_XX reads it and several of its members without null checks.
        /// </summary>
        private Data.Kursabschnittsbeginn kursabschnittField;


        /// <summary>
        /// Order = 1 and Order = 2 fix the XML element order to kurs first and kursabschnitt
        /// second, whatever order reflection returns the properties in.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public Data.KursIdentifikation kurs { get => kursField; set => kursField = value; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public Data.Kursabschnittsbeginn kursabschnitt { get => kursabschnittField; set => kursabschnittField = value; }

        /// <summary>
        /// Relative endpoint segment for this message, exposed to the base class through the
        /// override; the trailing slash is part of the value.
        /// </summary>
        public override string EndpointAddress => "KursabschnittAktualisieren/";


        /// <summary>
        /// Dispatches on the configured version and returns the mapped Kursabschnitt. InputMessage
        /// receives the generated request object and OriginalOutputMessage the raw generated
        /// response. After any exception that Helper.HandleWebRequestException does not rethrow,
        /// the return value and both out values are null, so callers must check for null.
        /// </summary>
        public override OutputMessageBase? Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                switch (Version.Version.ToString(2))
                {
                    case "2.0":
                        return Send_20(out InputMessage, out OriginalOutputMessage);
                    case "2.1":
                        return Send_21(out InputMessage, out OriginalOutputMessage);
                    case "2.2":
                        return Send_22(out InputMessage, out OriginalOutputMessage);
                    case "2.3":
                        return Send_23(out InputMessage, out OriginalOutputMessage);
                    default:
                        // An unsupported version such as 2.4 or 3.0 throws here inside the try. It
                        // therefore takes the same catch path as a failed web request, and Send
                        // returns null.
                        throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
                }

            }
            catch (Exception ex)
            {
                // Every exception from the try goes to the helper, not only transport errors. This
                // includes an InvalidCastException from a Client of the wrong type and a
                // NullReferenceException from missing required input.
                Helper.HandleWebRequestException(ex);

                // C# requires out parameters to be assigned on every return path. After a failure
                // both are null, even if Send_XX had already built and assigned the request
                // object.
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        /// <summary>
        /// Version 2.3 mapping, the only one that sends angabeKursform and the excursion ziel. The
        /// initializer sets the transaction control and the course id. The kursabschnitt part is
        /// then added: current section, course progress, teachers, location changes, teaching
        /// materials, the early-end value and excursions. Finally the service is called and its
        /// transaktionsdaten are mapped into the result.
        /// </summary>
        private OutputMessageBase Send_23(out object InputMessage, out object OriginalOutputMessage)
        {
            // Explicit cast of the base class's Client. A client built for another version throws
            // InvalidCastException here, which Send catches, so Client must match the version that
            // Send switched on.
            KursabschnittAktualisierenService23.KursabschnittAktualisierenClient typedClient = (KursabschnittAktualisierenService23.KursabschnittAktualisierenClient)Client;

            // Daten aus Basisklasse erstmal mitziehen
            var clientInputMessage = new KursabschnittAktualisierenService23.KursabschnittInputMessage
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
                    kennung = kurs.kennung
                }
            };

            // aktuellerKursabschnitt is read without a null check, so a kursabschnitt without a
            // current section throws here. beginn, ende, kursabschnitt and gesamteAnzahlTN are
            // copied unchanged.
            clientInputMessage.kursabschnitt = new KursabschnittAktualisierenService23.Kursabschnittsbeginn
            {
                aktuellerKursabschnitt = new KursabschnittAktualisierenService23.Abschnitt()
                {
                    beginn = kursabschnitt.aktuellerKursabschnitt.beginn,
                    ende = kursabschnitt.aktuellerKursabschnitt.ende,
                    kursabschnitt = kursabschnitt.aktuellerKursabschnitt.kursabschnitt
                },
                gesamteAnzahlTN = kursabschnitt.gesamteAnzahlTN
            };

            // abschnittPlanung, kursort and unterrichtszeiten are dereferenced directly, so a null
            // in any of them throws. teilnehmer and unterbrechungen are optional: a null source
            // gives a null array, and a source with, for example, two participants gives two
            // TeilnehmerIdentifikation entries in the same order. Each ...Specified flag is copied
            // next to its value, following the XmlSerializer convention in which a false flag
            // leaves the optional value out. angabeBarrierefreiheit and angabeKursform have no
            // flag here and are copied as they are.
            clientInputMessage.kursabschnitt.kursdurchfuehrung = new KursabschnittAktualisierenService23.KursVerlauf
            {
                abschnittPlanung = kursabschnitt.kursdurchfuehrung.abschnittPlanung.Select(x => new KursabschnittAktualisierenService23.Abschnitt()
                {
                    beginn = x.beginn,
                    ende = x.ende,
                    kursabschnitt = x.kursabschnitt
                }).ToArray(),
                kursort = new KursabschnittAktualisierenService23.KursortIdentifikation
                {
                    kennung = kursabschnitt.kursdurchfuehrung.kursort.kennung
                },
                maximaleAnzahlTN = kursabschnitt.kursdurchfuehrung.maximaleAnzahlTN,
                angabeKiBe = kursabschnitt.kursdurchfuehrung.angabeKiBe,
                angabeKiBeSpecified = kursabschnitt.kursdurchfuehrung.angabeKiBeSpecified,
                angabeBarrierefreiheit = kursabschnitt.kursdurchfuehrung.angabeBarrierefreiheit,
                teilnehmer = kursabschnitt.kursdurchfuehrung.teilnehmer == null ? null : kursabschnitt.kursdurchfuehrung.teilnehmer.Select(x => new KursabschnittAktualisierenService23.TeilnehmerIdentifikation()
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum
                }).ToArray(),
                unterbrechungen = kursabschnitt.kursdurchfuehrung.unterbrechungen == null ? null : kursabschnitt.kursdurchfuehrung.unterbrechungen.Select(x => new KursabschnittAktualisierenService23.Kursunterbrechung()
                {
                    von = x.von,
                    bis = x.bis,
                    grund = x.grund
                }).ToArray(),
                unterbrechungInSchulferien = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferien,
                unterbrechungInSchulferienSpecified = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                unterrichtszeiten = kursabschnitt.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursabschnittAktualisierenService23.Unterrichtszeit
                {
                    von = x.von,
                    bis = x.bis,
                    pauseVon = x.pauseVon,
                    pauseBis = x.pauseBis,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray(),
                angabeKursform = kursabschnitt.kursdurchfuehrung.angabeKursform
            };
            // kursleiter has no null guard, so the source needs at least an empty array. Each
            // teacher is reduced to its kennung.
            clientInputMessage.kursabschnitt.kursleiter = kursabschnitt.kursleiter.Select(x => new KursabschnittAktualisierenService23.LehrkraftIdentifikation
            {
                kennung = x.kennung
            }).ToArray();
            // A null list of location changes stays null. In a present list, each entry's kursort
            // is dereferenced for its kennung, so an entry without kursort throws; gueltigAb is
            // copied unchanged.
            clientInputMessage.kursabschnitt.kursortAenderungen = kursabschnitt.kursortAenderungen == null ? null : kursabschnitt.kursortAenderungen.Select(x => new KursabschnittAktualisierenService23.KursortAenderung
            {
                gueltigAb = x.gueltigAb,
                kursort = new KursabschnittAktualisierenService23.KursortIdentifikation
                {
                    kennung = x.kursort.kennung
                }
            }).ToArray();
            // Teaching materials follow the same rule, null to null, and only each kennung is
            // sent.
            clientInputMessage.kursabschnitt.lehrmittel = kursabschnitt.lehrmittel == null ? null : kursabschnitt.lehrmittel.Select(x => new KursabschnittAktualisierenService23.LehrmittelIdentifikation
            {
                kennung = x.kennung
            }).ToArray();
            // Copied as a single value; no conversion or check is applied.
            clientInputMessage.kursabschnitt.vorzeitigesKursende = kursabschnitt.vorzeitigesKursende;
            // Unlike the other lists, a null exkursion becomes an empty array rather than null.
            // For example, null gives a 0-length array, and three entries give three Exkursion
            // objects that carry both datum and ziel.
            clientInputMessage.kursabschnitt.exkursion = kursabschnitt.exkursion?.Select(x => new KursabschnittAktualisierenService23.Exkursion { datum = x.datum, ziel = x.ziel }).ToArray() ?? Array.Empty<KursabschnittAktualisierenService23.Exkursion>();

            // The request object is assigned before the call, so after success the caller gets
            // exactly what was sent. If the call throws, Send replaces it with null.
            InputMessage = clientInputMessage;
            // Synchronous service call; faults and transport errors leave this method and reach
            // the catch in Send.
            var resp = typedClient.kursabschnittAktualisieren(clientInputMessage);

            // Only transaktionsdaten is filled in the result; any other response content reaches
            // the caller only through OriginalOutputMessage.
            Kursabschnitt result = new OutputMessages.Kursabschnitt();
            OriginalOutputMessage = resp;
            // If the response has no transaktionsdaten, the result's transaktionsdaten is not set
            // here.
            if (resp.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Data.Transaktionsdaten()
                {
                    kennung = resp.transaktionsdaten.kennung
                };
                // Messages are mapped only when present; a null list is left unset rather than
                // replaced by an empty one.
                if (resp.transaktionsdaten.meldung != null)
                {
                    // Each message is copied field by field in response order, so kennung,
                    // beschreibung, meldung and sequenz keep the order the service returned.
                    result.transaktionsdaten.meldung = resp.transaktionsdaten.meldung.Select(x => new Data.Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }
            // Declared as OutputMessageBase, but the object returned here is a Kursabschnitt.
            return result;


        }

        /// <summary>
        /// Version 2.2 mapping. It has the same shape as Send_23, except that angabeKursform is not
        /// sent and each excursion carries only datum.
        /// </summary>
        private OutputMessageBase Send_22(out object InputMessage, out object OriginalOutputMessage)
        {
            // Requires Client to be the 2.2 generated client; any other type throws
            // InvalidCastException, which Send catches.
            KursabschnittAktualisierenService22.KursabschnittAktualisierenClient typedClient = (KursabschnittAktualisierenService22.KursabschnittAktualisierenClient)Client;

            // Daten aus Basisklasse erstmal mitziehen
            var clientInputMessage = new KursabschnittAktualisierenService22.KursabschnittInputMessage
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
                    kennung = kurs.kennung
                }
            };

            // Same rule as in 2.3: aktuellerKursabschnitt must be present, and gesamteAnzahlTN is
            // copied unchanged.
            clientInputMessage.kursabschnitt = new KursabschnittAktualisierenService22.Kursabschnittsbeginn
            {
                aktuellerKursabschnitt = new KursabschnittAktualisierenService22.Abschnitt()
                {
                    beginn = kursabschnitt.aktuellerKursabschnitt.beginn,
                    ende = kursabschnitt.aktuellerKursabschnitt.ende,
                    kursabschnitt = kursabschnitt.aktuellerKursabschnitt.kursabschnitt
                },
                gesamteAnzahlTN = kursabschnitt.gesamteAnzahlTN
            };

            // Sends angabeKiBe with its Specified flag and angabeBarrierefreiheit, but no
            // angabeKursform, so a value set on the source is not sent for this version. The null
            // rules for the lists match 2.3.
            clientInputMessage.kursabschnitt.kursdurchfuehrung = new KursabschnittAktualisierenService22.KursVerlauf
            {
                abschnittPlanung = kursabschnitt.kursdurchfuehrung.abschnittPlanung.Select(x => new KursabschnittAktualisierenService22.Abschnitt()
                {
                    beginn = x.beginn,
                    ende = x.ende,
                    kursabschnitt = x.kursabschnitt
                }).ToArray(),
                kursort = new KursabschnittAktualisierenService22.KursortIdentifikation
                {
                    kennung = kursabschnitt.kursdurchfuehrung.kursort.kennung
                },
                maximaleAnzahlTN = kursabschnitt.kursdurchfuehrung.maximaleAnzahlTN,
                angabeKiBe = kursabschnitt.kursdurchfuehrung.angabeKiBe,
                angabeKiBeSpecified = kursabschnitt.kursdurchfuehrung.angabeKiBeSpecified,
                angabeBarrierefreiheit = kursabschnitt.kursdurchfuehrung.angabeBarrierefreiheit,
                teilnehmer = kursabschnitt.kursdurchfuehrung.teilnehmer == null ? null : kursabschnitt.kursdurchfuehrung.teilnehmer.Select(x => new KursabschnittAktualisierenService22.TeilnehmerIdentifikation()
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum
                }).ToArray(),
                unterbrechungen = kursabschnitt.kursdurchfuehrung.unterbrechungen == null ? null : kursabschnitt.kursdurchfuehrung.unterbrechungen.Select(x => new KursabschnittAktualisierenService22.Kursunterbrechung()
                {
                    von = x.von,
                    bis = x.bis,
                    grund = x.grund
                }).ToArray(),
                unterbrechungInSchulferien = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferien,
                unterbrechungInSchulferienSpecified = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                unterrichtszeiten = kursabschnitt.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursabschnittAktualisierenService22.Unterrichtszeit
                {
                    von = x.von,
                    bis = x.bis,
                    pauseVon = x.pauseVon,
                    pauseBis = x.pauseBis,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray()
            };
            // Source kursleiter must not be null; each entry contributes only its kennung.
            clientInputMessage.kursabschnitt.kursleiter = kursabschnitt.kursleiter.Select(x => new KursabschnittAktualisierenService22.LehrkraftIdentifikation
            {
                kennung = x.kennung
            }).ToArray();
            // Null stays null; each present entry needs a kursort.
            clientInputMessage.kursabschnitt.kursortAenderungen = kursabschnitt.kursortAenderungen == null ? null : kursabschnitt.kursortAenderungen.Select(x => new KursabschnittAktualisierenService22.KursortAenderung
            {
                gueltigAb = x.gueltigAb,
                kursort = new KursabschnittAktualisierenService22.KursortIdentifikation
                {
                    kennung = x.kursort.kennung
                }
            }).ToArray();
            // Optional teaching materials; only kennung is copied.
            clientInputMessage.kursabschnitt.lehrmittel = kursabschnitt.lehrmittel == null ? null : kursabschnitt.lehrmittel.Select(x => new KursabschnittAktualisierenService22.LehrmittelIdentifikation
            {
                kennung = x.kennung
            }).ToArray();
            // Copied unchanged, as in the other versions.
            clientInputMessage.kursabschnitt.vorzeitigesKursende = kursabschnitt.vorzeitigesKursende;
            // A null source still gives an empty array, but only datum is copied, so any ziel on
            // the source is not sent.
            clientInputMessage.kursabschnitt.exkursion = kursabschnitt.exkursion?.Select(x => new KursabschnittAktualisierenService22.Exkursion { datum = x.datum }).ToArray() ?? Array.Empty<KursabschnittAktualisierenService22.Exkursion>();

            // Exposed to the caller before the service call, as in 2.3.
            InputMessage = clientInputMessage;
            // Synchronous call; exceptions reach the catch in Send.
            var resp = typedClient.kursabschnittAktualisieren(clientInputMessage);

            // The result carries only the mapped transaktionsdaten; the full response goes out
            // through OriginalOutputMessage.
            Kursabschnitt result = new OutputMessages.Kursabschnitt();
            OriginalOutputMessage = resp;
            // Without transaktionsdaten in the response, the result's transaktionsdaten is not set
            // here.
            if (resp.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Data.Transaktionsdaten()
                {
                    kennung = resp.transaktionsdaten.kennung
                };
                // A null message list is left unset.
                if (resp.transaktionsdaten.meldung != null)
                {
                    // Messages are copied in response order, with all four fields.
                    result.transaktionsdaten.meldung = resp.transaktionsdaten.meldung.Select(x => new Data.Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }
            // Always a Kursabschnitt at this point.
            return result;


        }

        /// <summary>
        /// Version 2.1 mapping. Unlike 2.2 and 2.3, it sends neither angabeKiBe nor
        /// angabeBarrierefreiheit nor angabeKursform; excursions carry only datum.
        /// </summary>
        private OutputMessageBase Send_21(out object InputMessage, out object OriginalOutputMessage)
        {
            // Requires Client to be the 2.1 generated client.
            KursabschnittAktualisierenService21.KursabschnittAktualisierenClient typedClient = (KursabschnittAktualisierenService21.KursabschnittAktualisierenClient)Client;

            // Daten aus Basisklasse erstmal mitziehen
            var clientInputMessage = new KursabschnittAktualisierenService21.KursabschnittInputMessage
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
                    kennung = kurs.kennung
                }
            };

            // Current section and total participant count, mapped as in the later versions.
            clientInputMessage.kursabschnitt = new KursabschnittAktualisierenService21.Kursabschnittsbeginn
            {
                aktuellerKursabschnitt = new KursabschnittAktualisierenService21.Abschnitt()
                {
                    beginn = kursabschnitt.aktuellerKursabschnitt.beginn,
                    ende = kursabschnitt.aktuellerKursabschnitt.ende,
                    kursabschnitt = kursabschnitt.aktuellerKursabschnitt.kursabschnitt
                },
                gesamteAnzahlTN = kursabschnitt.gesamteAnzahlTN
            };

            // The course progress mapping has no KiBe, Barrierefreiheit or Kursform fields, so
            // source values for them are not sent. Required and optional lists follow the same
            // null rules as 2.3.
            clientInputMessage.kursabschnitt.kursdurchfuehrung = new KursabschnittAktualisierenService21.KursVerlauf
            {
                abschnittPlanung = kursabschnitt.kursdurchfuehrung.abschnittPlanung.Select(x => new KursabschnittAktualisierenService21.Abschnitt()
                {
                    beginn = x.beginn,
                    ende = x.ende,
                    kursabschnitt = x.kursabschnitt
                }).ToArray(),
                kursort = new KursabschnittAktualisierenService21.KursortIdentifikation
                {
                    kennung = kursabschnitt.kursdurchfuehrung.kursort.kennung
                },
                maximaleAnzahlTN = kursabschnitt.kursdurchfuehrung.maximaleAnzahlTN,
                teilnehmer = kursabschnitt.kursdurchfuehrung.teilnehmer == null ? null : kursabschnitt.kursdurchfuehrung.teilnehmer.Select(x => new KursabschnittAktualisierenService21.TeilnehmerIdentifikation()
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum
                }).ToArray(),
                unterbrechungen = kursabschnitt.kursdurchfuehrung.unterbrechungen == null ? null : kursabschnitt.kursdurchfuehrung.unterbrechungen.Select(x => new KursabschnittAktualisierenService21.Kursunterbrechung()
                {
                    von = x.von,
                    bis = x.bis,
                    grund = x.grund
                }).ToArray(),
                unterbrechungInSchulferien = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferien,
                unterbrechungInSchulferienSpecified = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                unterrichtszeiten = kursabschnitt.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursabschnittAktualisierenService21.Unterrichtszeit
                {
                    von = x.von,
                    bis = x.bis,
                    pauseVon = x.pauseVon,
                    pauseBis = x.pauseBis,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray()
            };
            // kursleiter must not be null; only kennung is sent.
            clientInputMessage.kursabschnitt.kursleiter = kursabschnitt.kursleiter.Select(x => new KursabschnittAktualisierenService21.LehrkraftIdentifikation
            {
                kennung = x.kennung
            }).ToArray();
            // Null stays null; each entry's kursort must be present.
            clientInputMessage.kursabschnitt.kursortAenderungen = kursabschnitt.kursortAenderungen == null ? null : kursabschnitt.kursortAenderungen.Select(x => new KursabschnittAktualisierenService21.KursortAenderung
            {
                gueltigAb = x.gueltigAb,
                kursort = new KursabschnittAktualisierenService21.KursortIdentifikation
                {
                    kennung = x.kursort.kennung
                }
            }).ToArray();
            // Only kennung per teaching material; null stays null.
            clientInputMessage.kursabschnitt.lehrmittel = kursabschnitt.lehrmittel == null ? null : kursabschnitt.lehrmittel.Select(x => new KursabschnittAktualisierenService21.LehrmittelIdentifikation
            {
                kennung = x.kennung
            }).ToArray();
            // Copied unchanged.
            clientInputMessage.kursabschnitt.vorzeitigesKursende = kursabschnitt.vorzeitigesKursende;
            // Null becomes an empty array; only datum is sent per excursion.
            clientInputMessage.kursabschnitt.exkursion = kursabschnitt.exkursion?.Select(x => new KursabschnittAktualisierenService21.Exkursion { datum = x.datum }).ToArray() ?? Array.Empty<KursabschnittAktualisierenService21.Exkursion>();

            // Set before the call, so a successful caller sees the exact request.
            InputMessage = clientInputMessage;
            // Exceptions from the call propagate to Send.
            var resp = typedClient.kursabschnittAktualisieren(clientInputMessage);

            // Only transaktionsdaten is mapped into the result.
            Kursabschnitt result = new OutputMessages.Kursabschnitt();
            OriginalOutputMessage = resp;
            // A missing transaktionsdaten leaves the result's transaktionsdaten unset.
            if (resp.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Data.Transaktionsdaten()
                {
                    kennung = resp.transaktionsdaten.kennung
                };
                // A null message list is left unset.
                if (resp.transaktionsdaten.meldung != null)
                {
                    // Each message is copied field by field, in order.
                    result.transaktionsdaten.meldung = resp.transaktionsdaten.meldung.Select(x => new Data.Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }
            // Returns the Kursabschnitt result.
            return result;


        }

        /// <summary>
        /// Version 2.0 mapping, the same as 2.1 except that no exkursion is sent at all.
        /// </summary>
        private OutputMessageBase Send_20(out object InputMessage, out object OriginalOutputMessage)
        {
            // Requires Client to be the 2.0 generated client; a mismatch throws
            // InvalidCastException into Send's catch.
            KursabschnittAktualisierenService20.KursabschnittAktualisierenClient typedClient = (KursabschnittAktualisierenService20.KursabschnittAktualisierenClient)Client;

            // Daten aus Basisklasse erstmal mitziehen
            var clientInputMessage = new KursabschnittAktualisierenService20.KursabschnittInputMessage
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
                    kennung = kurs.kennung
                }
            };

            // Current section and total participant count, as in the other versions.
            clientInputMessage.kursabschnitt = new KursabschnittAktualisierenService20.Kursabschnittsbeginn
            {
                aktuellerKursabschnitt = new KursabschnittAktualisierenService20.Abschnitt()
                {
                    beginn = kursabschnitt.aktuellerKursabschnitt.beginn,
                    ende = kursabschnitt.aktuellerKursabschnitt.ende,
                    kursabschnitt = kursabschnitt.aktuellerKursabschnitt.kursabschnitt
                },
                gesamteAnzahlTN = kursabschnitt.gesamteAnzahlTN
            };

            // Same field set as 2.1: no KiBe, Barrierefreiheit or Kursform, and the same null
            // rules for the required and optional lists.
            clientInputMessage.kursabschnitt.kursdurchfuehrung = new KursabschnittAktualisierenService20.KursVerlauf
            {
                abschnittPlanung = kursabschnitt.kursdurchfuehrung.abschnittPlanung.Select(x => new KursabschnittAktualisierenService20.Abschnitt()
                {
                    beginn = x.beginn,
                    ende = x.ende,
                    kursabschnitt = x.kursabschnitt
                }).ToArray(),
                kursort = new KursabschnittAktualisierenService20.KursortIdentifikation
                {
                    kennung = kursabschnitt.kursdurchfuehrung.kursort.kennung
                },
                maximaleAnzahlTN = kursabschnitt.kursdurchfuehrung.maximaleAnzahlTN,
                teilnehmer = kursabschnitt.kursdurchfuehrung.teilnehmer == null ? null : kursabschnitt.kursdurchfuehrung.teilnehmer.Select(x => new KursabschnittAktualisierenService20.TeilnehmerIdentifikation()
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum
                }).ToArray(),
                unterbrechungen = kursabschnitt.kursdurchfuehrung.unterbrechungen == null ? null : kursabschnitt.kursdurchfuehrung.unterbrechungen.Select(x => new KursabschnittAktualisierenService20.Kursunterbrechung()
                {
                    von = x.von,
                    bis = x.bis,
                    grund = x.grund
                }).ToArray(),
                unterbrechungInSchulferien = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferien,
                unterbrechungInSchulferienSpecified = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                unterrichtszeiten = kursabschnitt.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursabschnittAktualisierenService20.Unterrichtszeit
                {
                    von = x.von,
                    bis = x.bis,
                    pauseVon = x.pauseVon,
                    pauseBis = x.pauseBis,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray()
            };
            // kursleiter must be non-null; each entry is reduced to kennung.
            clientInputMessage.kursabschnitt.kursleiter = kursabschnitt.kursleiter.Select(x => new KursabschnittAktualisierenService20.LehrkraftIdentifikation
            {
                kennung = x.kennung
            }).ToArray();
            // Null stays null; an entry without kursort throws.
            clientInputMessage.kursabschnitt.kursortAenderungen = kursabschnitt.kursortAenderungen == null ? null : kursabschnitt.kursortAenderungen.Select(x => new KursabschnittAktualisierenService20.KursortAenderung
            {
                gueltigAb = x.gueltigAb,
                kursort = new KursabschnittAktualisierenService20.KursortIdentifikation
                {
                    kennung = x.kursort.kennung
                }
            }).ToArray();
            // Null stays null; only kennung is copied.
            clientInputMessage.kursabschnitt.lehrmittel = kursabschnitt.lehrmittel == null ? null : kursabschnitt.lehrmittel.Select(x => new KursabschnittAktualisierenService20.LehrmittelIdentifikation
            {
                kennung = x.kennung
            }).ToArray();
            // Last field mapped for 2.0. No excursion assignment follows, so source excursions are
            // not sent for this version.
            clientInputMessage.kursabschnitt.vorzeitigesKursende = kursabschnitt.vorzeitigesKursende;

            // Assigned before the call; Send replaces it with null if the call throws.
            InputMessage = clientInputMessage;
            // Synchronous call to the 2.0 service.
            var resp = typedClient.kursabschnittAktualisieren(clientInputMessage);

            // Only the transaktionsdaten are carried into the result.
            Kursabschnitt result = new OutputMessages.Kursabschnitt();
            OriginalOutputMessage = resp;
            // A response without transaktionsdaten leaves that part of the result unset.
            if (resp.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Data.Transaktionsdaten()
                {
                    kennung = resp.transaktionsdaten.kennung
                };
                // Messages are mapped only when the response contains them.
                if (resp.transaktionsdaten.meldung != null)
                {
                    // Copies kennung, beschreibung, meldung and sequenz for each message, in
                    // response order.
                    result.transaktionsdaten.meldung = resp.transaktionsdaten.meldung.Select(x => new Data.Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }
            // Returns the Kursabschnitt result to Send, which passes it on unchanged.
            return result;


        }
    }
}
