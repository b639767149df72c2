/*
 * Updates an LiD examination through the version 2.3 service. Send accepts only version 2.3 and
 * delegates to Send_23. Send_23 copies the pruefung key and the pruefungDaten values into the
 * service's request types, adds the shared transaction-control settings, calls
 * pruefungAktualisieren and maps the returned transaction data into an output message. The request
 * and raw reply come back through out parameters; any exception gives a null result after
 * Helper.HandleWebRequestException.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using Raldero.bamf.inge.Data;

namespace Raldero.bamf.inge.InputMessages
{
    [MessageDescription("LiD-Prüfung aktualisieren", BamfDatentypen.LiDPruefungAktualisieren)]
    public class LiDPruefungAktualisieren : InputMessageBase
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances.
        /// </summary>
        public LiDPruefungAktualisieren(){}

        public LiDPruefungAktualisieren(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password){}

        public override string EndpointAddress => "LiDPruefungAktualisieren/";
        
        /// <summary>
        /// pruefung names the examination to change and is serialized before pruefungDaten, which
        /// holds the new values.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public LiDPrüfungIdentifikation pruefung { get; set; }
        
        [System.Xml.Serialization.XmlElement(Order = 2)]
        public LiDPrüfung pruefungDaten { get; set; }

        private OutputMessages.LiDPruefungAktualisieren Send_23(out object InputMessage, out object OriginalOutputMessage)
        {
            // A Client of any other type throws InvalidCastException here, which Send turns into a
            // null result.
            var client = (LiDPruefungAktualisierenService23.LiDPruefungAktualisierenClient)Client;

            // Both pruefung and pruefungDaten must be set, or the field access throws. Each nested
            // identification (kurstraeger, lieferungStandort, pruefungsort, rechnungStandort) is
            // converted only when present and otherwise sent as null. datum, email, raumnummer and
            // uhrzeit are copied as they are.
            var _input = new LiDPruefungAktualisierenService23.LiDPruefungAktualisierenInputMessage
            {
                transaktionssteuerung = new LiDPruefungAktualisierenService23.Transaktionssteuerung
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
                pruefung = new LiDPruefungAktualisierenService23.LiDPruefungIdentifikation
                {
                    kennung = pruefung.kennung
                },
                pruefungDaten = new LiDPruefungAktualisierenService23.LiDPruefung
                {
                    datum               = pruefungDaten.datum,
                    email               = pruefungDaten.email,
                    kurstraeger         = pruefungDaten.kurstraeger is null ? null! : new LiDPruefungAktualisierenService23.KurstraegerIdentifikation
                    {
                        kennung = pruefungDaten.kurstraeger.kennung
                    },
                    lieferungStandort   = pruefungDaten.lieferungStandort is null ? null! : new LiDPruefungAktualisierenService23.StandortIdentifikation
                    {
                        kennung = pruefungDaten.lieferungStandort.kennung
                    },
                    pruefungsort        = pruefungDaten.pruefungsort is null ? null! : new LiDPruefungAktualisierenService23.KursortIdentifikation
                    {
                        kennung = pruefungDaten.pruefungsort.kennung
                    },
                    raumnummer          = pruefungDaten.raumnummer,
                    rechnungStandort    = pruefungDaten.rechnungStandort is null ? null! : new LiDPruefungAktualisierenService23.RechnungStandortIdentifikation
                    {
                        kennung = pruefungDaten.rechnungStandort.kennung
                    },
                    uhrzeit             = pruefungDaten.uhrzeit
                }
            };

            // The request is exposed before the call so the caller can inspect what was sent.
            InputMessage = _input;
            
            var _output = client.pruefungAktualisieren(_input);

            var mes = new OutputMessages.LiDPruefungAktualisieren();
            OriginalOutputMessage = _output;

            // The null-conditional check makes a null reply skip the mapping, so mes is returned
            // without transaction data.
            if (_output?.transaktionsdaten != null)
            {
                mes.transaktionsdaten = new Transaktionsdaten
                {
                    kennung = _output.transaktionsdaten.kennung
                };
                
                if (_output.transaktionsdaten.meldung != null)
                {
                    // Reply messages are mapped one to one and keep their order; only key,
                    // description, text and sequence are carried over.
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
                // Only the two-component string "2.3" is accepted; for example "2.2" or "3.0"
                // falls to default.
                switch (Version.Version.ToString(2))
                {
                    case "2.3":
                        return Send_23(out InputMessage, out OriginalOutputMessage);
                    default:
                        // The throw happens inside the try, so the catch below handles it and Send
                        // returns null.
                        throw new Exception($"Version {Version.Version.ToString(2)} is not implemented.");
                }
                
            }
            catch (Exception e)
            {
                Helper.HandleWebRequestException(e);
                // Both out parameters are reset to null because the compiler requires them to be
                // assigned, and the failure may occur before Send_23 assigned them.
                InputMessage          = null;
                OriginalOutputMessage = null;
                return null;
            }
        }
    }
}
