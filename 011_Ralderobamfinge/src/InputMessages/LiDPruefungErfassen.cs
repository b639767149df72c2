/*
 * Registers a LiD exam with the remote service and maps the reply back into this library's own
 * output message. The caller sets pruefungDaten and the inherited transaction control, then calls
 * Send. Send picks a path by version, copies the values into the service's request types, calls
 * the service and translates the reply. The out parameters also return the raw request and the raw
 * reply. Any exception goes to a shared handler, and the method then returns null.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.OutputMessages;

namespace Raldero.bamf.inge.InputMessages
{
    [MessageDescription("LiD-Prüfung erfassen", BamfDatentypen.LiDPruefungErfassen)]
    public class LiDPruefungErfassen : InputMessageBase
    {
        private LiDPrüfung pruefungDatenField;

        public override string EndpointAddress => "LiDPruefungErfassen/";

        public LiDPruefungErfassen() { }
        /// <summary>
        /// Passes the environment choice and credentials to the base class; XmlSerializer needs the
        /// parameterless constructor above to create instances.
        /// </summary>
        public LiDPruefungErfassen(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password) { }

        /// <summary>
        /// Order = 1 fixes this element's position when XmlSerializer writes the message.
        /// </summary>
        [XmlElement(Order = 1)]
        public LiDPrüfung pruefungDaten
        {
            get { return this.pruefungDatenField; }
            set { this.pruefungDatenField = value; }
        }

        public override OutputMessages.OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                // Dispatch uses the two-part version string, so only 2.3 has an implementation;
                // any other version throws here, and the catch below turns that into a null
                // result.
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
                // If the shared handler returns instead of throwing, the result and both out
                // parameters are null, so callers see null rather than an exception.
                Helper.HandleWebRequestException(ex);
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        private Raldero.bamf.inge.OutputMessages.LiDPruefungErfassen Send_23(out object InputMessage, out object OriginalOutputMessage)
        {
            // The inherited Client must be the 2.3 client; any other type throws
            // InvalidCastException, which reaches the catch in Send.
            var client = (LiDPruefungErfassenService23.LiDPruefungErfassenClient)Client;

            // pruefungDaten must be set, because its members are read directly. Each nested
            // identification is copied only when present and is sent as null otherwise.
            // hersteller, produkt and version always come from StaticData, not from the caller.
            var input = new LiDPruefungErfassenService23.LiDPruefungErfassenInputMessage
            {
                transaktionssteuerung = new LiDPruefungErfassenService23.Transaktionssteuerung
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
                pruefungDaten = new LiDPruefungErfassenService23.LiDPruefung
                {
                    datum = pruefungDaten.datum,
                    email = pruefungDaten.email,
                    kurstraeger = pruefungDaten.kurstraeger != null ? new LiDPruefungErfassenService23.KurstraegerIdentifikation { kennung = pruefungDaten.kurstraeger.kennung } : null,
                    lieferungStandort = pruefungDaten.lieferungStandort != null ? new LiDPruefungErfassenService23.StandortIdentifikation { kennung = pruefungDaten.lieferungStandort.kennung } : null,
                    pruefungsort = pruefungDaten.pruefungsort != null ? new LiDPruefungErfassenService23.KursortIdentifikation { kennung = pruefungDaten.pruefungsort.kennung } : null,
                    raumnummer = pruefungDaten.raumnummer,
                    rechnungStandort = pruefungDaten.rechnungStandort != null ? new LiDPruefungErfassenService23.RechnungStandortIdentifikation { kennung = pruefungDaten.rechnungStandort.kennung } : null,
                    uhrzeit = pruefungDaten.uhrzeit
                }
            };

            // Returns the exact request object to the caller before the call is made.
            InputMessage = input;

            var output = client.pruefungErfassen(input);

            Raldero.bamf.inge.OutputMessages.LiDPruefungErfassen result = new Raldero.bamf.inge.OutputMessages.LiDPruefungErfassen();

            // The unmapped reply is also returned, so callers can still read fields that the
            // mapping below drops.
            OriginalOutputMessage = output;

            // The null-conditional check accepts a null reply and leaves the result empty instead
            // of throwing.
            if (output?.pruefung != null)
            {
                result.pruefung = new LiDPrüfungIdentifikation
                {
                    kennung = output.pruefung.kennung
                };
            }

            if (output?.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = output.transaktionsdaten.kennung
                };

                // Messages are copied one to one and keep their order: three entries in the reply
                // give an array of three. A null list leaves the result's list unset.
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
