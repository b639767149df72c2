/*
 * Sends a course-plan update to a versioned web service and maps the reply back into a
 * version-neutral output message. Callers fill kurs and kursplanung, then call Send, which picks
 * one of four private builders from the major.minor part of the configured version. Each builder
 * casts the shared Client to that version's generated client type and copies the neutral data into
 * that version's request classes. It then calls kursplanungAktualisieren once and copies the
 * transaction id and messages of the reply into OutputMessages.KursplanungAktualisieren. The built
 * request and the raw reply are returned through out parameters, and any exception goes to
 * Helper.HandleWebRequestException and ends in null results.
 */
using System;
using System.Linq;

namespace Priletra.bamf.InputMessages
{
    #region Input

    [MessageDescription("Kursplanung aktualisieren", BamfDatentypen.KursplanAktualisieren)]
    public partial class KursplanungAktualisieren : InputMessageBase
    {
        /// <summary>
        /// Relative endpoint path for this message; the same value is returned whichever version
        /// Send later chooses.
        /// </summary>
        public override string EndpointAddress
        {
            get
            {
                return "KursplanungAktualisieren/";
            }
        }

        /// <summary>
        /// Parameterless constructor, which XmlSerializer needs to create the object. It leaves
        /// kurs and kursplanung null, so both must be set before Send is called.
        /// </summary>
        public KursplanungAktualisieren()
        { }

        /// <summary>
        /// Passes the environment choice and credentials on to the base class; kurs and kursplanung
        /// still start out null here.
        /// </summary>
        public KursplanungAktualisieren(Boolean UseTestEnvironment, String Username, String Password) : base(UseTestEnvironment, Username, Password) { }


        /// <summary>
        /// Backing fields for the two serialized properties. Every Send_ builder reads
        /// kurs.kennung, kursplanung.allgemein and kursplanung.verlauf without a null check, so
        /// none of them may be null when sending.
        /// </summary>
        private Data.KursIdentifikation kursField;
        private Data.Kursplanung kursplanungField;

        /// <summary>
        /// Order fixes the element sequence in the XML, so kurs is written before kursplanung.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public Data.KursIdentifikation kurs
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
        /// Holds the general data (allgemein) and the schedule (verlauf) that the builders copy;
        /// verlauf.abschnittPlanung must also be non-null because every builder maps it unchecked.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public Data.Kursplanung kursplanung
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
    }

    #endregion

