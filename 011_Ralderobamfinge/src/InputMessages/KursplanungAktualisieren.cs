/*
 * Sends a course-planning update for one course to a versioned remote service and turns the reply
 * into the program's own result type. Callers set the kurs and kursplanung properties and then
 * call Send. Send picks a version-specific method from the major and minor parts of the configured
 * version. Each of those methods copies the shared Transaktionssteuerung settings and the two
 * properties into that version's generated message classes, calls the matching client, and maps
 * back only the transaction key and its messages. The built request and the raw reply are handed
 * out through out parameters. Any exception, including an unsupported version, goes to
 * Helper.HandleWebRequestException; if that returns, Send yields null.
 */
using System.Linq;
using BamfDatentypen = Raldero.bamf.inge.BamfDatentypen;
using Raldero.bamf.inge.OutputMessages;
using Raldero.bamf.inge.Data;

namespace Raldero.bamf.inge.InputMessages
{
    /// <summary>
    /// Kursplanung aktualisieren
    /// </summary>
    [MessageDescription("Kursplanung aktualisieren", BamfDatentypen.KursplanAktualisieren)]
    public class KursplanungAktualisieren : InputMessageBase
    {
        #region // Overhead

        /// <summary>
        /// Endpoint of the service.
        /// </summary>
        public override string EndpointAddress
        {
            // Overrides the base class member with a relative segment that ends in a slash and has
            // no leading slash. The same value is used whichever version is selected, since none
            // of the Send methods below reads it.
            get { return "KursplanungAktualisieren/"; }
        }


        /// <summary>
        /// Message constructor
        /// </summary>
        public KursplanungAktualisieren()
        {

        }


        /// <summary>
        /// Message constructor with given parameters
        /// </summary>
        /// <param name="UseTestEnvironment">Use test environment</param>
        /// <param name="Username">User name</param>
        /// <param name="Password">Passwort</param>
        public KursplanungAktualisieren(bool UseTestEnvironment, string Username, string Password)
            : base(UseTestEnvironment, Username, Password)
        {

        }

        #endregion


        #region // Parameters

        /// <summary>
        /// Backing field for kurs. Only its kennung is read when sending, and every version reads
        /// it without a null check, so kurs must be set before Send is called.
        /// </summary>
        Raldero.bamf.inge.Data.KursIdentifikation kursField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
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


        /// <summary>
        /// Backing field for kursplanung. The version methods read allgemein, verlauf and
        /// verlauf.abschnittPlanung from it without null checks, so a plan missing any of these
        /// throws before anything is sent. The Order values 1 and 2 on the two properties make kurs
        /// serialize before kursplanung.
        /// </summary>
        Raldero.bamf.inge.Data.Kursplanung kursplanungField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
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

        #endregion


        #region // Send

        /// <summary>
        /// Sends a "Kursplanung aktualisieren" message.
        /// </summary>
        /// <param name="InputMessage">The input message, as displayed in the record book (Deserialisierte Nachricht).</param>
        /// <param name="OriginalOutputMessage">The original server response (Response).</param>
        /// <returns>The server response (parsed).</returns>
        public override OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            // Everything below runs under this try, including the client casts and the unchecked
            // dereferences inside the version methods, so every failure reaches the same handler.
            try
            {
                // Taking two fields keeps only major and minor. A configured 2.3.1 selects the
                // "2.3" case, while 2.1 or 3.0 falls to the default branch.
                switch (Version.Version.ToString(2))
                {
                    case "1.0": return Send_10(out InputMessage, out OriginalOutputMessage);
                    case "2.0": return Send_20(out InputMessage, out OriginalOutputMessage);
                    case "2.2": return Send_22(out InputMessage, out OriginalOutputMessage);
                    case "2.3": return Send_23(out InputMessage, out OriginalOutputMessage);
                    // This exception is caught just below, like any transport failure, so an
                    // unsupported version is handled the same way as a failed call.
                    default: throw new System.Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
                }
            }
            catch (System.Exception e)
            {
                // The handler decides what happens to the exception. If it returns, both out
                // parameters still have to be assigned before leaving, which the next two lines
                // do.
                Raldero.bamf.inge.Helper.HandleWebRequestException(e);
                // Both outs are nulled even if the request was already built, so after a failure
                // the caller gets neither the prepared message nor a partial reply.
                InputMessage = null;
                OriginalOutputMessage = null;
                // A null return is the failure signal, and callers must check for it before
                // reading transaktionsdaten.
                return null;
            }
        }

