/*
 * Sends a course-start report to a versioned WCF service and turns the reply into a
 * version-independent result. The caller fills the kursbeginn property with the data model and
 * then calls Send. Send reads the major.minor string of Version and hands off to one Send_xx
 * method per supported service version. Each Send_xx casts the shared Client to that version's
 * generated client, copies the data model and the base Transaktionssteuerung into that version's
 * request types, calls kursbeginnMelden, and maps transaktionsdaten and its meldung list back into
 * OutputMessages types. Every exception raised inside Send, including the ones for unsupported
 * versions, is passed to Helper.HandleWebRequestException; if that returns, Send yields null.
 */
using Priletra.bamf.Data;
using Priletra.life.Infrastructure;
using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using Priletra.bamf.OutputMessages;

namespace Priletra.bamf.InputMessages;

/// <summary>
/// Tags the message with a readable title and the BamfDatentypen.Kursbeginn data type.
/// </summary>
[MessageDescription("Kursbeginn melden", BamfDatentypen.Kursbeginn)]
public class KursbeginnMelden : KursabschnittbeginnMelden
{
    /// <summary>
    /// Backing field for kursbeginn. It stays null until set, and every implemented Send_xx
    /// dereferences it at once, so calling Send before assigning it raises an exception that ends
    /// in Send's catch.
    /// </summary>
    private Priletra.bamf.Data.Kursbeginn kursbeginnField;

    /// <summary>
    /// Relative endpoint segment for this message type, overriding the base value. It is a fixed
    /// literal that does not depend on Version, so every service version handled here gets the same
    /// segment from this property.
    /// </summary>
    public override string EndpointAddress
    {
        get { return "KursbeginnMelden/"; }
    }

    /// <summary>
    /// Public parameterless constructor, which XmlSerializer needs in order to create instances;
    /// environment and credentials are left to the base parameterless constructor.
    /// </summary>
    public KursbeginnMelden() { }

    /// <summary>
    /// Forwards the test-environment flag and the credentials unchanged to the base constructor;
    /// this class adds no setup of its own.
    /// </summary>
    public KursbeginnMelden(bool UseTestEnvironment, string Username, string Password) 
        : base(UseTestEnvironment, Username, Password) 
    { 
    }

    /// <summary>
    /// Serialized as the element kursbeginn with Order 2, so when this object is written with
    /// XmlSerializer the element comes after members with a lower order.
    /// </summary>
    [XmlElement(Order = 2)]
    public Priletra.bamf.Data.Kursbeginn kursbeginn
    {
        get => kursbeginnField;
        set => kursbeginnField = value;
    }

    /// <summary>
    /// Dispatches on Version and returns the mapped reply, or null after a handled failure. Both
    /// out parameters return the generated request and response objects of the chosen version. They
    /// are typed as object because those generated types differ for each version.
    /// </summary>
    public override OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
    {
        try
        {
            OutputMessageBase Message;
            switch (Version.Version.ToString(2))
            {
                // Version 1.1 is rejected instead of sent; the exception lands in the catch below
                // like any other failure.
                case "1.1":
                    throw (new Exception("This version is obsolete."));
                case "1.2":
                    Message = Send_12(out InputMessage, out OriginalOutputMessage);
                    break;
                case "1.3":
                    Message = Send_13(out InputMessage, out OriginalOutputMessage);
                    break;
                case "2.0":
                    Message = Send_20(out InputMessage, out OriginalOutputMessage);
                    break;
                case "2.1":
                    Message = Send_21(out InputMessage, out OriginalOutputMessage);
                    break;
                case "2.2":
                    Message = Send_22(out InputMessage, out OriginalOutputMessage);
                    break;
                case "2.3":
                    Message = Send_23(out InputMessage, out OriginalOutputMessage);
                    break;
                // Any other major.minor, for example 3.0, throws with that version in the text,
                // and the catch then treats it as a failed request.
                default:
                    throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
            }
            // Only reached when the chosen Send_xx returned normally. Its result is always a newly
            // created object, so a non-null value goes back to the caller.
            return Message;
        }
        catch (Exception ex)
        {
            // Every exception from the try block goes to Helper.HandleWebRequestException. That
            // includes the two version errors above, a failed client cast, null data in the model
            // and errors from the service call itself.
            Helper.HandleWebRequestException(ex);
            // If the handler returns, both out values are reset to null even when a Send_xx had
            // already assigned the request before the call failed. On any handled failure the
            // caller therefore sees a null request, a null raw reply and a null result.
            InputMessage = null;
            OriginalOutputMessage = null;
            return null;
        }
    }

