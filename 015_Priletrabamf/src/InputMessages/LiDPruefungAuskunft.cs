/*
 * Requests the full LiDPruefungAuskunft for one test identifier and converts the generated 2.3
 * reply into the Data types. Send accepts only version 2.3. It turns every exception into a null
 * return with null out values after passing it to Helper.HandleWebRequestException. Send_23 sends
 * just the control block and the kennung of pruefung, then maps two independent parts of the
 * reply. The first is auskunft, a deep copy of the test's date, place, locations, funded
 * participants and self-paying persons; the second is transaktionsdaten with its meldung list.
 * Either part that is null in the reply stays unset on the output.
 */
using priletra.life.Types;
using Priletra.bamf.Data;
using Priletra.bamf.LiDPruefungAuskunftService23;
using Priletra.bamf.OutputMessages;
using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using Meldung = Priletra.bamf.OutputMessages.Meldung;
using OutputMessageBase = Priletra.bamf.OutputMessages.OutputMessageBase;
using Transaktionsdaten = Priletra.bamf.OutputMessages.Transaktionsdaten;
using Transaktionssteuerung = Priletra.bamf.LiDPruefungAuskunftService23.Transaktionssteuerung;

namespace Priletra.bamf.InputMessages
{
    /// <summary>
    /// pruefung must be set before Send, because its kennung is read without a null check.
    /// </summary>
    [MessageDescription("LiD-Prüfung Auskunft", BamfDatentypen.LiDPruefungAuskunft)]
    public class LiDPruefungAuskunft : InputMessageBase
    {
        /// <summary>
        /// LiDPruefungAuskunft
        /// Gibt die vollständige Auskunft zu einer LiD-Prüfung
        /// </summary>
        public LiDPruefungAuskunft() : base() {; }
        /// <summary>
        /// LiDPruefungAuskunft
        /// Gibt die vollständige Auskunft zu einer LiD-Prüfung
        /// </summary>
        /// <param name="UseTestEnvironment"></param>
        public LiDPruefungAuskunft(Boolean UseTestEnvironment, String Username, String Password) : base(UseTestEnvironment, Username, Password) {; }

        #region Properties

        /// <summary>
        /// Apart from the control block, this is the only input. Only its kennung is sent.
        /// </summary>
        [XmlElement(Order = 1)]
        public LiDPrüfungIdentifikation pruefung { get; set; }
        #endregion

        public override string EndpointAddress { get { return "LiDPruefungAuskunft/"; } }