        /// <summary>
        /// Builds the 2.3 request in three steps: required parts in one initializer, optional parts
        /// behind null checks, then the call and the reply mapping. The required inputs are kurs,
        /// kursplanung.allgemein, allgemein.traeger, kursplanung.verlauf and
        /// verlauf.abschnittPlanung.
        /// </summary>
        OutputMessages.KursplanungAktualisieren Send_23(out object InputMessage, out object OriginalOutputMessage)
        {
            // A direct cast: if Client holds a client for another version, this throws
            // InvalidCastException, and Send routes that to its handler.
            var client = (KursplanungAktualisierenService23.KursplanungAktualisierenClient)Client;
            // Producer, product and version come from StaticData rather than from the caller. Each
            // nurSynchron and nurValidieren value is copied together with its Specified flag, the
            // generated classes' way of marking optional value-type elements as present. verlauf
            // starts empty so the following lines can fill it in.
            var msg = new KursplanungAktualisierenService23.KursplanungAktualisierenInputMessage
            {
                transaktionssteuerung = new KursplanungAktualisierenService23.Transaktionssteuerung()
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
                kurs = new KursplanungAktualisierenService23.KursIdentifikation()
                {
                    kennung = kurs.kennung
                },
                kursplanung = new KursplanungAktualisierenService23.Kursplanung()
                {
                    allgemein = new KursplanungAktualisierenService23.KursGesamt()
                    {
                        kursart = kursplanung.allgemein.kursart,
                        zusatzangabe = kursplanung.allgemein.zusatzangabe,
                        traeger = new KursplanungAktualisierenService23.KurstraegerIdentifikation()
                        {
                            kennung = kursplanung.allgemein.traeger.kennung
                        }
                    },
                    verlauf = new KursplanungAktualisierenService23.KursVerlauf()
                }
            };

            // kursort is optional; without it the generated field stays null.
            if (kursplanung.verlauf.kursort != null)
            {
                msg.kursplanung.verlauf.kursort = new KursplanungAktualisierenService23.KursortIdentifikation
                {
                    kennung = kursplanung.verlauf.kursort.kennung
                };
            }

            // angabeBarrierefreiheit and maximaleAnzahlTN are copied without any Specified flag.
            // angabeKiBe takes its flag from the input, so a false flag keeps KiBe marked as
            // absent even when a value is set.
            msg.kursplanung.verlauf.angabeBarrierefreiheit = kursplanung.verlauf.angabeBarrierefreiheit;
            msg.kursplanung.verlauf.angabeKiBe = kursplanung.verlauf.angabeKiBe;
            msg.kursplanung.verlauf.angabeKiBeSpecified = kursplanung.verlauf.angabeKiBeSpecified;
            msg.kursplanung.verlauf.maximaleAnzahlTN = kursplanung.verlauf.maximaleAnzahlTN;

            // abschnittPlanung has no null guard: Select on null throws, so at least an empty
            // collection is required. Two input sections, for example, yield a two-element array
            // in the same order.
            msg.kursplanung.verlauf.abschnittPlanung = kursplanung.verlauf.abschnittPlanung.Select(x => new KursplanungAktualisierenService23.Abschnitt
            { 
                beginn = x.beginn,
                ende = x.ende,
                kursabschnitt = x.kursabschnitt
            }).ToArray();

            // The three lists below are optional. A null input leaves the request array null,
            // while an empty input gives an empty array, so the two cases do not produce the same
            // request object.
            if (kursplanung.verlauf.teilnehmer != null)
            {
                // The input participant type uses capitalised Aktenzeichen and Geburtsdatum, which
                // are mapped onto the lower-case members of the generated class.
                msg.kursplanung.verlauf.teilnehmer = kursplanung.verlauf.teilnehmer.Select(x => new KursplanungAktualisierenService23.TeilnehmerIdentifikation
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum
                }).ToArray();
            }

