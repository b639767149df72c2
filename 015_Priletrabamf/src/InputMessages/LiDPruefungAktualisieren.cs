/*
 * Sends a LiDPruefungAktualisieren request that carries one test identifier and its full data set,
 * and returns the reply's transaktionsdaten in the shared output type. Only version 2.3 is
 * handled. Send dispatches on the major.minor version and routes every failure, including any
 * other version, through Helper.HandleWebRequestException to a null result with null out values.
 * Send_23 copies the inherited control fields plus the StaticData producer details, rebuilds
 * pruefung and pruefungDaten as generated service types, calls the client once, and maps
 * transaktionsdaten and its meldung list back.
 */
using priletra.life.Types;
using Priletra.bamf.Data;
using Priletra.bamf.LiDPruefungAktualisierenService23;
using Priletra.bamf.OutputMessages;
using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using Meldung = Priletra.bamf.OutputMessages.Meldung;
using OutputMessageBase = Priletra.bamf.OutputMessages.OutputMessageBase;
using Transaktionsdaten = Priletra.bamf.OutputMessages.Transaktionsdaten;
using Transaktionssteuerung = Priletra.bamf.LiDPruefungAktualisierenService23.Transaktionssteuerung;

namespace Priletra.bamf.InputMessages
{
    /// <summary>
    /// pruefung and pruefungDaten must both be set before Send, because their members are read
    /// without null checks. A null value for either ends as a null result.
    /// </summary>
    [MessageDescription("LiD-Prüfung aktualisieren", BamfDatentypen.LiDPruefungAktualisieren)]
    public class LiDPruefungAktualisieren : InputMessageBase
    {
        /// <summary>
        /// LiDPruefungAktualisieren
        /// Aktualisiert alle Daten zu einer LiD-Prüfung
        /// </summary>
        public LiDPruefungAktualisieren() : base() {; }
        /// <summary>
        /// LiDPruefungAktualisieren
        /// Aktualisiert alle Daten zu einer LiD-Prüfung
        /// </summary>
        /// <param name="UseTestEnvironment"></param>
        public LiDPruefungAktualisieren(Boolean UseTestEnvironment, String Username, String Password) : base(UseTestEnvironment, Username, Password) {; }

        #region Properties

        /// <summary>
        /// Only kennung from this identifier goes into the request.
        /// </summary>
        [XmlElement(Order = 1)]
        public LiDPrüfungIdentifikation pruefung { get; set; }
        /// <summary>
        /// Copied field by field into the service's LiDPruefung. The four location and provider
        /// references inside it may be null.
        /// </summary>
        [XmlElement(Order = 2)]
        public LiDPrüfung pruefungDaten { get; set; }
        #endregion

        public override string EndpointAddress { get { return "LiDPruefungAktualisieren/"; } }

        /// <summary>
        /// Send-Method
        /// </summary>
        /// <returns></returns>
        public override OutputMessageBase Send(out Object InputMessage, out Object OriginalOutputMessage)
        {
            try
            {
                // Any version other than 2.3, such as 2.2 or 3.0, reaches the default branch and
                // ends as a null result.
                switch (Version.Version.ToString(2))
                {
                    case "2.3":
                        return Send_23(out InputMessage, out OriginalOutputMessage);
                    default:
                        throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");

                }
            }
            catch (Exception ex)
            {
                // The out values are cleared here because the failed path may already have set
                // InputMessage.
                Helper.HandleWebRequestException(ex);
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        private OutputMessages.LiDPruefungAktualisieren Send_23(out Object InputMessage, out Object OriginalOutputMessage)
        {
            var client = (LiDPruefungAktualisierenClient)Client;
            // Each of kurstraeger, lieferungStandort, pruefungsort and rechnungStandort is rebuilt
            // as a new identification that holds only its kennung. A null reference stays null
            // instead of becoming an empty object. datum, email, raumnummer and uhrzeit are copied
            // as they are.
            var message = new LiDPruefungAktualisierenInputMessage()
            {
                transaktionssteuerung = new Transaktionssteuerung()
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
                pruefung = new LiDPruefungIdentifikation()
                {
                    kennung = pruefung.kennung
                },
                pruefungDaten = new LiDPruefung()
                {
                    datum = pruefungDaten.datum,
                    email = pruefungDaten.email,
                    kurstraeger =
                    pruefungDaten.kurstraeger != null ?
                        new KurstraegerIdentifikation()
                        {
                            kennung = pruefungDaten.kurstraeger.kennung,
                        }
                    : null,
                    lieferungStandort =
                    pruefungDaten.lieferungStandort != null ?
                        new Priletra.bamf.LiDPruefungAktualisierenService23.StandortIdentifikation()
                        {
                            kennung = pruefungDaten.lieferungStandort.kennung,
                        }
                    : null,
                    pruefungsort =
                    pruefungDaten.pruefungsort != null ?
                        new Priletra.bamf.LiDPruefungAktualisierenService23.KursortIdentifikation()
                        {
                            kennung = pruefungDaten.pruefungsort.kennung,
                        }
                    : null,
                    raumnummer = pruefungDaten.raumnummer,
                    rechnungStandort =
                    pruefungDaten.rechnungStandort != null ?
                        new Priletra.bamf.LiDPruefungAktualisierenService23.RechnungStandortIdentifikation()
                        {
                            kennung = pruefungDaten.rechnungStandort.kennung,
                        }
                    : null,
                    uhrzeit = pruefungDaten.uhrzeit,

                }
            };
            // Set before the call so that, on success, the caller receives the exact request
            // object that was sent.
            InputMessage = message;
            var result = client.pruefungAktualisieren(message);
            var output = new OutputMessages.LiDPruefungAktualisieren();
            OriginalOutputMessage = result;

            // The ?. also covers a null reply. In that case output is returned without any
            // transaktionsdaten mapping.
            if (result?.transaktionsdaten != null)
            {
                output.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = result.transaktionsdaten.kennung,
                };
                if (result.transaktionsdaten.meldung != null)
                {
                    // Each meldung is copied into a new shared Meldung with kennung, beschreibung,
                    // meldung and sequenz. A null list leaves meldung unset.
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
