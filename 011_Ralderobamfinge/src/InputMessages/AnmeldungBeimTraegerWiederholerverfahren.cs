/*
 * Sends participant, personal and registration data to a remote service in one of three contract
 * versions and maps the reply back into the library's output message. Send reads the version that
 * the base constructor picked and dispatches to Send_10, Send_20 or Send_23. Each of those casts
 * the shared Client to that version's client type, copies transaction control, registration,
 * identification and personal data into the version's own request types, calls teilnehmerAnmelden
 * and converts the reply. An exception anywhere on that path, including a missing required member,
 * is routed through Send's catch block.
 */
using System;
using System.Linq;
using Raldero.bamf.inge.OutputMessages;
using System.Xml.Serialization;

namespace Raldero.bamf.inge.InputMessages
{
    [MessageDescription("Anmeldung beim Träger im Wiederholerverfahren", BamfDatentypen.AnmeldungWiederholverfahren)]
    public class AnmeldungBeimTrägerWiederholerverfahren : InputMessageBase
    {
        /// <summary>
        /// Relative path segment that CreateClient in the base class places between the address
        /// prefix and the two-part version plus "?WSDL"; with version 2.3 the request goes to the
        /// prefix followed by "AnmeldungBeimTraegerWiederholerverfahren/2.3?WSDL".
        /// </summary>
        public override string EndpointAddress => "AnmeldungBeimTraegerWiederholerverfahren/";

        private Data.TeilnehmerIdentifikation teilnehmerField;

        private Data.Personendaten teilnehmerdatenField;

        private TrägeranmeldungWiederholerverfahren anmeldedatenField;

        /// <summary>
        /// XmlSerializer can create instances through this constructor, but it skips
        /// DetermineVersion and CreateClient, so Version and Client stay null and Send on such an
        /// instance throws inside its try block.
        /// </summary>
        public AnmeldungBeimTrägerWiederholerverfahren()
        {
        }

        /// <param name="UseTestEnvironment">Determines whether to use the test address prefix.</param>
        /// <param name="Username">The sender's ID that has been assigned to you as a user name.</param>
        /// <param name="Password">The sender's password for InGe.</param>
        public AnmeldungBeimTrägerWiederholerverfahren(bool UseTestEnvironment, string Username, string Password) : base(
            UseTestEnvironment, Username, Password)
        {
        }

