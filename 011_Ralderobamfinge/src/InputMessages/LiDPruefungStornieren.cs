/*
 * Cancels an existing LiD exam that is identified by its kennung. Send selects the 2.3 path and
 * builds the request from the inherited transaction control plus that identifier. It calls the
 * service, then copies only the returned transaction data and its messages into this library's
 * output message. The raw request and raw reply come back through the out parameters. Exceptions
 * go to the shared handler, and the result is then null.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.OutputMessages;

namespace Raldero.bamf.inge.InputMessages
{
    [MessageDescription("LiD-Prüfung stornieren", BamfDatentypen.LiDPruefungStornieren)]
    public class LiDPruefungStornieren : InputMessageBase
    {
        /// <summary>
        /// The identification of the exam to cancel; it must be set before Send, because Send_23
        /// reads its kennung without a null check.
        /// </summary>
        private LiDPrüfungIdentifikation pruefungField;

        public override string EndpointAddress => "LiDPruefungStornieren/";

        public LiDPruefungStornieren() { }
        public LiDPruefungStornieren(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password) { }

        [XmlElement(Order = 1)]
        public LiDPrüfungIdentifikation pruefung
        {
            get { return this.pruefungField; }
            set { this.pruefungField = value; }
        }

        public override OutputMessages.OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                // Only the two-part version 2.3 is implemented; any other version throws, and the
                // catch below handles it like any other failure.
                switch (Version.Version.ToString(2))
                {
                    case "2.3":
                        return this.Send_23(out InputMessage, out OriginalOutputMessage);
                    default:
                        throw new Exception(string.Format("Version {0} is not implemented.", Version.Version.ToString(2)));
                }
            }
            catch (Exception ex)
            {
                // If the handler returns, the result and both out parameters are null.
                Helper.HandleWebRequestException(ex);
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        private Raldero.bamf.inge.OutputMessages.LiDPruefungStornieren Send_23(out object InputMessage, out object OriginalOutputMessage)
        {
            // A Client of another type throws InvalidCastException here, which the catch in Send
            // handles.
            var client = (LiDPruefungStornierenService23.LiDPruefungStornierenClient)Client;

            // The Specified flags tell XmlSerializer whether the optional booleans nurSynchron and
            // nurValidieren are written. Producer data always comes from StaticData.
            var input = new LiDPruefungStornierenService23.LiDPruefungStornierenInputMessage
            {
                transaktionssteuerung = new LiDPruefungStornierenService23.Transaktionssteuerung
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
                pruefung = new LiDPruefungStornierenService23.LiDPruefungIdentifikation { kennung = this.pruefung.kennung }
            };

            InputMessage = input;

            // This call performs the cancellation; the request is already exposed above.
            var output = client.pruefungStornieren(input);

            Raldero.bamf.inge.OutputMessages.LiDPruefungStornieren result = new Raldero.bamf.inge.OutputMessages.LiDPruefungStornieren();

            OriginalOutputMessage = output;

            // A null reply or missing transaction data leaves the result without transaction data.
            if (output?.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = output.transaktionsdaten.kennung
                };

                // Each message is copied field by field in its original order; a null list stays
                // unset.
                if (output.transaktionsdaten.meldung != null)
                {
                    result.transaktionsdaten.meldung = output.transaktionsdaten.meldung.Select(x => new Meldung
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz,
                    }).ToArray();
                }
            }

            return result;
        }
    }
}
