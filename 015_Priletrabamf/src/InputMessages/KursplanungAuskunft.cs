/*
 * Sends a course-planning information request for a given kursplanungKennung to the service and
 * maps the reply into the program's own output message type. Send picks the implementation by the
 * major.minor protocol version, and only "1.0" is handled. Send_10 copies the shared
 * transaction-control settings into a generated service message, calls the client and converts the
 * transaction data and its messages. Any exception, including an unsupported version, goes to
 * Helper.HandleWebRequestException and yields null results.
 */
using Priletra.bamf.Data;
using Priletra.bamf.KursplanungAuskunftService10;
using Priletra.bamf.OutputMessages;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Priletra.bamf.InputMessages
{
    [MessageDescription("Kursplanauskunft", BamfDatentypen.KursplanAuskunft)]
    public class KursplanungAuskunft : InputMessageBase
    {
        public KursplanungAuskunft() : base() { }

        public KursplanungAuskunft(Boolean UseTestEnvironment, String Username, String Password) : base(UseTestEnvironment, Username, Password)
        {

        }

        public override String EndpointAddress { get { return "KursplanungAuskunft/"; } }

        private string kursplanungKennungField;

        /// <summary>
        /// Order = 1 makes this element the first of the ordered elements when the message is
        /// XML-serialized.
        /// </summary>
        [XmlElementAttribute(Order = 1)]

        public string kursplanungKennung
        {
            get
            {
                return this.kursplanungKennungField;
            }
            set
            {
                this.kursplanungKennungField = value;
            }
        }

        public override OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                // ToString(2) keeps only major.minor, so version 1.0.3 compares as "1.0" and is
                // accepted, while 1.1 throws and ends in the catch below.
                if (Version.Version.ToString(2) == "1.0")
                    return Send_10(out InputMessage, out OriginalOutputMessage);
                else throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
            }
            catch (Exception ex)
            {
                Helper.HandleWebRequestException(ex);
                // Out parameters must be assigned on every path, so if the handler returns,
                // callers get null for both and for the result.
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        private Priletra.bamf.OutputMessages.KursplanungAuskunft Send_10(out object OriginalInputMessage, out object OriginalOutputMessage)
        {
            // If Client is not a KursplanungAuskunftClient, this cast throws InvalidCastException,
            // which Send catches.
            var client = (KursplanungAuskunftClient)Client;

            var message = new KursplanungAuskunftService10.KursplanungAuskunftInputMessage()
            {
                transaktionssteuerung = new KursplanungAuskunftService10.Transaktionssteuerung
                {
                    benutzer = Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = Transaktionssteuerung.Mandant,
                    nurSynchron = Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified
                },

                kursplanungKennung = this.kursplanungKennung
            };

            OriginalInputMessage = message;

            var responce = client.kursplanungAuskunftAnfordern(message);

            var result = new Priletra.bamf.OutputMessages.KursplanungAuskunft();
            OriginalOutputMessage = responce;

            // kursplanung is copied without a null check, unlike transaktionsdaten below.
            result.kursplanung = responce.kursplanung;
            // When the reply has no transaktionsdaten, or no meldung, the matching result fields
            // are left unset.
            if (responce.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Transaktionsdaten { kennung = responce.transaktionsdaten.kennung };
                if (responce.transaktionsdaten.meldung != null)
                {
                    // Each service message becomes one OutputMessages.Meldung, in the same order.
                    result.transaktionsdaten.meldung = responce.transaktionsdaten.meldung
                        .Select(x => new OutputMessages.Meldung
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
