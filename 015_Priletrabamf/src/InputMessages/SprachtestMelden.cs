/*
 * Builds a language test report from the settable properties, sends it through a version-specific
 * service client and maps the reply into a shared output message. Callers fill the six properties
 * and then call Send. Send picks Send_10 or Send_20 from the two-part version string. Each of
 * those copies the properties into its version's proxy types and calls testereignisMelden on the
 * cast Client. It returns the mapped result, and hands out the raw request and response through
 * out parameters. Any exception along the way ends in the catch of Send, which sets the result and
 * both out values to null.
 */
#pragma warning disable 1591

namespace Priletra.bamf.InputMessages
{
    using System;
    using System.Linq;
    using Priletra.bamf.Data;
    
    /// <summary>
    /// The properties are plain holders that validate nothing when set, so missing required values
    /// only show up inside Send, as an exception during mapping.
    /// </summary>
    [Priletra.bamf.MessageDescription("Sprachtest melden", BamfDatentypen.Sprachtest)]
    public class SprachtestMelden : Priletra.bamf.InputMessages.InputMessageBase
    {
        /// <summary>
        /// These backing fields keep the report until Send reads them. Each send builds fresh proxy
        /// objects from them, so one instance can be changed and sent again.
        /// </summary>
        private Priletra.bamf.Data.KursträgerIdentifikation traegerField;
        
        private Priletra.bamf.Data.SprachtestIdentifikation testField;
        
        private System.DateTime testdatumField;
        
        private Priletra.bamf.Data.TeilnehmerIdentifikation teilnehmerField;
        
        private Priletra.bamf.Data.Personendaten teilnehmerdatenField;
        
        private string ausweisnummerField;

        /// <summary>
        /// Returns a fixed relative path with a trailing slash; the value does not change with the
        /// selected version.
        /// </summary>
        public override string EndpointAddress
        {
            get
            {
                return "SprachtestMelden/";
            }
        }

        public SprachtestMelden() : 
                base()
        {
        }

        /// <summary>
        /// Passes the environment flag and credentials unchanged to the base constructor.
        /// </summary>
        public SprachtestMelden(bool UseTestEnvironment, string Username, string Password) : 
                base(UseTestEnvironment, Username, Password)
        {
        }

