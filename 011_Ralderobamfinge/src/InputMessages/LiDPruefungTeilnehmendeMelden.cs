/*
 * Reports participants for an existing LiD exam, given its kennung. Two groups can be reported:
 * gefoerdert, sent by file number (Aktenzeichen) and birth date, and selbstzahlend, sent with full
 * personal data and address. Send selects the 2.3 path, maps both groups into the service's types
 * and calls the service. It then maps the reply back, which holds the returned self-paying
 * persons, each with a kennung, plus transaction data and messages. The raw request and raw reply
 * come back through the out parameters, and failures give a null result.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.OutputMessages;

namespace Raldero.bamf.inge.InputMessages
{
    [MessageDescription("LiD-Prüfung Tn melden", BamfDatentypen.LiDPruefungTeilnehmendeMelden)]
    public class LiDPruefungTeilnehmendeMelden : InputMessageBase
    {
        private LiDPrüfungIdentifikation pruefungField;

        /// <summary>
        /// Participants identified only by Aktenzeichen and birth date; this may be null when there
        /// are none to report.
        /// </summary>
        private Raldero.bamf.inge.Data.TeilnehmerIdentifikation[] gefoerdertField;

        /// <summary>
        /// Self-paying participants with full personal data; this may be null, like gefoerdert.
        /// </summary>
        private Raldero.bamf.inge.Data.PersonendatenSelbstzahlend[] selbstzahlendField;

        public override string EndpointAddress => "LiDPruefungTeilnehmendeMelden/";

        public LiDPruefungTeilnehmendeMelden() { }
        public LiDPruefungTeilnehmendeMelden(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password) { }

        [XmlElement(Order = 1)]
        public LiDPrüfungIdentifikation pruefung
        {
            get { return this.pruefungField; }
            set { this.pruefungField = value; }
        }

        /// <summary>
        /// XmlElement on an array makes XmlSerializer write each item as a repeated gefoerdert
        /// element, with no wrapper element.
        /// </summary>
        [XmlElement("gefoerdert", Order = 2)]
        public Raldero.bamf.inge.Data.TeilnehmerIdentifikation[] gefoerdert
        {
            get { return this.gefoerdertField; }
            set { this.gefoerdertField = value; }
        }

        /// <summary>
        /// Also written as repeated selbstzahlend elements, following after all gefoerdert elements
        /// because of Order = 3.
        /// </summary>
        [XmlElement("selbstzahlend", Order = 3)]
        public Raldero.bamf.inge.Data.PersonendatenSelbstzahlend[] selbstzahlend
        {
            get { return this.selbstzahlendField; }
            set { this.selbstzahlendField = value; }
        }

        public override OutputMessages.OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            try
            {
                // Only the two-part version 2.3 is implemented; any other version throws, and the
                // catch below handles it.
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

        private Raldero.bamf.inge.OutputMessages.LiDPruefungTeilnehmendeMelden Send_23(out object InputMessage, out object OriginalOutputMessage)
        {
            // A Client of another type throws InvalidCastException here, which reaches the catch
            // in Send.
            var client = (LiDPruefungTeilnehmendeMeldenService23.LiDPruefungTeilnehmendeMeldenClient)Client;

            // pruefung must be set, because its kennung is read directly. Both participant arrays
            // use ?. so a null array is sent as null, not as an empty array; for example, two
            // gefoerdert entries and a null selbstzahlend give a two-item array and null. For each
            // self-paying person, the address, the address's state and the nationality are copied
            // only when present. The NichtVorhanden flags are passed through unchanged next to the
            // name fields.
            var input = new LiDPruefungTeilnehmendeMeldenService23.LiDPruefungTeilnehmendeMeldenInputMessage
            {
                transaktionssteuerung = new LiDPruefungTeilnehmendeMeldenService23.Transaktionssteuerung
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
                pruefung = new LiDPruefungTeilnehmendeMeldenService23.LiDPruefungIdentifikation { kennung = this.pruefung.kennung },
                gefoerdert = gefoerdert?.Select(x => new LiDPruefungTeilnehmendeMeldenService23.TeilnehmerIdentifikation
                {
                    aktenzeichen = x.Aktenzeichen,
                    geburtsdatum = x.Geburtsdatum
                }).ToArray(),
                selbstzahlend = selbstzahlend?.Select(x => new LiDPruefungTeilnehmendeMeldenService23.PersonendatenSelbstzahlend
                {
                    adresse = x.adresse != null ? new LiDPruefungTeilnehmendeMeldenService23.Adresse
                    {
                        adresszusatz = x.adresse.adresszusatz,
                        bundesland = x.adresse.bundesland,
                        careOf = x.adresse.careOf,
                        hausnummer = x.adresse.hausnummer,
                        ort = x.adresse.ort,
                        plz = x.adresse.plz,
                        postfach = x.adresse.postfach,
                        staat = x.adresse.staat != null ? new LiDPruefungTeilnehmendeMeldenService23.Staat
                        {
                            code = x.adresse.staat.code
                        } : null,
                        strasse = x.adresse.strasse
                    } : null,
                    familienname = x.familienname,
                    familiennameNichtVorhanden = x.familiennameNichtVorhanden,
                    geburtsdatum = x.geburtsdatum,
                    geburtsort = x.geburtsort,
                    staatsangehoerigkeit = x.staatsangehoerigkeit != null ? new LiDPruefungTeilnehmendeMeldenService23.Staat
                    {
                        code = x.staatsangehoerigkeit.code
                    } : null,
                    vorname = x.vorname,
                    vornameNichtVorhanden = x.vornameNichtVorhanden,
                }).ToArray()
            };

            InputMessage = input;

            // The request object was already handed to the caller above; this call performs the
            // report.
            var output = client.pruefungTeilnehmendeMelden(input);

            Raldero.bamf.inge.OutputMessages.LiDPruefungTeilnehmendeMelden result = new Raldero.bamf.inge.OutputMessages.LiDPruefungTeilnehmendeMelden();

            // The raw reply is returned unchanged alongside the mapped result.
            OriginalOutputMessage = output;

            // Unlike the other replies, output is dereferenced here without a null-conditional, so
            // a null reply throws and ends in the catch of Send. The self-paying persons returned
            // by the service are mapped back with their kennung.
            if (output.selbstzahlend != null)
            {
                // This mirrors the request mapping in reverse: every nested object (personal data,
                // address, address state, nationality) is created only when the reply contains it,
                // and stays null otherwise. Order is preserved, so the n-th returned person maps
                // to the n-th result entry.
                result.selbstzahlend = output.selbstzahlend.Select(x => new Data.LiDPersonSelbstzahlend
                {
                    kennung = x.kennung,
                    personenDaten = x.personenDaten != null ? new Data.PersonendatenSelbstzahlend
                    {
                        adresse = x.personenDaten.adresse != null ? new Data.Adresse
                        {
                            adresszusatz = x.personenDaten.adresse.adresszusatz,
                            bundesland = x.personenDaten.adresse.bundesland,
                            careOf = x.personenDaten.adresse.careOf,
                            hausnummer = x.personenDaten.adresse.hausnummer,
                            ort = x.personenDaten.adresse.ort,
                            plz = x.personenDaten.adresse.plz,
                            postfach = x.personenDaten.adresse.postfach,
                            staat = x.personenDaten.adresse.staat != null ? new Data.Staat
                            {
                                code = x.personenDaten.adresse.staat.code
                            } : null,
                            strasse = x.personenDaten.adresse.strasse
                        } : null,
                        familienname = x.personenDaten.familienname,
                        familiennameNichtVorhanden = x.personenDaten.familiennameNichtVorhanden,
                        vorname = x.personenDaten.vorname,
                        vornameNichtVorhanden = x.personenDaten.vornameNichtVorhanden,
                        geburtsdatum = x.personenDaten.geburtsdatum,
                        geburtsort = x.personenDaten.geburtsort,
                        staatsangehoerigkeit = x.personenDaten.staatsangehoerigkeit != null ? new Data.Staat
                        {
                            code = x.personenDaten.staatsangehoerigkeit.code
                        } : null
                    } : null
                }).ToArray();
            }

            // Transaction data is copied only when present; otherwise the result has none.
            if (output.transaktionsdaten != null)
            {
                result.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = output.transaktionsdaten.kennung
                };

                // Messages are copied one to one in reply order, and a null list stays unset.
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

            // The result holds at most the returned self-paying persons and the transaction data;
            // gefoerdert participants are not mapped back.
            return result;
        }
    }
}
