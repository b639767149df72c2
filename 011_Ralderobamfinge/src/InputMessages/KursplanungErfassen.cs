/*
 * Sends a course-planning capture request to a web service that exists in four contract versions,
 * then maps the reply into one output type that does not depend on the version. Callers fill
 * kursplanung and grundNachtraeglichErfasst and then call Send. Send picks a Send_xx method from
 * the major.minor part of the configured version. Each Send_xx casts the inherited Client to its
 * generated proxy, copies the transaction settings and the shared Data.Kursplanung tree field by
 * field into that version's request classes, and calls kursplanungErfassen. It then copies the
 * course identifier and the transaction messages back. Both out parameters give the caller the raw
 * request and response objects, and any exception ends in Send's catch, which sets all three
 * results to null.
 */
using System;
using System.Linq;
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.OutputMessages;
using Raldero.bamf.inge.KursplanungErfassenService23;

namespace Raldero.bamf.inge.InputMessages
{
    [MessageDescription("Kursplanung erfassen", BamfDatentypen.KursplanErfassen)]
    public class KursplanungErfassen : InputMessageBase
    {
        /// <summary>
        /// Planning data that does not depend on the contract version. Every Send_xx reads it and
        /// none writes it. Each mapping reads allgemein, allgemein.traeger, verlauf and
        /// verlauf.abschnittPlanung without null checks, so these must be set before Send is
        /// called.
        /// </summary>
        private Raldero.bamf.inge.Data.Kursplanung kursplanungField;
        /// <summary>
        /// Copied as-is, including null, into grundNachtraeglichErfasst of whichever version's
        /// request is built.
        /// </summary>
        private string grundNachtraeglichErfasstField;

        /// <summary>
        /// Relative endpoint segment for this message type, trailing slash included.
        /// </summary>
        public override string EndpointAddress => "KursplanungErfassen/";

        /// <summary>
        /// Parameterless constructor as XmlSerializer needs it. It passes no environment or
        /// credentials to the base constructor.
        /// </summary>
        public KursplanungErfassen()
        {
        }

        /// <summary>
        /// Forwards the environment flag and credentials unchanged to the base constructor. This
        /// class keeps no copy of them.
        /// </summary>
        public KursplanungErfassen(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password)
        {
        }

        /// <summary>
        /// Order = 1 makes XmlSerializer write this element before grundNachtraeglichErfasst when
        /// this object is serialized.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public Raldero.bamf.inge.Data.Kursplanung kursplanung
        {
            get
            {
                return this.kursplanungField;
            }
            set
            {
                this.kursplanungField = value;
            }
        }

        /// <summary>
        /// Order = 2 places this element after kursplanung in serialized output.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 2)]
        public string grundNachtraeglichErfasst
        {
            get
            {
                return this.grundNachtraeglichErfasstField;
            }
            set
            {
                this.grundNachtraeglichErfasstField = value;
            }
        }