        /// <summary>
        /// The Order values 1 to 6 fix the element sequence when the XmlSerializer writes this
        /// object, so moving the property declarations does not change the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Priletra.bamf.Data.KursträgerIdentifikation traeger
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
        public Priletra.bamf.Data.SprachtestIdentifikation test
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
        /// DataType date makes the XmlSerializer write only the calendar date, so any time of day
        /// stored in testdatum is dropped from the serialized element.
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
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
        /// Dispatches on the string from Version.Version.ToString(2) and guarantees that both out
        /// values are assigned on every path, including failure.
        /// </summary>
        public override OutputMessages.OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                //Verbindungsaufbau anstoßen
                switch (Version.Version.ToString(2))
                {
                    // Only the exact strings 1.0 and 2.0 are handled. Any other value throws, and
                    // that exception lands in the catch below like a failure from the send
                    // methods.
                    case "1.0":
                        return Send_10(out InputMessage, out OriginalOutputMessage);
                    case "2.0":
                        return Send_20(out InputMessage, out OriginalOutputMessage);
                    default:
                        throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
                }                
            }
            catch (Exception ex)
            {
                // Every exception passes through here: an unsupported version, a failed cast of
                // Client, a null property dereferenced during mapping, or an error from the
                // service call. If the helper returns instead of rethrowing, the caller gets null
                // for the result and both out values and must check for that.
                Helper.HandleWebRequestException(ex);
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        /// <summary>
        /// Maps the properties onto the 2.0 proxy types, calls the service and converts its
        /// transaction data back into the shared output type.
        /// </summary>
        private OutputMessages.SprachtestMelden Send_20(out object InputMessage, out object OriginalOutputMessage)
        {
            //SEHR IMPORTANT!!! AB HIER VERSION BAM_20 !!!!!
            var client = (SprachtestMeldenService20.SprachtestMeldenClient)Client;
            // Unlike the 1.0 control block, this one also carries producer, product and product
            // version from StaticData. The paired Specified flags are copied next to nurSynchron
            // and nurValidieren. teilnehmer must be set, because its members are read without a
            // null check.
            var InMessage = new SprachtestMeldenService20.TestereignisInputMessage()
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
                ausweisnummer = ausweisnummer,
                teilnehmer = new SprachtestMeldenService20.TeilnehmerIdentifikation()
                {
                    aktenzeichen = teilnehmer.Aktenzeichen,
                    geburtsdatum = teilnehmer.Geburtsdatum
                }
            };
            // In this version teilnehmerdaten is optional. When it is null, the request carries no
            // person data at all.
            if (teilnehmerdaten != null)
            {
                InMessage.teilnehmerdaten = new SprachtestMeldenService20.Personendaten()
                {
                    familienname = teilnehmerdaten.familienname,
                    vorname = teilnehmerdaten.vorname,
                    geburtsdatum = teilnehmerdaten.geburtsdatum,
                    geburtsort = teilnehmerdaten.geburtsort,
                    geschlecht = teilnehmerdaten.geschlecht
                };
                // Each nested address and its state are copied only when present, so a missing
                // postal address leaves postadresse unset instead of empty.
                if (teilnehmerdaten.postadresse != null)
                {
                    InMessage.teilnehmerdaten.postadresse = new SprachtestMeldenService20.Adresse()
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
                        InMessage.teilnehmerdaten.postadresse.staat = new SprachtestMeldenService20.Staat()
                        {
                            code = teilnehmerdaten.postadresse.staat.code
                        };
                    }
                }
                if (teilnehmerdaten.staatsangehoerigkeit != null)
                {
                    // Builds a new array with one Staat per source entry, keeping the order. An
                    // empty list gives an empty array, while a null entry inside the list would
                    // throw on x.code.
                    InMessage.teilnehmerdaten.staatsangehoerigkeit = teilnehmerdaten.staatsangehoerigkeit.Select(x => new SprachtestMeldenService20.Staat()
                    {
                        code = x.code
                    }).ToArray();
                }
                if (teilnehmerdaten.wohnadresse != null)
                {
                    InMessage.teilnehmerdaten.wohnadresse = new SprachtestMeldenService20.Adresse()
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
                        InMessage.teilnehmerdaten.wohnadresse.staat = new SprachtestMeldenService20.Staat()
                        {
                            code = teilnehmerdaten.wohnadresse.staat.code
                        };
                    }
                }
            }
            // test and traeger are dereferenced directly, so both must be non-null before Send is
            // called.
            InMessage.test = new SprachtestMeldenService20.SprachtestIdentifikation() { auftragsnummer = test.auftragsnummer, bogennummer = test.bogennummer };
            InMessage.testdatum = testdatum;
            InMessage.traeger = new SprachtestMeldenService20.KurstraegerIdentifikation { kennung = traeger.kennung };
            // The request is handed out before the call. If the call throws, the catch in Send
            // overwrites it with null.
            InputMessage = InMessage;
            var OutMessage = client.testereignisMelden(InMessage);
            var result = new OutputMessages.SprachtestMelden();
            OriginalOutputMessage = OutMessage;
            // If the reply has no transaktionsdaten, result.transaktionsdaten is left untouched.
            if (OutMessage.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = OutMessage.transaktionsdaten.kennung
                };
                // Without meldung in the reply, the messages stay unset rather than becoming an
                // empty array.
                if (OutMessage.transaktionsdaten.meldung != null)
                {
                    // Copies the four fields of each message into a new array in reply order.
                    result.transaktionsdaten.meldung = OutMessage.transaktionsdaten.meldung.Select(x => new Meldung()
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
        /// Does the same mapping as Send_20 against the 1.0 proxy types, with two differences. The
        /// control block has no producer fields. The person data is required: teilnehmerdaten is
        /// read in the initializer with no null check, so a null value throws and Send returns
        /// null.
        /// </summary>
        private OutputMessages.SprachtestMelden Send_10(out object InputMessage, out object OriginalOutputMessage)
        {
            // If Client does not hold the 1.0 proxy, this cast throws InvalidCastException, which
            // Send catches.
            var client = (SprachtestMeldenService10.SprachtestMeldenClient)Client;
            var InMessage = new SprachtestMeldenService10.TestereignisInputMessage()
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
                ausweisnummer = ausweisnummer,
                teilnehmer = new SprachtestMeldenService10.TeilnehmerIdentifikation()
                {
                    aktenzeichen = teilnehmer.Aktenzeichen,
                    geburtsdatum = teilnehmer.Geburtsdatum
                },
                teilnehmerdaten = new SprachtestMeldenService10.Personendaten()
                {
                    familienname = teilnehmerdaten.familienname,
                    vorname = teilnehmerdaten.vorname,
                    geburtsdatum = teilnehmerdaten.geburtsdatum,
                    geburtsort = teilnehmerdaten.geburtsort,
                    geschlecht = teilnehmerdaten.geschlecht
                }
            };
            // The optional parts of the person data follow the same copy-only-when-present rule as
            // in Send_20.
            if (teilnehmerdaten.postadresse != null)
            {
                InMessage.teilnehmerdaten.postadresse = new SprachtestMeldenService10.Adresse()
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
                    InMessage.teilnehmerdaten.postadresse.staat = new SprachtestMeldenService10.Staat()
                    {
                        code = teilnehmerdaten.postadresse.staat.code
                    };
                }
            }
            if (teilnehmerdaten.staatsangehoerigkeit != null)
            {
                // Copies the nationality list element by element in the same order; an empty list
                // stays empty.
                InMessage.teilnehmerdaten.staatsangehoerigkeit = teilnehmerdaten.staatsangehoerigkeit.Select(x => new SprachtestMeldenService10.Staat()
                {
                    code = x.code
                }).ToArray();
            }
            if (teilnehmerdaten.wohnadresse != null)
            {
                InMessage.teilnehmerdaten.wohnadresse = new SprachtestMeldenService10.Adresse()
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
                    InMessage.teilnehmerdaten.wohnadresse.staat = new SprachtestMeldenService10.Staat()
                    {
                        code = teilnehmerdaten.wohnadresse.staat.code
                    };
                }
            }
            InMessage.test = new SprachtestMeldenService10.SprachtestIdentifikation() { auftragsnummer = test.auftragsnummer, bogennummer = test.bogennummer };
            InMessage.testdatum = testdatum;
            InMessage.traeger = new SprachtestMeldenService10.KurstraegerIdentifikation { kennung = traeger.kennung };
            InputMessage = InMessage;
            // Response mapping below matches Send_20; only the source proxy type differs.
            var OutMessage = client.testereignisMelden(InMessage);
            var result = new OutputMessages.SprachtestMelden();
            OriginalOutputMessage = OutMessage;
            if (OutMessage.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = OutMessage.transaktionsdaten.kennung
                };
                if (OutMessage.transaktionsdaten.meldung != null)
                {
                    result.transaktionsdaten.meldung = OutMessage.transaktionsdaten.meldung.Select(x => new Meldung()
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


    }
}
