/*
 * Sends course-location changes for one course to the service and maps the reply into local output
 * types. Send picks an implementation by service version. Any exception inside it, including an
 * unsupported version, is rethrown as BamfConnectionException. Send_20 copies the transaction
 * control, the course identifier and each change into the generated service input message, then
 * calls the service. It then copies back the transaction identifier and its messages, and hands
 * out the raw sent and received messages through out parameters.
 */
using System;
using System.Linq;
using System.Xml;
using Priletra.bamf.InputMessages;
using Priletra.bamf.OutputMessages;
using System.ServiceModel.Security;
using System.ComponentModel.DataAnnotations;
using Priletra.bamf.KursortAenderungenMeldenService20;
using System.ServiceModel;

namespace Priletra.bamf
{
    /// <summary>
    /// MessageDescriptionAttribute.GetAttribute reads this name and data type from the class.
    /// </summary>
    [MessageDescription("Kursortänderungen melden", BamfDatentypen.Kursortänderung)]
    public class KursortAenderungenMelden : InputMessageBase
    {
        public override string EndpointAddress => "KursortAenderungenMelden/";
        public KursortAenderungenMelden()
        {
        }

        public KursortAenderungenMelden(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password)
        {
        }

        private Data.KursIdentifikation kursField;
        private Data.KursortÄnderung[] kursortAenderungenField;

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

        [System.Xml.Serialization.XmlElementAttribute("kursortAenderungen", Order = 2)]
        public Data.KursortÄnderung[] kursortAenderungen
        {
            get
            {
                return this.kursortAenderungenField;
            }
            set
            {
                this.kursortAenderungenField = value;
            }
        }

        public override OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                // ToString(2) yields only the major and minor parts, so any 2.0.x version maps to
                // the 2.0 implementation.
                switch (Version.Version.ToString(2))
                {
                    case "2.0":
                        return Send_20(out InputMessage, out OriginalOutputMessage);
                    default:
                        throw new Exception($"Version {Version.Version.ToString(2)} is not implemented.");
                }
            }
            catch (Exception ex)
            {
                // HandleWebRequestException always throws, so the assignments and return below
                // never run. The compiler still needs them for the out parameters.
                Helper.HandleWebRequestException(ex);
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        private Priletra.bamf.OutputMessages.KursortAenderungenMelden Send_20(out object InputMessage, out object OriginalOutputMessage)
        {
            // The cast throws InvalidCastException if Client holds a different type, and Send
            // reports that as BamfConnectionException.
            KursortAenderungenMeldenClient client = (KursortAenderungenMeldenClient)Client;

            // Producer, product and version come from StaticData rather than from the caller. The
            // Specified flags tell the serializer whether the optional booleans are sent. A null
            // kurs or kursortAenderungen throws during this mapping.
            var inMsg = new KursortAenderungInputMessage
            {
                transaktionssteuerung = new KursortAenderungenMeldenService20.Transaktionssteuerung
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
                kurs = new KursortAenderungenMeldenService20.KursIdentifikation
                {
                    kennung = kurs.kennung
                },
                kursortAenderungen = kursortAenderungen.Select(x => new KursortAenderung
                {
                    gueltigAb = x.gueltigAb,
                    kursort = new KursortAenderungenMeldenService20.KursortIdentifikation { kennung = x.kursort.kennung }
                }).ToArray()
            };
            // Hands back the exact generated message that is sent.
            InputMessage = inMsg;
            var outMsg = client.kursortAenderungenMelden(inMsg);

            Priletra.bamf.OutputMessages.KursortAenderungenMelden OutputMessage = new Priletra.bamf.OutputMessages.KursortAenderungenMelden();
            OriginalOutputMessage = outMsg;

            // Without transaction data, the result keeps transaktionsdaten as null. A missing
            // message array likewise leaves meldung null rather than empty.
            if (outMsg.transaktionsdaten != null)
            {
                OutputMessage.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = outMsg.transaktionsdaten.kennung
                };
                if (outMsg.transaktionsdaten.meldung != null)
                {
                    OutputMessage.transaktionsdaten.meldung = outMsg.transaktionsdaten.meldung.Select(x => new Meldung
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }

            return OutputMessage;
        }
    }
}
