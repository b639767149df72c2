/*
 * Sends course-location changes for one course to the service and maps the reply into the
 * library's own types. Send picks an implementation from the configured version. Send_20 copies
 * transaction control, course identifier and changes into the service message, calls the client
 * and converts any returned transaction data and messages. The built request and the raw response
 * are handed to the caller alongside the mapped result.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.KursortAenderungenMeldenService20;
using OutputMessages = Raldero.bamf.inge.OutputMessages;

namespace Raldero.bamf.inge;

[MessageDescription("Kursortänderungen melden", BamfDatentypen.Kursortänderung)]
public class KursortAenderungenMelden : InputMessages.InputMessageBase
{

    private Data.KursIdentifikation kursField;

    private KursortÄnderung[] kursortAenderungenField;

    public override string EndpointAddress { get; } = "KursortAenderungenMelden/";

    public KursortAenderungenMelden() { }

    public KursortAenderungenMelden(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password) { }

    [XmlElement(Order = 1)]
    public Data.KursIdentifikation kurs
    {
        get => kursField;
        set => kursField = value;
    }

    [XmlElement("kursortAenderungen", Order = 2)]
    public KursortÄnderung[] kursortAenderungen
    {
        get => kursortAenderungenField;
        set => kursortAenderungenField = value;
    }

    public override OutputMessages.OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
    {
        try
        {
            // Only a two-part version string of "2.0" is handled; any other value throws, and that
            // exception is caught below as well.
            switch (Version.Version.ToString(2))
            {
                case "2.0":
                    return Send_20(out InputMessage, out OriginalOutputMessage);

                default:
                    throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
            }
        }
        catch (Exception ex)
        {
            // Every failure, including the unsupported-version case, reaches this call, which
            // throws it again wrapped in a BamfConnectionException.
            Helper.HandleWebRequestException(ex);
            InputMessage = null;
            OriginalOutputMessage = null;
            return null;
        }
    }

    private OutputMessages.KursortAenderungenMelden Send_20(out object InputMessage, out object OriginalOutputMessage)
    {
        // Client must already be a KursortAenderungenMeldenClient, otherwise this cast throws.
        var client = (KursortAenderungenMeldenClient)Client;
        // The Specified flags travel with nurSynchron and nurValidieren, so those values are sent
        // only when they were set; producer, product and version come from StaticData, not from
        // the caller. kurs and every entry's kursort must be non-null, since their kennung is read
        // directly.
        var msg = new KursortAenderungInputMessage
        {
            transaktionssteuerung = new KursortAenderungenMeldenService20.Transaktionssteuerung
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
            kurs = new KursortAenderungenMeldenService20.KursIdentifikation { kennung = kurs.kennung },
            kursortAenderungen = [.. kursortAenderungen.Select(x => new KursortAenderung
            {
                gueltigAb = x.gueltigAb,
                kursort = new KursortIdentifikation { kennung = x.kursort.kennung }
            })]
        };

        InputMessage = msg;
        KursortAenderungOutputMessage response = client.kursortAenderungenMelden(msg);

        var m = new OutputMessages.KursortAenderungenMelden();
        OriginalOutputMessage = response;
        // A reply without transaktionsdaten yields an output message whose transaktionsdaten stays
        // unset; a null meldung array leaves only the identifier copied.
        if (response.transaktionsdaten is not null)
        {
            m.transaktionsdaten = new Transaktionsdaten { kennung = response.transaktionsdaten.kennung };
            if (response.transaktionsdaten.meldung is not null)
            {
                m.transaktionsdaten.meldung = [.. response.transaktionsdaten.meldung.Select(x => new Meldung { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz })];
            }
        }
        return m;
    }
}
