/*
 * Requests information about an LiD examination from the version 2.3 service. Send accepts only
 * version 2.3 and calls Send_23, which sends the examination key with the shared
 * transaction-control settings. Send_23 then maps the reply in two independent parts. One is the
 * auskunft block with location keys, funded participants and self-paying persons; the other is the
 * transaction data with its messages. The request and raw reply come back through out parameters,
 * and any exception gives a null result after Helper.HandleWebRequestException.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using Raldero.bamf.inge.Data;

namespace Raldero.bamf.inge.InputMessages
{
    [MessageDescription("LiD-Prüfung Auskunft", BamfDatentypen.LiDPruefungAuskunft)]
    public class LiDPruefungAuskunft : InputMessageBase
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances.
        /// </summary>
        public LiDPruefungAuskunft(){}
        
        public LiDPruefungAuskunft(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password){}
        
        public override string EndpointAddress => "LiDPruefungAuskunft/";

        /// <summary>
        /// This is the only request property: the key of the examination to query.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public LiDPrüfungIdentifikation pruefung { get; set; }

        private OutputMessages.LiDPruefungAuskunft Send_23(out object InputMessage, out object OriginalOutputMessage)
        {
            // The client must be the Anfordern client of the 2.3 contract; any other type throws
            // InvalidCastException, which Send turns into a null result.
            var client = (LiDPruefungAuskunftService23.LiDPruefungAuskunftAnfordernClient)Client;

            // Besides the transaction-control fields, the request carries only the examination
            // key; a null pruefung throws before the call.
            var _input = new LiDPruefungAuskunftService23.LiDPruefungAuskunftAnfordernInputMessage
            {
                transaktionssteuerung = new LiDPruefungAuskunftService23.Transaktionssteuerung
                {
                    benutzer = Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = Transaktionssteuerung.Mandant,
                    nurSynchron = Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified,
                    hersteller   = StaticData.Producer,
                    produkt      = StaticData.Product,
                    version      = StaticData.ProductVersion
                },
                pruefung = new LiDPruefungAuskunftService23.LiDPruefungIdentifikation
                {
                    kennung = pruefung.kennung
                }
            };

            InputMessage = _input;
            // The request is exposed before the call, so the caller sees what was sent even though
            // the call itself may still fail.
            var _output = client.pruefungAuskunftAnfordern(_input);

            var mes = new OutputMessages.LiDPruefungAuskunft();
            OriginalOutputMessage = _output;
            
            // If the reply has no auskunft, mes.auskunft is left unset, and the transaction data
            // below is still mapped.
            if (_output.auskunft != null)
            {
                // Scalar fields (datum, email, raumnummer, uhrzeit, unterlagenVerschickt) are
                // copied as they are. Each location identification becomes a new object holding
                // only its kennung, or null when the reply leaves it out.
                var _auskunft = _output.auskunft;
                // A missing gefoerdert or selbstzahlend list stays null rather than becoming
                // empty. Each funded entry keeps only Aktenzeichen and Geburtsdatum. Each
                // self-paying person keeps kennung and the personal data. In that data, the
                // address, its staat and the nationality are each mapped only when present. For
                // example, a reply with two gefoerdert entries and no selbstzahlend list gives a
                // two-element array and null.
                mes.auskunft = new Raldero.bamf.inge.Data.LiDPrüfungAuskunft
                {
                    datum               = _auskunft.datum,
                    email               = _auskunft.email,
                    kurstraeger         = _auskunft.kurstraeger is null ? null! : new KursträgerIdentifikation
                    {
                        kennung = _auskunft.kurstraeger.kennung
                    },
                    lieferungStandort   = _auskunft.lieferungStandort is null ? null! : new StandortIdentifikation
                    {
                        kennung = _auskunft.lieferungStandort.kennung
                    },
                    pruefungsort        = _auskunft.pruefungsort is null ? null! : new KursortIdentifikation
                    {
                        kennung = _auskunft.pruefungsort.kennung
                    },
                    raumnummer          = _auskunft.raumnummer,
                    rechnungStandort    = _auskunft.rechnungStandort is null ? null! : new RechnungStandortIdentifikation
                    {
                        kennung = _auskunft.rechnungStandort.kennung
                    },
                    uhrzeit             = _auskunft.uhrzeit,
                    gefoerdert = _auskunft.gefoerdert == null ? null : _auskunft.gefoerdert.Select(x => new TeilnehmerIdentifikation()
                    {
                        Aktenzeichen    = x.aktenzeichen,
                        Geburtsdatum    = x.geburtsdatum,
                    }).ToArray(),
                    selbstzahlend = _auskunft.selbstzahlend == null ? null : _auskunft.selbstzahlend.Select(x => new LiDPersonSelbstzahlend()
                    {
                        kennung = x.kennung,
                        personenDaten = new PersonendatenSelbstzahlend()
                        {
                            adresse        = x.personenDaten.adresse is null ? null! : new Adresse
                                                                                              {
                                                                                                  adresszusatz = x.personenDaten.adresse.adresszusatz,
                                                                                                  bundesland   = x.personenDaten.adresse.bundesland,
                                                                                                  careOf       = x.personenDaten.adresse.careOf,
                                                                                                  hausnummer   = x.personenDaten.adresse.hausnummer,
                                                                                                  ort          = x.personenDaten.adresse.ort,
                                                                                                  plz          = x.personenDaten.adresse.plz,
                                                                                                  postfach     = x.personenDaten.adresse.postfach,
                                                                                                  staat        = x.personenDaten.adresse.staat is null ? null!: new Staat
                                                                                                  {
                                                                                                      code = x.personenDaten.adresse.staat.code
                                                                                                  },
                                                                                                  strasse      = x.personenDaten.adresse.strasse
                                                                                              },
                            familienname = x.personenDaten.familienname,
                            familiennameNichtVorhanden = x.personenDaten.familiennameNichtVorhanden,
                            geburtsdatum = x.personenDaten.geburtsdatum,
                            geburtsort   = x.personenDaten.geburtsort,
                            staatsangehoerigkeit = x.personenDaten.staatsangehoerigkeit is null ? null! : new Staat()
                            {
                                code = x.personenDaten.staatsangehoerigkeit.code
                            },
                            vorname                 = x.personenDaten.vorname,
                            vornameNichtVorhanden   = x.personenDaten.vornameNichtVorhanden
                        }
                    }).ToArray(),
                    unterlagenVerschickt = _auskunft.unterlagenVerschickt
                };
            }

            // This block runs whether or not auskunft was present, so a reply carrying only
            // transaction data still returns its messages.
            if (_output?.transaktionsdaten != null)
            {
                mes.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = _output.transaktionsdaten.kennung
                };
                
                if (_output.transaktionsdaten.meldung != null)
                {
                    // Reply messages are mapped one to one in their original order, keeping key,
                    // description, text and sequence.
                    mes.transaktionsdaten.meldung = _output.transaktionsdaten.meldung.Select(x => new Meldung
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
                // The version is formatted with two components; only "2.3" selects Send_23, and
                // any other value such as "2.2" reaches default.
                switch (Version.Version.ToString(2))
                {
                    case "2.3":
                        return Send_23(out InputMessage, out OriginalOutputMessage);
                    default:
                        // The throw is inside the try, so the catch below handles an unsupported
                        // version and Send returns null.
                        throw new Exception($"Version {Version.Version.ToString(2)} is not implemented.");
                }
                
            }
            catch (Exception e)
            {
                Helper.HandleWebRequestException(e);
                // Both out parameters are set to null to meet the definite-assignment rule,
                // because the failure may come before Send_23 assigned them.
                InputMessage = null;
                OriginalOutputMessage = null;
                return null;
            }
        }
    }
}