    /// <summary>
    /// Builds and sends the 1.2 request. This layout nests the course data under kurs.kursdaten and
    /// sends the start as beginnMitKursabschnitt plus the current section's beginn. It carries no
    /// course identifier and no producer data. Optional references and lists are copied only when
    /// they are non-null, so missing ones stay null on the generated request.
    /// </summary>
    private OutputMessages.KursbeginnMelden Send_12(out object InputMessage, out object OriginalOutputMessage)
    {
        // this.Client must hold the 1.2 generated client. A client created for another version
        // fails this cast with InvalidCastException, which reaches the catch in Send.
        var Client = (Priletra.bamf.KursbeginnMeldenService12.KursbeginnMeldenClient)this.Client;

        // Transaktionssteuerung is copied field by field, including the nurSynchron and
        // nurValidieren Specified flags. Under the XmlSerializer convention those flags decide
        // whether the optional booleans are written at all.
        var message = new Priletra.bamf.KursbeginnMeldenService12.KursbeginnMeldenInputMessage
        {
            transaktionssteuerung = new Priletra.bamf.KursbeginnMeldenService12.Transaktionssteuerung
            {
                benutzer = base.Transaktionssteuerung.Benutzer,
                fortzusetzendeTransaktion = base.Transaktionssteuerung.FortzusetzendeTransaktion,
                mandant = base.Transaktionssteuerung.Mandant,
                nurSynchron = base.Transaktionssteuerung.NurSynchron,
                nurSynchronSpecified = base.Transaktionssteuerung.nurSynchronFieldSpecified,
                nurValidieren = base.Transaktionssteuerung.NurValidieren,
                nurValidierenSpecified = base.Transaktionssteuerung.nurValidierenFieldSpecified
            },
            kurs = new Priletra.bamf.KursbeginnMeldenService12.Kursbeginnmeldung
            {
                anzahlTNNiederschwellig = kursbeginn.anzahlTNNiederschwellig,
                anzahlTNNiederschwelligSpecified = kursbeginn.anzahlTNNiederschwelligSpecified,
                beginnMitKursabschnitt = kursbeginn.aktuellerKursabschnitt.kursabschnitt,
                gesamteAnzahlTN = kursbeginn.gesamteAnzahlTN,
                kursdaten = new Priletra.bamf.KursbeginnMeldenService12.Kursdaten
                {
                    kursart = kursbeginn.kurs.kursart,
                    kursbeginn = kursbeginn.aktuellerKursabschnitt.beginn
                }
            }
        };
        // Kursort and traeger are wrapped in identification objects that carry only their kennung.
        // When either is null the element is left unset, and no exception is thrown.
        if (kursbeginn.kursdurchfuehrung.kursort != null)
            message.kurs.kursdaten.kursort = new Priletra.bamf.KursbeginnMeldenService12.KursortIdentifikation { kennung = kursbeginn.kursdurchfuehrung.kursort.kennung };
        if (kursbeginn.kurs.traeger != null)
            message.kurs.kursdaten.traeger = new Priletra.bamf.KursbeginnMeldenService12.KurstraegerIdentifikation { kennung = kursbeginn.kurs.traeger.kennung };
        // The expected course end is the latest ende across all planned sections. For example,
        // with sections ending 10, 40 and 25 days after the start, the end 40 days after the start
        // is sent. abschnittPlanung must be non-null, because Max is applied without a check.
        message.kurs.kursdaten.voraussichtlichesKursende = kursbeginn.kursdurchfuehrung.abschnittPlanung.Max(x => x.ende);
        // Marked as specified unconditionally, so the computed end is always part of a 1.2
        // request.
        message.kurs.kursdaten.voraussichtlichesKursendeSpecified = true;
        // Zusatzangabe is copied as is, null included.
        message.kurs.kursdaten.zusatzangabe = kursbeginn.kurs.zusatzangabe;
        // Kursleiter and lehrmittel are reduced to their kennung values; Select keeps the order of
        // the source lists.
        if (kursbeginn.kursleiter != null)
            message.kurs.kursleiter = kursbeginn.kursleiter.Select(x => new Priletra.bamf.KursbeginnMeldenService12.LehrkraftIdentifikation { kennung = x.kennung }).ToArray();
        if (kursbeginn.lehrmittel != null)
            message.kurs.lehrmittel = kursbeginn.lehrmittel.Select(x => new Priletra.bamf.KursbeginnMeldenService12.LehrmittelIdentifikation { kennung = x.kennung }).ToArray();
        // Participants are sent only by Aktenzeichen and Geburtsdatum. In 1.2, teilnehmer,
        // unterbrechungen, the holiday flag and unterrichtszeiten sit directly on kurs. Version
        // 1.3 moves the last three under kursdaten.
        if (kursbeginn.kursdurchfuehrung.teilnehmer != null)
            message.kurs.teilnehmer = kursbeginn.kursdurchfuehrung.teilnehmer.Select(x => new Priletra.bamf.KursbeginnMeldenService12.Kursteilnehmer { aktenzeichen = x.Aktenzeichen, geburtsdatum = x.Geburtsdatum }).ToArray();
        if (kursbeginn.kursdurchfuehrung.unterbrechungen != null)
            message.kurs.unterbrechungen = kursbeginn.kursdurchfuehrung.unterbrechungen.Select(x => new Priletra.bamf.KursbeginnMeldenService12.Kursunterbrechung { bis = x.bis, von = x.von, grund = x.grund }).ToArray();
        // The holiday-interruption value is copied together with its Specified flag, so it is
        // written only when the data model marks it as specified.
        message.kurs.unterbrechungInSchulferien = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferien;
        message.kurs.unterbrechungInSchulferienSpecified = (kursbeginn.kursdurchfuehrung.unterbrechungInSchulferienSpecified);
        // Each teaching slot keeps its weekday, its from and to times, its break window and its
        // stundenzahl one to one.
        if (kursbeginn.kursdurchfuehrung.unterrichtszeiten != null)
            message.kurs.unterrichtszeiten = kursbeginn.kursdurchfuehrung.unterrichtszeiten.Select(x => new Priletra.bamf.KursbeginnMeldenService12.Unterrichtszeit { bis = x.bis, pauseBis = x.pauseBis, von = x.von, pauseVon = x.pauseVon, stundenzahl = x.stundenzahl, wochentag = x.wochentag }).ToArray();

        // Assigned before the call, so on success the caller receives the exact request object
        // that was sent.
        InputMessage = message;
        // Synchronous service call. Transport and fault errors propagate out of this method to the
        // catch in Send.
        var response = Client.kursbeginnMelden(message);

        // The reply is translated into the version-independent output type; only transaktionsdaten
        // and its meldung entries are carried over.
        var result = new OutputMessages.KursbeginnMelden();
        // The untranslated reply is handed back as is, so callers keep access to fields that are
        // not mapped here.
        OriginalOutputMessage = response;
        // When the reply holds no transaktionsdaten, the result is returned with that member
        // unset, not as an empty object. A present block with a null meldung list likewise leaves
        // meldung unset.
        if (response.transaktionsdaten != null)
        {
            result.transaktionsdaten = new Priletra.bamf.OutputMessages.Transaktionsdaten
            {
                kennung = response.transaktionsdaten.kennung
            };
            // Each entry keeps kennung, beschreibung, meldung and sequenz, in the order of the
            // reply.
            if (response.transaktionsdaten.meldung != null)
                result.transaktionsdaten.meldung = response.transaktionsdaten.meldung.Select(x => new Priletra.bamf.OutputMessages.Meldung
                {
                    kennung = x.kennung,
                    beschreibung = x.beschreibung,
                    meldung = x.meldung,
                    sequenz = x.sequenz,
                }).ToArray();
        }

        return result;
    }

