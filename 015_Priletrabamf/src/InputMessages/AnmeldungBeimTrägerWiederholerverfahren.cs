/*
 * Maps the caller's teilnehmer, teilnehmerdaten and anmeldedaten objects into a versioned,
 * generated SOAP request, sends it through the teilnehmerAnmelden operation, and maps the reply
 * back into OutputMessages.AnmeldungBeimTrägerWiederholerverfahren. Send reads the version that
 * the base constructor picked and hands off to Send_10, Send_20 or Send_23. Each of those casts
 * the shared Client to the generated client for its version and copies the required parts
 * unconditionally. It copies optional parts only when they are non-null, then makes the call and
 * copies bamfAktenzeichen, the transaction id and the messages into library types. Version and
 * Client are set only by the three-argument constructor, so an instance must be built with it
 * before Send is called.
 */
using Priletra.bamf.Data;
using Priletra.bamf.InputMessages;
using Priletra.bamf.OutputMessages;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Priletra.bamf.InputMessages
{
    /// <summary>
    /// Mit diesem Verfahren melden Sie eine_n mit dem abgeschlossenen Teilnahmeherkunftsland Deutschland angemeldete_n Teilnehmer_in im Wiederholerverfahren beim Kursträger an. 
    /// </summary>
    [MessageDescription("Anmeldung beim Träger im Wiederholerverfahren", BamfDatentypen.AnmeldungWiederholverfahren)]
    public class AnmeldungBeimTrägerWiederholerverfahren : InputMessageBase
    {
        /// <summary>
        /// Backing fields for the three serialized properties below, holding library types that the
        /// Send_xx methods copy from; they are null until set by the caller or by XML
        /// deserialization.
        /// </summary>
        private Priletra.bamf.Data.TeilnehmerIdentifikation teilnehmerField;

        private Priletra.bamf.Data.Personendaten teilnehmerdatenField;

        private TrägeranmeldungWiederholerverfahren anmeldedatenField;

        /// <summary>
        /// Order 1 to 3 place these elements after the base class's Transaktionssteuerung, which
        /// has Order 0, so the serialized element order is transaktionssteuerung, teilnehmer,
        /// teilnehmerdaten, anmeldedaten.
        /// </summary>
        [XmlElement(Order = 1)]
        public Priletra.bamf.Data.TeilnehmerIdentifikation teilnehmer
        {
            get
            {
                return this.teilnehmerField;
            }
            set
            {
                this.teilnehmerField = value;
            }
        }

        [XmlElement(Order = 2)]
        public Priletra.bamf.Data.Personendaten teilnehmerdaten
        {
            get
            {
                return this.teilnehmerdatenField;
            }
            set
            {
                this.teilnehmerdatenField = value;
            }
        }

        [XmlElement(Order = 3)]
        public TrägeranmeldungWiederholerverfahren anmeldedaten
        {
            get
            {
                return this.anmeldedatenField;
            }
            set
            {
                this.anmeldedatenField = value;
            }
        }
        /// <summary>
        /// Relative path that the base CreateClient puts between the environment prefix and the
        /// two-part version, followed by "?WSDL"; the trailing slash is what keeps the version as a
        /// separate path segment. The base constructor calls it, so it must not depend on instance
        /// state.
        /// </summary>
        public override string EndpointAddress
        {
            get
            {
                return "AnmeldungBeimTraegerWiederholerverfahren/";
            }
        }

        /// <summary>
        /// Parameterless constructor as required by XmlSerializer; it leaves Version and Client
        /// unset, so Send on such an instance ends in the catch block and returns null.
        /// </summary>
        public AnmeldungBeimTrägerWiederholerverfahren()
        {

        }
        /// <summary>
        /// The base constructor selects the version valid today for the chosen environment and
        /// creates the client; if no version is valid yet, its NotSupportedException leaves this
        /// constructor uncaught.
        /// </summary>
        public AnmeldungBeimTrägerWiederholerverfahren(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password)
        {

        }

        /// <summary>
        /// Dispatches on the version chosen at construction, so the generated request types, the
        /// client cast and the service call all belong to the same version. Any exception from the
        /// dispatch or from a Send_xx method is routed to Helper.HandleWebRequestException.
        /// </summary>
        public override OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                OutputMessageBase k;
                // Formats the version with two fields, so a version 2.3 yields "2.3" and selects
                // Send_23; a version whose major.minor has no case label goes to default.
                switch (Version.Version.ToString(2))
                {
                    case "1.0":
                        k = this.Send_10(out InputMessage, out OriginalOutputMessage);
                        break;
                    case "2.0":
                        k = this.Send_20(out InputMessage, out OriginalOutputMessage);
                        break;
                    case "2.3":
                        k = this.Send_23(out InputMessage, out OriginalOutputMessage);
                        break;
                    default:
                        // This exception is caught by the catch below like any other, so an
                        // unsupported version surfaces through HandleWebRequestException rather
                        // than to the caller directly.
                        throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
                }
                return k;
            }
            catch (Exception ex)
            {
                // If HandleWebRequestException returns normally, the steps below run; C# requires
                // both out parameters to be assigned before a normal return.
                Helper.HandleWebRequestException(ex);
                // Overwrites anything a Send_xx method had already put into the out parameters, so
                // after a failure the caller always gets null for the request, the raw reply and
                // the result.
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        /// <summary>
        /// Version 1.0 mapping: builds the Service10 request without product information in
        /// transaktionssteuerung and without the restriction fields that Send_23 sends.
        /// </summary>
        public OutputMessages.AnmeldungBeimTrägerWiederholerverfahren Send_10(out object InputMessage, out object OriginalOutputMessage)
        {
            // The cast only succeeds because Client was created from Version.ClientDataType, the
            // same version that routed the call here; calling Send_10 directly on an instance
            // built for another version throws InvalidCastException.
            AnmeldungBeimTraegerWiederholerverfahrenService10.AnmeldungBeimTraegerWiederholerverfahrenClient c = (AnmeldungBeimTraegerWiederholerverfahrenService10.AnmeldungBeimTraegerWiederholerverfahrenClient)Client;
            // Required parts are dereferenced without checks, so a null Transaktionssteuerung,
            // anmeldedaten, anmeldedaten.traeger, teilnehmer or teilnehmerdaten throws
            // NullReferenceException here. The *Specified flags are copied along with nurSynchron
            // and nurValidieren because XmlSerializer writes those bool elements only when their
            // flag is true.
            AnmeldungBeimTraegerWiederholerverfahrenService10.AnmeldungBeimTraegerWiederholerverfahrenInputMessage inputMessage = new AnmeldungBeimTraegerWiederholerverfahrenService10.AnmeldungBeimTraegerWiederholerverfahrenInputMessage()
            {
                transaktionssteuerung = new AnmeldungBeimTraegerWiederholerverfahrenService10.Transaktionssteuerung()
                {
                    benutzer = Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = Transaktionssteuerung.Mandant,
                    nurSynchron = Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified
                },
                anmeldedaten = new AnmeldungBeimTraegerWiederholerverfahrenService10.TraegeranmeldungWiederholerverfahren()
                {
                    anmeldedatum = anmeldedaten.anmeldedatum,
                    traeger = new AnmeldungBeimTraegerWiederholerverfahrenService10.KurstraegerIdentifikation()
                    {
                        kennung = anmeldedaten.traeger.kennung
                    }
                },
                teilnehmer = new AnmeldungBeimTraegerWiederholerverfahrenService10.TeilnehmerIdentifikation()
                {
                    aktenzeichen = teilnehmer.Aktenzeichen,
                    geburtsdatum = teilnehmer.Geburtsdatum
                },
                teilnehmerdaten = new AnmeldungBeimTraegerWiederholerverfahrenService10.Personendaten()
                {
                    familienname = teilnehmerdaten.familienname,
                    vorname = teilnehmerdaten.vorname,
                    geburtsdatum = teilnehmerdaten.geburtsdatum,
                    geburtsort = teilnehmerdaten.geburtsort,
                    geschlecht = teilnehmerdaten.geschlecht
                }
            };

            #region Optionals
            // Optional addresses are built only when present, so a null postadresse stays absent
            // from the request. The nested staat is handled in its own step because the Adresse
            // initializer cannot dereference a null staat.
            if (teilnehmerdaten.postadresse != null)
            {
                inputMessage.teilnehmerdaten.postadresse = new AnmeldungBeimTraegerWiederholerverfahrenService10.Adresse()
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
                    inputMessage.teilnehmerdaten.postadresse.staat = new AnmeldungBeimTraegerWiederholerverfahrenService10.Staat()
                    {
                        code = teilnehmerdaten.postadresse.staat.code
                    };
                }
            }
            // Each nationality is rebuilt as a generated Staat carrying only its code; an empty
            // array maps to an empty array, while a null element inside it throws.
            if (teilnehmerdaten.staatsangehoerigkeit != null)
            {
                inputMessage.teilnehmerdaten.staatsangehoerigkeit = teilnehmerdaten.staatsangehoerigkeit.Select(x => new AnmeldungBeimTraegerWiederholerverfahrenService10.Staat() { code = x.code }).ToArray();
            }
            // Same pattern as postadresse, applied to wohnadresse.
            if (teilnehmerdaten.wohnadresse != null)
            {
                inputMessage.teilnehmerdaten.wohnadresse = new AnmeldungBeimTraegerWiederholerverfahrenService10.Adresse()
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
                    inputMessage.teilnehmerdaten.wohnadresse.staat = new AnmeldungBeimTraegerWiederholerverfahrenService10.Staat()
                    {
                        code = teilnehmerdaten.wohnadresse.staat.code
                    };
                }
            }
            #endregion

            // Exposes the generated request to the caller before the call; if the call throws,
            // Send's catch replaces it with null, so callers see it only on success.
            InputMessage = inputMessage;
            // Synchronous call through the generated client; faults and transport errors propagate
            // up to Send's catch.
            AnmeldungBeimTraegerWiederholerverfahrenService10.AnmeldungbeimTraegerWiederholerverfahrenOutputMessage o = c.teilnehmerAnmelden(inputMessage);

            OutputMessages.AnmeldungBeimTrägerWiederholerverfahren outputmessage = new OutputMessages.AnmeldungBeimTrägerWiederholerverfahren();
            // The unconverted generated reply is passed out alongside the mapped result, so
            // callers can read fields that the mapping below does not copy.
            OriginalOutputMessage = o;

            // Only bamfAktenzeichen and transaktionsdaten are carried over into the library output
            // type.
            outputmessage.bamfAktenzeichen = o.bamfAktenzeichen;
            // A reply without transaktionsdaten leaves outputmessage.transaktionsdaten null rather
            // than an empty object.
            if (o.transaktionsdaten != null)
            {
                outputmessage.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = o.transaktionsdaten.kennung
                };
                // Messages are copied element by element into the library Meldung type with
                // kennung, beschreibung, meldung and sequenz; a null array stays null.
                if (o.transaktionsdaten.meldung != null)
                {
                    outputmessage.transaktionsdaten.meldung = o.transaktionsdaten.meldung.Select(x => new Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }

            return outputmessage;
        }

        /// <summary>
        /// Version 2.0 mapping: identical to Send_10 except that transaktionssteuerung also carries
        /// hersteller, produkt and version taken from StaticData.
        /// </summary>
        public OutputMessages.AnmeldungBeimTrägerWiederholerverfahren Send_20(out object InputMessage, out object OriginalOutputMessage)
        {
            // Same cast rule as in Send_10, here requiring the Service20 client.
            AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenClient c = (AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenClient)Client;
            // StaticData.Producer, Product and ProductVersion fill the three transaktionssteuerung
            // fields that only the 2.0 and 2.3 request types have.
            AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenInputMessage inputMessage = new AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenInputMessage()
            {
                transaktionssteuerung = new AnmeldungBeimTraegerWiederholerverfahrenService20.Transaktionssteuerung()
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
                anmeldedaten = new AnmeldungBeimTraegerWiederholerverfahrenService20.TraegeranmeldungWiederholerverfahren()
                {
                    anmeldedatum = anmeldedaten.anmeldedatum,
                    traeger = new AnmeldungBeimTraegerWiederholerverfahrenService20.KurstraegerIdentifikation()
                    {
                        kennung = anmeldedaten.traeger.kennung
                    }
                },
                teilnehmer = new AnmeldungBeimTraegerWiederholerverfahrenService20.TeilnehmerIdentifikation()
                {
                    aktenzeichen = teilnehmer.Aktenzeichen,
                    geburtsdatum = teilnehmer.Geburtsdatum
                },
                teilnehmerdaten = new AnmeldungBeimTraegerWiederholerverfahrenService20.Personendaten()
                {
                    familienname = teilnehmerdaten.familienname,
                    vorname = teilnehmerdaten.vorname,
                    geburtsdatum = teilnehmerdaten.geburtsdatum,
                    geburtsort = teilnehmerdaten.geburtsort,
                    geschlecht = teilnehmerdaten.geschlecht
                }
            };

            // Optional addresses, nationalities and nested staat values follow the same null rules
            // as in Send_10.
            if (teilnehmerdaten.postadresse != null)
            {
                inputMessage.teilnehmerdaten.postadresse = new AnmeldungBeimTraegerWiederholerverfahrenService20.Adresse()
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
                    inputMessage.teilnehmerdaten.postadresse.staat = new AnmeldungBeimTraegerWiederholerverfahrenService20.Staat()
                    {
                        code = teilnehmerdaten.postadresse.staat.code
                    };
                }
            }
            if (teilnehmerdaten.staatsangehoerigkeit != null)
            {
                inputMessage.teilnehmerdaten.staatsangehoerigkeit = teilnehmerdaten.staatsangehoerigkeit.Select(x => new AnmeldungBeimTraegerWiederholerverfahrenService20.Staat() { code = x.code }).ToArray();
            }
            if (teilnehmerdaten.wohnadresse != null)
            {
                inputMessage.teilnehmerdaten.wohnadresse = new AnmeldungBeimTraegerWiederholerverfahrenService20.Adresse()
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
                    inputMessage.teilnehmerdaten.wohnadresse.staat = new AnmeldungBeimTraegerWiederholerverfahrenService20.Staat()
                    {
                        code = teilnehmerdaten.wohnadresse.staat.code
                    };
                }
            }


            // Set before the call for the same reason as in Send_10.
            InputMessage = inputMessage;
            AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungbeimTraegerWiederholerverfahrenOutputMessage o = c.teilnehmerAnmelden(inputMessage);

            OutputMessages.AnmeldungBeimTrägerWiederholerverfahren outputmessage = new OutputMessages.AnmeldungBeimTrägerWiederholerverfahren();
            OriginalOutputMessage = o;
            // Reply mapping matches Send_10: bamfAktenzeichen always, transaktionsdaten and
            // meldung only when non-null.
            outputmessage.bamfAktenzeichen = o.bamfAktenzeichen;
            if (o.transaktionsdaten != null)
            {
                outputmessage.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = o.transaktionsdaten.kennung
                };
                if (o.transaktionsdaten.meldung != null)
                {
                    outputmessage.transaktionsdaten.meldung = o.transaktionsdaten.meldung.Select(x => new Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }

            return outputmessage;
        }

        /// <summary>
        /// Version 2.3 mapping: like Send_20, and additionally sends angabeKiBe,
        /// angabeEinschraenkung and the list of teilnahmeEinschraenkung entries from anmeldedaten.
        /// </summary>
        public OutputMessages.AnmeldungBeimTrägerWiederholerverfahren Send_23(out object InputMessage, out object OriginalOutputMessage)
        {
            // Same cast rule as in Send_10, here requiring the Service23 client.
            AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerverfahrenClient c = (AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerverfahrenClient)Client;
            // The Specified flags for angabeKiBe and angabeEinschraenkung decide whether those
            // values appear in the XML at all. The null-conditional Select keeps a null
            // teilnahmeEinschraenkung null and maps an empty one to an empty array, each entry
            // keeping wochentag and zeitlicheEinschraenkung.
            AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerverfahrenInputMessage inputMessage = new AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerverfahrenInputMessage()
            {
                transaktionssteuerung = new AnmeldungBeimTraegerWiederholerverfahrenService23.Transaktionssteuerung()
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
                anmeldedaten = new AnmeldungBeimTraegerWiederholerverfahrenService23.TraegeranmeldungWiederholerverfahren()
                {
                    anmeldedatum = anmeldedaten.anmeldedatum,
                    traeger = new AnmeldungBeimTraegerWiederholerverfahrenService23.KurstraegerIdentifikation()
                    {
                        kennung = anmeldedaten.traeger.kennung
                    },
                    angabeKiBe = anmeldedaten.angabeKiBe,
                    angabeKiBeSpecified = anmeldedaten.angabeKiBeSpecified,
                    angabeEinschraenkung = anmeldedaten.angabeEinschraenkung,
                    angabeEinschraenkungSpecified = anmeldedaten.angabeEinschraenkungSpecified,
                    teilnahmeEinschraenkung = anmeldedaten.teilnahmeEinschraenkung?.Select(x => new AnmeldungBeimTraegerWiederholerverfahrenService23.TeilnahmeEinschraenkung()
                    {
                        wochentag = x.wochentag,
                        zeitlicheEinschraenkung = x.zeitlicheEinschraenkung
                    }).ToArray()
                },
                teilnehmer = new AnmeldungBeimTraegerWiederholerverfahrenService23.TeilnehmerIdentifikation()
                {
                    aktenzeichen = teilnehmer.Aktenzeichen,
                    geburtsdatum = teilnehmer.Geburtsdatum
                },
                teilnehmerdaten = new AnmeldungBeimTraegerWiederholerverfahrenService23.Personendaten()
                {
                    familienname = teilnehmerdaten.familienname,
                    vorname = teilnehmerdaten.vorname,
                    geburtsdatum = teilnehmerdaten.geburtsdatum,
                    geburtsort = teilnehmerdaten.geburtsort,
                    geschlecht = teilnehmerdaten.geschlecht
                }
            };

            // Optional parts use the same null rules as in Send_10 and Send_20.
            if (teilnehmerdaten.postadresse != null)
            {
                inputMessage.teilnehmerdaten.postadresse = new AnmeldungBeimTraegerWiederholerverfahrenService23.Adresse()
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
                    inputMessage.teilnehmerdaten.postadresse.staat = new AnmeldungBeimTraegerWiederholerverfahrenService23.Staat()
                    {
                        code = teilnehmerdaten.postadresse.staat.code
                    };
                }
            }
            if (teilnehmerdaten.staatsangehoerigkeit != null)
            {
                inputMessage.teilnehmerdaten.staatsangehoerigkeit = teilnehmerdaten.staatsangehoerigkeit.Select(x => new AnmeldungBeimTraegerWiederholerverfahrenService23.Staat() { code = x.code }).ToArray();
            }
            if (teilnehmerdaten.wohnadresse != null)
            {
                inputMessage.teilnehmerdaten.wohnadresse = new AnmeldungBeimTraegerWiederholerverfahrenService23.Adresse()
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
                    inputMessage.teilnehmerdaten.wohnadresse.staat = new AnmeldungBeimTraegerWiederholerverfahrenService23.Staat()
                    {
                        code = teilnehmerdaten.wohnadresse.staat.code
                    };
                }
            }

            // Set before the call for the same reason as in Send_10.
            InputMessage = inputMessage;
            AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungbeimTraegerWiederholerverfahrenOutputMessage o = c.teilnehmerAnmelden(inputMessage);

            OutputMessages.AnmeldungBeimTrägerWiederholerverfahren outputmessage = new OutputMessages.AnmeldungBeimTrägerWiederholerverfahren();
            OriginalOutputMessage = o;
            // Reply mapping matches the other two versions.
            outputmessage.bamfAktenzeichen = o.bamfAktenzeichen;
            if (o.transaktionsdaten != null)
            {
                outputmessage.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = o.transaktionsdaten.kennung
                };
                if (o.transaktionsdaten.meldung != null)
                {
                    outputmessage.transaktionsdaten.meldung = o.transaktionsdaten.meldung.Select(x => new Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }

            return outputmessage;
        }
    }
}