        /// <summary>
        /// On success it returns the mapped reply, with InputMessage and OriginalOutputMessage
        /// holding the generated request and response of the chosen version. On any exception it
        /// passes the exception to the shared handler and returns null, with both out values also
        /// null.
        /// </summary>
        public override OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                // Only the first two version components take part, so a version such as 2.3.1
                // matches case "2.3". Versions that differ only after the minor part always take
                // the same branch.
                switch (Version.Version.ToString(2))
                {
                    // 1.0 uses a differently shaped request; see Send_10.
                    case "1.0":
                        return Send_10(out InputMessage, out OriginalOutputMessage);
                    case "2.0":
                        return Send_20(out InputMessage, out OriginalOutputMessage);
                    case "2.2":
                        return Send_22(out InputMessage, out OriginalOutputMessage);
                    case "2.3":
                        return Send_23(out InputMessage, out OriginalOutputMessage);
                    // This exception is caught by the catch below, so an unsupported version takes
                    // the same path as a failed service call.
                    default:
                        throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
                }
            }
            catch (Exception E)
            {
                // Reached by every exception type: an invalid cast of Client, a null reference in
                // the mapping, or an error from the service call itself.
                Helper.HandleWebRequestException(E);
                // The same variables were passed by out into Send_xx, so this also overwrites a
                // request object that Send_xx had already stored before it failed.
                InputMessage = null;
                OriginalOutputMessage = null;
                // A null return is how callers can tell the call failed, if the handler does not
                // throw.
                return null;
            }
        }

        /// <summary>
        /// Version 2.3 mapping, and the only version that also copies angabeKursform. The source
        /// Data classes and the generated 2.3 classes are separate types, so each object is rebuilt
        /// and each value is copied one by one.
        /// </summary>
        private OutputMessages.KursplanungErfassen Send_23(out object InputMessage, out object OriginalOutputMessage)
        {
            // Explicit cast. If Client was created for another contract version, this throws
            // InvalidCastException, which Send turns into a null result.
            KursplanungErfassenClient _Client = (KursplanungErfassenClient)Client;

            // Transaction control comes from the inherited Transaktionssteuerung. Each
            // ...Specified flag follows the XmlSerializer convention: if nurSynchronFieldSpecified
            // is false, nurSynchron is left out of the request whatever its value. Producer,
            // product and product version come from StaticData, not from the caller.
            KursplanungErfassenInputMessage _InputMessage = new KursplanungErfassenInputMessage
            {
                transaktionssteuerung = new Raldero.bamf.inge.KursplanungErfassenService23.Transaktionssteuerung()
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
                kursplanung = new Raldero.bamf.inge.KursplanungErfassenService23.Kursplanung(),
                grundNachtraeglichErfasst = this.grundNachtraeglichErfasst
            };

            // traeger is created even when its kennung is null, so this version always sends a
            // carrier object. Send_10 creates it only for a non-null kennung.
            _InputMessage.kursplanung.allgemein = new Raldero.bamf.inge.KursplanungErfassenService23.KursGesamt()
            {
                kursart = this.kursplanung.allgemein.kursart,
                traeger = new Raldero.bamf.inge.KursplanungErfassenService23.KurstraegerIdentifikation()
                {
                    kennung = this.kursplanung.allgemein.traeger.kennung
                },
                zusatzangabe = this.kursplanung.allgemein.zusatzangabe
            };

            // verlauf is always created. The optional parts below are attached only when the
            // source has them.
            _InputMessage.kursplanung.verlauf = new Raldero.bamf.inge.KursplanungErfassenService23.KursVerlauf();

            // Only the kursort object is tested, so a kursort whose kennung is null still yields
            // an identification with a null kennung. Send_10 tests down to kennung instead.
            if (this.kursplanung.verlauf.kursort != null)
            {
                _InputMessage.kursplanung.verlauf.kursort = new Raldero.bamf.inge.KursplanungErfassenService23.KursortIdentifikation
                {
                    kennung = this.kursplanung.verlauf.kursort.kennung
                };
            }

            // Plain values are copied as they are.
            _InputMessage.kursplanung.verlauf.angabeBarrierefreiheit = this.kursplanung.verlauf.angabeBarrierefreiheit;
            _InputMessage.kursplanung.verlauf.angabeKiBe = this.kursplanung.verlauf.angabeKiBe;
            // angabeKiBeSpecified travels with angabeKiBe, so a KiBe value that was never set
            // stays unset in the request.
            _InputMessage.kursplanung.verlauf.angabeKiBeSpecified = this.kursplanung.verlauf.angabeKiBeSpecified;
            _InputMessage.kursplanung.verlauf.maximaleAnzahlTN = this.kursplanung.verlauf.maximaleAnzahlTN;

            // No null check here: a null abschnittPlanung makes Select throw
            // ArgumentNullException, and Send returns null. An empty list gives an empty array.
            // Order is kept, so two planned sections become two Abschnitt entries in the same
            // order.
            _InputMessage.kursplanung.verlauf.abschnittPlanung = this.kursplanung.verlauf.abschnittPlanung.Select(x => new Raldero.bamf.inge.KursplanungErfassenService23.Abschnitt() { 
                beginn = x.beginn,
                ende = x.ende,
                kursabschnitt = x.kursabschnitt
            }).ToArray();
            // Participants are optional. If the source list is null, the request field stays null
            // rather than becoming an empty array. The source uses Aktenzeichen and Geburtsdatum,
            // while the generated type uses lower-case names.
            if (this.kursplanung.verlauf.teilnehmer != null)
                _InputMessage.kursplanung.verlauf.teilnehmer = this.kursplanung.verlauf.teilnehmer.Select(x => new Raldero.bamf.inge.KursplanungErfassenService23.TeilnehmerIdentifikation()
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum
                }).ToArray();

            // Interruptions follow the same rule: null stays null, and each entry copies von, bis
            // and grund.
            if (this.kursplanung.verlauf.unterbrechungen != null)
                _InputMessage.kursplanung.verlauf.unterbrechungen = this.kursplanung.verlauf.unterbrechungen.Select(x => new Raldero.bamf.inge.KursplanungErfassenService23.Kursunterbrechung()
                {
                    bis = x.bis,
                    von = x.von,
                    grund = x.grund
                }).ToArray();

            // The value and its Specified flag are copied together, so a flag left false keeps the
            // value out of the request.
            _InputMessage.kursplanung.verlauf.unterbrechungInSchulferien = this.kursplanung.verlauf.unterbrechungInSchulferien;
            _InputMessage.kursplanung.verlauf.unterbrechungInSchulferienSpecified = this.kursplanung.verlauf.unterbrechungInSchulferienSpecified;

            // Lesson times copy all six fields per entry, pause times included. A null list leaves
            // the field unset.
            if (this.kursplanung.verlauf.unterrichtszeiten != null)
                _InputMessage.kursplanung.verlauf.unterrichtszeiten = this.kursplanung.verlauf.unterrichtszeiten.Select(x => new Raldero.bamf.inge.KursplanungErfassenService23.Unterrichtszeit()
                {
                    bis = x.bis,
                    pauseBis = x.pauseBis,
                    von = x.von,
                    pauseVon = x.pauseVon,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray();

            // angabeKursform is part of this request only. Send_22 and the older mappings do not
            // copy it.
            _InputMessage.kursplanung.verlauf.angabeKursform = this.kursplanung.verlauf.angabeKursform;

            // Set before the call, so it refers to exactly the object that is sent. If the call
            // throws, Send's catch replaces it with null.
            InputMessage = _InputMessage;

            // Synchronous call through the generated proxy. Any exception it throws ends in Send's
            // catch.
            KursplanungErfassenOutputMessage _OutputMessage = _Client.kursplanungErfassen(_InputMessage);

            // One result type for all versions, so callers see the same shape whatever contract
            // was used.
            OutputMessages.KursplanungErfassen OutputMessage = new OutputMessages.KursplanungErfassen();

            // The raw generated response is handed out as well, so callers can reach fields this
            // mapping does not copy.
            OriginalOutputMessage = _OutputMessage;

            // Only the course kennung is taken. A reply whose kurs is null leaves
            // OutputMessage.kurs null.
            if (_OutputMessage?.kurs != null)
                OutputMessage.kurs = new Raldero.bamf.inge.Data.KursIdentifikation() { kennung = _OutputMessage.kurs.kennung };

            // Transaction data is copied with its kennung. Without transaktionsdaten in the reply,
            // the output field stays null.
            if (_OutputMessage.transaktionsdaten != null)
            {
                OutputMessage.transaktionsdaten = new Transaktionsdaten() { kennung = _OutputMessage.transaktionsdaten.kennung };
                // Each Meldung keeps kennung, beschreibung, meldung and sequenz in the service's
                // order. A null list stays null rather than empty.
                if (_OutputMessage.transaktionsdaten.meldung != null)
                    OutputMessage.transaktionsdaten.meldung = _OutputMessage.transaktionsdaten.meldung.Select(x => new Meldung() { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz }).ToArray();
            }
            // The result may have both kurs and transaktionsdaten null. It is still returned as an
            // object, not as null.
            return OutputMessage;
        }

        /// <summary>
        /// Version 2.2 mapping. It takes the same steps as Send_23 with the
        /// KursplanungErfassenService22 classes, except that angabeKursform is not sent.
        /// </summary>
        private OutputMessages.KursplanungErfassen Send_22(out object InputMessage, out object OriginalOutputMessage)
        {
            // A Client built for another version fails this cast, and Send then returns null.
            Raldero.bamf.inge.KursplanungErfassenService22.KursplanungErfassenClient _Client = (Raldero.bamf.inge.KursplanungErfassenService22.KursplanungErfassenClient)Client;

            // Same transaction control and StaticData producer values as in 2.3.
            Raldero.bamf.inge.KursplanungErfassenService22.KursplanungErfassenInputMessage _InputMessage = new Raldero.bamf.inge.KursplanungErfassenService22.KursplanungErfassenInputMessage
            {
                transaktionssteuerung = new Raldero.bamf.inge.KursplanungErfassenService22.Transaktionssteuerung()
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
                kursplanung = new Raldero.bamf.inge.KursplanungErfassenService22.Kursplanung(),
                grundNachtraeglichErfasst = this.grundNachtraeglichErfasst
            };

            // As in 2.3, traeger is always created, whether or not its kennung is null.
            _InputMessage.kursplanung.allgemein = new Raldero.bamf.inge.KursplanungErfassenService22.KursGesamt()
            {
                kursart = this.kursplanung.allgemein.kursart,
                traeger = new Raldero.bamf.inge.KursplanungErfassenService22.KurstraegerIdentifikation()
                {
                    kennung = this.kursplanung.allgemein.traeger.kennung
                },
                zusatzangabe = this.kursplanung.allgemein.zusatzangabe
            };

            _InputMessage.kursplanung.verlauf = new Raldero.bamf.inge.KursplanungErfassenService22.KursVerlauf();

            // Tests only the kursort object, not its kennung.
            if (this.kursplanung.verlauf.kursort != null)
            {
                _InputMessage.kursplanung.verlauf.kursort = new Raldero.bamf.inge.KursplanungErfassenService22.KursortIdentifikation
                {
                    kennung = this.kursplanung.verlauf.kursort.kennung
                };
            }

            // Accessibility, KiBe and participant-limit values are copied directly.
            // angabeKiBeSpecified keeps an unset KiBe value unset.
            _InputMessage.kursplanung.verlauf.angabeBarrierefreiheit = this.kursplanung.verlauf.angabeBarrierefreiheit;
            _InputMessage.kursplanung.verlauf.angabeKiBe = this.kursplanung.verlauf.angabeKiBe;
            _InputMessage.kursplanung.verlauf.angabeKiBeSpecified = this.kursplanung.verlauf.angabeKiBeSpecified;
            _InputMessage.kursplanung.verlauf.maximaleAnzahlTN = this.kursplanung.verlauf.maximaleAnzahlTN;

            // abschnittPlanung must be non-null. Entries map one-to-one in order.
            _InputMessage.kursplanung.verlauf.abschnittPlanung = this.kursplanung.verlauf.abschnittPlanung.Select(x => new Raldero.bamf.inge.KursplanungErfassenService22.Abschnitt()
            {
                beginn = x.beginn,
                ende = x.ende,
                kursabschnitt = x.kursabschnitt
            }).ToArray();
            // Optional lists below keep null as null, as in Send_23.
            if (this.kursplanung.verlauf.teilnehmer != null)
                _InputMessage.kursplanung.verlauf.teilnehmer = this.kursplanung.verlauf.teilnehmer.Select(x => new Raldero.bamf.inge.KursplanungErfassenService22.TeilnehmerIdentifikation()
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum
                }).ToArray();

            if (this.kursplanung.verlauf.unterbrechungen != null)
                _InputMessage.kursplanung.verlauf.unterbrechungen = this.kursplanung.verlauf.unterbrechungen.Select(x => new Raldero.bamf.inge.KursplanungErfassenService22.Kursunterbrechung()
                {
                    bis = x.bis,
                    von = x.von,
                    grund = x.grund
                }).ToArray();

            _InputMessage.kursplanung.verlauf.unterbrechungInSchulferien = this.kursplanung.verlauf.unterbrechungInSchulferien;
            _InputMessage.kursplanung.verlauf.unterbrechungInSchulferienSpecified = this.kursplanung.verlauf.unterbrechungInSchulferienSpecified;

            if (this.kursplanung.verlauf.unterrichtszeiten != null)
                _InputMessage.kursplanung.verlauf.unterrichtszeiten = this.kursplanung.verlauf.unterrichtszeiten.Select(x => new Raldero.bamf.inge.KursplanungErfassenService22.Unterrichtszeit()
                {
                    bis = x.bis,
                    pauseBis = x.pauseBis,
                    von = x.von,
                    pauseVon = x.pauseVon,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray();

            // The request is exposed before the call, and Send's catch resets it to null on
            // failure.
            InputMessage = _InputMessage;

            // Synchronous service call. Exceptions end in Send's catch.
            Raldero.bamf.inge.KursplanungErfassenService22.KursplanungErfassenOutputMessage _OutputMessage = _Client.kursplanungErfassen(_InputMessage);

            OutputMessages.KursplanungErfassen OutputMessage = new OutputMessages.KursplanungErfassen();

            OriginalOutputMessage = _OutputMessage;

            // Reply mapping matches 2.3: the course kennung, then transaction data with its
            // messages.
            if (_OutputMessage?.kurs != null)
                OutputMessage.kurs = new Raldero.bamf.inge.Data.KursIdentifikation() { kennung = _OutputMessage.kurs.kennung };

            if (_OutputMessage.transaktionsdaten != null)
            {
                OutputMessage.transaktionsdaten = new Transaktionsdaten() { kennung = _OutputMessage.transaktionsdaten.kennung };
                if (_OutputMessage.transaktionsdaten.meldung != null)
                    OutputMessage.transaktionsdaten.meldung = _OutputMessage.transaktionsdaten.meldung.Select(x => new Meldung() { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz }).ToArray();
            }
            // Returned whether or not the reply carried a course or messages.
            return OutputMessage;
        }

        /// <summary>
        /// Version 2.0 mapping. From verlauf it sends kursort, maximaleAnzahlTN, sections,
        /// participants, interruptions, the school-holiday flag and lesson times.
        /// angabeBarrierefreiheit, angabeKiBe and angabeKursform are not part of this request.
        /// </summary>
        private OutputMessages.KursplanungErfassen Send_20(out object InputMessage, out object OriginalOutputMessage)
        {
            // A cast to the 2.0 proxy. A mismatched Client throws here and Send returns null.
            Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassenClient _Client = (Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassenClient)Client;

            // Transaction control is filled exactly as in 2.2 and 2.3, including the StaticData
            // producer fields.
            Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassenInputMessage _InputMessage = new Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassenInputMessage
            {
                transaktionssteuerung = new Raldero.bamf.inge.KursplanungErfassenService20.Transaktionssteuerung()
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
                kursplanung = new Raldero.bamf.inge.KursplanungErfassenService20.Kursplanung(),
                grundNachtraeglichErfasst = this.grundNachtraeglichErfasst
            };

            // allgemein and allgemein.traeger are read without checks, so both must be set.
            _InputMessage.kursplanung.allgemein = new Raldero.bamf.inge.KursplanungErfassenService20.KursGesamt()
            {
                kursart = this.kursplanung.allgemein.kursart,
                traeger = new Raldero.bamf.inge.KursplanungErfassenService20.KurstraegerIdentifikation()
                {
                    kennung = this.kursplanung.allgemein.traeger.kennung
                },
                zusatzangabe = this.kursplanung.allgemein.zusatzangabe
            };

            _InputMessage.kursplanung.verlauf = new Raldero.bamf.inge.KursplanungErfassenService20.KursVerlauf();

            // A kursort object with a null kennung still yields an identification.
            if (this.kursplanung.verlauf.kursort != null)
            {
                _InputMessage.kursplanung.verlauf.kursort = new Raldero.bamf.inge.KursplanungErfassenService20.KursortIdentifikation
                {
                    kennung = this.kursplanung.verlauf.kursort.kennung
                };
            }

            // maximaleAnzahlTN is the first verlauf value copied in this version. The
            // accessibility and KiBe values are not sent.
            _InputMessage.kursplanung.verlauf.maximaleAnzahlTN = this.kursplanung.verlauf.maximaleAnzahlTN;

            // abschnittPlanung is required. A null list throws ArgumentNullException and ends in
            // Send's catch.
            _InputMessage.kursplanung.verlauf.abschnittPlanung = this.kursplanung.verlauf.abschnittPlanung.Select(x => new Raldero.bamf.inge.KursplanungErfassenService20.Abschnitt()
            {
                beginn = x.beginn,
                ende = x.ende,
                kursabschnitt = x.kursabschnitt
            }).ToArray();
            if (this.kursplanung.verlauf.teilnehmer != null)
                _InputMessage.kursplanung.verlauf.teilnehmer = this.kursplanung.verlauf.teilnehmer.Select(x => new Raldero.bamf.inge.KursplanungErfassenService20.TeilnehmerIdentifikation()
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum
                }).ToArray();

            if (this.kursplanung.verlauf.unterbrechungen != null)
                _InputMessage.kursplanung.verlauf.unterbrechungen = this.kursplanung.verlauf.unterbrechungen.Select(x => new Raldero.bamf.inge.KursplanungErfassenService20.Kursunterbrechung()
                {
                    bis = x.bis,
                    von = x.von,
                    grund = x.grund
                }).ToArray();

            // The school-holiday value and its Specified flag are copied as a pair.
            _InputMessage.kursplanung.verlauf.unterbrechungInSchulferien = this.kursplanung.verlauf.unterbrechungInSchulferien;
            _InputMessage.kursplanung.verlauf.unterbrechungInSchulferienSpecified = this.kursplanung.verlauf.unterbrechungInSchulferienSpecified;

            if (this.kursplanung.verlauf.unterrichtszeiten != null)
                _InputMessage.kursplanung.verlauf.unterrichtszeiten = this.kursplanung.verlauf.unterrichtszeiten.Select(x => new Raldero.bamf.inge.KursplanungErfassenService20.Unterrichtszeit()
                {
                    bis = x.bis,
                    pauseBis = x.pauseBis,
                    von = x.von,
                    pauseVon = x.pauseVon,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray();

            // The request is handed to the caller before sending, and reset to null by Send if
            // anything below throws.
            InputMessage = _InputMessage;

            // Synchronous service call.
            Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassenOutputMessage _OutputMessage = _Client.kursplanungErfassen(_InputMessage);

            OutputMessages.KursplanungErfassen OutputMessage = new OutputMessages.KursplanungErfassen();

            OriginalOutputMessage = _OutputMessage;

            // The reply is mapped the same way as in the newer versions.
            if (_OutputMessage?.kurs != null)
                OutputMessage.kurs = new Raldero.bamf.inge.Data.KursIdentifikation() { kennung = _OutputMessage.kurs.kennung };

            if (_OutputMessage.transaktionsdaten != null)
            {
                OutputMessage.transaktionsdaten = new Transaktionsdaten() { kennung = _OutputMessage.transaktionsdaten.kennung };
                if (_OutputMessage.transaktionsdaten.meldung != null)
                    OutputMessage.transaktionsdaten.meldung = _OutputMessage.transaktionsdaten.meldung.Select(x => new Meldung() { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz }).ToArray();
            }
            return OutputMessage;
        }

        /// <summary>
        /// Version 1.0 mapping into a flatter contract. Most values go into kursplanung.kursdaten,
        /// participants sit directly on kursplanung, and sections become modulplanung. Transaction
        /// control carries no producer, product or version. The reply returns the course identifier
        /// as the plain string kursplanungKennung instead of a kurs object.
        /// </summary>
        private OutputMessages.KursplanungErfassen Send_10(out object InputMessage, out object OriginalOutputMessage)
        {
            // A cast to the 1.0 proxy. A Client for another version throws InvalidCastException
            // here.
            Raldero.bamf.inge.KursplanungErfassenService10.KursplanungErfassenClient _Client = (Raldero.bamf.inge.KursplanungErfassenService10.KursplanungErfassenClient)Client;

            // Only the user, continuation, client and synchronous or validation flags are sent.
            // This contract has no StaticData producer fields.
            Raldero.bamf.inge.KursplanungErfassenService10.KursplanungErfassenInputMessage _InputMessage = new Raldero.bamf.inge.KursplanungErfassenService10.KursplanungErfassenInputMessage
            {
                transaktionssteuerung = new Raldero.bamf.inge.KursplanungErfassenService10.Transaktionssteuerung()
                {
                    benutzer = Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = Transaktionssteuerung.Mandant,
                    nurSynchron = Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified                    
                },
                kursplanung = new Raldero.bamf.inge.KursplanungErfassenService10.KursplanungDaten(),
                grundNachtraeglichErfasst = this.grundNachtraeglichErfasst
            };

            // kursart is read without null checks, so kursplanung and its allgemein must be set.
            _InputMessage.kursplanung.kursdaten = new Raldero.bamf.inge.KursplanungErfassenService10.Kursdaten()
            {
                kursart = kursplanung.allgemein.kursart
            };

            // Checks the whole chain down to kennung, so a kursort with a null kennung sends no
            // kursort at all in this version.
            if ((this.kursplanung?.verlauf?.kursort?.kennung) != null)
            {
                _InputMessage.kursplanung.kursdaten.kursort = new Raldero.bamf.inge.KursplanungErfassenService10.KursortIdentifikation
                {
                    kennung = this.kursplanung.verlauf.kursort.kennung
                };
            }

            // traeger must exist because its kennung is read directly. The identification is sent
            // only when that kennung is non-null.
            if (this.kursplanung.allgemein.traeger.kennung != null)
            {
                _InputMessage.kursplanung.kursdaten.traeger = new Raldero.bamf.inge.KursplanungErfassenService10.KurstraegerIdentifikation()
                {
                    kennung = this.kursplanung.allgemein.traeger.kennung
                };
            }


            // verlauf is read without a check here, so the null-safe test on kursort does not make
            // verlauf optional.
            _InputMessage.kursplanung.kursdaten.maximaleAnzahlTN = this.kursplanung.verlauf.maximaleAnzahlTN;

            // Each planned section becomes a ModulplanungDaten with the same beginn, ende and
            // kursabschnitt, in the same order. A null abschnittPlanung throws, as in the other
            // versions.
            _InputMessage.kursplanung.kursdaten.modulplanung = this.kursplanung.verlauf.abschnittPlanung.Select(x => new Raldero.bamf.inge.KursplanungErfassenService10.ModulplanungDaten()
            {
                beginn = x.beginn,
                ende = x.ende,
                kursabschnitt = x.kursabschnitt
            }).ToArray() ;

            // zusatzangabe sits in kursdaten in this contract, not in a separate general block.
            _InputMessage.kursplanung.kursdaten.zusatzangabe = this.kursplanung.allgemein.zusatzangabe;

            // Participants go onto kursplanung itself, beside kursdaten. A null list leaves them
            // unset.
            if (kursplanung.verlauf.teilnehmer != null)
                _InputMessage.kursplanung.teilnehmer = this.kursplanung.verlauf.teilnehmer.Select(x => new Raldero.bamf.inge.KursplanungErfassenService10.TeilnehmerIdentifikation()
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum
                }).ToArray();

            // Interruptions are copied per entry into kursdaten. A null list stays null.
            if (this.kursplanung.verlauf.unterbrechungen != null)
                _InputMessage.kursplanung.kursdaten.unterbrechungen = this.kursplanung.verlauf.unterbrechungen.Select(x => new Raldero.bamf.inge.KursplanungErfassenService10.Kursunterbrechung()
                {
                    bis = x.bis,
                    von = x.von,
                    grund = x.grund
                }).ToArray();

            // The school-holiday value and its Specified flag are copied together.
            _InputMessage.kursplanung.kursdaten.unterbrechungInSchulferien = this.kursplanung.verlauf.unterbrechungInSchulferien;
            _InputMessage.kursplanung.kursdaten.unterbrechungInSchulferienSpecified = this.kursplanung.verlauf.unterbrechungInSchulferienSpecified;

            // Lesson times copy all six fields per entry into kursdaten.
            if (this.kursplanung.verlauf.unterrichtszeiten != null)
                _InputMessage.kursplanung.kursdaten.unterrichtszeiten = this.kursplanung.verlauf.unterrichtszeiten.Select(x => new Raldero.bamf.inge.KursplanungErfassenService10.Unterrichtszeit()
                {
                    bis = x.bis,
                    pauseBis = x.pauseBis,
                    von = x.von,
                    pauseVon = x.pauseVon,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray();

            // The request is exposed before the call, and Send resets it to null if the call
            // fails.
            InputMessage = _InputMessage;

            // Synchronous call through the 1.0 proxy.
            Raldero.bamf.inge.KursplanungErfassenService10.KursplanungErfassenOutputMessage _OutputMessage = _Client.kursplanungErfassen(_InputMessage);

            OutputMessages.KursplanungErfassen OutputMessage = new OutputMessages.KursplanungErfassen();

            OriginalOutputMessage = _OutputMessage;

            // A non-empty kursplanungKennung is wrapped into a KursIdentifikation, so callers get
            // the same kurs shape as in the newer versions. A null or empty value leaves kurs
            // null.
            if (!string.IsNullOrEmpty(_OutputMessage?.kursplanungKennung))
                OutputMessage.kurs = new Raldero.bamf.inge.Data.KursIdentifikation() { kennung = _OutputMessage.kursplanungKennung };

            // Transaction data and its messages are mapped the same way as in every other version.
            if (_OutputMessage.transaktionsdaten != null)
            {
                OutputMessage.transaktionsdaten = new Transaktionsdaten() { kennung = _OutputMessage.transaktionsdaten.kennung };
                if (_OutputMessage.transaktionsdaten.meldung != null)
                    OutputMessage.transaktionsdaten.meldung = _OutputMessage.transaktionsdaten.meldung.Select(x => new Meldung() { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz }).ToArray();
            }
            // Returned even when neither a course identifier nor transaction data came back.
            return OutputMessage;
        }
    }
}
