/*
 * Builds the course-start report for the service version this message is set to, sends it through
 * that version's generated client, and maps the reply back to one version-independent result.
 * Callers fill kursbeginn, kurs, Transaktionssteuerung and Client, then call Send, which picks one
 * Send_xx method from the version's two-part text. Each Send_xx copies kursbeginn field by field
 * into that version's request types and stores the request in the InputMessage out value. It then
 * calls kursbeginnMelden, stores the raw reply in OriginalOutputMessage and copies its
 * transaktionsdaten and meldung entries into an OutputMessages.KursbeginnMelden. Any exception on
 * this path, including an unsupported version or a missing member, ends in the single catch in
 * Send.
 */
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.OutputMessages;
using System;
using System.Linq;

namespace Raldero.bamf.inge.InputMessages
{
    /// <summary>
    /// Tags the message with the display label "Kursbeginn melden" and the data type
    /// BamfDatentypen.Kursbeginn through MessageDescription.
    /// </summary>
    [MessageDescription("Kursbeginn melden", BamfDatentypen.Kursbeginn)]
    public class KursbeginnMelden : KursabschnittbeginnMelden
    {
        /// <summary>
        /// Backing store for kursbeginn. It stays null until set, and every Send_xx dereferences it
        /// at once, so calling Send without a payload ends in the catch and returns null.
        /// </summary>
        private Kursbeginn kursbeginnField;

        /// <summary>
        /// Relative endpoint path for this message type. It is the same for every version, and the
        /// trailing slash is part of the returned value.
        /// </summary>
        public override string EndpointAddress
        {
            get
            {
                return "KursbeginnMelden/";
            }
        }

        /// <summary>
        /// Parameterless constructor. XmlSerializer needs one to create the object when it
        /// deserializes a message.
        /// </summary>
        public KursbeginnMelden()
        {
        }

        /// <summary>
        /// Passes the environment switch and the credentials straight to the base constructor; this
        /// class stores none of them itself.
        /// </summary>
        public KursbeginnMelden(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password)
        {
        }

        /// <summary>
        /// Serialized as the kursbeginn element with Order = 2, which fixes its position among the
        /// other ordered elements of the message.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public Data.Kursbeginn kursbeginn {
            get
            {
                return this.kursbeginnField;
            }
            set
            {
                this.kursbeginnField = value;
            }
        }

