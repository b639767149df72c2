/*
 * Sends a KursplanungStornieren request through a service client and converts the reply into the
 * shared output message type. Send chooses an implementation from the major.minor part of the
 * configured version. Versions 1.0 and 2.0 each have their own generated request types, so Send_10
 * and Send_20 put the same two properties, kurs and grundStornierung, into differently shaped
 * messages. Both copy the control fields from the inherited Transaktionssteuerung, call the
 * service once, and map only transaktionsdaten and its meldung list back. Any exception, including
 * an unsupported version, ends in Send's catch, which passes it to
 * Helper.HandleWebRequestException and returns null with both out values null.
 */
using priletra.life.Types;
using Priletra.bamf.Data;
using Priletra.bamf.OutputMessages;
using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using Meldung = Priletra.bamf.OutputMessages.Meldung;
using OutputMessageBase = Priletra.bamf.OutputMessages.OutputMessageBase;
using Transaktionsdaten = Priletra.bamf.OutputMessages.Transaktionsdaten;

namespace Priletra.bamf.InputMessages
{
    /// <summary>
    /// kurs must be set before Send, because both paths read kurs.kennung without a null check. A
    /// null kurs therefore ends as a null result from Send.
    /// </summary>
    [MessageDescription("Kursplanung stornieren", BamfDatentypen.KursplanStornieren)]
    public class KursplanungStornieren : InputMessageBase
    {
        /// <summary>
        /// KursplanungStornieren
        /// Storniert die Kursplanung
        /// </summary>
        public KursplanungStornieren() : base() {; }
        /// <summary>
        /// KursplanungStornieren
        /// Storniert die Kursplanung
        /// </summary>
        /// <param name="UseTestEnvironment"></param>
        public KursplanungStornieren(Boolean UseTestEnvironment, String Username, String Password) : base(UseTestEnvironment, Username, Password) {; }

        #region Properties

        /// <summary>
        /// Order makes kurs the first element when this object is XML-serialized, ahead of
        /// grundStornierung.
        /// </summary>
        [XmlElement(Order = 1)]
        public Priletra.bamf.Data.KursIdentifikation kurs { get; set; }
        /// <summary>
        /// Copied unchanged into both request versions, with no check here for null or empty text.
        /// </summary>
        [XmlElement(Order = 2)]
        public string grundStornierung { get; set; }

        #endregion

        /// <summary>
        /// Relative path segment given to the base class; the trailing slash is part of the value.
        /// </summary>
        public override string EndpointAddress { get { return "KursplanungStornieren/"; } }

        /// <summary>
        /// Send-Method
        /// </summary>
        /// <returns></returns>
        public override OutputMessageBase Send(out Object InputMessage, out Object OriginalOutputMessage)
        {
            // This catch covers the version switch and the whole send path. A failed client cast,
            // a null reference while mapping, or a failing service call all end in the same null
            // result.
            try
            {
                // ToString(2) keeps only major and minor, so version 2.0.5 selects "2.0" and
                // version 1.1 falls to default.
                switch (Version.Version.ToString(2))
                {
                    case "1.0":
                        return Send_10(out InputMessage, out OriginalOutputMessage);
                    case "2.0":
                        return Send_20(out InputMessage, out OriginalOutputMessage);
                    default:
                        // Caught by the catch below like any other failure, so an unsupported
                        // version also gives a null return and null out values.
                        throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");

                }
            }
            catch (Exception ex)
            {
                // Out parameters must be assigned before this normal return. Both are therefore
                // set to null, even if the failed path had already filled InputMessage.
                Helper.HandleWebRequestException(ex);
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        /// <summary>
        /// Version 2.0 path. It adds producer, product and version from StaticData to the control
        /// block and wraps the course key in the service's own KursIdentifikation object.
        /// </summary>
        private OutputMessages.KursplanungStornieren Send_20(out Object InputMessage, out Object OriginalOutputMessage)
        {
            var client = (Priletra.bamf.KursplanungStornierenService20.KursplanungStornierenClient)Client;
            var message = new Priletra.bamf.KursplanungStornierenService20.KursplanungStornierenInputMessage()
            {
                transaktionssteuerung = new Priletra.bamf.KursplanungStornierenService20.Transaktionssteuerung()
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
                kurs = new Priletra.bamf.KursplanungStornierenService20.KursIdentifikation()
                {
                    kennung = kurs.kennung,
                },
                grundStornierung = grundStornierung
            };
            // Set before the call so that, on success, the caller gets the exact request that was
            // sent.
            InputMessage = message;
            var result = client.kursplanungStornieren(message);
            var output = new OutputMessages.KursplanungStornieren();
            OriginalOutputMessage = result;

            // Only transaktionsdaten is mapped. When the reply has none, output.transaktionsdaten
            // is not assigned here.
            if (result.transaktionsdaten != null)
            {
                output.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = result.transaktionsdaten.kennung,
                };
                if (result.transaktionsdaten.meldung != null)
                {
                    // Each service meldung becomes a new shared Meldung with the same four fields,
                    // in the same order. A null list stays unset, and an empty list becomes an
                    // empty array.
                    output.transaktionsdaten.meldung = result.transaktionsdaten.meldung.Select(x => new Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }
            return output;
        }

        /// <summary>
        /// Version 1.0 path. Its control block has no producer fields, and the course key is sent
        /// directly as kursplanungKennung rather than inside a nested object. The reply is mapped
        /// exactly as in Send_20.
        /// </summary>
        private OutputMessages.KursplanungStornieren Send_10(out Object InputMessage, out Object OriginalOutputMessage)
        {
            var client = (Priletra.bamf.KursplanungStornierenService10.KursplanungStornierenClient)Client;
            var message = new Priletra.bamf.KursplanungStornierenService10.KursplanungStornierenInputMessage()
            {
                transaktionssteuerung = new Priletra.bamf.KursplanungStornierenService10.Transaktionssteuerung()
                {
                    benutzer = Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = Transaktionssteuerung.Mandant,
                    nurSynchron = Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified
                },
                kursplanungKennung = kurs.kennung,
                grundStornierung = grundStornierung
            };
            InputMessage = message;
            var result = client.kursplanungStornieren(message);
            var output = new OutputMessages.KursplanungStornieren();
            OriginalOutputMessage = result;

            if (result.transaktionsdaten != null)
            {
                output.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = result.transaktionsdaten.kennung,
                };
                if (result.transaktionsdaten.meldung != null)
                {
                    output.transaktionsdaten.meldung = result.transaktionsdaten.meldung.Select(x => new Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }
            return output;
        }
    }
}
