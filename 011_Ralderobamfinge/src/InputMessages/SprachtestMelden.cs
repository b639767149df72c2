/*
 * Reports a language test event to a web service: the public properties are the XML-serialized
 * request data, and Send turns them into the request type of the chosen service version. Send
 * reads the message's version, reduced to "major.minor", and hands off to Send_10 or Send_20. Each
 * of those copies the data into that version's client types, calls testereignisMelden on the
 * client held by the base class, and maps the reply's transaction data into an
 * OutputMessages.SprachtestMelden. Any exception along the way, unknown versions included, ends in
 * Send's catch block, which makes both out values and the result null.
 */
namespace Raldero.bamf.inge.InputMessages
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;
    using Raldero.bamf.inge.Data;
    
    
    [MessageDescription("Sprachtest melden", BamfDatentypen.Sprachtest)]
    public class SprachtestMelden : InputMessageBase
    {
        /// <summary>
        /// Backing fields for the six serialized properties below; the Send methods read them only
        /// through those properties.
        /// </summary>
        private KursträgerIdentifikation traegerField;
        
        private SprachtestIdentifikation testField;
        
        /// <summary>
        /// A DateTime struct, so if it is never set it holds DateTime.MinValue rather than null and
        /// is still sent.
        /// </summary>
        private System.DateTime testdatumField;
        
        private TeilnehmerIdentifikation teilnehmerField;
        
        private Personendaten teilnehmerdatenField;

        private string ausweisnummerField;

        #region Properties

        /// <summary>
        /// Relative path for this message type, presumably combined by the base class with the
        /// service's base address.
        /// </summary>
        public override string EndpointAddress
        {
            get { return "SprachtestMelden/"; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild the message from XML.
        /// </summary>
        public SprachtestMelden()
        {
        }

        /// <summary>
        /// Passes the environment choice and credentials to the base class; this class keeps none
        /// of them itself.
        /// </summary>
        public SprachtestMelden(bool UseTestEnvironment, string Username, string Password) 
            : base(UseTestEnvironment, Username, Password) { }

        #endregion
        
        /// <summary>
        /// The Order values 1 to 6 fix the element sequence in the serialized XML, so they have to
        /// stay unique and in this order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursträgerIdentifikation traeger
        {
            get
            {
                return this.traegerField;
            }
            set
            {
                this.traegerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public SprachtestIdentifikation test
        {
            get
            {
                return this.testField;
            }
            set
            {
                this.testField = value;
            }
        }
        
        /// <summary>
        /// DataType "date" makes XmlSerializer write only the calendar date in yyyy-MM-dd form, so
        /// any time of day in the value is dropped.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=3)]
        public System.DateTime testdatum
        {
            get
            {
                return this.testdatumField;
            }
            set
            {
                this.testdatumField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public TeilnehmerIdentifikation teilnehmer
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

        /// <summary>
        /// The only property that Send_20 checks for null and may leave out; Send_10 reads it
        /// unconditionally.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Personendaten teilnehmerdaten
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string ausweisnummer
        {
            get
            {
                return this.ausweisnummerField;
            }
            set
            {
                this.ausweisnummerField = value;
            }
        }

        /// <summary>
        /// Chooses the protocol version and turns every failure into a null result with null out
        /// values after the helper has handled the exception.
        /// </summary>
        public override OutputMessages.OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                // Version.ToString(2) keeps only major and minor, so 2.0.3 becomes "2.0" and goes
                // to Send_20, while 1.1 matches no case and throws.
                switch (this.Version.Version.ToString(2))
                {
                    case "1.0":
                        return Send_10(out InputMessage, out OriginalOutputMessage);
                    case "2.0":
                        return Send_20(out InputMessage, out OriginalOutputMessage);
                    default:
                        // Thrown inside the try, so an unsupported version is handled just like a
                        // failed web request.
                        throw new Exception("Version " + this.Version.Version.ToString(2) + " is not implemented.");
                }
            }
            catch (Exception ex)
            {
                // Whatever the helper does, if it returns, the code below runs and overwrites
                // anything Send_10 or Send_20 had already written to the out parameters.
                Helper.HandleWebRequestException(ex);

                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        /// <summary>
        /// Builds the version 2.0 request, sends it and maps the reply. teilnehmer, test and
        /// traeger must be set: they are dereferenced without checks, and a null one throws
        /// NullReferenceException, which Send catches.
        /// </summary>
        private OutputMessages.SprachtestMelden Send_20(out object InputMessage, out object OriginalOutputMessage)
        {
            // The cast throws InvalidCastException if the base class created a client of another
            // version; Send catches that too.
            var client = (SprachtestMeldenService20.SprachtestMeldenClient)this.Client;

            // Besides the caller's transaction control values, version 2.0 also sends producer,
            // product and product version from StaticData, which Send_10 does not.
            var message = new SprachtestMeldenService20.TestereignisInputMessage
            {
                transaktionssteuerung = new SprachtestMeldenService20.Transaktionssteuerung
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
                ausweisnummer = this.ausweisnummer,
                teilnehmer = new SprachtestMeldenService20.TeilnehmerIdentifikation
                {
                    aktenzeichen = this.teilnehmer.Aktenzeichen,
                    geburtsdatum = this.teilnehmer.Geburtsdatum
                }
            };

            // Person data is optional here, and each nested part (addresses, their state,
            // citizenships) is copied only when present, so missing parts stay null in the
            // request.
            if (this.teilnehmerdaten != null)
            {
                message.teilnehmerdaten = new SprachtestMeldenService20.Personendaten
                {
                    familienname = this.teilnehmerdaten.familienname,
                    vorname = this.teilnehmerdaten.vorname,
                    geburtsdatum = this.teilnehmerdaten.geburtsdatum,
                    geburtsort = this.teilnehmerdaten.geburtsort,
                    geschlecht = this.teilnehmerdaten.geschlecht
                };

                if (this.teilnehmerdaten.postadresse != null)
                {
                    message.teilnehmerdaten.postadresse = new SprachtestMeldenService20.Adresse()
                    {
                        adresszusatz = this.teilnehmerdaten.postadresse.adresszusatz,
                        bundesland = this.teilnehmerdaten.postadresse.bundesland,
                        careOf = this.teilnehmerdaten.postadresse.careOf,
                        hausnummer = this.teilnehmerdaten.postadresse.hausnummer,
                        ort = this.teilnehmerdaten.postadresse.ort,
                        plz = this.teilnehmerdaten.postadresse.plz,
                        postfach = this.teilnehmerdaten.postadresse.postfach,
                        strasse = this.teilnehmerdaten.postadresse.strasse
                    };

                    // The address's state is copied as a separate nested object holding only its
                    // code.
                    if (this.teilnehmerdaten.postadresse.staat != null)
                    {
                        message.teilnehmerdaten.postadresse.staat = new SprachtestMeldenService20.Staat()
                        {
                            code = this.teilnehmerdaten.postadresse.staat.code
                        };
                    }
                }

                if (this.teilnehmerdaten.staatsangehoerigkeit != null)
                {
                    // Each citizenship is mapped to a new Staat holding only its code; an empty
                    // array gives an empty array, but a null element would throw.
                    message.teilnehmerdaten.staatsangehoerigkeit = this.teilnehmerdaten.staatsangehoerigkeit.Select(x =>
                        new SprachtestMeldenService20.Staat() { code = x.code }).ToArray();
                }

                if (this.teilnehmerdaten.wohnadresse != null)
                {
                    message.teilnehmerdaten.wohnadresse = new SprachtestMeldenService20.Adresse()
                    {
                        adresszusatz = this.teilnehmerdaten.wohnadresse.adresszusatz,
                        bundesland = this.teilnehmerdaten.wohnadresse.bundesland,
                        careOf = this.teilnehmerdaten.wohnadresse.careOf,
                        hausnummer = this.teilnehmerdaten.wohnadresse.hausnummer,
                        ort = this.teilnehmerdaten.wohnadresse.ort,
                        plz = this.teilnehmerdaten.wohnadresse.plz,
                        postfach = this.teilnehmerdaten.wohnadresse.postfach,
                        strasse = this.teilnehmerdaten.wohnadresse.strasse
                    };

                    if (this.teilnehmerdaten.wohnadresse.staat != null)
                    {
                        message.teilnehmerdaten.wohnadresse.staat = new SprachtestMeldenService20.Staat()
                        {
                            code = this.teilnehmerdaten.wohnadresse.staat.code
                        };
                    }
                }
            }

            // test and traeger are set after the initializer. Only their identifying numbers are
            // copied.
            message.test = new SprachtestMeldenService20.SprachtestIdentifikation
            {
                auftragsnummer = this.test.auftragsnummer,
                bogennummer = this.test.bogennummer
            };

            message.testdatum = this.testdatum;

            message.traeger = new SprachtestMeldenService20.KurstraegerIdentifikation
            {
                kennung = this.traeger.kennung
            };

            // Hands the finished request to the caller before the service call; if the call fails,
            // Send's catch resets it to null.
            InputMessage = message;

            // Synchronous web service call; any fault or transport exception goes up to Send.
            SprachtestMeldenService20.TestereignisOutputMessage outputMessage = client.testereignisMelden(message);

            var result = new OutputMessages.SprachtestMelden();

            // Also gives the caller the raw service reply, next to the mapped result.
            OriginalOutputMessage = outputMessage;

            // With no transaction data in the reply, the result is returned with its
            // transaktionsdaten left as the constructor sets it.
            if (outputMessage.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = outputMessage.transaktionsdaten.kennung
                };

                if (outputMessage.transaktionsdaten.meldung != null)
                {
                    // Copies each message's key, description, text and sequence one by one into
                    // the library's own Meldung type, keeping their order.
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
        /// Same flow as Send_20 for version 1.0, except that person data is required and no
        /// producer fields are sent.
        /// </summary>
        private OutputMessages.SprachtestMelden Send_10(out object InputMessage, out object OriginalOutputMessage)
        {
            // Same cast rule as in Send_20, against the version 1.0 client type.
            var client = (SprachtestMeldenService10.SprachtestMeldenClient)this.Client;

            // Version 1.0's transaction control has no producer, product or version fields, so
            // only the caller's settings are copied.
            var message = new SprachtestMeldenService10.TestereignisInputMessage
            {
                transaktionssteuerung = new SprachtestMeldenService10.Transaktionssteuerung
                {
                    benutzer = Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = Transaktionssteuerung.Mandant,
                    nurSynchron = Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified
                },
                ausweisnummer = this.ausweisnummer,
                teilnehmer = new SprachtestMeldenService10.TeilnehmerIdentifikation
                {
                    aktenzeichen = this.teilnehmer.Aktenzeichen,
                    geburtsdatum = this.teilnehmer.Geburtsdatum
                },
                teilnehmerdaten = new SprachtestMeldenService10.Personendaten
                {
                    familienname = this.teilnehmerdaten.familienname,
                    vorname = this.teilnehmerdaten.vorname,
                    geburtsdatum = this.teilnehmerdaten.geburtsdatum,
                    geburtsort = this.teilnehmerdaten.geburtsort,
                    geschlecht = this.teilnehmerdaten.geschlecht
                },
            };

            // The nested parts below are added only when present, as in Send_20, but here they are
            // not wrapped in a person-data null check.
            if (this.teilnehmerdaten.postadresse != null)
            {
                message.teilnehmerdaten.postadresse = new SprachtestMeldenService10.Adresse()
                {
                    adresszusatz = this.teilnehmerdaten.postadresse.adresszusatz,
                    bundesland = this.teilnehmerdaten.postadresse.bundesland,
                    careOf = this.teilnehmerdaten.postadresse.careOf,
                    hausnummer = this.teilnehmerdaten.postadresse.hausnummer,
                    ort = this.teilnehmerdaten.postadresse.ort,
                    plz = this.teilnehmerdaten.postadresse.plz,
                    postfach = this.teilnehmerdaten.postadresse.postfach,
                    strasse = this.teilnehmerdaten.postadresse.strasse
                };

                if (this.teilnehmerdaten.postadresse.staat != null)
                {
                    message.teilnehmerdaten.postadresse.staat = new SprachtestMeldenService10.Staat()
                    {
                        code = this.teilnehmerdaten.postadresse.staat.code
                    };
                }
            }

            if (this.teilnehmerdaten.staatsangehoerigkeit != null)
            {
                // Same per-element mapping as in Send_20: empty stays empty, and a null element
                // would throw.
                message.teilnehmerdaten.staatsangehoerigkeit = this.teilnehmerdaten.staatsangehoerigkeit.Select(x =>
                    new SprachtestMeldenService10.Staat() { code = x.code }).ToArray();
            }

            if (this.teilnehmerdaten.wohnadresse != null)
            {
                message.teilnehmerdaten.wohnadresse = new SprachtestMeldenService10.Adresse()
                {
                    adresszusatz = this.teilnehmerdaten.wohnadresse.adresszusatz,
                    bundesland = this.teilnehmerdaten.wohnadresse.bundesland,
                    careOf = this.teilnehmerdaten.wohnadresse.careOf,
                    hausnummer = this.teilnehmerdaten.wohnadresse.hausnummer,
                    ort = this.teilnehmerdaten.wohnadresse.ort,
                    plz = this.teilnehmerdaten.wohnadresse.plz,
                    postfach = this.teilnehmerdaten.wohnadresse.postfach,
                    strasse = this.teilnehmerdaten.wohnadresse.strasse
                };

                if (this.teilnehmerdaten.wohnadresse.staat != null)
                {
                    message.teilnehmerdaten.wohnadresse.staat = new SprachtestMeldenService10.Staat()
                    {
                        code = this.teilnehmerdaten.wohnadresse.staat.code
                    };
                }
            }

            // Only the test's two identifying numbers and the provider's key are copied from test
            // and traeger; both must be non-null.
            message.test = new SprachtestMeldenService10.SprachtestIdentifikation
            {
                auftragsnummer = this.test.auftragsnummer,
                bogennummer = this.test.bogennummer
            };

            message.testdatum = this.testdatum;

            message.traeger = new SprachtestMeldenService10.KurstraegerIdentifikation
            {
                kennung = this.traeger.kennung
            };

            // Set before the call, as in Send_20, so the caller's value is either the sent request
            // or null after a failure.
            InputMessage = message;

            // Sends through the version 1.0 client; exceptions are left to Send.
            SprachtestMeldenService10.TestereignisOutputMessage outputMessage = client.testereignisMelden(message);

            var result = new OutputMessages.SprachtestMelden();

            // Raw reply for the caller, returned alongside the mapped result.
            OriginalOutputMessage = outputMessage;

            // The reply mapping is the same as in Send_20: transaction key and messages, each
            // copied only when the reply contains them.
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

            // Returned typed here, and widened by Send to OutputMessageBase.
            return result;
        }
    }
}