        /// <summary>
        /// Entry point for sending: it picks the builder for the configured version and returns
        /// that builder's mapped reply, or null once an exception has been handed to
        /// Helper.HandleWebRequestException. On success, InputMessage holds the version-specific
        /// request and OriginalOutputMessage holds the raw reply. Both are typed object because
        /// their concrete types differ from one version to the next.
        /// </summary>
        public override OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                // ToString(2) yields only the first two version parts, so later parts do not
                // affect the choice. For example, a version of 2.2 with any build number goes to
                // Send_22.
                switch (Version.Version.ToString(2))
                {
                    // Version 1.1 is refused outright. The exception goes through the same catch
                    // below as every other failure, so it is not thrown to the caller from here.
                    case "1.1": throw new Exception("This version is obsolete.");
                    case "1.2": return Send_12(out InputMessage, out OriginalOutputMessage);
                    case "1.3": return Send_13(out InputMessage, out OriginalOutputMessage);
                    case "2.0": return Send_20(out InputMessage, out OriginalOutputMessage);
                    case "2.1": return Send_21(out InputMessage, out OriginalOutputMessage);
                    case "2.2": return Send_22(out InputMessage, out OriginalOutputMessage);
                    case "2.3": return Send_23(out InputMessage, out OriginalOutputMessage);
                    // Any version without a case, for example 1.0 or 3.0, is reported the same
                    // way, with the two-part version text in the exception message.
                    default: throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
                }
            }
            catch (Exception ex)
            {
                // Every failure is passed here, whether it comes from the version switch, the
                // client cast, the request mapping or the web call itself. If this call returns,
                // the out values are reset and null is returned.
                Helper.HandleWebRequestException(ex);
                // Overwrites any request a Send_xx method had already stored before the web call
                // failed. After an error, both out values are therefore null even though a request
                // may have been built.
                InputMessage = null;
                OriginalOutputMessage = null;
                // Null is the only failure signal a caller gets back, so it must be checked before
                // transaktionsdaten is read.
                return null;
            }
        }

        /// <summary>
        /// Builds the 1.2 request. Course data is nested under kurs.kursdaten, optional references
        /// are set only when present, and no course or planning identifier from the message's kurs
        /// member is sent at all.
        /// </summary>
        private OutputMessages.KursbeginnMelden Send_12(out object InputMessage, out object OriginalOutputMessage)
        {
            // Client must already be the 1.2 client type. Any other client type makes this cast
            // throw InvalidCastException, which Send catches.
            var client = (KursbeginnMeldenService12.KursbeginnMeldenClient)Client;
            // The start date comes from aktuellerKursabschnitt.beginn and the starting section
            // from aktuellerKursabschnitt.kursabschnitt, so aktuellerKursabschnitt and
            // kursbeginn.kurs must be set. Each Specified flag is copied next to its value, so an
            // optional element is written only when the caller has flagged it.
            var inputMessage = new KursbeginnMeldenService12.KursbeginnMeldenInputMessage()
            {
                transaktionssteuerung = new KursbeginnMeldenService12.Transaktionssteuerung()
                {
                    benutzer = Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = Transaktionssteuerung.Mandant,
                    nurSynchron = Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified
                },
                kurs = new KursbeginnMeldenService12.Kursbeginnmeldung()
                {
                    anzahlTNNiederschwellig = kursbeginn.anzahlTNNiederschwellig,
                    anzahlTNNiederschwelligSpecified = kursbeginn.anzahlTNNiederschwelligSpecified,
                    beginnMitKursabschnitt = kursbeginn.aktuellerKursabschnitt.kursabschnitt,
                    gesamteAnzahlTN = kursbeginn.gesamteAnzahlTN,
                    kursdaten = new KursbeginnMeldenService12.Kursdaten()
                    {
                        kursart = kursbeginn.kurs.kursart,
                        kursbeginn = kursbeginn.aktuellerKursabschnitt.beginn
                    }
                }
            };

            // A missing kursort leaves the element out of the request. When it is present, only
            // its kennung is copied.
            if(kursbeginn.kursdurchfuehrung.kursort != null)
            {
                inputMessage.kurs.kursdaten.kursort = new KursbeginnMeldenService12.KursortIdentifikation()
                {
                    kennung = kursbeginn.kursdurchfuehrung.kursort.kennung
                };
            }

            // The carrier uses the same pattern: only traeger.kennung is copied, and a null
            // traeger means the request has no traeger element.
            if(kursbeginn.kurs.traeger != null)
            {
                inputMessage.kurs.kursdaten.traeger = new KursbeginnMeldenService12.KurstraegerIdentifikation()
                {
                    kennung = kursbeginn.kurs.traeger.kennung
                };
            }

            // The expected course end is the latest ende among all planned sections. For example,
            // with three sections ending at t1, t2 and t3, where t3 is the latest, t3 is sent.
            // abschnittPlanung has no null check here, so a null list makes Max throw and the send
            // ends in the catch in Send.
            inputMessage.kurs.kursdaten.voraussichtlichesKursende = kursbeginn.kursdurchfuehrung.abschnittPlanung.Max(x => x.ende);
            // Always marked as specified, because the line above always gives a value when it does
            // not throw.
            inputMessage.kurs.kursdaten.voraussichtlichesKursendeSpecified = true;
            inputMessage.kurs.kursdaten.zusatzangabe = kursbeginn.kurs.zusatzangabe;


            // Each optional list is copied element by element only when present. A null list
            // leaves the request element unset, while an empty list becomes an empty array. Only
            // the kennung of each course leader is sent.
            if (kursbeginn.kursleiter != null)
            {
                inputMessage.kurs.kursleiter = kursbeginn.kursleiter.Select(x => new KursbeginnMeldenService12.LehrkraftIdentifikation
                {
                    kennung = x.kennung
                }).ToArray();
            }

            // Teaching materials are reduced to their kennung values in the same way, in the order
            // of the source list.
            if (kursbeginn.lehrmittel != null)
            {
                inputMessage.kurs.lehrmittel = kursbeginn.lehrmittel.Select(
                    x => new KursbeginnMeldenService12.LehrmittelIdentifikation
                    {
                        kennung = x.kennung
                    }).ToArray();
            }
            
            // Participants are identified only by Aktenzeichen and Geburtsdatum; nothing else
            // about a participant is copied into the request.
            if (kursbeginn.kursdurchfuehrung.teilnehmer != null)
            {
                inputMessage.kurs.teilnehmer = kursbeginn.kursdurchfuehrung.teilnehmer.Select(
                    x => new KursbeginnMeldenService12.Kursteilnehmer
                    {
                        aktenzeichen = x.Aktenzeichen,
                        geburtsdatum = x.Geburtsdatum
                    }).ToArray();
            }

            // In 1.2, interruptions sit directly on kurs rather than on kursdaten as they do in
            // 1.3. Each entry keeps its von, bis and grund.
            if (kursbeginn.kursdurchfuehrung.unterbrechungen != null)
            {
                inputMessage.kurs.unterbrechungen = kursbeginn.kursdurchfuehrung.unterbrechungen.Select(
                    x => new KursbeginnMeldenService12.Kursunterbrechung
                    {
                        bis = x.bis,
                        von = x.von,
                        grund = x.grund
                    }).ToArray();
            }

            // The school-holiday value and its Specified flag are copied without any check, so a
            // false Specified flag keeps the element out of the request whatever the value is.
            inputMessage.kurs.unterbrechungInSchulferien = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferien;
            inputMessage.kurs.unterbrechungInSchulferienSpecified = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferienSpecified;

            // Each lesson time is copied one to one, with its start, end, break start, break end,
            // hour count and weekday. Select keeps the order of the source list.
            if (kursbeginn.kursdurchfuehrung.unterrichtszeiten != null)
            {
                inputMessage.kurs.unterrichtszeiten = kursbeginn.kursdurchfuehrung.unterrichtszeiten.
                    Select(x => new KursbeginnMeldenService12.Unterrichtszeit
                    {
                        bis = x.bis,
                        pauseBis = x.pauseBis,
                        von = x.von,
                        pauseVon = x.pauseVon,
                        stundenzahl = x.stundenzahl,
                        wochentag = x.wochentag
                    }).ToArray();
            }

            // Stored before the call so the out value is set on the success path. If the call
            // throws, Send replaces it with null.
            InputMessage = inputMessage;

            // Synchronous call to the service. Any exception it throws leaves this method at once
            // and is handled by Send.
            var outputMessage = client.kursbeginnMelden(inputMessage);

            // Version-independent result type that the caller receives no matter which service
            // version answered.
            var result = new OutputMessages.KursbeginnMelden();

            // The raw reply is exposed for callers that need fields the mapped result does not
            // carry.
            OriginalOutputMessage = outputMessage;

            // A reply without transaktionsdaten gives a result whose transaktionsdaten stays
            // unset. When the reply has it, the transaction kennung is copied first.
            if (outputMessage.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = outputMessage.transaktionsdaten.kennung
                };

                // Messages are copied in reply order, keeping kennung, beschreibung, meldung and
                // sequenz. A null meldung list leaves the result's meldung unset rather than
                // empty.
                if (outputMessage.transaktionsdaten.meldung != null)
                {
                    result.transaktionsdaten.meldung = outputMessage.transaktionsdaten.meldung.Select(x => new Meldung
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }

            // Never null on this path; a null result can come only from the catch in Send.
            return result;
        }

        /// <summary>
        /// Builds the 1.3 request. The start date moves from kursdaten onto kurs itself, and the
        /// planned sections are sent in full as modulplanung instead of being reduced to a latest
        /// end date. The course is linked through kursplanungKennung.
        /// </summary>
        private OutputMessages.KursbeginnMelden Send_13(out object InputMessage, out object OriginalOutputMessage)
        {
            // Requires the 1.3 client type; a client for any other version fails this cast and the
            // send returns null.
            var client = (KursbeginnMeldenService13.KursbeginnMeldenClient)Client;
            // kursplanungKennung is read from the message's own kurs member, not from
            // kursbeginn.kurs. Both must therefore be filled before sending, and a null kurs
            // throws during construction.
            var inputMessage = new KursbeginnMeldenService13.KursbeginnMeldenInputMessage()
            {
                transaktionssteuerung = new KursbeginnMeldenService13.Transaktionssteuerung()
                {
                    benutzer = Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = Transaktionssteuerung.Mandant,
                    nurSynchron = Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified,
                },
                kurs = new KursbeginnMeldenService13.Kursbeginnmeldung()
                {
                    anzahlTNNiederschwellig = kursbeginn.anzahlTNNiederschwellig,
                    anzahlTNNiederschwelligSpecified = kursbeginn.anzahlTNNiederschwelligSpecified,
                    kursbeginn = kursbeginn.aktuellerKursabschnitt.beginn,
                    beginnMitKursabschnitt = kursbeginn.aktuellerKursabschnitt.kursabschnitt,
                    gesamteAnzahlTN = kursbeginn.gesamteAnzahlTN,
                    kursdaten = new KursbeginnMeldenService13.Kursdaten()
                    {
                        kursart = kursbeginn.kurs.kursart
                    }
                },
                kursplanungKennung = kurs.kennung
            };

            if (kursbeginn.kursdurchfuehrung.kursort != null)
            {
                inputMessage.kurs.kursdaten.kursort = new KursbeginnMeldenService13.KursortIdentifikation()
                {
                    kennung = kursbeginn.kursdurchfuehrung.kursort.kennung
                };
            }

            if (kursbeginn.kurs.traeger != null)
            {
                inputMessage.kurs.kursdaten.traeger = new KursbeginnMeldenService13.KurstraegerIdentifikation()
                {
                    kennung = kursbeginn.kurs.traeger.kennung
                };
            }

            // Added in 1.3: the maximum participant count is sent with the course data. Because
            // kursdurchfuehrung has already been read above, it must be non-null here.
            inputMessage.kurs.kursdaten.maximaleAnzahlTN =
                kursbeginn.kursdurchfuehrung.maximaleAnzahlTN;

            // Each planned section is copied with its beginn, ende and kursabschnitt.
            // abschnittPlanung has no null check, so it must be set, and an empty list sends an
            // empty modulplanung.
            inputMessage.kurs.kursdaten.modulplanung = kursbeginn.kursdurchfuehrung.abschnittPlanung.Select(x =>
                new KursbeginnMeldenService13.ModulplanungDaten
                {
                    beginn = x.beginn,
                    ende = x.ende,
                    kursabschnitt = x.kursabschnitt
                }).ToArray();

            inputMessage.kurs.kursdaten.zusatzangabe = kursbeginn.kurs.zusatzangabe;

            if (kursbeginn.kursleiter != null)
            {
                inputMessage.kurs.kursleiter = kursbeginn.kursleiter.Select(x => new KursbeginnMeldenService13.LehrkraftIdentifikation
                {
                    kennung = x.kennung
                }).ToArray();
            }

            if (kursbeginn.lehrmittel != null)
            {
                inputMessage.kurs.lehrmittel = kursbeginn.lehrmittel.Select(
                    x => new KursbeginnMeldenService13.LehrmittelIdentifikation
                    {
                        kennung = x.kennung
                    }).ToArray();
            }

            if (kursbeginn.kursdurchfuehrung.teilnehmer != null)
            {
                inputMessage.kurs.teilnehmer = kursbeginn.kursdurchfuehrung.teilnehmer.Select(
                    x => new KursbeginnMeldenService13.Kursteilnehmer
                    {
                        aktenzeichen = x.Aktenzeichen,
                        geburtsdatum = x.Geburtsdatum
                    }).ToArray();
            }

            if (kursbeginn.kursdurchfuehrung.unterbrechungen != null)
            {
                // In 1.3, interruptions, the school-holiday value and lesson times belong to
                // kursdaten rather than to kurs as in 1.2. They keep the same null handling as in
                // 1.2.
                inputMessage.kurs.kursdaten.unterbrechungen = kursbeginn.kursdurchfuehrung.unterbrechungen.Select(
                    x => new KursbeginnMeldenService13.Kursunterbrechung
                    {
                        bis = x.bis,
                        von = x.von,
                        grund = x.grund
                    }).ToArray();
            }

            inputMessage.kurs.kursdaten.unterbrechungInSchulferien =
                kursbeginn.kursdurchfuehrung.unterbrechungInSchulferien;

            inputMessage.kurs.kursdaten.unterbrechungInSchulferienSpecified =
                kursbeginn.kursdurchfuehrung.unterbrechungInSchulferienSpecified;

            if (kursbeginn.kursdurchfuehrung.unterrichtszeiten != null)
            {
                inputMessage.kurs.kursdaten.unterrichtszeiten = kursbeginn.kursdurchfuehrung.unterrichtszeiten.
                    Select(x => new KursbeginnMeldenService13.Unterrichtszeit
                    {
                        bis = x.bis,
                        pauseBis = x.pauseBis,
                        von = x.von,
                        pauseVon = x.pauseVon,
                        stundenzahl = x.stundenzahl,
                        wochentag = x.wochentag
                    }).ToArray();
            }
            // As in 1.2, the request is recorded before the call, and the reply mapping below
            // matches the other builders.
            InputMessage = inputMessage;
            var outputMessage =
                client.kursbeginnMelden(inputMessage);

            // Result to fill from the reply; it is returned even if the reply carries no
            // transaktionsdaten.
            var result = new OutputMessages.KursbeginnMelden();

            OriginalOutputMessage = outputMessage;

            // Same rule as in Send_12: without transaktionsdaten, the result carries no
            // transaction at all.
            if (outputMessage.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = outputMessage.transaktionsdaten.kennung
                };

                // meldung entries keep the same four fields and the same order as in the reply.
                if (outputMessage.transaktionsdaten.meldung != null)
                {
                    result.transaktionsdaten.meldung = outputMessage.transaktionsdaten.meldung.Select(x => new Meldung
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
        /// Builds the 2.0 request, which mirrors the kursbeginn model almost one to one: a course
        /// identifier plus a nested Kursbeginn holding the current section, the course, the course
        /// run and their lists. Unlike 1.x, most references are dereferenced without null checks.
        /// </summary>
        private OutputMessages.KursbeginnMelden Send_20(out object InputMessage, out object OriginalOutputMessage)
        {
            // Requires the 2.0 client type.
            var client = (KursbeginnMeldenService20.KursbeginnMeldenClient)Client;

            // The following must all be non-null: kurs, kursbeginn.aktuellerKursabschnitt,
            // kursbeginn.kurs with its traeger, kursdurchfuehrung with kursort, abschnittPlanung,
            // teilnehmer, unterbrechungen and unterrichtszeiten, and kursleiter. A null among them
            // throws during construction, and Send then returns null. Only kursortAenderungen and
            // lehrmittel use ?. and may stay null, and each kursortAenderungen entry still needs a
            // kursort. Transaktionssteuerung now also carries hersteller, produkt and version from
            // StaticData, and aktuellerKursabschnitt sends its ende too.
            var inputMessage = new KursbeginnMeldenService20.KursbeginnMeldenInputMessage
            {
                transaktionssteuerung = new KursbeginnMeldenService20.Transaktionssteuerung()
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
                kurs = new KursbeginnMeldenService20.KursIdentifikation()
                {
                    kennung = kurs.kennung,
                },
                kursbeginn = new KursbeginnMeldenService20.Kursbeginn
                {
                    aktuellerKursabschnitt = new KursbeginnMeldenService20.Abschnitt
                    {
                        beginn = kursbeginn.aktuellerKursabschnitt.beginn,
                        ende = kursbeginn.aktuellerKursabschnitt.ende,
                        kursabschnitt = kursbeginn.aktuellerKursabschnitt.kursabschnitt,
                    },
                    anzahlTNNiederschwellig = kursbeginn.anzahlTNNiederschwellig,
                    anzahlTNNiederschwelligSpecified = kursbeginn.anzahlTNNiederschwelligSpecified,
                    gesamteAnzahlTN = kursbeginn.gesamteAnzahlTN,
                    kurs = new KursbeginnMeldenService20.KursGesamt
                    {
                        kursart = kursbeginn.kurs.kursart,
                        traeger = new KursbeginnMeldenService20.KurstraegerIdentifikation
                        {
                            kennung = kursbeginn.kurs.traeger.kennung,
                        },
                        zusatzangabe = kursbeginn.kurs.zusatzangabe
                    },
                    kursdurchfuehrung = new KursbeginnMeldenService20.KursVerlauf
                    {
                        abschnittPlanung = kursbeginn.kursdurchfuehrung.abschnittPlanung.Select(x => new KursbeginnMeldenService20.Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        }).ToArray(),
                        kursort = new KursbeginnMeldenService20.KursortIdentifikation
                        {
                            kennung = kursbeginn.kursdurchfuehrung.kursort.kennung
                        },
                        maximaleAnzahlTN = kursbeginn.kursdurchfuehrung.maximaleAnzahlTN,
                        teilnehmer = kursbeginn.kursdurchfuehrung.teilnehmer.Select(x => new KursbeginnMeldenService20.TeilnehmerIdentifikation
                        {
                            aktenzeichen = x.Aktenzeichen,
                            geburtsdatum = x.Geburtsdatum
                        }).ToArray(),
                        unterbrechungen = kursbeginn.kursdurchfuehrung.unterbrechungen.Select(x => new KursbeginnMeldenService20.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        }).ToArray(),
                        unterbrechungInSchulferien = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferien,
                        unterbrechungInSchulferienSpecified = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                        unterrichtszeiten = kursbeginn.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursbeginnMeldenService20.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        }).ToArray(),
                    },
                    kursleiter = kursbeginn.kursleiter.Select(x => new KursbeginnMeldenService20.LehrkraftIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    kursortAenderungen = kursbeginn.kursortAenderungen?
                        .Select(x => new KursbeginnMeldenService20.KursortAenderung
                        {
                            gueltigAb = x.gueltigAb,
                            kursort = new KursbeginnMeldenService20.KursortIdentifikation()
                            {
                                kennung = x.kursort.kennung
                            }
                        }).ToArray(),
                    lehrmittel = kursbeginn.lehrmittel?.Select(x => new KursbeginnMeldenService20.LehrmittelIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    vorzeitigesKursende = kursbeginn.vorzeitigesKursende
                },
            };

            // Reached only after the whole initializer above has succeeded, so a failure while
            // mapping never stores a partial request here.
            InputMessage = inputMessage;

            // Same synchronous call as in the 1.x builders, now with the 2.0 request type.
            var outputMessage =
                client.kursbeginnMelden(inputMessage);

            var result = new OutputMessages.KursbeginnMelden();

            // Raw 2.0 reply, kept for callers that need its version-specific fields.
            OriginalOutputMessage = outputMessage;

            // The reply is mapped exactly as in the 1.x builders: the transaction kennung first,
            // then the messages if any are present.
            if (outputMessage.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = outputMessage.transaktionsdaten.kennung
                };

                if (outputMessage.transaktionsdaten.meldung != null)
                {
                    result.transaktionsdaten.meldung = outputMessage.transaktionsdaten.meldung.Select(x => new Meldung
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }

            // Non-null whenever the call returned, even if it carried no transaktionsdaten.
            return result;
        }

        /// <summary>
        /// Builds the 2.1 request: identical to 2.0, plus the optional exkursion list, in which
        /// each excursion sends only its datum.
        /// </summary>
        private OutputMessages.KursbeginnMelden Send_21(out object InputMessage, out object OriginalOutputMessage)
        {
            var client = (KursbeginnMeldenService21.KursbeginnMeldenClient)Client;

            // Same null preconditions as in 2.0. exkursion joins kursortAenderungen and lehrmittel
            // as a list that may be null, and a null exkursion leaves the element unset.
            var inputMessage = new KursbeginnMeldenService21.KursbeginnMeldenInputMessage
            {
                transaktionssteuerung = new KursbeginnMeldenService21.Transaktionssteuerung()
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
                kurs = new KursbeginnMeldenService21.KursIdentifikation()
                {
                    kennung = kurs.kennung,
                },
                kursbeginn = new KursbeginnMeldenService21.Kursbeginn
                {
                    aktuellerKursabschnitt = new KursbeginnMeldenService21.Abschnitt
                    {
                        beginn = kursbeginn.aktuellerKursabschnitt.beginn,
                        ende = kursbeginn.aktuellerKursabschnitt.ende,
                        kursabschnitt = kursbeginn.aktuellerKursabschnitt.kursabschnitt,
                    },
                    anzahlTNNiederschwellig = kursbeginn.anzahlTNNiederschwellig,
                    anzahlTNNiederschwelligSpecified = kursbeginn.anzahlTNNiederschwelligSpecified,
                    gesamteAnzahlTN = kursbeginn.gesamteAnzahlTN,
                    kurs = new KursbeginnMeldenService21.KursGesamt
                    {
                        kursart = kursbeginn.kurs.kursart,
                        traeger = new KursbeginnMeldenService21.KurstraegerIdentifikation
                        {
                            kennung = kursbeginn.kurs.traeger.kennung,
                        },
                        zusatzangabe = kursbeginn.kurs.zusatzangabe
                    },
                    kursdurchfuehrung = new KursbeginnMeldenService21.KursVerlauf
                    {
                        abschnittPlanung = kursbeginn.kursdurchfuehrung.abschnittPlanung.Select(x => new KursbeginnMeldenService21.Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        }).ToArray(),
                        kursort = new KursbeginnMeldenService21.KursortIdentifikation
                        {
                            kennung = kursbeginn.kursdurchfuehrung.kursort.kennung
                        },
                        maximaleAnzahlTN = kursbeginn.kursdurchfuehrung.maximaleAnzahlTN,
                        teilnehmer = kursbeginn.kursdurchfuehrung.teilnehmer.Select(x => new KursbeginnMeldenService21.TeilnehmerIdentifikation
                        {
                            aktenzeichen = x.Aktenzeichen,
                            geburtsdatum = x.Geburtsdatum
                        }).ToArray(),
                        unterbrechungen = kursbeginn.kursdurchfuehrung.unterbrechungen.Select(x => new KursbeginnMeldenService21.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        }).ToArray(),
                        unterbrechungInSchulferien = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferien,
                        unterbrechungInSchulferienSpecified = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                        unterrichtszeiten = kursbeginn.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursbeginnMeldenService21.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        }).ToArray(),
                    },
                    kursleiter = kursbeginn.kursleiter.Select(x => new KursbeginnMeldenService21.LehrkraftIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    kursortAenderungen = kursbeginn.kursortAenderungen?
                        .Select(x => new KursbeginnMeldenService21.KursortAenderung
                        {
                            gueltigAb = x.gueltigAb,
                            kursort = new KursbeginnMeldenService21.KursortIdentifikation()
                            {
                                kennung = x.kursort.kennung
                            }
                        }).ToArray(),
                    lehrmittel = kursbeginn.lehrmittel?.Select(x => new KursbeginnMeldenService21.LehrmittelIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    vorzeitigesKursende = kursbeginn.vorzeitigesKursende,
                    exkursion = kursbeginn.exkursion?.Select(x => new KursbeginnMeldenService21.Exkursion
                    {
                        datum = x.datum 
                    }).ToArray()
                },
            };

            // Set before the call so it is available on success; Send overwrites it with null on
            // failure.
            InputMessage = inputMessage;

            // Requests of type 2.1 go to the 2.1 client cast above. That cast has already failed
            // if the configured Client belongs to another version.
            var outputMessage =
                client.kursbeginnMelden(inputMessage);

            // The mapped result is filled from the reply below in the same way as in Send_20.
            var om = new OutputMessages.KursbeginnMelden();

            OriginalOutputMessage = outputMessage;

            // The transaction kennung is copied only when the reply has transaktionsdaten.
            if (outputMessage.transaktionsdaten != null)
            {
                om.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = outputMessage.transaktionsdaten.kennung
                };

                // Each reply message becomes a Meldung with the same four fields, in reply order.
                if (outputMessage.transaktionsdaten.meldung != null)
                {
                    om.transaktionsdaten.meldung = outputMessage.transaktionsdaten.meldung.Select(x => new Meldung
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }

            return om;
        }

        /// <summary>
        /// Builds the 2.2 request: 2.1 plus angabeKiBe with its Specified flag, and
        /// angabeBarrierefreiheit on the course run.
        /// </summary>
        private OutputMessages.KursbeginnMelden Send_22(out object InputMessage, out object OriginalOutputMessage)
        {
            // Requires the 2.2 client type.
            var client = (KursbeginnMeldenService22.KursbeginnMeldenClient)Client;

            // Same preconditions as in 2.1, and kursdurchfuehrung must still be non-null.
            // angabeKiBeSpecified decides whether angabeKiBe is written at all, so a true value
            // with a false flag is not sent.
            var inputMessage = new KursbeginnMeldenService22.KursbeginnMeldenInputMessage
            {
                transaktionssteuerung = new KursbeginnMeldenService22.Transaktionssteuerung()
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
                kurs = new KursbeginnMeldenService22.KursIdentifikation()
                {
                    kennung = kurs.kennung,
                },
                kursbeginn = new KursbeginnMeldenService22.Kursbeginn
                {
                    aktuellerKursabschnitt = new KursbeginnMeldenService22.Abschnitt
                    {
                        beginn = kursbeginn.aktuellerKursabschnitt.beginn,
                        ende = kursbeginn.aktuellerKursabschnitt.ende,
                        kursabschnitt = kursbeginn.aktuellerKursabschnitt.kursabschnitt,
                    },
                    anzahlTNNiederschwellig = kursbeginn.anzahlTNNiederschwellig,
                    anzahlTNNiederschwelligSpecified = kursbeginn.anzahlTNNiederschwelligSpecified,
                    gesamteAnzahlTN = kursbeginn.gesamteAnzahlTN,
                    kurs = new KursbeginnMeldenService22.KursGesamt
                    {
                        kursart = kursbeginn.kurs.kursart,
                        traeger = new KursbeginnMeldenService22.KurstraegerIdentifikation
                        {
                            kennung = kursbeginn.kurs.traeger.kennung,
                        },
                        zusatzangabe = kursbeginn.kurs.zusatzangabe
                    },
                    kursdurchfuehrung = new KursbeginnMeldenService22.KursVerlauf
                    {
                        abschnittPlanung = kursbeginn.kursdurchfuehrung.abschnittPlanung.Select(x => new KursbeginnMeldenService22.Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        }).ToArray(),
                        kursort = new KursbeginnMeldenService22.KursortIdentifikation
                        {
                            kennung = kursbeginn.kursdurchfuehrung.kursort.kennung
                        },
                        maximaleAnzahlTN = kursbeginn.kursdurchfuehrung.maximaleAnzahlTN,
                        angabeKiBe = kursbeginn.kursdurchfuehrung.angabeKiBe,
                        angabeKiBeSpecified = kursbeginn.kursdurchfuehrung.angabeKiBeSpecified,
                        angabeBarrierefreiheit = kursbeginn.kursdurchfuehrung?.angabeBarrierefreiheit,
                        teilnehmer = kursbeginn.kursdurchfuehrung.teilnehmer.Select(x => new KursbeginnMeldenService22.TeilnehmerIdentifikation
                        {
                            aktenzeichen = x.Aktenzeichen,
                            geburtsdatum = x.Geburtsdatum
                        }).ToArray(),
                        unterbrechungen = kursbeginn.kursdurchfuehrung.unterbrechungen.Select(x => new KursbeginnMeldenService22.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        }).ToArray(),
                        unterbrechungInSchulferien = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferien,
                        unterbrechungInSchulferienSpecified = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                        unterrichtszeiten = kursbeginn.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursbeginnMeldenService22.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        }).ToArray(),
                    },
                    kursleiter = kursbeginn.kursleiter.Select(x => new KursbeginnMeldenService22.LehrkraftIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    kursortAenderungen = kursbeginn.kursortAenderungen?
                        .Select(x => new KursbeginnMeldenService22.KursortAenderung
                        {
                            gueltigAb = x.gueltigAb,
                            kursort = new KursbeginnMeldenService22.KursortIdentifikation()
                            {
                                kennung = x.kursort.kennung
                            }
                        }).ToArray(),
                    lehrmittel = kursbeginn.lehrmittel?.Select(x => new KursbeginnMeldenService22.LehrmittelIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    vorzeitigesKursende = kursbeginn.vorzeitigesKursende,
                    exkursion = kursbeginn.exkursion?.Select(x => new KursbeginnMeldenService22.Exkursion
                    {
                        datum = x.datum
                    }).ToArray()
                },
            };

            // Recorded only after the 2.2 request has been built completely.
            InputMessage = inputMessage;

            // Any exception from the 2.2 service goes to the catch in Send.
            var outputMessage =
                client.kursbeginnMelden(inputMessage);

            var om = new OutputMessages.KursbeginnMelden();

            // Raw 2.2 reply for callers that need more than transaktionsdaten.
            OriginalOutputMessage = outputMessage;

            // A reply without transaktionsdaten leaves om without a transaction, as in every other
            // version.
            if (outputMessage.transaktionsdaten != null)
            {
                om.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = outputMessage.transaktionsdaten.kennung
                };

                // A null meldung list leaves om.transaktionsdaten.meldung unset; otherwise each
                // entry is copied in order.
                if (outputMessage.transaktionsdaten.meldung != null)
                {
                    om.transaktionsdaten.meldung = outputMessage.transaktionsdaten.meldung.Select(x => new Meldung
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }

            // Non-null here; the caller sees null only after an exception.
            return om;
        }

        /// <summary>
        /// Builds the 2.3 request: 2.2 plus angabeKursform on the course run and ziel on each
        /// excursion. Everything else, including the null rules, matches Send_22.
        /// </summary>
        private OutputMessages.KursbeginnMelden Send_23(out object InputMessage, out object OriginalOutputMessage)
        {
            // Requires the 2.3 client type; a client for any other version fails this cast.
            var client = (KursbeginnMeldenService23.KursbeginnMeldenClient)Client;

            // Each exkursion entry now sends both datum and ziel. angabeKursform is copied as it
            // is, with no Specified flag next to it.
            var inputMessage = new KursbeginnMeldenService23.KursbeginnMeldenInputMessage
            {
                transaktionssteuerung = new KursbeginnMeldenService23.Transaktionssteuerung()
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
                kurs = new KursbeginnMeldenService23.KursIdentifikation()
                {
                    kennung = kurs.kennung,
                },
                kursbeginn = new KursbeginnMeldenService23.Kursbeginn
                {
                    aktuellerKursabschnitt = new KursbeginnMeldenService23.Abschnitt
                    {
                        beginn = kursbeginn.aktuellerKursabschnitt.beginn,
                        ende = kursbeginn.aktuellerKursabschnitt.ende,
                        kursabschnitt = kursbeginn.aktuellerKursabschnitt.kursabschnitt,
                    },
                    anzahlTNNiederschwellig = kursbeginn.anzahlTNNiederschwellig,
                    anzahlTNNiederschwelligSpecified = kursbeginn.anzahlTNNiederschwelligSpecified,
                    gesamteAnzahlTN = kursbeginn.gesamteAnzahlTN,
                    kurs = new KursbeginnMeldenService23.KursGesamt
                    {
                        kursart = kursbeginn.kurs.kursart,
                        traeger = new KursbeginnMeldenService23.KurstraegerIdentifikation
                        {
                            kennung = kursbeginn.kurs.traeger.kennung,
                        },
                        zusatzangabe = kursbeginn.kurs.zusatzangabe
                    },
                    kursdurchfuehrung = new KursbeginnMeldenService23.KursVerlauf
                    {
                        abschnittPlanung = kursbeginn.kursdurchfuehrung.abschnittPlanung.Select(x => new KursbeginnMeldenService23.Abschnitt
                        {
                            beginn = x.beginn,
                            ende = x.ende,
                            kursabschnitt = x.kursabschnitt
                        }).ToArray(),
                        kursort = new KursbeginnMeldenService23.KursortIdentifikation
                        {
                            kennung = kursbeginn.kursdurchfuehrung.kursort.kennung
                        },
                        maximaleAnzahlTN = kursbeginn.kursdurchfuehrung.maximaleAnzahlTN,
                        angabeKiBe = kursbeginn.kursdurchfuehrung.angabeKiBe,
                        angabeKiBeSpecified = kursbeginn.kursdurchfuehrung.angabeKiBeSpecified,
                        angabeBarrierefreiheit = kursbeginn.kursdurchfuehrung?.angabeBarrierefreiheit,
                        teilnehmer = kursbeginn.kursdurchfuehrung.teilnehmer.Select(x => new KursbeginnMeldenService23.TeilnehmerIdentifikation
                        {
                            aktenzeichen = x.Aktenzeichen,
                            geburtsdatum = x.Geburtsdatum
                        }).ToArray(),
                        unterbrechungen = kursbeginn.kursdurchfuehrung.unterbrechungen.Select(x => new KursbeginnMeldenService23.Kursunterbrechung
                        {
                            von = x.von,
                            bis = x.bis,
                            grund = x.grund
                        }).ToArray(),
                        unterbrechungInSchulferien = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferien,
                        unterbrechungInSchulferienSpecified = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                        unterrichtszeiten = kursbeginn.kursdurchfuehrung.unterrichtszeiten.Select(x => new KursbeginnMeldenService23.Unterrichtszeit
                        {
                            von = x.von,
                            bis = x.bis,
                            pauseVon = x.pauseVon,
                            pauseBis = x.pauseBis,
                            stundenzahl = x.stundenzahl,
                            wochentag = x.wochentag
                        }).ToArray(),
                        angabeKursform = kursbeginn.kursdurchfuehrung.angabeKursform
                    },
                    kursleiter = kursbeginn.kursleiter.Select(x => new KursbeginnMeldenService23.LehrkraftIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    kursortAenderungen = kursbeginn.kursortAenderungen?
                        .Select(x => new KursbeginnMeldenService23.KursortAenderung
                        {
                            gueltigAb = x.gueltigAb,
                            kursort = new KursbeginnMeldenService23.KursortIdentifikation()
                            {
                                kennung = x.kursort.kennung
                            }
                        }).ToArray(),
                    lehrmittel = kursbeginn.lehrmittel?.Select(x => new KursbeginnMeldenService23.LehrmittelIdentifikation
                    {
                        kennung = x.kennung,
                    }).ToArray(),
                    vorzeitigesKursende = kursbeginn.vorzeitigesKursende,
                    exkursion = kursbeginn.exkursion?.Select(x => new KursbeginnMeldenService23.Exkursion
                    {
                        datum = x.datum,
                        ziel = x.ziel
                    }).ToArray()
                },
            };

            // Stored before the call, like in the other builders, and reset to null by Send if the
            // call throws.
            InputMessage = inputMessage;

            // Last step that can fail; the mapping below does not start if the call throws.
            var outputMessage =
                client.kursbeginnMelden(inputMessage);

            var om = new OutputMessages.KursbeginnMelden();

            // Raw 2.3 reply, returned untouched alongside the mapped result.
            OriginalOutputMessage = outputMessage;

            // Copies the transaction kennung only when transaktionsdaten is present.
            if (outputMessage.transaktionsdaten != null)
            {
                om.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = outputMessage.transaktionsdaten.kennung
                };

                // Messages keep kennung, beschreibung, meldung and sequenz and their reply order;
                // a null list stays unset.
                if (outputMessage.transaktionsdaten.meldung != null)
                {
                    om.transaktionsdaten.meldung = outputMessage.transaktionsdaten.meldung.Select(x => new Meldung
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }

            // Result of the 2.3 send, which Send returns unchanged to the caller.
            return om;
        }
    }
}