    /// <summary>
    /// Builds and sends the 1.3 request. Compared with 1.2, it adds kursplanungKennung from
    /// kurs.kennung and maximaleAnzahlTN, and places kursbeginn on the report itself. It replaces
    /// the computed expected end with one modulplanung entry per planned section. Unterbrechungen,
    /// the holiday flag and unterrichtszeiten move under kursdaten, while teilnehmer, kursleiter
    /// and lehrmittel stay on kurs.
    /// </summary>
    private OutputMessages.KursbeginnMelden Send_13(out object InputMessage, out object OriginalOutputMessage)
    {
        // Same cast rule as for 1.2, applied to the 1.3 client.
        var Client = (Priletra.bamf.KursbeginnMeldenService13.KursbeginnMeldenClient)this.Client;

        // Transaktionssteuerung is copied the same way as in 1.2, still without producer fields.
        var message = new Priletra.bamf.KursbeginnMeldenService13.KursbeginnMeldenInputMessage
        {
            transaktionssteuerung = new Priletra.bamf.KursbeginnMeldenService13.Transaktionssteuerung
            {
                benutzer = base.Transaktionssteuerung.Benutzer,
                fortzusetzendeTransaktion = base.Transaktionssteuerung.FortzusetzendeTransaktion,
                mandant = base.Transaktionssteuerung.Mandant,
                nurSynchron = base.Transaktionssteuerung.NurSynchron,
                nurSynchronSpecified = base.Transaktionssteuerung.nurSynchronFieldSpecified,
                nurValidieren = base.Transaktionssteuerung.NurValidieren,
                nurValidierenSpecified = base.Transaktionssteuerung.nurValidierenFieldSpecified
            },
            kurs = new Priletra.bamf.KursbeginnMeldenService13.Kursbeginnmeldung
            {
                anzahlTNNiederschwellig = kursbeginn.anzahlTNNiederschwellig,
                anzahlTNNiederschwelligSpecified = kursbeginn.anzahlTNNiederschwelligSpecified,
                kursbeginn = kursbeginn.aktuellerKursabschnitt.beginn,
                beginnMitKursabschnitt = kursbeginn.aktuellerKursabschnitt.kursabschnitt,
                gesamteAnzahlTN = kursbeginn.gesamteAnzahlTN,
                kursdaten = new Priletra.bamf.KursbeginnMeldenService13.Kursdaten
                {
                    kursart = kursbeginn.kurs.kursart
                }
            },
            kursplanungKennung = kurs.kennung,
        };
        // As in 1.2, kursort and traeger are optional here and skipped when null.
        if (kursbeginn.kursdurchfuehrung.kursort != null)
            message.kurs.kursdaten.kursort = new Priletra.bamf.KursbeginnMeldenService13.KursortIdentifikation { kennung = kursbeginn.kursdurchfuehrung.kursort.kennung };
        if (kursbeginn.kurs.traeger != null)
            message.kurs.kursdaten.traeger = new Priletra.bamf.KursbeginnMeldenService13.KurstraegerIdentifikation { kennung = kursbeginn.kurs.traeger.kennung };
        // maximaleAnzahlTN is first sent in 1.3 and is copied without a Specified flag.
        message.kurs.kursdaten.maximaleAnzahlTN = kursbeginn.kursdurchfuehrung.maximaleAnzahlTN;
        // Every planned section becomes one ModulplanungDaten with its beginn, ende and
        // kursabschnitt, so three sections give an array of three. abschnittPlanung must be
        // non-null, since Select runs on it unchecked.
        message.kurs.kursdaten.modulplanung = kursbeginn.kursdurchfuehrung.abschnittPlanung.Select(x => new Priletra.bamf.KursbeginnMeldenService13.ModulplanungDaten { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt }).ToArray();
        message.kurs.kursdaten.zusatzangabe = kursbeginn.kurs.zusatzangabe;
        // The list mappings keep the null guards of 1.2, so absent data gives absent elements.
        if (kursbeginn.kursleiter != null)
            message.kurs.kursleiter = kursbeginn.kursleiter.Select(x => new Priletra.bamf.KursbeginnMeldenService13.LehrkraftIdentifikation { kennung = x.kennung }).ToArray();
        if (kursbeginn.lehrmittel != null)
            message.kurs.lehrmittel = kursbeginn.lehrmittel.Select(x => new Priletra.bamf.KursbeginnMeldenService13.LehrmittelIdentifikation { kennung = x.kennung }).ToArray();
        if (kursbeginn.kursdurchfuehrung.teilnehmer != null)
            message.kurs.teilnehmer = kursbeginn.kursdurchfuehrung.teilnehmer.Select(x => new Priletra.bamf.KursbeginnMeldenService13.Kursteilnehmer { aktenzeichen = x.Aktenzeichen, geburtsdatum = x.Geburtsdatum }).ToArray();
        // Unterbrechungen is written to kursdaten here, not to kurs as in 1.2.
        if (kursbeginn.kursdurchfuehrung.unterbrechungen != null)
            message.kurs.kursdaten.unterbrechungen = kursbeginn.kursdurchfuehrung.unterbrechungen.Select(x => new Priletra.bamf.KursbeginnMeldenService13.Kursunterbrechung { bis = x.bis, von = x.von, grund = x.grund }).ToArray();
        // The holiday flag and its Specified flag also move under kursdaten.
        message.kurs.kursdaten.unterbrechungInSchulferien = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferien;
        message.kurs.kursdaten.unterbrechungInSchulferienSpecified = (kursbeginn.kursdurchfuehrung.unterbrechungInSchulferienSpecified);
        // Unterrichtszeiten move under kursdaten too, mapped field for field as in 1.2.
        if (kursbeginn.kursdurchfuehrung.unterrichtszeiten != null)
            message.kurs.kursdaten.unterrichtszeiten = kursbeginn.kursdurchfuehrung.unterrichtszeiten.Select(x => new Priletra.bamf.KursbeginnMeldenService13.Unterrichtszeit { bis = x.bis, pauseBis = x.pauseBis, von = x.von, pauseVon = x.pauseVon, stundenzahl = x.stundenzahl, wochentag = x.wochentag }).ToArray();

        // Request handling from here on matches the 1.2 path.
        InputMessage = message;
        var response = Client.kursbeginnMelden(message);

        var result = new OutputMessages.KursbeginnMelden();
        OriginalOutputMessage = response;
        // The reply mapping is identical to 1.2: a missing transaktionsdaten or meldung leaves the
        // matching result member unset.
        if (response.transaktionsdaten != null)
        {
            result.transaktionsdaten = new Priletra.bamf.OutputMessages.Transaktionsdaten
            {
                kennung = response.transaktionsdaten.kennung
            };
            if (response.transaktionsdaten.meldung != null)
                result.transaktionsdaten.meldung = response.transaktionsdaten.meldung.Select(x => new Priletra.bamf.OutputMessages.Meldung
                {
                    kennung = x.kennung,
                    beschreibung = x.beschreibung,
                    meldung = x.meldung,
                    sequenz = x.sequenz,
                }).ToArray();
        }
        return result;
    }

