/*
 * Builds a course-plan lookup request, sends it to the matching web service and maps the reply
 * into the library's own output message. The caller sets the transaction control and
 * kursplanungKennung, then calls Send, which picks the version-specific sender. Send_10 copies the
 * request into the service's generated types, calls the service and copies the plan and any
 * messages back. Both the raw request and the raw reply are returned through out parameters.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Raldero.bamf.inge.InputMessages
{
    [MessageDescription("Kursplanauskunft", BamfDatentypen.KursplanAuskunft)]
    public class KursplanungAuskunft : InputMessageBase
    {
        private string kursplanungKennungField;

        /// <summary>
        /// Order = 1 makes the identifier the first element this class adds when serialized.
        /// </summary>
        [XmlElement(Order = 1)]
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

        public KursplanungAuskunft()
            : base()
        {
        }
        public KursplanungAuskunft(bool UseTestEnvironment, string Username, string Password)
            : base(UseTestEnvironment, Username, Password)
        {
        }

        public override string EndpointAddress
        {
            get
            {
                return "KursplanungAuskunft/";
            }
        }

        public override Raldero.bamf.inge.OutputMessages.OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                // Only the first two version parts are compared, so a version such as 1.0.3 still
                // selects the 1.0 sender.
                switch (Version.Version.ToString(2))
                {
                    case "1.0": return Send_10(out InputMessage, out OriginalOutputMessage);
                    default: throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
                }
            }
            catch (Exception ex)
            {
                // Every failure, including an unsupported version or a failed cast, goes to the
                // helper; if it returns, both outs and the result are null, so callers must check
                // for null.
                Helper.HandleWebRequestException(ex);
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        private Raldero.bamf.inge.OutputMessages.KursplanungAuskunft Send_10(out object OriginalInputMessage, out object OriginalOutputMessage)
        {
            // The cast throws if Client is not the 1.0 client, and the catch in Send handles it.
            var client = (Raldero.bamf.inge.KursplanungAuskunftService10.KursplanungAuskunftClient)Client;
            // The Specified flags are copied too, so the optional booleans are only serialized
            // when they were set.
            var input = new Raldero.bamf.inge.KursplanungAuskunftService10.KursplanungAuskunftInputMessage
            {
                transaktionssteuerung = new Raldero.bamf.inge.KursplanungAuskunftService10.Transaktionssteuerung { benutzer = Transaktionssteuerung.Benutzer, fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion, mandant = Transaktionssteuerung.Mandant, nurSynchron = Transaktionssteuerung.NurSynchron, nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified, nurValidieren = Transaktionssteuerung.NurValidieren, nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified },
                kursplanungKennung = kursplanungKennung
            };
            OriginalInputMessage = input;
            var output = client.kursplanungAuskunftAnfordern(input);
            var ret = new Raldero.bamf.inge.OutputMessages.KursplanungAuskunft();
            OriginalOutputMessage = output;
            ret.kursplanung = output.kursplanung;

            // A missing transaktionsdaten leaves the result's field unset, and a missing meldung
            // leaves it null rather than an empty array.
            if (output.transaktionsdaten != null)
            {
                ret.transaktionsdaten = new Transaktionsdaten { kennung = output.transaktionsdaten.kennung };

                if (output.transaktionsdaten.meldung != null)
                    ret.transaktionsdaten.meldung = output.transaktionsdaten.meldung.Select(x => new Meldung { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz }).ToArray();
            }

            return ret;
        }
    }
}