        /// <summary>
        /// Order values 1 to 3 follow the Order 0 of Transaktionssteuerung in the base class, so
        /// XmlSerializer writes transaction control first, then teilnehmer, teilnehmerdaten and
        /// anmeldedaten.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public Data.TeilnehmerIdentifikation teilnehmer
        {
            get { return teilnehmerField; }
            set { teilnehmerField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public Data.Personendaten teilnehmerdaten
        {
            get { return teilnehmerdatenField; }
            set { teilnehmerdatenField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public TrägeranmeldungWiederholerverfahren anmeldedaten
        {
            get { return anmeldedatenField; }
            set { anmeldedatenField = value; }
        }

        /// <summary>
        /// The out parameters return the versioned request and the raw service reply next to the
        /// mapped result. Every exception, including an unknown version or a null required member,
        /// goes to Helper.HandleWebRequestException; if that call returns, both out values are null
        /// and the method returns null, so callers must check the result for null.
        /// </summary>
        public override OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                // ToString(2) keeps only two version components, so a version such as 2.3 selects
                // the "2.3" case and any further component is ignored.
                switch (Version.Version.ToString(2))
                {
                    case "1.0":
                        return Send_10(out InputMessage, out OriginalOutputMessage);
                    case "2.0":
                        return Send_20(out InputMessage, out OriginalOutputMessage);
                    case "2.3":
                        return Send_23(out InputMessage, out OriginalOutputMessage);
                    default:
                        // Thrown inside the try block, so this too is handled by the catch below
                        // rather than propagating directly from the switch.
                        throw new Exception($"Version {Version.Version.ToString(2)} is not implemented.");
                }
            }
            catch (Exception ex)
            {
                Helper.HandleWebRequestException(ex);
                // C# requires both out parameters to be assigned on every normal exit, so they are
                // reset here even if a Send_xx call had already set InputMessage before failing.
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        /// <summary>
        /// Maps to the 1.0 contract, whose transaction control has no hersteller, produkt or
        /// version fields. Requires anmeldedaten with a traeger, teilnehmer and teilnehmerdaten to
        /// be set; a null one throws NullReferenceException, which is caught only when this runs
        /// through Send, so calling it directly lets the exception escape.
        /// </summary>
        public OutputMessages.AnmeldungBeimTrägerWiederholerverfahren Send_10(out object InputMessage,
            out object OriginalOutputMessage)
        {
            // Client was created by the base class as an instance of Version.ClientDataType; this
            // cast assumes that type is the 1.0 client and throws InvalidCastException if the
            // selected history entry names another type.
            var client =
                (AnmeldungBeimTraegerWiederholerverfahrenService10.AnmeldungBeimTraegerWiederholerverfahrenClient)
                Client;
            // The nurSynchron and nurValidieren flags are copied together with their Specified
            // companions, following the XmlSerializer Specified convention, so the elements are
            // written only when the caller marked them as set; nested objects such as traeger are
            // rebuilt because each service version has its own types.
            var inputMessage = new AnmeldungBeimTraegerWiederholerverfahrenService10.AnmeldungBeimTraegerWiederholerverfahrenInputMessage
            {
                transaktionssteuerung = new AnmeldungBeimTraegerWiederholerverfahrenService10.Transaktionssteuerung
                {
                    benutzer = Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = Transaktionssteuerung.Mandant,
                    nurSynchron = Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified
                },
                anmeldedaten = new AnmeldungBeimTraegerWiederholerverfahrenService10.TraegeranmeldungWiederholerverfahren
                {
                    anmeldedatum = anmeldedaten.anmeldedatum,
                    traeger = new AnmeldungBeimTraegerWiederholerverfahrenService10.KurstraegerIdentifikation
                    {
                        kennung = anmeldedaten.traeger.kennung
                    }
                },
                teilnehmer = new AnmeldungBeimTraegerWiederholerverfahrenService10.TeilnehmerIdentifikation
                {
                    aktenzeichen = teilnehmer.Aktenzeichen, geburtsdatum = teilnehmer.Geburtsdatum
                },
                teilnehmerdaten = new AnmeldungBeimTraegerWiederholerverfahrenService10.Personendaten
                {
                    familienname = teilnehmerdaten.familienname,
                    vorname = teilnehmerdaten.vorname,
                    geburtsdatum = teilnehmerdaten.geburtsdatum,
                    geburtsort = teilnehmerdaten.geburtsort,
                    geschlecht = teilnehmerdaten.geschlecht
                }
            };
            // Addresses are optional: a null postadresse stays null in the request; when present
            // its eight fields are copied and staat is added only if set, so an address without a
            // country does not throw.
            if (teilnehmerdaten.postadresse != null)
            {
                inputMessage.teilnehmerdaten.postadresse = new AnmeldungBeimTraegerWiederholerverfahrenService10.Adresse
                {
                    adresszusatz = teilnehmerdaten.postadresse.adresszusatz,
                    bundesland = teilnehmerdaten.postadresse.bundesland,
                    careOf = teilnehmerdaten.postadresse.careOf,
                    hausnummer = teilnehmerdaten.postadresse.hausnummer,
                    ort = teilnehmerdaten.postadresse.ort,
                    plz = teilnehmerdaten.postadresse.plz,
                    postfach = teilnehmerdaten.postadresse.postfach,
                    strasse = teilnehmerdaten.postadresse.strasse
                };
                if (teilnehmerdaten.postadresse.staat != null)
                {
                    inputMessage.teilnehmerdaten.postadresse.staat =
                        new AnmeldungBeimTraegerWiederholerverfahrenService10.Staat
                        {
                            code = teilnehmerdaten.postadresse.staat.code
                        };
                }
            }

            // Select keeps the order and length of the nationality list, so an empty array maps to
            // an empty array while null leaves the request field null.
            if (teilnehmerdaten.staatsangehoerigkeit != null)
            {
                inputMessage.teilnehmerdaten.staatsangehoerigkeit = teilnehmerdaten.staatsangehoerigkeit
                    .Select(x => new AnmeldungBeimTraegerWiederholerverfahrenService10.Staat
                    {
                        code = x.code
                    })
                    .ToArray();
            }

            // Same handling as postadresse, applied to wohnadresse, including the separate null
            // check for its staat.
            if (teilnehmerdaten.wohnadresse != null)
            {
                inputMessage.teilnehmerdaten.wohnadresse = new AnmeldungBeimTraegerWiederholerverfahrenService10.Adresse
                {
                    adresszusatz = teilnehmerdaten.wohnadresse.adresszusatz,
                    bundesland = teilnehmerdaten.wohnadresse.bundesland,
                    careOf = teilnehmerdaten.wohnadresse.careOf,
                    hausnummer = teilnehmerdaten.wohnadresse.hausnummer,
                    ort = teilnehmerdaten.wohnadresse.ort,
                    plz = teilnehmerdaten.wohnadresse.plz,
                    postfach = teilnehmerdaten.wohnadresse.postfach,
                    strasse = teilnehmerdaten.wohnadresse.strasse
                };
                if (teilnehmerdaten.wohnadresse.staat != null)
                {
                    inputMessage.teilnehmerdaten.wohnadresse.staat =
                        new AnmeldungBeimTraegerWiederholerverfahrenService10.Staat
                        {
                            code = teilnehmerdaten.wohnadresse.staat.code
                        };
                }
            }

            // Assigned before the remote call because the request is complete at this point and
            // the out parameter must be set before a normal return.
            InputMessage = inputMessage;
            // Synchronous service call; faults and communication errors surface as exceptions,
            // which Send passes to Helper.HandleWebRequestException.
            var originalOutputMessage = client.teilnehmerAnmelden(inputMessage);
            var outputMessage = new OutputMessages.AnmeldungBeimTrägerWiederholerverfahren();
            OriginalOutputMessage = originalOutputMessage;
            // Copied without a check, so a reply lacking this value passes on whatever the reply
            // holds instead of raising an error.
            outputMessage.bamfAktenzeichen = originalOutputMessage.bamfAktenzeichen;
            // transaktionsdaten and its meldung array are each optional; when absent they stay
            // null in the result instead of becoming empty objects.
            if (originalOutputMessage.transaktionsdaten != null)
            {
                outputMessage.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = originalOutputMessage.transaktionsdaten.kennung
                };
                if (originalOutputMessage.transaktionsdaten.meldung != null)
                {
                    // Each service message becomes a Meldung with kennung, beschreibung, meldung
                    // and sequenz copied, keeping the reply's order and count.
                    outputMessage.transaktionsdaten.meldung = originalOutputMessage.transaktionsdaten.meldung
                        .Select(x => new Meldung { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz })
                        .ToArray();
                }
            }

            return outputMessage;
        }

        /// <summary>
        /// Same mapping as Send_10 against the 2.0 contract, except that transaction control also
        /// carries hersteller, produkt and version taken from StaticData.
        /// </summary>
        public OutputMessages.AnmeldungBeimTrägerWiederholerverfahren Send_20(out object InputMessage,
            out object OriginalOutputMessage)
        {
            // Requires Version.ClientDataType to be the 2.0 client type, otherwise the cast throws
            // InvalidCastException.
            var client =
                (AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenClient)
                Client;
            // The Service20 request types are separate from the Service10 ones, so every nested
            // object is built again from this message's data.
            var inputMessage = new AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenInputMessage
            {
                transaktionssteuerung = new AnmeldungBeimTraegerWiederholerverfahrenService20.Transaktionssteuerung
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
                anmeldedaten = new AnmeldungBeimTraegerWiederholerverfahrenService20.TraegeranmeldungWiederholerverfahren
                {
                    anmeldedatum = anmeldedaten.anmeldedatum,
                    traeger = new AnmeldungBeimTraegerWiederholerverfahrenService20.KurstraegerIdentifikation
                    {
                        kennung = anmeldedaten.traeger.kennung
                    }
                },
                teilnehmer = new AnmeldungBeimTraegerWiederholerverfahrenService20.TeilnehmerIdentifikation
                {
                    aktenzeichen = teilnehmer.Aktenzeichen, geburtsdatum = teilnehmer.Geburtsdatum
                },
                teilnehmerdaten = new AnmeldungBeimTraegerWiederholerverfahrenService20.Personendaten
                {
                    familienname = teilnehmerdaten.familienname,
                    vorname = teilnehmerdaten.vorname,
                    geburtsdatum = teilnehmerdaten.geburtsdatum,
                    geburtsort = teilnehmerdaten.geburtsort,
                    geschlecht = teilnehmerdaten.geschlecht
                }
            };
            // Optional address handling is the same as in Send_10: null stays null and staat is
            // copied only when present.
            if (teilnehmerdaten.postadresse != null)
            {
                inputMessage.teilnehmerdaten.postadresse = new AnmeldungBeimTraegerWiederholerverfahrenService20.Adresse
                {
                    adresszusatz = teilnehmerdaten.postadresse.adresszusatz,
                    bundesland = teilnehmerdaten.postadresse.bundesland,
                    careOf = teilnehmerdaten.postadresse.careOf,
                    hausnummer = teilnehmerdaten.postadresse.hausnummer,
                    ort = teilnehmerdaten.postadresse.ort,
                    plz = teilnehmerdaten.postadresse.plz,
                    postfach = teilnehmerdaten.postadresse.postfach,
                    strasse = teilnehmerdaten.postadresse.strasse
                };
                if (teilnehmerdaten.postadresse.staat != null)
                {
                    inputMessage.teilnehmerdaten.postadresse.staat =
                        new AnmeldungBeimTraegerWiederholerverfahrenService20.Staat
                        {
                            code = teilnehmerdaten.postadresse.staat.code
                        };
                }
            }

            // Nationalities map element by element; null stays null.
            if (teilnehmerdaten.staatsangehoerigkeit != null)
            {
                inputMessage.teilnehmerdaten.staatsangehoerigkeit = teilnehmerdaten.staatsangehoerigkeit
                    .Select(x => new AnmeldungBeimTraegerWiederholerverfahrenService20.Staat
                    {
                        code = x.code
                    })
                    .ToArray();
            }

            if (teilnehmerdaten.wohnadresse != null)
            {
                inputMessage.teilnehmerdaten.wohnadresse =
                    new AnmeldungBeimTraegerWiederholerverfahrenService20.Adresse
                    {
                        adresszusatz = teilnehmerdaten.wohnadresse.adresszusatz,
                        bundesland = teilnehmerdaten.wohnadresse.bundesland,
                        careOf = teilnehmerdaten.wohnadresse.careOf,
                        hausnummer = teilnehmerdaten.wohnadresse.hausnummer,
                        ort = teilnehmerdaten.wohnadresse.ort,
                        plz = teilnehmerdaten.wohnadresse.plz,
                        postfach = teilnehmerdaten.wohnadresse.postfach,
                        strasse = teilnehmerdaten.wohnadresse.strasse
                    };
                if (teilnehmerdaten.wohnadresse.staat != null)
                {
                    inputMessage.teilnehmerdaten.wohnadresse.staat =
                        new AnmeldungBeimTraegerWiederholerverfahrenService20.Staat
                        {
                            code = teilnehmerdaten.wohnadresse.staat.code
                        };
                }
            }

            // Request complete; it is exposed through the out parameter before the service is
            // called.
            InputMessage = inputMessage;
            var originalOutputMessage = client.teilnehmerAnmelden(inputMessage);
            var outputMessage = new OutputMessages.AnmeldungBeimTrägerWiederholerverfahren();
            OriginalOutputMessage = originalOutputMessage;
            // The reply is reduced to the shared output message, so the result type is the same
            // for all three versions.
            outputMessage.bamfAktenzeichen = originalOutputMessage.bamfAktenzeichen;
            // Optional transaction data and messages are mapped exactly as in Send_10.
            if (originalOutputMessage.transaktionsdaten != null)
            {
                outputMessage.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = originalOutputMessage.transaktionsdaten.kennung
                };
                if (originalOutputMessage.transaktionsdaten.meldung != null)
                {
                    outputMessage.transaktionsdaten.meldung = originalOutputMessage.transaktionsdaten.meldung
                        .Select(x => new Meldung { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz })
                        .ToArray();
                }
            }

            return outputMessage;
        }

        /// <summary>
        /// Adds the 2.3 registration fields: angabeKiBe and angabeEinschraenkung are copied with
        /// their Specified flags, and the teilnahmeEinschraenkung list is mapped only when present.
        /// </summary>
        public OutputMessages.AnmeldungBeimTrägerWiederholerverfahren Send_23(out object InputMessage,
            out object OriginalOutputMessage)
        {
            var client =
                (AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerverfahrenClient)
                Client;
            // The ?. operator makes a null teilnahmeEinschraenkung produce a null array instead of
            // throwing, while anmeldedaten and its traeger must still be non-null; each
            // restriction copies wochentag and zeitlicheEinschraenkung in input order.
            var inputMessage = new AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerverfahrenInputMessage
            {
                transaktionssteuerung = new AnmeldungBeimTraegerWiederholerverfahrenService23.Transaktionssteuerung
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
                anmeldedaten = new AnmeldungBeimTraegerWiederholerverfahrenService23.TraegeranmeldungWiederholerverfahren
                {
                    anmeldedatum = this.anmeldedaten.anmeldedatum,
                    traeger = new AnmeldungBeimTraegerWiederholerverfahrenService23.KurstraegerIdentifikation
                    {
                        kennung = this.anmeldedaten.traeger.kennung
                    },
                    angabeKiBe = this.anmeldedaten.angabeKiBe,
                    angabeKiBeSpecified = this.anmeldedaten.angabeKiBeSpecified,
                    angabeEinschraenkung = this.anmeldedaten.angabeEinschraenkung,
                    angabeEinschraenkungSpecified = this.anmeldedaten.angabeEinschraenkungSpecified,
                    teilnahmeEinschraenkung =
                        this.anmeldedaten.teilnahmeEinschraenkung?.Select(x =>
                            new AnmeldungBeimTraegerWiederholerverfahrenService23.TeilnahmeEinschraenkung
                            {
                                wochentag = x.wochentag, zeitlicheEinschraenkung = x.zeitlicheEinschraenkung
                            }).ToArray()
                },
                teilnehmer = new AnmeldungBeimTraegerWiederholerverfahrenService23.TeilnehmerIdentifikation
                {
                    aktenzeichen = teilnehmer.Aktenzeichen, geburtsdatum = teilnehmer.Geburtsdatum
                },
                teilnehmerdaten = new AnmeldungBeimTraegerWiederholerverfahrenService23.Personendaten
                {
                    familienname = teilnehmerdaten.familienname,
                    vorname = teilnehmerdaten.vorname,
                    geburtsdatum = teilnehmerdaten.geburtsdatum,
                    geburtsort = teilnehmerdaten.geburtsort,
                    geschlecht = teilnehmerdaten.geschlecht
                }
            };
            // Postal address mapping against the 2.3 types, with the same null checks as the other
            // versions.
            if (teilnehmerdaten.postadresse != null)
            {
                inputMessage.teilnehmerdaten.postadresse = new AnmeldungBeimTraegerWiederholerverfahrenService23.Adresse
                {
                    adresszusatz = teilnehmerdaten.postadresse.adresszusatz,
                    bundesland = teilnehmerdaten.postadresse.bundesland,
                    careOf = teilnehmerdaten.postadresse.careOf,
                    hausnummer = teilnehmerdaten.postadresse.hausnummer,
                    ort = teilnehmerdaten.postadresse.ort,
                    plz = teilnehmerdaten.postadresse.plz,
                    postfach = teilnehmerdaten.postadresse.postfach,
                    strasse = teilnehmerdaten.postadresse.strasse
                };
                if (teilnehmerdaten.postadresse.staat != null)
                {
                    inputMessage.teilnehmerdaten.postadresse.staat =
                        new AnmeldungBeimTraegerWiederholerverfahrenService23.Staat
                        {
                            code = teilnehmerdaten.postadresse.staat.code
                        };
                }
            }

            // Nationality list mapped to the 2.3 Staat type; null stays null.
            if (teilnehmerdaten.staatsangehoerigkeit != null)
            {
                inputMessage.teilnehmerdaten.staatsangehoerigkeit = teilnehmerdaten.staatsangehoerigkeit
                    .Select(x => new AnmeldungBeimTraegerWiederholerverfahrenService23.Staat
                    {
                        code = x.code
                    })
                    .ToArray();
            }

            // Residential address handled like postadresse, including the separate staat check.
            if (teilnehmerdaten.wohnadresse != null)
            {
                inputMessage.teilnehmerdaten.wohnadresse =
                    new AnmeldungBeimTraegerWiederholerverfahrenService23.Adresse
                    {
                        adresszusatz = teilnehmerdaten.wohnadresse.adresszusatz,
                        bundesland = teilnehmerdaten.wohnadresse.bundesland,
                        careOf = teilnehmerdaten.wohnadresse.careOf,
                        hausnummer = teilnehmerdaten.wohnadresse.hausnummer,
                        ort = teilnehmerdaten.wohnadresse.ort,
                        plz = teilnehmerdaten.wohnadresse.plz,
                        postfach = teilnehmerdaten.wohnadresse.postfach,
                        strasse = teilnehmerdaten.wohnadresse.strasse
                    };
                if (teilnehmerdaten.wohnadresse.staat != null)
                {
                    inputMessage.teilnehmerdaten.wohnadresse.staat =
                        new AnmeldungBeimTraegerWiederholerverfahrenService23.Staat
                        {
                            code = teilnehmerdaten.wohnadresse.staat.code
                        };
                }
            }

            // From here on the steps match Send_10 and Send_20, apart from the 2.3 reply type.
            InputMessage = inputMessage;
            var originalOutputMessage = client.teilnehmerAnmelden(inputMessage);
            var outputMessage = new OutputMessages.AnmeldungBeimTrägerWiederholerverfahren();
            OriginalOutputMessage = originalOutputMessage;
            outputMessage.bamfAktenzeichen = originalOutputMessage.bamfAktenzeichen;
            // Optional transaction data and messages stay null in the result when the reply has
            // none.
            if (originalOutputMessage.transaktionsdaten != null)
            {
                outputMessage.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = originalOutputMessage.transaktionsdaten.kennung
                };
                if (originalOutputMessage.transaktionsdaten.meldung != null)
                {
                    outputMessage.transaktionsdaten.meldung = originalOutputMessage.transaktionsdaten.meldung
                        .Select(x => new Meldung { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz })
                        .ToArray();
                }
            }

            // Returned even when the reply carries only messages, so callers read
            // transaktionsdaten to see what the service reported.
            return outputMessage;
        }
    }
}