    /// <summary>
    /// Builds and sends the 2.0 request, whose shape mirrors the data model: a KursIdentifikation
    /// from kurs.kennung plus a Kursbeginn with aktuellerKursabschnitt, kurs and kursdurchfuehrung.
    /// Only kursortAenderungen and lehrmittel use null-conditional mapping. Traeger, kursort,
    /// abschnittPlanung, teilnehmer, unterbrechungen, unterrichtszeiten and kursleiter are read
    /// directly, so each must be set, or the resulting exception ends in Send's catch.
    /// </summary>
    private OutputMessages.KursbeginnMelden Send_20(out object InputMessage, out object OriginalOutputMessage)
    {
        // this.Client must hold the 2.0 generated client here.
        var Client = (Priletra.bamf.KursbeginnMeldenService20.KursbeginnMeldenClient)this.Client;

        // Starting with 2.0, Transaktionssteuerung also carries hersteller, produkt and version
        // from StaticData. The current section is sent whole, including its ende, while 1.2 and
        // 1.3 send only its beginn and kursabschnitt.
        var message = new Priletra.bamf.KursbeginnMeldenService20.KursbeginnMeldenInputMessage
        {
            transaktionssteuerung = new Priletra.bamf.KursbeginnMeldenService20.Transaktionssteuerung
            {
                benutzer = base.Transaktionssteuerung.Benutzer,
                fortzusetzendeTransaktion = base.Transaktionssteuerung.FortzusetzendeTransaktion,
                mandant = base.Transaktionssteuerung.Mandant,
                nurSynchron = base.Transaktionssteuerung.NurSynchron,
                nurSynchronSpecified = base.Transaktionssteuerung.nurSynchronFieldSpecified,
                nurValidieren = base.Transaktionssteuerung.NurValidieren,
                nurValidierenSpecified = base.Transaktionssteuerung.nurValidierenFieldSpecified,
                hersteller = StaticData.Producer,
                produkt = StaticData.Product,
                version = StaticData.ProductVersion
            },
            kurs = new Priletra.bamf.KursbeginnMeldenService20.KursIdentifikation
            {
                kennung = kurs.kennung
            },
            kursbeginn = new Priletra.bamf.KursbeginnMeldenService20.Kursbeginn
            {
                aktuellerKursabschnitt = new Priletra.bamf.KursbeginnMeldenService20.Abschnitt
                {
                    beginn = kursbeginn.aktuellerKursabschnitt.beginn,
                    ende = kursbeginn.aktuellerKursabschnitt.ende,
                    kursabschnitt = kursbeginn.aktuellerKursabschnitt.kursabschnitt
                },
                anzahlTNNiederschwellig = kursbeginn.anzahlTNNiederschwellig,
                anzahlTNNiederschwelligSpecified = kursbeginn.anzahlTNNiederschwelligSpecified,
                gesamteAnzahlTN = kursbeginn.gesamteAnzahlTN,
                kurs = new Priletra.bamf.KursbeginnMeldenService20.KursGesamt
                {
                    kursart = kursbeginn.kurs.kursart,
                    traeger = new Priletra.bamf.KursbeginnMeldenService20.KurstraegerIdentifikation { kennung = kursbeginn.kurs.traeger.kennung },
                    zusatzangabe = kursbeginn.kurs.zusatzangabe
                },
                kursdurchfuehrung = new Priletra.bamf.KursbeginnMeldenService20.KursVerlauf
                {
                    abschnittPlanung = kursbeginn.kursdurchfuehrung.abschnittPlanung.Select(x => new Priletra.bamf.KursbeginnMeldenService20.Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt }).ToArray(),
                    kursort = new Priletra.bamf.KursbeginnMeldenService20.KursortIdentifikation { kennung = kursbeginn.kursdurchfuehrung.kursort.kennung },
                    maximaleAnzahlTN = kursbeginn.kursdurchfuehrung.maximaleAnzahlTN,
                    teilnehmer = kursbeginn.kursdurchfuehrung.teilnehmer.Select(x => new Priletra.bamf.KursbeginnMeldenService20.TeilnehmerIdentifikation { aktenzeichen = x.Aktenzeichen, geburtsdatum = x.Geburtsdatum }).ToArray(),
                    unterbrechungen = kursbeginn.kursdurchfuehrung.unterbrechungen.Select(x => new Priletra.bamf.KursbeginnMeldenService20.Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund }).ToArray(),
                    unterbrechungInSchulferien = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferien,
                    unterbrechungInSchulferienSpecified = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                    unterrichtszeiten = kursbeginn.kursdurchfuehrung.unterrichtszeiten.Select(x => new Priletra.bamf.KursbeginnMeldenService20.Unterrichtszeit { von = x.von, bis = x.bis, pauseVon = x.pauseVon, pauseBis = x.pauseBis, stundenzahl = x.stundenzahl, wochentag = x.wochentag }).ToArray(),
                },
                kursleiter = kursbeginn.kursleiter.Select(x => new Priletra.bamf.KursbeginnMeldenService20.LehrkraftIdentifikation { kennung = x.kennung }).ToArray(),
                kursortAenderungen = kursbeginn.kursortAenderungen?.Select(x => new Priletra.bamf.KursbeginnMeldenService20.KursortAenderung { gueltigAb = x.gueltigAb, kursort = new Priletra.bamf.KursbeginnMeldenService20.KursortIdentifikation { kennung = x.kursort.kennung } }).ToArray(),
                lehrmittel = kursbeginn.lehrmittel?.Select(x => new Priletra.bamf.KursbeginnMeldenService20.LehrmittelIdentifikation { kennung = x.kennung }).ToArray(),
                vorzeitigesKursende = kursbeginn.vorzeitigesKursende,
            }
        };

        // Assigned before the call, as in the earlier versions.
        InputMessage = message;
        // Same synchronous call; its failures propagate to Send.
        var response = Client.kursbeginnMelden(message);

        var result = new OutputMessages.KursbeginnMelden();
        OriginalOutputMessage = response;
        // Reply mapping is the same as in the earlier versions.
        if (response.transaktionsdaten != null)
        {
            result.transaktionsdaten = new Priletra.bamf.OutputMessages.Transaktionsdaten
            {
                kennung = response.transaktionsdaten.kennung
            };
            if (response.transaktionsdaten.meldung != null)
                result.transaktionsdaten.meldung = response.transaktionsdaten.meldung.Select(x => new Priletra.bamf.OutputMessages.Meldung
                {
                    kennung = x.kennung,
                    beschreibung = x.beschreibung,
                    meldung = x.meldung,
                    sequenz = x.sequenz,
                }).ToArray();
        }
        return result;
    }

    /// <summary>
    /// Builds and sends the 2.1 request. It equals 2.0 except for the optional exkursion list,
    /// which is sent with datum only and left null when the data model has none.
    /// </summary>
    private OutputMessages.KursbeginnMelden Send_21(out object InputMessage, out object OriginalOutputMessage)
    {
        // this.Client must hold the 2.1 generated client here.
        var Client = (Priletra.bamf.KursbeginnMeldenService21.KursbeginnMeldenClient)this.Client;

        // The header and the nested course structure are built exactly as in 2.0, with the 2.1
        // types; the same fields must be non-null.
        var message = new Priletra.bamf.KursbeginnMeldenService21.KursbeginnMeldenInputMessage
        {
            transaktionssteuerung = new Priletra.bamf.KursbeginnMeldenService21.Transaktionssteuerung
            {
                benutzer = base.Transaktionssteuerung.Benutzer,
                fortzusetzendeTransaktion = base.Transaktionssteuerung.FortzusetzendeTransaktion,
                mandant = base.Transaktionssteuerung.Mandant,
                nurSynchron = base.Transaktionssteuerung.NurSynchron,
                nurSynchronSpecified = base.Transaktionssteuerung.nurSynchronFieldSpecified,
                nurValidieren = base.Transaktionssteuerung.NurValidieren,
                nurValidierenSpecified = base.Transaktionssteuerung.nurValidierenFieldSpecified,
                hersteller = StaticData.Producer,
                produkt = StaticData.Product,
                version = StaticData.ProductVersion
            },
            kurs = new Priletra.bamf.KursbeginnMeldenService21.KursIdentifikation
            {
                kennung = kurs.kennung
            },
            kursbeginn = new Priletra.bamf.KursbeginnMeldenService21.Kursbeginn
            {
                aktuellerKursabschnitt = new Priletra.bamf.KursbeginnMeldenService21.Abschnitt
                {
                    beginn = kursbeginn.aktuellerKursabschnitt.beginn,
                    ende = kursbeginn.aktuellerKursabschnitt.ende,
                    kursabschnitt = kursbeginn.aktuellerKursabschnitt.kursabschnitt
                },
                anzahlTNNiederschwellig = kursbeginn.anzahlTNNiederschwellig,
                anzahlTNNiederschwelligSpecified = kursbeginn.anzahlTNNiederschwelligSpecified,
                gesamteAnzahlTN = kursbeginn.gesamteAnzahlTN,
                kurs = new Priletra.bamf.KursbeginnMeldenService21.KursGesamt
                {
                    kursart = kursbeginn.kurs.kursart,
                    traeger = new Priletra.bamf.KursbeginnMeldenService21.KurstraegerIdentifikation { kennung = kursbeginn.kurs.traeger.kennung },
                    zusatzangabe = kursbeginn.kurs.zusatzangabe
                },
                kursdurchfuehrung = new Priletra.bamf.KursbeginnMeldenService21.KursVerlauf
                {
                    abschnittPlanung = kursbeginn.kursdurchfuehrung.abschnittPlanung.Select(x => new Priletra.bamf.KursbeginnMeldenService21.Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt }).ToArray(),
                    kursort = new Priletra.bamf.KursbeginnMeldenService21.KursortIdentifikation { kennung = kursbeginn.kursdurchfuehrung.kursort.kennung },
                    maximaleAnzahlTN = kursbeginn.kursdurchfuehrung.maximaleAnzahlTN,
                    teilnehmer = kursbeginn.kursdurchfuehrung.teilnehmer.Select(x => new Priletra.bamf.KursbeginnMeldenService21.TeilnehmerIdentifikation { aktenzeichen = x.Aktenzeichen, geburtsdatum = x.Geburtsdatum }).ToArray(),
                    unterbrechungen = kursbeginn.kursdurchfuehrung.unterbrechungen.Select(x => new Priletra.bamf.KursbeginnMeldenService21.Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund }).ToArray(),
                    unterbrechungInSchulferien = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferien,
                    unterbrechungInSchulferienSpecified = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                    unterrichtszeiten = kursbeginn.kursdurchfuehrung.unterrichtszeiten.Select(x => new Priletra.bamf.KursbeginnMeldenService21.Unterrichtszeit { von = x.von, bis = x.bis, pauseVon = x.pauseVon, pauseBis = x.pauseBis, stundenzahl = x.stundenzahl, wochentag = x.wochentag }).ToArray(),
                },
                kursleiter = kursbeginn.kursleiter.Select(x => new Priletra.bamf.KursbeginnMeldenService21.LehrkraftIdentifikation { kennung = x.kennung }).ToArray(),
                kursortAenderungen = kursbeginn.kursortAenderungen?.Select(x => new Priletra.bamf.KursbeginnMeldenService21.KursortAenderung { gueltigAb = x.gueltigAb, kursort = new Priletra.bamf.KursbeginnMeldenService21.KursortIdentifikation { kennung = x.kursort.kennung } }).ToArray(),
                lehrmittel = kursbeginn.lehrmittel?.Select(x => new Priletra.bamf.KursbeginnMeldenService21.LehrmittelIdentifikation { kennung = x.kennung }).ToArray(),
                vorzeitigesKursende = kursbeginn.vorzeitigesKursende,
                exkursion = kursbeginn.exkursion?.Select(x => new Priletra.bamf.KursbeginnMeldenService21.Exkursion { datum = x.datum}).ToArray(),
            }
        };

        // Assigned before the call, as in 2.0.
        InputMessage = message;
        var response = Client.kursbeginnMelden(message);

        var result = new OutputMessages.KursbeginnMelden();
        OriginalOutputMessage = response;
        // When the reply lacks transaktionsdaten or meldung, the matching result member stays
        // unset.
        if (response.transaktionsdaten != null)
        {
            result.transaktionsdaten = new Priletra.bamf.OutputMessages.Transaktionsdaten
            {
                kennung = response.transaktionsdaten.kennung
            };
            if (response.transaktionsdaten.meldung != null)
                result.transaktionsdaten.meldung = response.transaktionsdaten.meldung.Select(x => new Priletra.bamf.OutputMessages.Meldung
                {
                    kennung = x.kennung,
                    beschreibung = x.beschreibung,
                    meldung = x.meldung,
                    sequenz = x.sequenz,
                }).ToArray();
        }
        return result;
    }

    /// <summary>
    /// Builds and sends the 2.2 request: the 2.1 content plus angabeKiBe with its Specified flag
    /// and angabeBarrierefreiheit on kursdurchfuehrung. The KiBe value is written only when its
    /// Specified flag is set in the data model.
    /// </summary>
    private OutputMessages.KursbeginnMelden Send_22(out object InputMessage, out object OriginalOutputMessage)
    {
        // this.Client must hold the 2.2 generated client here.
        var Client = (Priletra.bamf.KursbeginnMeldenService22.KursbeginnMeldenClient)this.Client;

        // Apart from the two new kursdurchfuehrung fields, every value and every non-null
        // requirement is the same as in 2.1.
        var message = new Priletra.bamf.KursbeginnMeldenService22.KursbeginnMeldenInputMessage
        {
            transaktionssteuerung = new Priletra.bamf.KursbeginnMeldenService22.Transaktionssteuerung
            {
                benutzer = base.Transaktionssteuerung.Benutzer,
                fortzusetzendeTransaktion = base.Transaktionssteuerung.FortzusetzendeTransaktion,
                mandant = base.Transaktionssteuerung.Mandant,
                nurSynchron = base.Transaktionssteuerung.NurSynchron,
                nurSynchronSpecified = base.Transaktionssteuerung.nurSynchronFieldSpecified,
                nurValidieren = base.Transaktionssteuerung.NurValidieren,
                nurValidierenSpecified = base.Transaktionssteuerung.nurValidierenFieldSpecified,
                hersteller = StaticData.Producer,
                produkt = StaticData.Product,
                version = StaticData.ProductVersion
            },
            kurs = new Priletra.bamf.KursbeginnMeldenService22.KursIdentifikation
            {
                kennung = kurs.kennung
            },
            kursbeginn = new Priletra.bamf.KursbeginnMeldenService22.Kursbeginn
            {
                aktuellerKursabschnitt = new Priletra.bamf.KursbeginnMeldenService22.Abschnitt
                {
                    beginn = kursbeginn.aktuellerKursabschnitt.beginn,
                    ende = kursbeginn.aktuellerKursabschnitt.ende,
                    kursabschnitt = kursbeginn.aktuellerKursabschnitt.kursabschnitt
                },
                anzahlTNNiederschwellig = kursbeginn.anzahlTNNiederschwellig,
                anzahlTNNiederschwelligSpecified = kursbeginn.anzahlTNNiederschwelligSpecified,
                gesamteAnzahlTN = kursbeginn.gesamteAnzahlTN,
                kurs = new Priletra.bamf.KursbeginnMeldenService22.KursGesamt
                {
                    kursart = kursbeginn.kurs.kursart,
                    traeger = new Priletra.bamf.KursbeginnMeldenService22.KurstraegerIdentifikation { kennung = kursbeginn.kurs.traeger.kennung },
                    zusatzangabe = kursbeginn.kurs.zusatzangabe
                },
                kursdurchfuehrung = new Priletra.bamf.KursbeginnMeldenService22.KursVerlauf
                {
                    abschnittPlanung = kursbeginn.kursdurchfuehrung.abschnittPlanung.Select(x => new Priletra.bamf.KursbeginnMeldenService22.Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt }).ToArray(),
                    kursort = new Priletra.bamf.KursbeginnMeldenService22.KursortIdentifikation { kennung = kursbeginn.kursdurchfuehrung.kursort.kennung },
                    maximaleAnzahlTN = kursbeginn.kursdurchfuehrung.maximaleAnzahlTN,
                    angabeKiBe = kursbeginn.kursdurchfuehrung.angabeKiBe,
                    angabeKiBeSpecified = kursbeginn.kursdurchfuehrung.angabeKiBeSpecified,
                    angabeBarrierefreiheit = kursbeginn.kursdurchfuehrung?.angabeBarrierefreiheit,
                    teilnehmer = kursbeginn.kursdurchfuehrung.teilnehmer.Select(x => new Priletra.bamf.KursbeginnMeldenService22.TeilnehmerIdentifikation { aktenzeichen = x.Aktenzeichen, geburtsdatum = x.Geburtsdatum }).ToArray(),
                    unterbrechungen = kursbeginn.kursdurchfuehrung.unterbrechungen.Select(x => new Priletra.bamf.KursbeginnMeldenService22.Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund }).ToArray(),
                    unterbrechungInSchulferien = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferien,
                    unterbrechungInSchulferienSpecified = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                    unterrichtszeiten = kursbeginn.kursdurchfuehrung.unterrichtszeiten.Select(x => new Priletra.bamf.KursbeginnMeldenService22.Unterrichtszeit { von = x.von, bis = x.bis, pauseVon = x.pauseVon, pauseBis = x.pauseBis, stundenzahl = x.stundenzahl, wochentag = x.wochentag }).ToArray(),
                },
                kursleiter = kursbeginn.kursleiter.Select(x => new Priletra.bamf.KursbeginnMeldenService22.LehrkraftIdentifikation { kennung = x.kennung }).ToArray(),
                kursortAenderungen = kursbeginn.kursortAenderungen?.Select(x => new Priletra.bamf.KursbeginnMeldenService22.KursortAenderung { gueltigAb = x.gueltigAb, kursort = new Priletra.bamf.KursbeginnMeldenService22.KursortIdentifikation { kennung = x.kursort.kennung } }).ToArray(),
                lehrmittel = kursbeginn.lehrmittel?.Select(x => new Priletra.bamf.KursbeginnMeldenService22.LehrmittelIdentifikation { kennung = x.kennung }).ToArray(),
                vorzeitigesKursende = kursbeginn.vorzeitigesKursende,
                exkursion = kursbeginn.exkursion?.Select(x => new Priletra.bamf.KursbeginnMeldenService22.Exkursion { datum = x.datum }).ToArray(),
            }
        };

        // Assigned before the call, as in the other versions.
        InputMessage = message;
        var response = Client.kursbeginnMelden(message);

        var result = new OutputMessages.KursbeginnMelden();
        OriginalOutputMessage = response;
        // Reply mapping is identical to the other versions.
        if (response.transaktionsdaten != null)
        {
            result.transaktionsdaten = new Priletra.bamf.OutputMessages.Transaktionsdaten
            {
                kennung = response.transaktionsdaten.kennung
            };
            if (response.transaktionsdaten.meldung != null)
                result.transaktionsdaten.meldung = response.transaktionsdaten.meldung.Select(x => new Priletra.bamf.OutputMessages.Meldung
                {
                    kennung = x.kennung,
                    beschreibung = x.beschreibung,
                    meldung = x.meldung,
                    sequenz = x.sequenz,
                }).ToArray();
        }
        return result;
    }

    /// <summary>
    /// Builds and sends the 2.3 request: the 2.2 content plus angabeKursform on kursdurchfuehrung.
    /// Each exkursion now carries ziel as well as datum.
    /// </summary>
    private OutputMessages.KursbeginnMelden Send_23(out object InputMessage, out object OriginalOutputMessage)
    {
        // this.Client must hold the 2.3 generated client here.
        var Client = (Priletra.bamf.KursbeginnMeldenService23.KursbeginnMeldenClient)this.Client;

        // Header, course identification and the non-null requirements are the same as in 2.0 to
        // 2.2.
        var message = new Priletra.bamf.KursbeginnMeldenService23.KursbeginnMeldenInputMessage
        {
            transaktionssteuerung = new Priletra.bamf.KursbeginnMeldenService23.Transaktionssteuerung
            {
                benutzer = base.Transaktionssteuerung.Benutzer,
                fortzusetzendeTransaktion = base.Transaktionssteuerung.FortzusetzendeTransaktion,
                mandant = base.Transaktionssteuerung.Mandant,
                nurSynchron = base.Transaktionssteuerung.NurSynchron,
                nurSynchronSpecified = base.Transaktionssteuerung.nurSynchronFieldSpecified,
                nurValidieren = base.Transaktionssteuerung.NurValidieren,
                nurValidierenSpecified = base.Transaktionssteuerung.nurValidierenFieldSpecified,
                hersteller = StaticData.Producer,
                produkt = StaticData.Product,
                version = StaticData.ProductVersion
            },
            kurs = new Priletra.bamf.KursbeginnMeldenService23.KursIdentifikation
            {
                kennung = kurs.kennung
            },
            kursbeginn = new Priletra.bamf.KursbeginnMeldenService23.Kursbeginn
            {
                aktuellerKursabschnitt = new Priletra.bamf.KursbeginnMeldenService23.Abschnitt
                {
                    beginn = kursbeginn.aktuellerKursabschnitt.beginn,
                    ende = kursbeginn.aktuellerKursabschnitt.ende,
                    kursabschnitt = kursbeginn.aktuellerKursabschnitt.kursabschnitt
                },
                anzahlTNNiederschwellig = kursbeginn.anzahlTNNiederschwellig,
                anzahlTNNiederschwelligSpecified = kursbeginn.anzahlTNNiederschwelligSpecified,
                gesamteAnzahlTN = kursbeginn.gesamteAnzahlTN,
                kurs = new Priletra.bamf.KursbeginnMeldenService23.KursGesamt
                {
                    kursart = kursbeginn.kurs.kursart,
                    traeger = new Priletra.bamf.KursbeginnMeldenService23.KurstraegerIdentifikation { kennung = kursbeginn.kurs.traeger.kennung },
                    zusatzangabe = kursbeginn.kurs.zusatzangabe
                },
                kursdurchfuehrung = new Priletra.bamf.KursbeginnMeldenService23.KursVerlauf
                {
                    abschnittPlanung = kursbeginn.kursdurchfuehrung.abschnittPlanung.Select(x => new Priletra.bamf.KursbeginnMeldenService23.Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt }).ToArray(),
                    kursort = new Priletra.bamf.KursbeginnMeldenService23.KursortIdentifikation { kennung = kursbeginn.kursdurchfuehrung.kursort.kennung },
                    maximaleAnzahlTN = kursbeginn.kursdurchfuehrung.maximaleAnzahlTN,
                    angabeKiBe = kursbeginn.kursdurchfuehrung.angabeKiBe,
                    angabeKiBeSpecified = kursbeginn.kursdurchfuehrung.angabeKiBeSpecified,
                    angabeBarrierefreiheit = kursbeginn.kursdurchfuehrung?.angabeBarrierefreiheit,
                    teilnehmer = kursbeginn.kursdurchfuehrung.teilnehmer.Select(x => new Priletra.bamf.KursbeginnMeldenService23.TeilnehmerIdentifikation { aktenzeichen = x.Aktenzeichen, geburtsdatum = x.Geburtsdatum }).ToArray(),
                    unterbrechungen = kursbeginn.kursdurchfuehrung.unterbrechungen.Select(x => new Priletra.bamf.KursbeginnMeldenService23.Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund }).ToArray(),
                    unterbrechungInSchulferien = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferien,
                    unterbrechungInSchulferienSpecified = kursbeginn.kursdurchfuehrung.unterbrechungInSchulferienSpecified,
                    unterrichtszeiten = kursbeginn.kursdurchfuehrung.unterrichtszeiten.Select(x => new Priletra.bamf.KursbeginnMeldenService23.Unterrichtszeit { von = x.von, bis = x.bis, pauseVon = x.pauseVon, pauseBis = x.pauseBis, stundenzahl = x.stundenzahl, wochentag = x.wochentag }).ToArray(),
                    angabeKursform = kursbeginn.kursdurchfuehrung.angabeKursform,
                },
                kursleiter = kursbeginn.kursleiter.Select(x => new Priletra.bamf.KursbeginnMeldenService23.LehrkraftIdentifikation { kennung = x.kennung }).ToArray(),
                kursortAenderungen = kursbeginn.kursortAenderungen?.Select(x => new Priletra.bamf.KursbeginnMeldenService23.KursortAenderung { gueltigAb = x.gueltigAb, kursort = new Priletra.bamf.KursbeginnMeldenService23.KursortIdentifikation { kennung = x.kursort.kennung } }).ToArray(),
                lehrmittel = kursbeginn.lehrmittel?.Select(x => new Priletra.bamf.KursbeginnMeldenService23.LehrmittelIdentifikation { kennung = x.kennung }).ToArray(),
                vorzeitigesKursende = kursbeginn.vorzeitigesKursende,
                exkursion = kursbeginn.exkursion?.Select(x => new Priletra.bamf.KursbeginnMeldenService23.Exkursion { datum = x.datum, ziel = x.ziel}).ToArray(),
            }
        };

        // As in every version, InputMessage gets the request before the call and
        // OriginalOutputMessage gets the raw reply after it.
        InputMessage = message;
        var response = Client.kursbeginnMelden(message);

        var result = new OutputMessages.KursbeginnMelden();
        OriginalOutputMessage = response;
        // Missing transaktionsdaten or meldung leaves the matching result member unset, as before.
        if (response.transaktionsdaten != null)
        {
            result.transaktionsdaten = new Priletra.bamf.OutputMessages.Transaktionsdaten
            {
                kennung = response.transaktionsdaten.kennung
            };
            if (response.transaktionsdaten.meldung != null)
                result.transaktionsdaten.meldung = response.transaktionsdaten.meldung.Select(x => new Priletra.bamf.OutputMessages.Meldung
                {
                    kennung = x.kennung,
                    beschreibung = x.beschreibung,
                    meldung = x.meldung,
                    sequenz = x.sequenz,
                }).ToArray();
        }
        // Returns the mapped reply, which Send passes on unchanged.
        return result;
    }
}
