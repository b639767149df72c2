/*
 * Cancels a course planning through a versioned service. Send picks Send_10 or Send_20 from the
 * configured version. Each of those builds that version's request from kurs, grundStornierung and
 * the shared transaction-control settings, calls the service client and copies the reply's
 * transaction data into a new output message. The built request and the raw reply are also handed
 * back through out parameters. Any exception, including an unsupported version, goes to
 * Helper.HandleWebRequestException and ends in a null result with both out values null.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using Raldero.bamf.inge.Data;

namespace Raldero.bamf.inge.InputMessages
{
    [MessageDescription("Kursplanung stornieren", BamfDatentypen.KursplanStornieren)]
    public class KursplanungStornieren : InputMessageBase
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances when
        /// deserializing.
        /// </summary>
        public KursplanungStornieren(){}
        
        public KursplanungStornieren(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password){}
        
        public override string EndpointAddress => "KursplanungStornieren/";

        /// <summary>
        /// Order fixes the XmlSerializer element sequence, so kurs is written before
        /// grundStornierung.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public KursIdentifikation kurs { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 2)]
        public string grundStornierung { get; set; }

        private OutputMessages.KursplanungStornieren Send_20(out object InputMessage, out object OriginalOutputMessage)
        {
            // The cast assumes Client was created for the 2.0 contract; any other client type
            // throws InvalidCastException, which the catch in Send turns into a null result.
            var client = (KursplanungStornierenService20.KursplanungStornierenClient) Client;

            // The 2.0 request adds producer, product and product version from StaticData and wraps
            // the course key in its own identification object; a null kurs throws here, before any
            // call is made.
            var _input = new KursplanungStornierenService20.KursplanungStornierenInputMessage
            {
                transaktionssteuerung = new KursplanungStornierenService20.Transaktionssteuerung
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
                kurs = new KursplanungStornierenService20.KursIdentifikation
                {
                    kennung = kurs.kennung
                },
                grundStornierung = grundStornierung
            };

            // The request is exposed through the out parameter before the call, so the caller can
            // see exactly what was sent.
            InputMessage = _input;
            
            var _output = client.kursplanungStornieren(_input);

            var mes = new OutputMessages.KursplanungStornieren();
            OriginalOutputMessage = _output;
            
            // Transaction data is copied only when the reply contains it; otherwise
            // mes.transaktionsdaten is left as the new output message sets it.
            if (_output.transaktionsdaten != null)
            {
                mes.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = _output.transaktionsdaten.kennung
                };
    
                if (_output.transaktionsdaten.meldung != null)
                {
                    // Each reply entry becomes a Meldung carrying key, description, text and
                    // sequence in the same order, so three entries give an array of three.
                    mes.transaktionsdaten.meldung = _output.transaktionsdaten.meldung.Select(x => new Meldung()
                    {
                        kennung         = x.kennung,
                        beschreibung    = x.beschreibung,
                        meldung         = x.meldung,
                        sequenz         = x.sequenz,
                    }).ToArray();
                }
            }
            return mes;
        }
        
        private OutputMessages.KursplanungStornieren Send_10(out object InputMessage, out object OriginalOutputMessage)
        {
            var client = (KursplanungStornierenService10.KursplanungStornierenClient) Client;

            // The 1.0 request has no producer fields and sends the course key flat as
            // kursplanungKennung rather than as a nested identification object.
            var _input = new KursplanungStornierenService10.KursplanungStornierenInputMessage
            {
                transaktionssteuerung = new KursplanungStornierenService10.Transaktionssteuerung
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

            InputMessage = _input;
            
            var _output = client.kursplanungStornieren(_input);

            var mes = new OutputMessages.KursplanungStornieren();
            OriginalOutputMessage = _output;
            
            if (_output.transaktionsdaten != null)
            {
                mes.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = _output.transaktionsdaten.kennung
                };
    
                if (_output.transaktionsdaten.meldung != null)
                {
                    mes.transaktionsdaten.meldung = _output.transaktionsdaten.meldung.Select(x => new Meldung()
                    {
                        kennung         = x.kennung,
                        beschreibung    = x.beschreibung,
                        meldung         = x.meldung,
                        sequenz         = x.sequenz,
                    }).ToArray();
                }
            }
            return mes;
        }

        public override OutputMessages.OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                // The version is formatted with two components, so a value such as "2.0" selects
                // Send_20 and anything else, for example "1.1", reaches default.
                switch (Version.Version.ToString(2))
                {
                    case "1.0":
                        return Send_10(out InputMessage, out OriginalOutputMessage);
                    case "2.0":
                        return Send_20(out InputMessage, out OriginalOutputMessage);
                    default:
                        // The throw is inside the try, so an unsupported version is handled by the
                        // catch below like a failed call rather than escaping to the caller.
                        throw new Exception($"Version {Version.Version.ToString(2)} is not implemented.");
                }
            }
            catch (Exception e)
            {
                Helper.HandleWebRequestException(e);
                // Out parameters must be assigned on every path, and the failure may occur before
                // Send_10 or Send_20 set them; both are reset to null, overwriting any request
                // already exposed.
                InputMessage          = null;
                OriginalOutputMessage = null;
                return null;
            }
        }
    }
}
