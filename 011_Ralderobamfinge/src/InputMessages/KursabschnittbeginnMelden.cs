/*
 * Builds a report of a course section's start and sends it to a remote service, using one of four
 * versioned service contracts chosen by the configured version. Callers fill the two
 * XML-serialized properties kurs and kursabschnitt and then call Send. Send picks Send_20,
 * Send_21, Send_22 or Send_23 by major.minor version. Each of these copies the shared data model
 * into its version's client message types, calls the service, and maps the returned transaction
 * data into the common Kursabschnitt output type. The request that was built and the raw reply are
 * both handed back through out parameters. Any exception in this sequence is passed to
 * Helper.HandleWebRequestException.
 */
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.OutputMessages;
using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Raldero.bamf.inge.InputMessages
{
    /// <summary>
    /// Request message for the start of a course section. It holds the course identification and
    /// the section data. Members not declared here, such as Client, Version, Transaktionssteuerung
    /// and StaticData, supply the connection, version choice and transaction control.
    /// </summary>
    [MessageDescription("Kursabschnitt melden", BamfDatentypen.Kursabschnittsbeginn)]
    public class KursabschnittbeginnMelden : InputMessageBase
    {
        /// <summary>
        /// Backing field for kurs. Only its kennung is read when sending. It must be set before
        /// Send, because every sender dereferences it without a null check.
        /// </summary>
        private KursIdentifikation kursField;
        /// <summary>
        /// Backing field for kursabschnitt, which supplies nearly all request content. Before Send
        /// it must be non-null, and so must its aktuellerKursabschnitt, its kursdurchfuehrung and
        /// that object's kursort, since all are dereferenced directly.
        /// </summary>
        private Kursabschnittsbeginn kursabschnittField;

        /// <summary>
        /// Overrides the base's endpoint path with this service's relative segment, including the
        /// trailing slash.
        /// </summary>
        public override string EndpointAddress => "KursabschnittbeginnMelden/";

        /// <summary>
        /// XmlSerializer can only create types that have a parameterless constructor, so this one
        /// must stay even though it sets nothing.
        /// </summary>
        public KursabschnittbeginnMelden() { }
        /// <summary>
        /// Passes the environment choice and the credentials to InputMessageBase unchanged. The
        /// body adds nothing, so kurs and kursabschnitt still have to be assigned afterwards.
        /// </summary>
        public KursabschnittbeginnMelden(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password)
        { }

        /// <summary>
        /// Order = 1 makes XmlSerializer write the kurs element before kursabschnitt; changing
        /// either Order value changes the element sequence when this object is serialized.
        /// </summary>
        [XmlElement(Order = 1)]
        public Data.KursIdentifikation kurs
        {
            get
            {
                return kursField;
            }
            set
            {
                kursField = value;
            }
        }
        /// <summary>
        /// Order = 2 places this element after kurs. All four senders read this object, but each
        /// copies only the members its version knows, so data set here can be dropped silently when
        /// an older version is selected.
        /// </summary>
        [XmlElement(Order = 2)]
        public Data.Kursabschnittsbeginn kursabschnitt
        {
            get
            {
                return kursabschnittField;
            }
            set
            {
                kursabschnittField = value;
            }
        }

        /// <summary>
        /// Dispatches to the version-specific sender and returns its result as OutputMessageBase,
        /// which is an OutputMessages.Kursabschnitt on success. InputMessage receives the
        /// version-specific request object and OriginalOutputMessage the raw service reply. Both
        /// are typed as object because their concrete types differ per version.
        /// </summary>
        public override OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                // ToString(2) keeps only the first two version fields, so a version 2.2.5 selects
                // case "2.2". The match is an exact string comparison, so 2.4 or 3.0 fall through
                // to default.
                switch (Version.Version.ToString(2))
                {
                    case "2.0": return Send_20(out InputMessage, out OriginalOutputMessage);
                    case "2.1": return Send_21(out InputMessage, out OriginalOutputMessage);
                    case "2.2": return Send_22(out InputMessage, out OriginalOutputMessage);
                    case "2.3": return Send_23(out InputMessage, out OriginalOutputMessage);
                    // Unknown versions throw inside the try block, so they reach
                    // Helper.HandleWebRequestException like any other failure.
                    default: throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
                }
            }
            catch (Exception ex)
            {
                // Every exception raised in the try block is passed here. That includes an invalid
                // cast of Client, a null reference from incomplete input and a failure of the
                // service call.
                Helper.HandleWebRequestException(ex);
                // If the helper returns normally, both out parameters are reset to null. The
                // compiler requires them to be definitely assigned on this path. The reset also
                // replaces a request object that a sender had already stored before it failed.
                InputMessage = null;
                OriginalOutputMessage = null;
                // A null return marks failure for the caller. A successful reply without
                // transaktionsdaten still returns a non-null object.
                return null;
            }
        }

        /// <summary>
        /// Sender for contract 2.0, which has the smallest field set. It never sends exkursion,
        /// angabeKiBe, angabeBarrierefreiheit or angabeKursform, even when kursabschnitt has them
        /// set. The other three senders follow the same sequence of build, call and map.
        /// </summary>
        private OutputMessages.Kursabschnitt Send_20(out object InputMessage, out object OriginalOutputMessage)
        {
            // Client is cast to the 2.0 client type before any request is built. If Client is of
            // another type, this throws InvalidCastException, which Send's catch receives.
            // Client's concrete type therefore has to match the same Version that selected this
            // method.
            var dienst = (KursabschnittbeginnMeldenService20.KursabschnittbeginnMeldenClient)Client;
            // Copies the data model into the 2.0 request types field by field. Transaction control
            // comes from Transaktionssteuerung, and hersteller, produkt and version come from
            // StaticData. The Specified flags for nurSynchron, nurValidieren and
            // unterbrechungInSchulferien are copied next to their values. Lists read with ?.
            // (teilnehmer, unterbrechungen, kursortAenderungen, lehrmittel) stay null when absent.
            // abschnittPlanung, unterrichtszeiten and kursleiter use plain Select, so they must be
            // non-null, because Enumerable.Select throws ArgumentNullException on a null source.
            // Each kursortAenderung also needs a non-null kursort.
            var kursabschnittInputMessage = new KursabschnittbeginnMeldenService20.KursabschnittInputMessage
            {
                transaktionssteuerung = new KursabschnittbeginnMeldenService20.Transaktionssteuerung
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
                kurs = new KursabschnittbeginnMeldenService20.KursIdentifikation { kennung = kurs.kennung },
                kursabschnitt = new KursabschnittbeginnMeldenService20.Kursabschnittsbeginn
                {
                    aktuellerKursabschnitt = new KursabschnittbeginnMeldenService20.Abschnitt
                    {
                        beginn = kursabschnitt.aktuellerKursabschnitt.beginn,
                        ende = kursabschnitt.aktuellerKursabschnitt.ende,
                        kursabschnitt = kursabschnitt.aktuellerKursabschnitt.kursabschnitt
                    },
                    gesamteAnzahlTN = kursabschnitt.gesamteAnzahlTN,
                    kursdurchfuehrung = new KursabschnittbeginnMeldenService20.KursVerlauf
                    {
                        abschnittPlanung = kursabschnitt.kursdurchfuehrung.abschnittPlanung.Select(x => new KursabschnittbeginnMeldenService20.Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        }).ToArray(),
                        kursort = new KursabschnittbeginnMeldenService20.KursortIdentifikation
                        {
                            kennung = kursabschnitt.kursdurchfuehrung.kursort.kennung
                        },
                        maximaleAnzahlTN = kursabschnitt.kursdurchfuehrung.maximaleAnzahlTN,
                        teilnehmer = kursabschnitt.kursdurchfuehrung.teilnehmer?.Select(x => new KursabschnittbeginnMeldenService20.TeilnehmerIdentifikation
                        {
                            aktenzeichen = x.Aktenzeichen,
                            geburtsdatum = x.Geburtsdatum
                        }).ToArray(),
                        unterbrechungen = kursabschnitt.kursdurchfuehrung.unterbrechungen?.Select(x => new KursabschnittbeginnMeldenService20.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        }).ToArray(),
                        unterbrechungInSchulferien = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferien,
                        unterbrechungInSchulferienSpecified = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                        unterrichtszeiten = kursabschnitt.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursabschnittbeginnMeldenService20.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        }).ToArray(),
                    },
                    kursleiter = kursabschnitt.kursleiter.Select(x => new KursabschnittbeginnMeldenService20.LehrkraftIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    kursortAenderungen = kursabschnitt.kursortAenderungen?.Select(x => new KursabschnittbeginnMeldenService20.KursortAenderung
                    {
                        gueltigAb = x.gueltigAb,
                        kursort = new KursabschnittbeginnMeldenService20.KursortIdentifikation
                        {
                            kennung = x.kursort.kennung
                        }
                    }).ToArray(),
                    lehrmittel = kursabschnitt.lehrmittel?.Select(x => new KursabschnittbeginnMeldenService20.LehrmittelIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    vorzeitigesKursende = kursabschnitt.vorzeitigesKursende
                }
            };
            // The request is stored before the call. On success the caller receives exactly the
            // object that was sent. On failure Send's catch sets it to null if the helper returns.
            InputMessage = kursabschnittInputMessage;
            // The result is created unconditionally, so a reply without transaktionsdaten still
            // yields a non-null Kursabschnitt.
            OutputMessages.Kursabschnitt result = new OutputMessages.Kursabschnitt();
            // Synchronous call on the 2.0 client. Any exception it raises propagates to Send's
            // catch.
            KursabschnittbeginnMeldenService20.KursabschnittOutputMessage message = dienst.kursabschnittbeginnMelden(kursabschnittInputMessage);
            // The raw reply is kept for the caller, so reply content that is not copied into
            // result, which holds only transaction data, stays reachable.
            OriginalOutputMessage = message;
            // Only the transaction kennung and its messages are mapped back. When
            // transaktionsdaten is null, nothing is copied and result.transaktionsdaten is left
            // untouched.
            if (message.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Raldero.bamf.inge.Transaktionsdaten
                {
                    kennung = message.transaktionsdaten.kennung,
                };
                // A reply that has a kennung but no meldung array leaves
                // result.transaktionsdaten.meldung unassigned instead of setting an empty array.
                if (message.transaktionsdaten.meldung != null)
                {
                    // Each service message becomes a Meldung with the same kennung, beschreibung,
                    // meldung and sequenz. Order is preserved, so a reply with three messages
                    // gives a three-element array in the same sequence.
                    result.transaktionsdaten.meldung = message.transaktionsdaten.meldung.Select(x => new Raldero.bamf.inge.Meldung
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }
            // Returned as OutputMessages.Kursabschnitt; Send widens it to OutputMessageBase.
            return result;
        }

        /// <summary>
        /// Sender for contract 2.1. It matches Send_20 except for the exkursion list, which this
        /// version adds.
        /// </summary>
        private OutputMessages.Kursabschnitt Send_21(out object InputMessage, out object OriginalOutputMessage)
        {
            // Same cast rule as in Send_20, against the 2.1 client type: a mismatch throws before
            // any request is built.
            var dienst = (KursabschnittbeginnMeldenService21.KursabschnittbeginnMeldenClient)Client;
            // Builds the 2.1 request. Compared with 2.0, the only addition is exkursion, mapped
            // with ?. so that a null list stays null. Only the datum of each entry is sent. For
            // example, an exkursion with datum and ziel yields one 2.1 Exkursion holding only the
            // datum. The required non-null lists are the same as in Send_20.
            var kursabschnittInputMessage = new KursabschnittbeginnMeldenService21.KursabschnittInputMessage
            {
                transaktionssteuerung = new KursabschnittbeginnMeldenService21.Transaktionssteuerung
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
                kurs = new KursabschnittbeginnMeldenService21.KursIdentifikation { kennung = kurs.kennung },
                kursabschnitt = new KursabschnittbeginnMeldenService21.Kursabschnittsbeginn
                {
                    aktuellerKursabschnitt = new KursabschnittbeginnMeldenService21.Abschnitt
                    {
                        beginn = kursabschnitt.aktuellerKursabschnitt.beginn,
                        ende = kursabschnitt.aktuellerKursabschnitt.ende,
                        kursabschnitt = kursabschnitt.aktuellerKursabschnitt.kursabschnitt
                    },
                    gesamteAnzahlTN = kursabschnitt.gesamteAnzahlTN,
                    kursdurchfuehrung = new KursabschnittbeginnMeldenService21.KursVerlauf
                    {
                        abschnittPlanung = kursabschnitt.kursdurchfuehrung.abschnittPlanung.Select(x => new KursabschnittbeginnMeldenService21.Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        }).ToArray(),
                        kursort = new KursabschnittbeginnMeldenService21.KursortIdentifikation
                        {
                            kennung = kursabschnitt.kursdurchfuehrung.kursort.kennung
                        },
                        maximaleAnzahlTN = kursabschnitt.kursdurchfuehrung.maximaleAnzahlTN,
                        teilnehmer = kursabschnitt.kursdurchfuehrung.teilnehmer?.Select(x => new KursabschnittbeginnMeldenService21.TeilnehmerIdentifikation
                        {
                            aktenzeichen = x.Aktenzeichen,
                            geburtsdatum = x.Geburtsdatum
                        }).ToArray(),
                        unterbrechungen = kursabschnitt.kursdurchfuehrung.unterbrechungen?.Select(x => new KursabschnittbeginnMeldenService21.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        }).ToArray(),
                        unterbrechungInSchulferien = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferien,
                        unterbrechungInSchulferienSpecified = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                        unterrichtszeiten = kursabschnitt.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursabschnittbeginnMeldenService21.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        }).ToArray(),
                    },
                    kursleiter = kursabschnitt.kursleiter.Select(x => new KursabschnittbeginnMeldenService21.LehrkraftIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    kursortAenderungen = kursabschnitt.kursortAenderungen?.Select(x => new KursabschnittbeginnMeldenService21.KursortAenderung
                    {
                        gueltigAb = x.gueltigAb,
                        kursort = new KursabschnittbeginnMeldenService21.KursortIdentifikation
                        {
                            kennung = x.kursort.kennung
                        }
                    }).ToArray(),
                    lehrmittel = kursabschnitt.lehrmittel?.Select(x => new KursabschnittbeginnMeldenService21.LehrmittelIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    vorzeitigesKursende = kursabschnitt.vorzeitigesKursende,
                    exkursion = kursabschnitt.exkursion?.Select(x => new KursabschnittbeginnMeldenService21.Exkursion
                    {
                        datum = x.datum,
                    }).ToArray(),
                }
            };

            // Assigned before the call, so a successful caller receives exactly this 2.1 object.
            InputMessage = kursabschnittInputMessage;
            OutputMessages.Kursabschnitt result = new OutputMessages.Kursabschnitt();
            // Synchronous call on the 2.1 client; failures reach Send's catch.
            KursabschnittbeginnMeldenService21.KursabschnittOutputMessage message = dienst.kursabschnittbeginnMelden(kursabschnittInputMessage);
            OriginalOutputMessage = message;
            // Same reply mapping as in Send_20, reading the 2.1 reply types. A missing
            // transaktionsdaten yields a result without transaction data.
            if (message.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Raldero.bamf.inge.Transaktionsdaten
                {
                    kennung = message.transaktionsdaten.kennung,
                };
                if (message.transaktionsdaten.meldung != null)
                {
                    // Messages are copied one to one in reply order.
                    result.transaktionsdaten.meldung = message.transaktionsdaten.meldung.Select(x => new Raldero.bamf.inge.Meldung
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }
            return result;
        }

        /// <summary>
        /// Sender for contract 2.2. It adds the kursdurchfuehrung members angabeKiBe, with its
        /// Specified flag, and angabeBarrierefreiheit to the 2.1 set. Exkursion entries still send
        /// only datum.
        /// </summary>
        private OutputMessages.Kursabschnitt Send_22(out object InputMessage, out object OriginalOutputMessage)
        {
            // Cast to the 2.2 client type. A mismatch throws before any request is built.
            var dienst = (KursabschnittbeginnMeldenService22.KursabschnittbeginnMeldenClient)Client;
            // Builds the 2.2 request. angabeKiBeSpecified is copied from the model, so the
            // optional angabeKiBe is marked as given only when the model marks it so.
            // angabeBarrierefreiheit has no flag and is copied as it is. Apart from these
            // kursdurchfuehrung members, the mapping equals Send_21, including its required
            // non-null lists.
            var kursabschnittInputMessage = new KursabschnittbeginnMeldenService22.KursabschnittInputMessage
            {
                transaktionssteuerung = new KursabschnittbeginnMeldenService22.Transaktionssteuerung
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
                kurs = new KursabschnittbeginnMeldenService22.KursIdentifikation { kennung = kurs.kennung },
                kursabschnitt = new KursabschnittbeginnMeldenService22.Kursabschnittsbeginn
                {
                    aktuellerKursabschnitt = new KursabschnittbeginnMeldenService22.Abschnitt
                    {
                        beginn = kursabschnitt.aktuellerKursabschnitt.beginn,
                        ende = kursabschnitt.aktuellerKursabschnitt.ende,
                        kursabschnitt = kursabschnitt.aktuellerKursabschnitt.kursabschnitt
                    },
                    gesamteAnzahlTN = kursabschnitt.gesamteAnzahlTN,
                    kursdurchfuehrung = new KursabschnittbeginnMeldenService22.KursVerlauf
                    {
                        abschnittPlanung = kursabschnitt.kursdurchfuehrung.abschnittPlanung.Select(x => new KursabschnittbeginnMeldenService22.Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        }).ToArray(),
                        kursort = new KursabschnittbeginnMeldenService22.KursortIdentifikation
                        {
                            kennung = kursabschnitt.kursdurchfuehrung.kursort.kennung
                        },
                        maximaleAnzahlTN = kursabschnitt.kursdurchfuehrung.maximaleAnzahlTN,
                        teilnehmer = kursabschnitt.kursdurchfuehrung.teilnehmer?.Select(x => new KursabschnittbeginnMeldenService22.TeilnehmerIdentifikation
                        {
                            aktenzeichen = x.Aktenzeichen,
                            geburtsdatum = x.Geburtsdatum
                        }).ToArray(),
                        unterbrechungen = kursabschnitt.kursdurchfuehrung.unterbrechungen?.Select(x => new KursabschnittbeginnMeldenService22.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        }).ToArray(),
                        unterbrechungInSchulferien = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferien,
                        unterbrechungInSchulferienSpecified = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                        unterrichtszeiten = kursabschnitt.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursabschnittbeginnMeldenService22.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        }).ToArray(),
                        angabeKiBe = kursabschnitt.kursdurchfuehrung.angabeKiBe,
                        angabeKiBeSpecified = kursabschnitt.kursdurchfuehrung.angabeKiBeSpecified,
                        angabeBarrierefreiheit = kursabschnitt.kursdurchfuehrung.angabeBarrierefreiheit
                    },
                    kursleiter = kursabschnitt.kursleiter.Select(x => new KursabschnittbeginnMeldenService22.LehrkraftIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    kursortAenderungen = kursabschnitt.kursortAenderungen?.Select(x => new KursabschnittbeginnMeldenService22.KursortAenderung
                    {
                        gueltigAb = x.gueltigAb,
                        kursort = new KursabschnittbeginnMeldenService22.KursortIdentifikation
                        {
                            kennung = x.kursort.kennung
                        }
                    }).ToArray(),
                    lehrmittel = kursabschnitt.lehrmittel?.Select(x => new KursabschnittbeginnMeldenService22.LehrmittelIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    vorzeitigesKursende = kursabschnitt.vorzeitigesKursende,
                    exkursion = kursabschnitt.exkursion?.Select(x => new KursabschnittbeginnMeldenService22.Exkursion
                    {
                        datum = x.datum,
                    }).ToArray(),
                }
            };

            // Stored before the call, for the same reason as in the other senders.
            InputMessage = kursabschnittInputMessage;
            OutputMessages.Kursabschnitt result = new OutputMessages.Kursabschnitt();
            // Synchronous call on the 2.2 client; failures reach Send's catch.
            KursabschnittbeginnMeldenService22.KursabschnittOutputMessage message = dienst.kursabschnittbeginnMelden(kursabschnittInputMessage);
            OriginalOutputMessage = message;
            // Maps the reply's transaction id and messages. Other reply content is available only
            // through OriginalOutputMessage.
            if (message.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Raldero.bamf.inge.Transaktionsdaten
                {
                    kennung = message.transaktionsdaten.kennung,
                };
                if (message.transaktionsdaten.meldung != null)
                {
                    result.transaktionsdaten.meldung = message.transaktionsdaten.meldung.Select(x => new Raldero.bamf.inge.Meldung
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }
            return result;
        }

        /// <summary>
        /// Sender for contract 2.3, which has the largest field set. On top of 2.2 it sends
        /// angabeKursform in kursdurchfuehrung and the ziel of each exkursion.
        /// </summary>
        private OutputMessages.Kursabschnitt Send_23(out object InputMessage, out object OriginalOutputMessage)
        {
            // Cast to the 2.3 client type. A mismatch throws before any request is built.
            var dienst = (KursabschnittbeginnMeldenService23.KursabschnittbeginnMeldenClient)Client;
            // Builds the 2.3 request. For example, an exkursion with datum and ziel now reaches
            // the service with both values, whereas 2.1 and 2.2 send only the datum.
            // angabeKursform is copied without a Specified flag. The required non-null inputs are
            // the same as in the other senders.
            var kursabschnittInputMessage = new KursabschnittbeginnMeldenService23.KursabschnittInputMessage
            {
                transaktionssteuerung = new KursabschnittbeginnMeldenService23.Transaktionssteuerung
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
                kurs = new KursabschnittbeginnMeldenService23.KursIdentifikation { kennung = kurs.kennung },
                kursabschnitt = new KursabschnittbeginnMeldenService23.Kursabschnittsbeginn
                {
                    aktuellerKursabschnitt = new KursabschnittbeginnMeldenService23.Abschnitt
                    {
                        beginn = kursabschnitt.aktuellerKursabschnitt.beginn,
                        ende = kursabschnitt.aktuellerKursabschnitt.ende,
                        kursabschnitt = kursabschnitt.aktuellerKursabschnitt.kursabschnitt
                    },
                    gesamteAnzahlTN = kursabschnitt.gesamteAnzahlTN,
                    kursdurchfuehrung = new KursabschnittbeginnMeldenService23.KursVerlauf
                    {
                        abschnittPlanung = kursabschnitt.kursdurchfuehrung.abschnittPlanung.Select(x => new KursabschnittbeginnMeldenService23.Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        }).ToArray(),
                        kursort = new KursabschnittbeginnMeldenService23.KursortIdentifikation
                        {
                            kennung = kursabschnitt.kursdurchfuehrung.kursort.kennung
                        },
                        maximaleAnzahlTN = kursabschnitt.kursdurchfuehrung.maximaleAnzahlTN,
                        teilnehmer = kursabschnitt.kursdurchfuehrung.teilnehmer?.Select(x => new KursabschnittbeginnMeldenService23.TeilnehmerIdentifikation
                        {
                            aktenzeichen = x.Aktenzeichen,
                            geburtsdatum = x.Geburtsdatum
                        }).ToArray(),
                        unterbrechungen = kursabschnitt.kursdurchfuehrung.unterbrechungen?.Select(x => new KursabschnittbeginnMeldenService23.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        }).ToArray(),
                        unterbrechungInSchulferien = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferien,
                        unterbrechungInSchulferienSpecified = kursabschnitt.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                        unterrichtszeiten = kursabschnitt.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursabschnittbeginnMeldenService23.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        }).ToArray(),
                        angabeKiBe = kursabschnitt.kursdurchfuehrung.angabeKiBe,
                        angabeKiBeSpecified = kursabschnitt.kursdurchfuehrung.angabeKiBeSpecified,
                        angabeBarrierefreiheit = kursabschnitt.kursdurchfuehrung.angabeBarrierefreiheit,
                        angabeKursform = kursabschnitt.kursdurchfuehrung.angabeKursform,
                    },
                    kursleiter = kursabschnitt.kursleiter.Select(x => new KursabschnittbeginnMeldenService23.LehrkraftIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    kursortAenderungen = kursabschnitt.kursortAenderungen?.Select(x => new KursabschnittbeginnMeldenService23.KursortAenderung
                    {
                        gueltigAb = x.gueltigAb,
                        kursort = new KursabschnittbeginnMeldenService23.KursortIdentifikation
                        {
                            kennung = x.kursort.kennung
                        }
                    }).ToArray(),
                    lehrmittel = kursabschnitt.lehrmittel?.Select(x => new KursabschnittbeginnMeldenService23.LehrmittelIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    vorzeitigesKursende = kursabschnitt.vorzeitigesKursende,
                    exkursion = kursabschnitt.exkursion?.Select(x => new KursabschnittbeginnMeldenService23.Exkursion
                    {
                        datum = x.datum,
                        ziel = x.ziel
                    }).ToArray(),
                }
            };

            // The 2.3 request goes to the caller through the out parameter before the call.
            InputMessage = kursabschnittInputMessage;
            OutputMessages.Kursabschnitt result = new OutputMessages.Kursabschnitt();
            // Synchronous call on the 2.3 client; failures reach Send's catch.
            KursabschnittbeginnMeldenService23.KursabschnittOutputMessage message = dienst.kursabschnittbeginnMelden(kursabschnittInputMessage);
            OriginalOutputMessage = message;
            // With no transaktionsdaten in the reply, result is returned without transaction data.
            if (message.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Raldero.bamf.inge.Transaktionsdaten
                {
                    kennung = message.transaktionsdaten.kennung,
                };
                if (message.transaktionsdaten.meldung != null)
                {
                    // Copies each message with its kennung, beschreibung, meldung and sequenz,
                    // keeping the reply order.
                    result.transaktionsdaten.meldung = message.transaktionsdaten.meldung.Select(x => new Raldero.bamf.inge.Meldung
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }
            // The result carries only the mapped transaction data; the full reply is in
            // OriginalOutputMessage.
            return result;
        }
    }
}