            if (kursplanung.verlauf.unterbrechungen != null)
            {
                // Each interruption keeps its von, bis and grund unchanged and in input order. No
                // check that von precedes bis is made here.
                msg.kursplanung.verlauf.unterbrechungen = kursplanung.verlauf.unterbrechungen.Select(x => new KursplanungAktualisierenService23.Kursunterbrechung()
                {
                    bis = x.bis,
                    von = x.von,
                    grund = x.grund
                }).ToArray();
            }

            // The school-holiday value and its Specified flag are copied as a pair, so the input
            // flag alone decides whether the value counts as present.
            msg.kursplanung.verlauf.unterbrechungInSchulferien = kursplanung.verlauf.unterbrechungInSchulferien;
            msg.kursplanung.verlauf.unterbrechungInSchulferienSpecified = kursplanung.verlauf.unterbrechungInSchulferienSpecified;


            if (kursplanung.verlauf.unterrichtszeiten != null)
            {
                // All six time fields of each teaching slot, including the pause bounds, are
                // passed as given without range or ordering checks.
                msg.kursplanung.verlauf.unterrichtszeiten = kursplanung.verlauf.unterrichtszeiten.Select(x => new KursplanungAktualisierenService23.Unterrichtszeit()
                {
                    bis = x.bis,
                    pauseBis = x.pauseBis,
                    von = x.von,
                    pauseVon = x.pauseVon,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray();
            }

            // Only the 2.3 request carries the course form; the 2.2, 2.0 and 1.0 methods set no
            // such field.
            msg.kursplanung.verlauf.angabeKursform = kursplanung.verlauf.angabeKursform;
            

            // The request is assigned to the out parameter before the blocking call. If the call
            // throws, Send still replaces it with null.
            InputMessage = msg;
            var originalOutput = client.kursplanungAktualisieren(msg);
            var result = new OutputMessages.KursplanungAktualisieren();

            OriginalOutputMessage = originalOutput;
            // The reply may lack transaktionsdaten. In that case this method does not touch
            // result.transaktionsdaten, and the caller gets no transaction key.
            if (originalOutput.transaktionsdaten != null)
            {
                // Only kennung and the message list are carried over. Any other part of the reply
                // is reachable only through OriginalOutputMessage.
                result.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = originalOutput.transaktionsdaten.kennung
                };

                if (originalOutput.transaktionsdaten.meldung != null)
                {
                    // Each service message becomes the program's Meldung with kennung,
                    // beschreibung, meldung and sequenz. List order is kept as the service sent
                    // it, and a null list leaves meldung unset.
                    result.transaktionsdaten.meldung = originalOutput.transaktionsdaten.meldung.Select(x => new Raldero.bamf.inge.Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }

            // Returned as the concrete output type, which Send widens to OutputMessageBase.
            return result;
        }





        /// <summary>
        /// Same steps as Send_23 but with the 2.2 generated types. The only difference in what is
        /// copied is that no course form is set.
        /// </summary>
        OutputMessages.KursplanungAktualisieren Send_22(out object InputMessage, out object OriginalOutputMessage)
        {
            // Requires Client to be the 2.2 client type; any other type throws and ends in Send's
            // handler.
            var client = (KursplanungAktualisierenService22.KursplanungAktualisierenClient)Client;
            var msg = new KursplanungAktualisierenService22.KursplanungAktualisierenInputMessage
            {
                transaktionssteuerung = new KursplanungAktualisierenService22.Transaktionssteuerung()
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
                kurs = new KursplanungAktualisierenService22.KursIdentifikation()
                {
                    kennung = kurs.kennung
                },
                kursplanung = new KursplanungAktualisierenService22.Kursplanung()
                {
                    allgemein = new KursplanungAktualisierenService22.KursGesamt()
                    {
                        kursart = kursplanung.allgemein.kursart,
                        zusatzangabe = kursplanung.allgemein.zusatzangabe,
                        traeger = new KursplanungAktualisierenService22.KurstraegerIdentifikation()
                        {
                            kennung = kursplanung.allgemein.traeger.kennung
                        }
                    },
                    verlauf = new KursplanungAktualisierenService22.KursVerlauf()
                }
            };

            // Optional kursort, as in 2.3: left null when the input has none.
            if (kursplanung.verlauf.kursort != null)
            {
                msg.kursplanung.verlauf.kursort = new KursplanungAktualisierenService22.KursortIdentifikation
                {
                    kennung = kursplanung.verlauf.kursort.kennung
                };
            }

            // Same copying rules as 2.3: the KiBe flag travels with its value, while
            // Barrierefreiheit and the participant limit have no flag.
            msg.kursplanung.verlauf.angabeBarrierefreiheit = kursplanung.verlauf.angabeBarrierefreiheit;
            msg.kursplanung.verlauf.angabeKiBe = kursplanung.verlauf.angabeKiBe;
            msg.kursplanung.verlauf.angabeKiBeSpecified = kursplanung.verlauf.angabeKiBeSpecified;
            msg.kursplanung.verlauf.maximaleAnzahlTN = kursplanung.verlauf.maximaleAnzahlTN;

            // Still unguarded, so a null abschnittPlanung throws here before the service is
            // called.
            msg.kursplanung.verlauf.abschnittPlanung = kursplanung.verlauf.abschnittPlanung.Select(x => new KursplanungAktualisierenService22.Abschnitt
            {
                beginn = x.beginn,
                ende = x.ende,
                kursabschnitt = x.kursabschnitt
            }).ToArray();

            // Optional participants; a null input leaves the request field null.
            if (kursplanung.verlauf.teilnehmer != null)
            {
                msg.kursplanung.verlauf.teilnehmer = kursplanung.verlauf.teilnehmer.Select(x => new KursplanungAktualisierenService22.TeilnehmerIdentifikation
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum
                }).ToArray();
            }

            // Optional interruptions, copied field by field in input order.
            if (kursplanung.verlauf.unterbrechungen != null)
            {
                msg.kursplanung.verlauf.unterbrechungen = kursplanung.verlauf.unterbrechungen.Select(x => new KursplanungAktualisierenService22.Kursunterbrechung()
                {
                    bis = x.bis,
                    von = x.von,
                    grund = x.grund
                }).ToArray();
            }

            // The holiday value and its Specified flag are copied together.
            msg.kursplanung.verlauf.unterbrechungInSchulferien = kursplanung.verlauf.unterbrechungInSchulferien;
            msg.kursplanung.verlauf.unterbrechungInSchulferienSpecified = kursplanung.verlauf.unterbrechungInSchulferienSpecified;


            // Optional teaching times, copied without checks.
            if (kursplanung.verlauf.unterrichtszeiten != null)
            {
                msg.kursplanung.verlauf.unterrichtszeiten = kursplanung.verlauf.unterrichtszeiten.Select(x => new KursplanungAktualisierenService22.Unterrichtszeit()
                {
                    bis = x.bis,
                    pauseBis = x.pauseBis,
                    von = x.von,
                    pauseVon = x.pauseVon,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray();
            }
            

            InputMessage = msg;
            // A synchronous call; a transport or service fault propagates to Send.
            var originalOutput = client.kursplanungAktualisieren(msg);
            var result = new OutputMessages.KursplanungAktualisieren();

            OriginalOutputMessage = originalOutput;
            // Missing transaktionsdaten leaves the result's transaction data untouched.
            if (originalOutput.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = originalOutput.transaktionsdaten.kennung
                };

                // Messages are copied only when the reply contains a list.
                if (originalOutput.transaktionsdaten.meldung != null)
                {
                    result.transaktionsdaten.meldung = originalOutput.transaktionsdaten.meldung.Select(x => new Raldero.bamf.inge.Meldung()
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
        /// The 2.0 shape matches 2.2 apart from the course history: no Barrierefreiheit, KiBe or
        /// course-form values are set. Whatever the caller put in those inputs is ignored when this
        /// version is selected.
        /// </summary>
        OutputMessages.KursplanungAktualisieren Send_20(out object InputMessage, out object OriginalOutputMessage)
        {
            // Requires the 2.0 client type; a mismatch throws InvalidCastException.
            var client = (KursplanungAktualisierenService20.KursplanungAktualisierenClient)Client;
            var msg = new KursplanungAktualisierenService20.KursplanungAktualisierenInputMessage
            {
                transaktionssteuerung = new KursplanungAktualisierenService20.Transaktionssteuerung()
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
                kurs = new KursplanungAktualisierenService20.KursIdentifikation()
                {
                    kennung = kurs.kennung
                },
                kursplanung = new KursplanungAktualisierenService20.Kursplanung()
                {
                    allgemein = new KursplanungAktualisierenService20.KursGesamt()
                    {
                        kursart = kursplanung.allgemein.kursart,
                        zusatzangabe = kursplanung.allgemein.zusatzangabe,
                        traeger = new KursplanungAktualisierenService20.KurstraegerIdentifikation()
                        {
                            kennung = kursplanung.allgemein.traeger.kennung
                        }
                    },
                    verlauf = new KursplanungAktualisierenService20.KursVerlauf()
                }
            };

            // kursort stays null when the input has none.
            if (kursplanung.verlauf.kursort != null)
            {
                msg.kursplanung.verlauf.kursort = new KursplanungAktualisierenService20.KursortIdentifikation
                {
                    kennung = kursplanung.verlauf.kursort.kennung
                };
            }

            // The participant limit is the only plain course-history value this version copies
            // before the lists.
            msg.kursplanung.verlauf.maximaleAnzahlTN = kursplanung.verlauf.maximaleAnzahlTN;

            // Sections are required here too; a null collection throws.
            msg.kursplanung.verlauf.abschnittPlanung = kursplanung.verlauf.abschnittPlanung.Select(x => new KursplanungAktualisierenService20.Abschnitt
            {
                beginn = x.beginn,
                ende = x.ende,
                kursabschnitt = x.kursabschnitt
            }).ToArray();

            // Participants are optional and copied in order.
            if (kursplanung.verlauf.teilnehmer != null)
            {
                msg.kursplanung.verlauf.teilnehmer = kursplanung.verlauf.teilnehmer.Select(x => new KursplanungAktualisierenService20.TeilnehmerIdentifikation
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum
                }).ToArray();
            }

            // Interruptions are optional and copied in order.
            if (kursplanung.verlauf.unterbrechungen != null)
            {
                msg.kursplanung.verlauf.unterbrechungen = kursplanung.verlauf.unterbrechungen.Select(x => new KursplanungAktualisierenService20.Kursunterbrechung()
                {
                    bis = x.bis,
                    von = x.von,
                    grund = x.grund
                }).ToArray();
            }

            // The holiday value is copied together with its Specified flag.
            msg.kursplanung.verlauf.unterbrechungInSchulferien = kursplanung.verlauf.unterbrechungInSchulferien;
            msg.kursplanung.verlauf.unterbrechungInSchulferienSpecified = kursplanung.verlauf.unterbrechungInSchulferienSpecified;


            // Teaching times are optional and copied as given.
            if (kursplanung.verlauf.unterrichtszeiten != null)
            {
                msg.kursplanung.verlauf.unterrichtszeiten = kursplanung.verlauf.unterrichtszeiten.Select(x => new KursplanungAktualisierenService20.Unterrichtszeit()
                {
                    bis = x.bis,
                    pauseBis = x.pauseBis,
                    von = x.von,
                    pauseVon = x.pauseVon,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray();
            }            

            InputMessage = msg;
            // A synchronous service call; any fault is handled by Send.
            var originalOutput = client.kursplanungAktualisieren(msg);
            var result = new OutputMessages.KursplanungAktualisieren();

            OriginalOutputMessage = originalOutput;
            // The reply mapping is identical to the other versions.
            if (originalOutput.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = originalOutput.transaktionsdaten.kennung
                };

                if (originalOutput.transaktionsdaten.meldung != null)
                {
                    result.transaktionsdaten.meldung = originalOutput.transaktionsdaten.meldung.Select(x => new Raldero.bamf.inge.Meldung()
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
        /// The 1.0 shape differs from the later ones. The course key travels as kursplanungKennung
        /// on the message instead of a kurs object, most planning data sits in
        /// kursplanung.kursdaten, participants sit on kursplanung itself, and transaktionssteuerung
        /// carries no producer, product or version.
        /// </summary>
        OutputMessages.KursplanungAktualisieren Send_10(out object InputMessage, out object OriginalOutputMessage)
        {
            // Requires the 1.0 client type; a mismatch throws and ends in Send's handler.
            var client = (KursplanungAktualisierenService10.KursplanungAktualisierenClient)this.Client;
            var msg = new KursplanungAktualisierenService10.KursplanungAktualisierenInputMessage
            {
                transaktionssteuerung = new KursplanungAktualisierenService10.Transaktionssteuerung()
                {
                    benutzer = Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = Transaktionssteuerung.Mandant,
                    nurSynchron = Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified
                },
                kursplanung = new KursplanungAktualisierenService10.KursplanungDaten()
                {
                },
                kursplanungKennung = kurs.kennung
            };

            // kursdaten is created here, after the initializer that left KursplanungDaten empty.
            // Every later assignment writes into it, so this step must come before them.
            msg.kursplanung.kursdaten = new KursplanungAktualisierenService10.Kursdaten()
            {
                kursart = kursplanung.allgemein.kursart,
                zusatzangabe = kursplanung.allgemein.zusatzangabe
            };
            
            // In 1.0 the course location belongs to kursdaten rather than to a separate history
            // object.
            if (kursplanung.verlauf.kursort != null)
            {
                msg.kursplanung.kursdaten.kursort = new KursplanungAktualisierenService10.KursortIdentifikation
                {
                    kennung = kursplanung.verlauf.kursort.kennung
                };
            }
   
            // Only this version checks traeger for null: a missing carrier leaves the field unset
            // here, whereas the newer versions throw.
            if (kursplanung.allgemein.traeger != null)
            {
                msg.kursplanung.kursdaten.traeger = new KursplanungAktualisierenService10.KurstraegerIdentifikation
                {
                    kennung = kursplanung.allgemein.traeger.kennung
                };
            }
            // The participant limit also moves into kursdaten.
            msg.kursplanung.kursdaten.maximaleAnzahlTN = kursplanung.verlauf.maximaleAnzahlTN;

            // Sections become modulplanung entries with the same three fields. There is still no
            // null guard on abschnittPlanung.
            msg.kursplanung.kursdaten.modulplanung = kursplanung.verlauf.abschnittPlanung.Select(x => new KursplanungAktualisierenService10.ModulplanungDaten
            {
                beginn = x.beginn,
                ende = x.ende,
                kursabschnitt = x.kursabschnitt
            }).ToArray();

            // Participants go on kursplanung itself, not on kursdaten.
            if (kursplanung.verlauf.teilnehmer != null)
            {
                msg.kursplanung.teilnehmer = kursplanung.verlauf.teilnehmer.Select(x => new KursplanungAktualisierenService10.TeilnehmerIdentifikation
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum
                }).ToArray();
            }

            // Interruptions are optional and placed in kursdaten.
            if (kursplanung.verlauf.unterbrechungen != null)
            {
                msg.kursplanung.kursdaten.unterbrechungen = kursplanung.verlauf.unterbrechungen.Select(x => new KursplanungAktualisierenService10.Kursunterbrechung()
                {
                    bis = x.bis,
                    von = x.von,
                    grund = x.grund
                }).ToArray();
            }

            // The holiday value and its Specified flag are copied together into kursdaten.
            msg.kursplanung.kursdaten.unterbrechungInSchulferien = kursplanung.verlauf.unterbrechungInSchulferien;
            msg.kursplanung.kursdaten.unterbrechungInSchulferienSpecified = kursplanung.verlauf.unterbrechungInSchulferienSpecified;


            // Teaching times are optional and placed in kursdaten.
            if (kursplanung.verlauf.unterrichtszeiten != null)
            {
                msg.kursplanung.kursdaten.unterrichtszeiten = kursplanung.verlauf.unterrichtszeiten.Select(x => new KursplanungAktualisierenService10.Unterrichtszeit()
                {
                    bis = x.bis,
                    pauseBis = x.pauseBis,
                    von = x.von,
                    pauseVon = x.pauseVon,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray();
            }

            InputMessage = msg;
            // A synchronous call; the reply has the same transaktionsdaten shape that the other
            // versions map.
            var originalOutput = client.kursplanungAktualisieren(msg);
            var result = new OutputMessages.KursplanungAktualisieren();

            OriginalOutputMessage = originalOutput;
            // Absent transaktionsdaten leaves the result's transaction data untouched.
            if (originalOutput.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = originalOutput.transaktionsdaten.kennung
                };

                // The messages are mapped only when the reply carries a list.
                if (originalOutput.transaktionsdaten.meldung != null)
                {
                    result.transaktionsdaten.meldung = originalOutput.transaktionsdaten.meldung.Select(x => new Raldero.bamf.inge.Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }

            // Returned to Send, which passes it on unchanged as OutputMessageBase.
            return result;
        }

        #endregion



    }
}