    public partial class KursplanungAktualisieren
    {
        /// <summary>
        /// Returns the mapped reply, or null with both out values null whenever any step throws.
        /// Unsupported versions, wrong client types and failed service calls all take that null
        /// path.
        /// </summary>
        public override OutputMessages.OutputMessageBase Send(out Object InputMessage, out Object OriginalOutputMessage)
        {
            try
            {
                // ToString(2) keeps only the major and minor numbers. A configured 2.3.1 therefore
                // dispatches to Send_23, while 2.1 or 3.0 match no case.
                switch (Version.Version.ToString(2))
                {
                    // Each case passes the out parameters straight through, so the values the
                    // builder assigns are what the caller receives.
                    case "1.0": return Send_10(out InputMessage, out OriginalOutputMessage);
                    case "2.0": return Send_20(out InputMessage, out OriginalOutputMessage);
                    case "2.2": return Send_22(out InputMessage, out OriginalOutputMessage);
                    case "2.3": return Send_23(out InputMessage, out OriginalOutputMessage);
                    // This throw lands in the catch below just like a transport error, so an
                    // unknown version gives the caller the same null result.
                    default: throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
                }
            }
            catch (Exception ex)
            {
                // The exception goes to the handler before the out values are cleared; if the
                // handler returns normally, Send goes on to return null.
                Helper.HandleWebRequestException(ex);

                // Out parameters must be assigned on every path. This also discards a request that
                // a builder had already stored before its service call failed.
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        /// <summary>
        /// Builds the richest request shape: besides the 2.2 fields it also sends angabeKursform.
        /// It first builds the header and general data, then fills verlauf piece by piece,
        /// publishes the request, calls the service and finally maps the reply.
        /// </summary>
        private OutputMessages.KursplanungAktualisieren Send_23(out Object InputMessage, out Object OriginalOutputMessage)
        {

            // Hard cast of the shared client. If Client was created for another version, this
            // throws InvalidCastException, which Send catches.
            var v_client = (KursplanungAktualisierenService23.KursplanungAktualisierenClient)this.Client;


            // Producer, product and product version come from StaticData, not from the caller's
            // Transaktionssteuerung. The two Specified flags are copied so the serializer knows
            // whether to write nurSynchron and nurValidieren at all. traeger.kennung is read
            // without a null check, so allgemein.traeger must be set for 2.x.
            var v_requestData = new KursplanungAktualisierenService23.KursplanungAktualisierenInputMessage()
            {
                transaktionssteuerung = new KursplanungAktualisierenService23.Transaktionssteuerung()
                {
                    benutzer = this.Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = this.Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = this.Transaktionssteuerung.Mandant,
                    nurSynchron = this.Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = this.Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = this.Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = this.Transaktionssteuerung.nurValidierenFieldSpecified,
                    hersteller = StaticData.Producer,
                    produkt = StaticData.Product,
                    version = StaticData.ProductVersion
                },
                kurs = new KursplanungAktualisierenService23.KursIdentifikation()
                {
                    kennung = this.kurs.kennung
                },
                kursplanung = new KursplanungAktualisierenService23.Kursplanung()
                {
                    allgemein = new KursplanungAktualisierenService23.KursGesamt()
                    {
                        kursart = this.kursplanung.allgemein.kursart,
                        zusatzangabe = this.kursplanung.allgemein.zusatzangabe,
                        traeger = new KursplanungAktualisierenService23.KurstraegerIdentifikation()
                        {
                            kennung = this.kursplanung.allgemein.traeger.kennung
                        },
                    },
                    verlauf = new KursplanungAktualisierenService23.KursVerlauf()
                }
            };

            // kursort is optional: when it is null, the request's kursort stays unset instead of
            // throwing.
            if(this.kursplanung.verlauf.kursort != null)
            {
                v_requestData.kursplanung.verlauf.kursort = new KursplanungAktualisierenService23.KursortIdentifikation()
                {
                    kennung = this.kursplanung.verlauf.kursort.kennung
                };
            }

            // Barrier-free and KiBe data exist from 2.2 on; Send_20 and Send_10 do not copy these
            // values.
            v_requestData.kursplanung.verlauf.angabeBarrierefreiheit = this.kursplanung.verlauf.angabeBarrierefreiheit;
            v_requestData.kursplanung.verlauf.angabeKiBe = this.kursplanung.verlauf.angabeKiBe;
            // The Specified flag travels with angabeKiBe so that an unset value is left out of the
            // XML instead of being sent as its default.
            v_requestData.kursplanung.verlauf.angabeKiBeSpecified = this.kursplanung.verlauf.angabeKiBeSpecified;
            v_requestData.kursplanung.verlauf.maximaleAnzahlTN = this.kursplanung.verlauf.maximaleAnzahlTN;

            // Unlike the other lists, abschnittPlanung is mapped without a null check. A null list
            // makes Select throw ArgumentNullException, which Send turns into a null result. An
            // empty list gives an empty array, and each section keeps its beginn, ende and
            // kursabschnitt in input order.
            v_requestData.kursplanung.verlauf.abschnittPlanung = this.kursplanung.verlauf.abschnittPlanung.Select(x => new KursplanungAktualisierenService23.Abschnitt()
            {
                beginn = x.beginn,
                ende = x.ende,
                kursabschnitt = x.kursabschnitt
            }).ToArray();

            // The participant list is optional. With null the request carries no teilnehmer; with
            // three entries it carries three identifications, each made of file number and birth
            // date.
            if (this.kursplanung.verlauf.teilnehmer != null)
            {
                v_requestData.kursplanung.verlauf.teilnehmer = this.kursplanung.verlauf.teilnehmer.Select(x => new KursplanungAktualisierenService23.TeilnehmerIdentifikation()
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum,
                }).ToArray();
            }

            // Each interruption copies von, bis and grund; null input leaves the element unset.
            if (this.kursplanung.verlauf.unterbrechungen != null)
            {
                v_requestData.kursplanung.verlauf.unterbrechungen = this.kursplanung.verlauf.unterbrechungen.Select(x => new KursplanungAktualisierenService23.Kursunterbrechung()
                {
                    bis = x.bis,
                    von = x.von,
                    grund = x.grund
                }).ToArray();
            }

            // The school-holiday flag and its Specified companion are copied together, as for
            // KiBe.
            v_requestData.kursplanung.verlauf.unterbrechungInSchulferien = this.kursplanung.verlauf.unterbrechungInSchulferien;
            v_requestData.kursplanung.verlauf.unterbrechungInSchulferienSpecified = this.kursplanung.verlauf.unterbrechungInSchulferienSpecified;

            // Each lesson time copies the whole slot: weekday, from/to, break from/to and number
            // of hours. Null input leaves the element unset.
            if (this.kursplanung.verlauf.unterrichtszeiten != null)
            {
                v_requestData.kursplanung.verlauf.unterrichtszeiten = this.kursplanung.verlauf.unterrichtszeiten.Select(x => new KursplanungAktualisierenService23.Unterrichtszeit()
                {
                    bis = x.bis,
                    pauseBis = x.pauseBis,
                    von = x.von,
                    pauseVon = x.pauseVon,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray();
            }

            // Only the 2.3 request has angabeKursform.
            v_requestData.kursplanung.verlauf.angabeKursform = this.kursplanung.verlauf.angabeKursform;

            // The request is published before the call, so a caller can log what was sent. If the
            // call throws, Send's catch replaces it with null.
            InputMessage = v_requestData;


            // Single synchronous service call; any fault or transport error propagates to Send.
            var v_response = v_client.kursplanungAktualisieren(v_requestData);

            // The output object is created before transaktionsdaten is checked, so even a reply
            // without transaction data returns a non-null message.
            var v_respData = new OutputMessages.KursplanungAktualisieren();

            // The raw reply is passed out unchanged for callers who need fields that the mapping
            // below does not copy.
            OriginalOutputMessage = v_response;

            // If the reply has no transaktionsdaten, this method does not set transaktionsdaten on
            // the output message.
            if (v_response.transaktionsdaten != null)
            {
                v_respData.transaktionsdaten = new OutputMessages.Transaktionsdaten()
                {
                    kennung = v_response.transaktionsdaten.kennung
                };

                // Messages are optional inside transaktionsdaten. When present, each message's
                // kennung, beschreibung, meldung and sequenz are copied, so a reply with two
                // messages gives an array of two in the same order.
                if (v_response.transaktionsdaten.meldung != null)
                {
                    v_respData.transaktionsdaten.meldung = v_response.transaktionsdaten.meldung.Select(x => new OutputMessages.Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz,
                    }).ToArray();
                }
            }


            return v_respData;
        }

        /// <summary>
        /// Same steps as Send_23, but against the 2.2 generated types; the only difference is that
        /// angabeKursform is not sent.
        /// </summary>
        private OutputMessages.KursplanungAktualisieren Send_22(out Object InputMessage, out Object OriginalOutputMessage)
        {

            // The cast must match the 2.2 client, otherwise InvalidCastException reaches Send's
            // catch.
            var v_client = (KursplanungAktualisierenService22.KursplanungAktualisierenClient)this.Client;


            // Header and general data are built as for 2.3, including the StaticData values and
            // the required traeger.
            var v_requestData = new KursplanungAktualisierenService22.KursplanungAktualisierenInputMessage()
            {
                transaktionssteuerung = new KursplanungAktualisierenService22.Transaktionssteuerung()
                {
                    benutzer = this.Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = this.Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = this.Transaktionssteuerung.Mandant,
                    nurSynchron = this.Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = this.Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = this.Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = this.Transaktionssteuerung.nurValidierenFieldSpecified,
                    hersteller = StaticData.Producer,
                    produkt = StaticData.Product,
                    version = StaticData.ProductVersion
                },
                kurs = new KursplanungAktualisierenService22.KursIdentifikation()
                {
                    kennung = this.kurs.kennung
                },
                kursplanung = new KursplanungAktualisierenService22.Kursplanung()
                {
                    allgemein = new KursplanungAktualisierenService22.KursGesamt()
                    {
                        kursart = this.kursplanung.allgemein.kursart,
                        zusatzangabe = this.kursplanung.allgemein.zusatzangabe,
                        traeger = new KursplanungAktualisierenService22.KurstraegerIdentifikation()
                        {
                            kennung = this.kursplanung.allgemein.traeger.kennung
                        },
                    },
                    verlauf = new KursplanungAktualisierenService22.KursVerlauf()
                }
            };

            // Optional kursort, handled as in Send_23.
            if (this.kursplanung.verlauf.kursort != null)
            {
                v_requestData.kursplanung.verlauf.kursort = new KursplanungAktualisierenService22.KursortIdentifikation()
                {
                    kennung = this.kursplanung.verlauf.kursort.kennung
                };
            }

            // 2.2 already carries barrier-free and KiBe data, together with the KiBe Specified
            // flag.
            v_requestData.kursplanung.verlauf.angabeBarrierefreiheit = this.kursplanung.verlauf.angabeBarrierefreiheit;
            v_requestData.kursplanung.verlauf.angabeKiBe = this.kursplanung.verlauf.angabeKiBe;
            v_requestData.kursplanung.verlauf.angabeKiBeSpecified = this.kursplanung.verlauf.angabeKiBeSpecified;
            v_requestData.kursplanung.verlauf.maximaleAnzahlTN = this.kursplanung.verlauf.maximaleAnzahlTN;

            // As in Send_23, abschnittPlanung must not be null here.
            v_requestData.kursplanung.verlauf.abschnittPlanung = this.kursplanung.verlauf.abschnittPlanung.Select(x => new KursplanungAktualisierenService22.Abschnitt()
            {
                beginn = x.beginn,
                ende = x.ende,
                kursabschnitt = x.kursabschnitt
            }).ToArray();

            if (this.kursplanung.verlauf.teilnehmer != null)
            {
                v_requestData.kursplanung.verlauf.teilnehmer = this.kursplanung.verlauf.teilnehmer.Select(x => new KursplanungAktualisierenService22.TeilnehmerIdentifikation()
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum,
                }).ToArray();
            }

            if (this.kursplanung.verlauf.unterbrechungen != null)
            {
                v_requestData.kursplanung.verlauf.unterbrechungen = this.kursplanung.verlauf.unterbrechungen.Select(x => new KursplanungAktualisierenService22.Kursunterbrechung()
                {
                    bis = x.bis,
                    von = x.von,
                    grund = x.grund
                }).ToArray();
            }

            v_requestData.kursplanung.verlauf.unterbrechungInSchulferien = this.kursplanung.verlauf.unterbrechungInSchulferien;
            v_requestData.kursplanung.verlauf.unterbrechungInSchulferienSpecified = this.kursplanung.verlauf.unterbrechungInSchulferienSpecified;

            if (this.kursplanung.verlauf.unterrichtszeiten != null)
            {
                v_requestData.kursplanung.verlauf.unterrichtszeiten = this.kursplanung.verlauf.unterrichtszeiten.Select(x => new KursplanungAktualisierenService22.Unterrichtszeit()
                {
                    bis = x.bis,
                    pauseBis = x.pauseBis,
                    von = x.von,
                    pauseVon = x.pauseVon,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray();
            }

            // As in Send_23, the request is made visible before the call and is cleared by Send if
            // the call fails.
            InputMessage = v_requestData;


            var v_response = v_client.kursplanungAktualisieren(v_requestData);

            var v_respData = new OutputMessages.KursplanungAktualisieren();

            OriginalOutputMessage = v_response;

            // Reply mapping is the same for every version, because every version targets the one
            // neutral output type.
            if (v_response.transaktionsdaten != null)
            {
                v_respData.transaktionsdaten = new OutputMessages.Transaktionsdaten()
                {
                    kennung = v_response.transaktionsdaten.kennung
                };

                if (v_response.transaktionsdaten.meldung != null)
                {
                    v_respData.transaktionsdaten.meldung = v_response.transaktionsdaten.meldung.Select(x => new OutputMessages.Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz,
                    }).ToArray();
                }
            }


            return v_respData;
        }

        /// <summary>
        /// Builds the 2.0 request. Compared with 2.2 it leaves out angabeBarrierefreiheit,
        /// angabeKiBe and angabeKursform, so those inputs are ignored for this version.
        /// </summary>
        private OutputMessages.KursplanungAktualisieren Send_20(out Object InputMessage, out Object OriginalOutputMessage)
        {

            // The cast must match the 2.0 client; a mismatch throws and ends in Send's null
            // result.
            var v_client = (KursplanungAktualisierenService20.KursplanungAktualisierenClient)this.Client;


            var v_requestData = new KursplanungAktualisierenService20.KursplanungAktualisierenInputMessage()
            {
                transaktionssteuerung = new KursplanungAktualisierenService20.Transaktionssteuerung()
                {
                    benutzer = this.Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = this.Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = this.Transaktionssteuerung.Mandant,
                    nurSynchron = this.Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = this.Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = this.Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = this.Transaktionssteuerung.nurValidierenFieldSpecified,
                    hersteller = StaticData.Producer,
                    produkt = StaticData.Product,
                    version = StaticData.ProductVersion
                },
                kurs = new KursplanungAktualisierenService20.KursIdentifikation()
                {
                    kennung = this.kurs.kennung
                },
                kursplanung = new KursplanungAktualisierenService20.Kursplanung()
                {
                    allgemein = new KursplanungAktualisierenService20.KursGesamt()
                    {
                        kursart = this.kursplanung.allgemein.kursart,
                        zusatzangabe = this.kursplanung.allgemein.zusatzangabe,
                        traeger = new KursplanungAktualisierenService20.KurstraegerIdentifikation()
                        {
                            kennung = this.kursplanung.allgemein.traeger.kennung
                        },
                    },
                    verlauf = new KursplanungAktualisierenService20.KursVerlauf()
                }
            };

            if (this.kursplanung.verlauf.kursort != null)
            {
                v_requestData.kursplanung.verlauf.kursort = new KursplanungAktualisierenService20.KursortIdentifikation()
                {
                    kennung = this.kursplanung.verlauf.kursort.kennung
                };
            }

            // The maximum participant count follows kursort directly, because 2.0 has no
            // barrier-free or KiBe fields.
            v_requestData.kursplanung.verlauf.maximaleAnzahlTN = this.kursplanung.verlauf.maximaleAnzahlTN;

            // abschnittPlanung must be non-null here too.
            v_requestData.kursplanung.verlauf.abschnittPlanung = this.kursplanung.verlauf.abschnittPlanung.Select(x => new KursplanungAktualisierenService20.Abschnitt()
            {
                beginn = x.beginn,
                ende = x.ende,
                kursabschnitt = x.kursabschnitt
            }).ToArray();

            if (this.kursplanung.verlauf.teilnehmer != null)
            {
                v_requestData.kursplanung.verlauf.teilnehmer = this.kursplanung.verlauf.teilnehmer.Select(x => new KursplanungAktualisierenService20.TeilnehmerIdentifikation()
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum,
                }).ToArray();
            }

            if (this.kursplanung.verlauf.unterbrechungen != null)
            {
                v_requestData.kursplanung.verlauf.unterbrechungen = this.kursplanung.verlauf.unterbrechungen.Select(x => new KursplanungAktualisierenService20.Kursunterbrechung()
                {
                    bis = x.bis,
                    von = x.von,
                    grund = x.grund
                }).ToArray();
            }

            // The school-holiday flag and its Specified flag are still sent in 2.0.
            v_requestData.kursplanung.verlauf.unterbrechungInSchulferien = this.kursplanung.verlauf.unterbrechungInSchulferien;
            v_requestData.kursplanung.verlauf.unterbrechungInSchulferienSpecified = this.kursplanung.verlauf.unterbrechungInSchulferienSpecified;

            if (this.kursplanung.verlauf.unterrichtszeiten != null)
            {
                v_requestData.kursplanung.verlauf.unterrichtszeiten = this.kursplanung.verlauf.unterrichtszeiten.Select(x => new KursplanungAktualisierenService20.Unterrichtszeit()
                {
                    bis = x.bis,
                    pauseBis = x.pauseBis,
                    von = x.von,
                    pauseVon = x.pauseVon,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray();
            }

            InputMessage = v_requestData;


            // Same single service call and reply mapping as in the newer versions.
            var v_response = v_client.kursplanungAktualisieren(v_requestData);

            var v_respData = new OutputMessages.KursplanungAktualisieren();

            OriginalOutputMessage = v_response;

            if (v_response.transaktionsdaten != null)
            {
                v_respData.transaktionsdaten = new OutputMessages.Transaktionsdaten()
                {
                    kennung = v_response.transaktionsdaten.kennung
                };

                if (v_response.transaktionsdaten.meldung != null)
                {
                    v_respData.transaktionsdaten.meldung = v_response.transaktionsdaten.meldung.Select(x => new OutputMessages.Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz,
                    }).ToArray();
                }
            }


            return v_respData;
        }

        /// <summary>
        /// Builds the 1.0 request, which has a different shape. The course id goes into a flat
        /// kursplanungKennung, and general and schedule data are merged into one kursdaten object.
        /// Sections become modulplanung, and participants sit beside kursdaten instead of inside
        /// it. The header carries no producer, product or version, and the 2.2/2.3 extras are not
        /// copied.
        /// </summary>
        private OutputMessages.KursplanungAktualisieren Send_10(out Object InputMessage, out Object OriginalOutputMessage)
        {

            var v_client = (KursplanungAktualisierenService10.KursplanungAktualisierenClient)this.Client;


            // nurSynchron and nurValidieren are copied with their Specified flags, as in 2.x.
            var v_requestData = new KursplanungAktualisierenService10.KursplanungAktualisierenInputMessage()
            {
                transaktionssteuerung = new KursplanungAktualisierenService10.Transaktionssteuerung()
                {
                    benutzer = this.Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = this.Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = this.Transaktionssteuerung.Mandant,
                    nurSynchron = this.Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = this.Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = this.Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = this.Transaktionssteuerung.nurValidierenFieldSpecified
                },
                kursplanung = new KursplanungAktualisierenService10.KursplanungDaten(),
                kursplanungKennung = this.kurs.kennung
            };

            // kursdaten is created after the initializer and filled field by field, so it must
            // exist before the kursort and traeger assignments below.
            v_requestData.kursplanung.kursdaten = new KursplanungAktualisierenService10.Kursdaten()
            {
                kursart = this.kursplanung.allgemein.kursart,
                zusatzangabe = this.kursplanung.allgemein.zusatzangabe
            };

            // In 1.0 kursort belongs to kursdaten, although the input keeps it under verlauf.
            if (this.kursplanung.verlauf.kursort != null)
            {
                v_requestData.kursplanung.kursdaten.kursort = new KursplanungAktualisierenService10.KursortIdentifikation()
                {
                    kennung = this.kursplanung.verlauf.kursort.kennung
                };
            }

            // Only 1.0 accepts a missing traeger: null leaves kursdaten.traeger unset, whereas the
            // 2.x builders read traeger.kennung directly.
            if (this.kursplanung.allgemein.traeger != null)
            {
                v_requestData.kursplanung.kursdaten.traeger = new KursplanungAktualisierenService10.KurstraegerIdentifikation()
                {
                    kennung = this.kursplanung.allgemein.traeger.kennung
                };
            }

            v_requestData.kursplanung.kursdaten.maximaleAnzahlTN = this.kursplanung.verlauf.maximaleAnzahlTN;

            // Sections map one to one into modulplanung; as in the other builders, the list must
            // be non-null.
            v_requestData.kursplanung.kursdaten.modulplanung = this.kursplanung.verlauf.abschnittPlanung.Select(x => new KursplanungAktualisierenService10.ModulplanungDaten()
            {
                beginn = x.beginn,
                ende = x.ende,
                kursabschnitt = x.kursabschnitt
            }).ToArray();

            if (this.kursplanung.verlauf.teilnehmer != null)
            {
                // Participants are attached to kursplanung, not to kursdaten.
                v_requestData.kursplanung.teilnehmer = this.kursplanung.verlauf.teilnehmer.Select(x => new KursplanungAktualisierenService10.TeilnehmerIdentifikation()
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum,
                }).ToArray();
            }

            if (this.kursplanung.verlauf.unterbrechungen != null)
            {
                v_requestData.kursplanung.kursdaten.unterbrechungen = this.kursplanung.verlauf.unterbrechungen.Select(x => new KursplanungAktualisierenService10.Kursunterbrechung()
                {
                    bis = x.bis,
                    von = x.von,
                    grund = x.grund
                }).ToArray();
            }

            v_requestData.kursplanung.kursdaten.unterbrechungInSchulferien = this.kursplanung.verlauf.unterbrechungInSchulferien;
            v_requestData.kursplanung.kursdaten.unterbrechungInSchulferienSpecified = this.kursplanung.verlauf.unterbrechungInSchulferienSpecified;

            if (this.kursplanung.verlauf.unterrichtszeiten != null)
            {
                v_requestData.kursplanung.kursdaten.unterrichtszeiten = this.kursplanung.verlauf.unterrichtszeiten.Select(x => new KursplanungAktualisierenService10.Unterrichtszeit()
                {
                    bis = x.bis,
                    pauseBis = x.pauseBis,
                    von = x.von,
                    pauseVon = x.pauseVon,
                    stundenzahl = x.stundenzahl,
                    wochentag = x.wochentag
                }).ToArray();
            }

            // Made visible before the call and cleared by Send on failure.
            InputMessage = v_requestData;


            var v_response = v_client.kursplanungAktualisieren(v_requestData);

            var v_respData = new OutputMessages.KursplanungAktualisieren();

            OriginalOutputMessage = v_response;

            // Same mapping of transaction id and messages as in the 2.x builders.
            if (v_response.transaktionsdaten != null)
            {
                v_respData.transaktionsdaten = new OutputMessages.Transaktionsdaten()
                {
                    kennung = v_response.transaktionsdaten.kennung
                };

                if (v_response.transaktionsdaten.meldung != null)
                {
                    v_respData.transaktionsdaten.meldung = v_response.transaktionsdaten.meldung.Select(x => new OutputMessages.Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz,
                    }).ToArray();
                }
            }


            return v_respData;
        }
    }
}