        /// <summary>
        /// Send-Method
        /// </summary>
        /// <returns></returns>
        public override OutputMessageBase Send(out Object InputMessage, out Object OriginalOutputMessage)
        {
            try
            {
                // Any version other than 2.3 goes to default and, through the catch, to a null
                // result.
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
                // Both out values are cleared because the failed path may already have set
                // InputMessage.
                Helper.HandleWebRequestException(ex);
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }

        private OutputMessages.LiDPruefungAuskunft Send_23(out Object InputMessage, out Object OriginalOutputMessage)
        {
            // If Client is not the 2.3 Auskunft client, this cast throws InvalidCastException, and
            // Send's catch turns that into a null result.
            var client = (Priletra.bamf.LiDPruefungAuskunftService23.LiDPruefungAuskunftAnfordernClient)Client;
            var message = new Priletra.bamf.LiDPruefungAuskunftService23.LiDPruefungAuskunftAnfordernInputMessage()
            {
                transaktionssteuerung = new Priletra.bamf.LiDPruefungAuskunftService23.Transaktionssteuerung()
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
                pruefung = new Priletra.bamf.LiDPruefungAuskunftService23.LiDPruefungIdentifikation()
                {
                    kennung = pruefung.kennung
                }
            };
            // Set before the call so that, on success, the caller gets the exact request object
            // that was sent.
            InputMessage = message;
            var result = client.pruefungAuskunftAnfordern(message);
            var output = new OutputMessages.LiDPruefungAuskunft();
            OriginalOutputMessage = result;

            // A null auskunft leaves output.auskunft unset. result itself is dereferenced here, so
            // a null reply throws, and Send returns null.
            if (result.auskunft != null)
            {
                // gefoerdert and selbstzahlend use ?. before Select, so a null list stays null
                // instead of becoming an empty array. gefoerdert maps each aktenzeichen and
                // geburtsdatum into the capitalised Aktenzeichen and Geburtsdatum.
                var auskunft = result.auskunft;
                // Builds new Data objects rather than reusing the service objects. Each of the
                // four location references copies only kennung and keeps null as null. Every
                // selbstzahlend entry needs non-null personenDaten, which is read directly. Its
                // adresse, adresse.staat and staatsangehoerigkeit are optional: each is copied
                // only when present, and a Staat is reduced to its code.
                output.auskunft = new Priletra.bamf.Data.LiDPrüfungAuskunft()
                {
                    datum = auskunft.datum,
                    email = auskunft.email,
                    kurstraeger =
                    auskunft.kurstraeger != null ?
                    new Priletra.bamf.Data.KursträgerIdentifikation()
                    {
                        kennung = auskunft.kurstraeger.kennung,
                    }
                    : null,
                    lieferungStandort =
                    auskunft.lieferungStandort != null ?
                    new Priletra.bamf.Data.StandortIdentifikation()
                    {
                        kennung = auskunft.lieferungStandort.kennung,
                    }
                    : null,
                    pruefungsort =
                    auskunft.pruefungsort != null ?
                    new Priletra.bamf.Data.KursortIdentifikation()
                    {
                        kennung = auskunft.pruefungsort.kennung,
                    }
                    : null,
                    raumnummer = auskunft.raumnummer,
                    rechnungStandort =
                    auskunft.rechnungStandort != null ?
                    new Priletra.bamf.Data.RechnungStandortIdentifikation()
                    {
                        kennung = auskunft.rechnungStandort.kennung,
                    }
                    : null,
                    uhrzeit = auskunft.uhrzeit,
                    gefoerdert = auskunft.gefoerdert?.Select(x => new Priletra.bamf.Data.TeilnehmerIdentifikation()
                    {
                        Aktenzeichen = x.aktenzeichen,
                        Geburtsdatum = x.geburtsdatum
                    }).ToArray(),
                    selbstzahlend = auskunft.selbstzahlend?.Select(x => new Priletra.bamf.Data.LiDPersonSelbstzahlend()
                    {
                        kennung = x.kennung,
                        personenDaten = new Priletra.bamf.Data.PersonendatenSelbstzahlend()
                        {
                            adresse =
                            x.personenDaten.adresse != null ?
                            new Priletra.bamf.Data.Adresse()
                            {
                                adresszusatz = x.personenDaten.adresse.adresszusatz,
                                bundesland = x.personenDaten.adresse.bundesland,
                                careOf = x.personenDaten.adresse.careOf,
                                hausnummer = x.personenDaten.adresse.hausnummer,
                                ort = x.personenDaten.adresse.ort,
                                plz = x.personenDaten.adresse.plz,
                                postfach = x.personenDaten.adresse.postfach,
                                staat =
                                x.personenDaten.adresse.staat != null ?
                                new Priletra.bamf.Data.Staat()
                                {
                                    code = x.personenDaten.adresse.staat.code
                                }
                                : null,
                                strasse = x.personenDaten.adresse.strasse
                            }
                            : null,
                            familienname = x.personenDaten.familienname,
                            familiennameNichtVorhanden = x.personenDaten.familiennameNichtVorhanden,
                            geburtsdatum = x.personenDaten.geburtsdatum,
                            geburtsort = x.personenDaten.geburtsort,
                            staatsangehoerigkeit =
                            x.personenDaten.staatsangehoerigkeit != null ?
                            new Priletra.bamf.Data.Staat()
                            {
                                code = x.personenDaten.staatsangehoerigkeit.code
                            }
                            : null,
                            vorname = x.personenDaten.vorname,
                            vornameNichtVorhanden = x.personenDaten.vornameNichtVorhanden,
                        }
                    }
                    ).ToArray(),
                    unterlagenVerschickt = result.auskunft.unterlagenVerschickt
                };
            }
            // Mapped independently of auskunft, so a reply that has messages but no auskunft still
            // returns the messages.
            if (result?.transaktionsdaten != null)
            {
                output.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = result.transaktionsdaten.kennung,
                };
                if (result.transaktionsdaten.meldung != null)
                {
                    // A reply with three meldung entries gives a three-element array in the same
                    // order, each copying kennung, beschreibung, meldung and sequenz.
                    output.transaktionsdaten.meldung = result.transaktionsdaten.meldung.Select(x => new Meldung()
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }
            // Returned even when both auskunft and transaktionsdaten were null, so a non-null
            // output alone does not show that the reply carried data.
            return output;
        }
    }
}
