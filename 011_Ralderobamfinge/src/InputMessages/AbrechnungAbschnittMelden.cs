/*
 * Sends the billing-relevant data for one course section to a web service and returns the reply in
 * this library's own output type. Send checks the configured version and hands off to Send_23 only
 * for "2.3". Send_23 copies the three serialized properties and the inherited transaction-control
 * settings into the generated service request types. It then calls the service through the
 * inherited Client and maps the reply's transaction id and messages back. Any exception, including
 * an unsupported version, goes to Helper.HandleWebRequestException, and Send then returns null
 * with both out values null.
 */
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.OutputMessages;
using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Raldero.bamf.inge.InputMessages
{
    [MessageDescription("Abrechnung Kursabschnitt melden", BamfDatentypen.AbrechnungAbschnittMelden)]
    public class AbrechnungAbschnittMelden : InputMessageBase
    {
        private Data.KursabschnittIdentifikation kursabschnittField;
        
        private Data.KursabschnittAktualisierung kursabschnittAktualisierungField;
        
        private Data.AbrechnungsrelevanteKursabschnittsdaten abrechnungsrelevanteKursabschnittsdatenField;

        // Endpoint-Bestandteile
        public override string EndpointAddress => "AbrechnungAbschnittMelden/";

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor, so removing this one would break
        /// XML serialization of the message.
        /// </summary>
        public AbrechnungAbschnittMelden()
        { }

        /// <summary>
        /// Passes the environment choice and credentials straight to the base class; this class
        /// stores none of them.
        /// </summary>
        public AbrechnungAbschnittMelden(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password)
        { }
        
        /// <summary>
        /// The Order values 1 to 3 fix the serialized element sequence: section identification,
        /// then section update, then billing data.
        /// </summary>
        [XmlElement(Order = 1)]
        public Data.KursabschnittIdentifikation kursabschnitt
        {
            get
            {
                return this.kursabschnittField;
            }
            set
            {
                this.kursabschnittField = value;
            }
        }
        
        [XmlElement(Order = 2)]
        public Data.KursabschnittAktualisierung kursabschnittAktualisierung
        {
            get
            {
                return this.kursabschnittAktualisierungField;
            }
            set
            {
                this.kursabschnittAktualisierungField = value;
            }
        }
        
        [XmlElement(Order = 3)]
        public Data.AbrechnungsrelevanteKursabschnittsdaten abrechnungsrelevanteKursabschnittsdaten
        {
            get
            {
                return this.abrechnungsrelevanteKursabschnittsdatenField;
            }
            set
            {
                this.abrechnungsrelevanteKursabschnittsdatenField = value;
            }
        }

        /// <summary>
        /// Both out values carry the request that was built and the raw service reply, so callers
        /// can inspect exactly what was exchanged next to the mapped result.
        /// </summary>
        public override OutputMessages.OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                // ToString(2) keeps only major and minor, so a configured 2.3.5 also compares
                // equal to "2.3" and takes this branch.
                if (Version.Version.ToString(2) == "2.3")
                {
                    return Send_23(out InputMessage, out OriginalOutputMessage);
                }
                else
                {
                    // This is thrown inside the try, so an unsupported version is handled by the
                    // catch below like any other failure.
                    throw new Exception("Version " + this.Version.Version.ToString(2) + " is not implemented.");
                }
            }
            catch (Exception ex)
            {
                // C# requires both out parameters to be assigned on this path; if the handler
                // returns normally, the caller gets null and cannot tell which step failed.
                Helper.HandleWebRequestException(ex);
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        /// <summary>
        /// Returns a new output object even when the service reply holds no transaction data; only
        /// an exception makes Send return null.
        /// </summary>
        private OutputMessages.AbrechnungAbschnittMelden Send_23(out object InputMessage, out object OriginalOutputMessage)
        {
            // The inherited Client must be the 2.3 client type; any other type throws
            // InvalidCastException here, which ends in Send's catch.
            var client = (AbrechnungAbschnittMeldenService23.AbrechnungAbschnittMeldenClient)Client;

            // The Specified flags follow the XmlSerializer convention: an optional value-type
            // element is written only when its flag is true. Manufacturer, product and version
            // come from StaticData, not from the instance. If Transaktionssteuerung is null, a
            // NullReferenceException is thrown here.
            var inputmessage = new AbrechnungAbschnittMeldenService23.AbrechnungsrelevanteKursdatenUebermittelnInputMessage()
            {
                transaktionssteuerung = new AbrechnungAbschnittMeldenService23.Transaktionssteuerung()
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
                    version = StaticData.ProductVersion,
                }
            };


            // kursabschnitt and its kurs are not null-checked, so leaving either unset makes Send
            // return null. The optional parts below are null-checked only at their top level.
            // Nested values such as kursort, each participant's identifikation and each kursort
            // change's kursort are dereferenced directly.
            inputmessage.kursabschnitt = new AbrechnungAbschnittMeldenService23.KursabschnittIdentifikation()
            {
                beginn = this.kursabschnitt.beginn,
                kurs = new AbrechnungAbschnittMeldenService23.KursIdentifikation()
                {
                    kennung = this.kursabschnitt.kurs.kennung,
                },
            };

            // abrechnungsrelevanteKursabschnittsdaten (nicht required)
            inputmessage.abrechnungsrelevanteKursabschnittsdaten = (abrechnungsrelevanteKursabschnittsdaten == null) ? null : new AbrechnungAbschnittMeldenService23.AbrechnungsrelevanteKursabschnittsdaten()
            { 
                anzahlKurstageProWoche = abrechnungsrelevanteKursabschnittsdaten.anzahlKurstageProWoche,
                anzahlUETeamteaching = abrechnungsrelevanteKursabschnittsdaten.anzahlUETeamteaching,
                anzahlUETeamteachingPraxisphase = abrechnungsrelevanteKursabschnittsdaten.anzahlUETeamteachingPraxisphase,
                anzahlUETeamteachingPraxisphaseSpecified = abrechnungsrelevanteKursabschnittsdaten.anzahlUETeamteachingPraxisphaseSpecified,
                anzahlUETeamteachingSpecified = abrechnungsrelevanteKursabschnittsdaten.anzahlUETeamteachingSpecified,
                iban = abrechnungsrelevanteKursabschnittsdaten.iban,
                vergabeErstattungssatz = abrechnungsrelevanteKursabschnittsdaten.vergabeErstattungssatz,
                vergabeErstattungssatzSpecified = abrechnungsrelevanteKursabschnittsdaten.vergabeErstattungssatzSpecified,

                // Sonderausgaben (nicht required)
                sonderausgaben = (abrechnungsrelevanteKursabschnittsdaten.sonderausgaben == null) ? null : abrechnungsrelevanteKursabschnittsdaten.sonderausgaben.Select(x => new AbrechnungAbschnittMeldenService23.Sonderausgaben()
                {
                    art = x.art,
                    begruendung = x.begruendung,
                    betrag = x.betrag,
                    betragSpecified = x.betragSpecified
                }).ToArray(),

                // Teilnehmerdaten (nicht required)
                teilnehmende = (abrechnungsrelevanteKursabschnittsdaten.teilnehmende == null) ? null : abrechnungsrelevanteKursabschnittsdaten.teilnehmende.Select(x => new AbrechnungAbschnittMeldenService23.AbrechnungsrelevanteTNDaten()
                {
                    anwesenheitErsterTag = x.anwesenheitErsterTag,
                    anzahlTagePraesentOderEntschuldigt = x.anzahlTagePraesentOderEntschuldigt,
                    anzahlTagePraesentOderEntschuldigtSpecified = x.anzahlTagePraesentOderEntschuldigtSpecified,
                    anzahlUEEntschuldigtFehlend = x.anzahlUEEntschuldigtFehlend,
                    anzahlUEEntschuldigtFehlendSpecified = x.anzahlUEEntschuldigtFehlendSpecified,
                    anzahlUEFehlendParagraph14Absatz4 = x.anzahlUEFehlendParagraph14Absatz4,
                    anzahlUEFehlendParagraph14Absatz4Specified = x.anzahlUEFehlendParagraph14Absatz4Specified,
                    anzahlUEUnentschuldigtFehlend = x.anzahlUEUnentschuldigtFehlend,
                    anzahlUEUnentschuldigtFehlendSpecified = x.anzahlUEUnentschuldigtFehlendSpecified,
                    datumAbschlusstestOrientierungskurs = x.datumAbschlusstestOrientierungskurs,
                    datumAbschlusstestOrientierungskursSpecified = x.datumAbschlusstestOrientierungskursSpecified,
                    datumAbschlusstestSprache = x.datumAbschlusstestSprache,
                    datumAbschlusstestSpracheSpecified = x.datumAbschlusstestSpracheSpecified,
                    datumEinstufungstest = x.datumEinstufungstest,
                    datumEinstufungstestSpecified = x.datumEinstufungstestSpecified,
                    identifikation = new AbrechnungAbschnittMeldenService23.TeilnehmerIdentifikation()
                    {
                        aktenzeichen = x.identifikation.Aktenzeichen,
                        geburtsdatum = x.identifikation.Geburtsdatum,
                    }
                }).ToArray()
            };

            // kursabschnittAktualisierung (nicht required)
            inputmessage.kursabschnittAktualisierung = kursabschnittAktualisierung == null ? null : new AbrechnungAbschnittMeldenService23.KursabschnittAktualisierung()
            {
                angabeKursform = kursabschnittAktualisierung.angabeKursform,
                kursabschnitt = kursabschnittAktualisierung.kursabschnitt,
                kursabschnittEnde = kursabschnittAktualisierung.kursabschnittEnde,
                kursort = new AbrechnungAbschnittMeldenService23.KursortIdentifikation()
                {
                    kennung = kursabschnittAktualisierung.kursort.kennung
                },
                kursortAenderung = kursabschnittAktualisierung.kursortAenderung == null ? null : kursabschnittAktualisierung.kursortAenderung.Select(x => new AbrechnungAbschnittMeldenService23.KursortAenderung()
                {
                    gueltigAb = x.gueltigAb,
                    kursort = new AbrechnungAbschnittMeldenService23.KursortIdentifikation()
                    {
                        kennung = x.kursort.kennung
                    }
                }).ToArray()
            };


            // The request is handed out before the service call, but if the call throws, Send's
            // catch overwrites it with null.
            InputMessage = inputmessage;

            // Datensatz übergeben (Webmethode wird aufgerufen)
            var ausgabedaten = client.abrechnungAbschnittMelden(inputmessage);
            // The mapped result starts empty and is filled only from whatever parts of the reply
            // exist.
            var ausgabedatenAktuell = new OutputMessages.AbrechnungAbschnittMelden();
            // The untouched service reply is passed out so callers can read fields that the
            // mapping below drops.
            OriginalOutputMessage = ausgabedaten;

            // The null-conditional operator covers a null reply as well as a reply without
            // transaction data. Either way the result keeps a null transaktionsdaten instead of
            // throwing.
            if (ausgabedaten?.transaktionsdaten != null)
            {
                ausgabedatenAktuell.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = ausgabedaten.transaktionsdaten.kennung,
                };

                // Without messages the mapped meldung stays null, not an empty array, so callers
                // must check for null.
                if (ausgabedaten.transaktionsdaten.meldung != null)
                {
                    // Each message is copied field by field in the reply's order. For example, two
                    // service messages give a two-element array in the same sequence.
                    ausgabedatenAktuell.transaktionsdaten.meldung = ausgabedaten.transaktionsdaten.meldung.Select(x => new Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz,
                    }).ToArray();
                }
            }

            // The result carries only the transaction id and the messages taken from the reply.
            return ausgabedatenAktuell;
        }
    }
}
