/*
 * Requests course information for one course identifier from a versioned service client and
 * converts the reply into the library's own Kursauskunft output type. Send picks one of four
 * private senders from the major and minor part of the configured version. Each sender builds a
 * request in that version's generated types from the inherited Transaktionssteuerung, the
 * StaticData producer details and the kurs property, then calls kursAuskunftAnfordern on the
 * inherited Client. It then copies each reply section field by field into a fresh result. The raw
 * request and the raw reply are handed out through out parameters next to the converted result.
 * Any exception on the way, including an unsupported version, goes to
 * Helper.HandleWebRequestException and produces a null result with both out values null.
 */
using Priletra.bamf.Data;
using Priletra.bamf.OutputMessages;
using System;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;


namespace Priletra.bamf.InputMessages;

/// <summary>
/// Kursauskunft erhalten
/// Diese Nachricht liefert einen Auszug aus den Kursdaten, der im Rahmen der Tätigkeit eines Trägers erforderlich sein kann.
/// Das BAMF stellt verschiedene Versionen des Service für diese Nachricht zur Verfügung.
/// Allen Versionen ist allerdings gemeinsam, dass der eigentliche Nachrichtenteil grundsätzlich einen Kurs mit der
/// fehlerfreien Kennung fordert, der in den beim BAMF gespeicherten Daten weder als Asyl- noch als als ved-Kurs identifiziert ist. Weiterhin
/// wird für Asyl-Kurse zusätzlich geprüft, ob der Absender der Nachricht der für den Kurs zuständige Kursträger ist.
/// </summary>
[MessageDescription("Kursauskunft", BamfDatentypen.Kursauskunft)]
public class KursAuskunft : InputMessageBase
{
    /// <summary>
    /// Der Parameter kurs ist hier nicht optional, sondern verpflichtend
    /// </summary>
    private KursIdentifikation kursField;

    /// <summary>
    /// Fixed relative segment handed to the base class through this override. It has a trailing
    /// slash and no host part, and it is the same for all four service versions handled below.
    /// </summary>
    public override string EndpointAddress => "KursAuskunft/";

    /// <summary>
    /// Standard-Konstruktor; wird dieser genutzt, wird automatisch auf die Produktivumgebung verwiesen
    /// </summary>
    public KursAuskunft()
        : base()
    { }
    /// <summary>
    /// Mit diesem Konstruktor kann generell eine Verbindung zumn BAMF aufgebaut werden.
    /// Falls ein Testaufbau gewünscht ist, dann den ersten Parameter auf true setzen.
    /// </summary>
    public KursAuskunft(bool UseTestEnvironment, string Username, string Password)
        : base(UseTestEnvironment, Username, Password)
    { }
    /// <summary>
    /// Die Kennung des BAMF-Kurses, zu dem die Kursauskunft angefordert wird.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public Priletra.bamf.Data.KursIdentifikation kurs
    {
        // Plain accessor with no lazy creation. If nothing was assigned, every Send_xx method sees
        // null here when it reads kurs.kennung.
        get
        {
            return this.kursField;
        }
        set
        {
            // Stores the value as given, with no check. A null kurs is accepted here and only
            // fails later, when a Send_xx method reads kurs.kennung; that throws a
            // NullReferenceException, which Send turns into a null result.
            this.kursField = value;
        }
    }

    /// <summary>
    /// Entry point for callers. InputMessage receives the version-specific request object and
    /// OriginalOutputMessage the untouched service reply. Both are typed as object because the
    /// generated types differ per version, so callers must cast them to the matching versioned
    /// namespace. The return value is the converted Kursauskunft, or null after any failure.
    /// </summary>
    public override Priletra.bamf.OutputMessages.OutputMessageBase Send(out object InputMessage,
                                                                      out object OriginalOutputMessage)
    {
        // The try covers the version choice and the whole sender call. Exceptions from casting
        // Client, from building the request, from the service call itself and from mapping the
        // reply all reach the same catch below.
        try
        {
            // ToString(2) yields only major and minor, so a configured version with major 2, minor
            // 3 and any build or revision becomes "2.3" and selects Send_23; build and revision
            // never influence the choice. Each case returns at once, so there is no fall-through
            // between versions.
            switch (Version.Version.ToString(2))
            {
                // The four cases map one to one onto the four private senders. Supporting another
                // service version needs both a case here and a sender built on that version's
                // generated client and message types.
                case "2.0":
                    return Send_20(out InputMessage, out OriginalOutputMessage);
                case "2.1":
                    return Send_21(out InputMessage, out OriginalOutputMessage);
                case "2.2":
                    return Send_22(out InputMessage, out OriginalOutputMessage);
                case "2.3":
                    return Send_23(out InputMessage, out OriginalOutputMessage);
                default:
                    // An unknown version, for example major 1 or minor 4, throws inside the try.
                    // It is therefore not passed straight to the caller but goes through the catch
                    // below like a failed web request.
                    throw new Exception($"Version {Version.Version.ToString(2)} is not implemented.");
            }
        }
        catch (Exception ex)
        {
            // The exception is handed to Helper.HandleWebRequestException. If that call returns
            // normally, the lines below clear both out parameters and the method returns null, so
            // callers must test the result for null rather than rely on an exception.
            Helper.HandleWebRequestException(ex);
            // Both out parameters must be definitely assigned on this path for the method to
            // compile. Setting them to null also replaces a request object that a sender had
            // already written through the shared out reference before it failed.
            InputMessage = null;
            OriginalOutputMessage = null;
            return null;
        }
    }

    /// <summary>
    /// Handles version 2.3, which has the fullest mapping: on top of the 2.2 fields it also copies
    /// angabeKursform into both course-run objects. The steps run in a fixed order: build the
    /// request, call the service, then translate each reply section into a new
    /// OutputMessages.Kursauskunft. A section that is absent from the reply stays unset in the
    /// result.
    /// </summary>
    private OutputMessages.Kursauskunft Send_23(out object InputMessage,
                                                out object OriginalOutputMessage)
    {
        // Casts the inherited Client to the 2.3 generated client. If Client holds a client of
        // another version, the cast throws InvalidCastException, which reaches the catch in Send
        // and yields null.
        var _client = (Priletra.bamf.KursAuskunftService23.KursAuskunftClient)Client;
        // The request is built only from values already on this object. The transaction control
        // fields come from the inherited Transaktionssteuerung, producer, product and product
        // version come from StaticData, and only kennung is taken from kurs. Each Specified flag
        // is copied next to its value because the XML serializer omits an optional bool whose
        // Specified flag is false. For example, NurSynchron true with nurSynchronFieldSpecified
        // false is not sent at all.
        var __request = new Priletra.bamf.KursAuskunftService23.KursAuskunftInputMessage
        {
            transaktionssteuerung = new Priletra.bamf.KursAuskunftService23.Transaktionssteuerung
            {
                benutzer                 = Transaktionssteuerung.Benutzer,
                fortzusetzendeTransaktion= Transaktionssteuerung.FortzusetzendeTransaktion,
                mandant                  = Transaktionssteuerung.Mandant,
                nurSynchron              = Transaktionssteuerung.NurSynchron,
                nurSynchronSpecified     = Transaktionssteuerung.nurSynchronFieldSpecified,
                nurValidieren            = Transaktionssteuerung.NurValidieren,
                nurValidierenSpecified   = Transaktionssteuerung.nurValidierenFieldSpecified,
                hersteller               = StaticData.Producer,
                produkt                  = StaticData.Product,
                version                  = StaticData.ProductVersion
            },
            kurs = new Priletra.bamf.KursAuskunftService23.KursIdentifikation
            {
                kennung = kurs.kennung
            }
        };
        // The request is stored before the service call. The caller therefore receives it whenever
        // the call and the mapping succeed; on failure Send overwrites it with null.
        InputMessage = __request;
        // Synchronous call that blocks until the reply arrives. Transport errors and service
        // faults are not handled here; they propagate to Send.
        var _res = _client.kursAuskunftAnfordern(__request);
        // The result is created before any section is checked, so a reply that carries no sections
        // still yields a non-null, empty Kursauskunft rather than null.
        var _response = new Priletra.bamf.OutputMessages.Kursauskunft();
        // The untouched generated reply is handed out so callers can read fields that the mapping
        // below does not copy.
        OriginalOutputMessage = _res;

        #region kursabschnittsbeginn
        // Each reply section is mapped only when it is present. The null-conditional on _res also
        // skips this section when the reply object itself is null.
        if (_res?.kursabschnittsbeginn != null)
        {
            // Nested objects such as aktuellerKursabschnitt and kursdurchfuehrung are always
            // created here, even when the reply lacks them. Missing dates then fall back to
            // DateTime.MinValue through default(DateTime), missing counts to 0 and missing flags
            // to false, while missing lists stay null. Example: kursabschnittsbeginn without
            // kursdurchfuehrung gives a KursVerlauf with maximaleAnzahlTN 0, angabeKiBeSpecified
            // false and teilnehmer null. Each kursortAenderungen element reads x.kursort.kennung
            // directly, so every change entry must carry a kursort.
            _response.kursabschnittsbeginn = new Priletra.bamf.Data.Kursabschnittsbeginn()
            {
                aktuellerKursabschnitt = new Abschnitt
                {
                    beginn = _res.kursabschnittsbeginn.aktuellerKursabschnitt?.beginn ?? default(DateTime),
                    ende = _res.kursabschnittsbeginn.aktuellerKursabschnitt?.ende ?? default(DateTime),
                    kursabschnitt = _res.kursabschnittsbeginn.aktuellerKursabschnitt?.kursabschnitt
                },
                gesamteAnzahlTN = _res.kursabschnittsbeginn.gesamteAnzahlTN,
                vorzeitigesKursende = _res.kursabschnittsbeginn.vorzeitigesKursende,
                kursdurchfuehrung = new KursVerlauf
                {
                    abschnittPlanung = _res.kursabschnittsbeginn.kursdurchfuehrung?.abschnittPlanung?
                                           .Select(x => new Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt })
                                           .ToArray(),
                    kursort = new KursortIdentifikation { kennung = _res?.kursabschnittsbeginn.kursdurchfuehrung?.kursort?.kennung },
                    maximaleAnzahlTN = _res.kursabschnittsbeginn.kursdurchfuehrung?.maximaleAnzahlTN ?? default(int),
                    angabeKiBe = _res.kursabschnittsbeginn.kursdurchfuehrung?.angabeKiBe ?? false,
                    angabeKiBeSpecified = _res.kursabschnittsbeginn.kursdurchfuehrung?.angabeKiBeSpecified ?? false,
                    angabeBarrierefreiheit = _res.kursabschnittsbeginn.kursdurchfuehrung?.angabeBarrierefreiheit,
                    teilnehmer = _res.kursabschnittsbeginn.kursdurchfuehrung?.teilnehmer?
                                     .Select(x => new TeilnehmerIdentifikation { Aktenzeichen = x.aktenzeichen, Geburtsdatum = x.geburtsdatum })
                                     .ToArray(),
                    unterbrechungen = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungen?
                                          .Select(x => new Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund })
                                          .ToArray(),
                    unterbrechungInSchulferien = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferien ?? false,
                    unterbrechungInSchulferienSpecified = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferienSpecified ?? false,
                    unterrichtszeiten = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterrichtszeiten?
                                           .Select(x => new Unterrichtszeit
                                           {
                                               von = x.von,
                                               bis = x.bis,
                                               pauseVon = x.pauseVon,
                                               pauseBis = x.pauseBis,
                                               stundenzahl = x.stundenzahl,
                                               wochentag = x.wochentag
                                           })
                                           .ToArray(),
                    angabeKursform = _res.kursabschnittsbeginn.kursdurchfuehrung?.angabeKursform
                },
                kursleiter = _res.kursabschnittsbeginn.kursleiter?
                                 .Select(x => new LehrkraftIdentifikation { kennung = x.kennung })
                                 .ToArray(),
                kursortAenderungen = _res.kursabschnittsbeginn.kursortAenderungen?
                                         .Select(x => new KursortÄnderung
                                         {
                                             gueltigAb = x.gueltigAb,
                                             kursort = new KursortIdentifikation { kennung = x.kursort.kennung }
                                         })
                                         .ToArray(),
                lehrmittel = _res.kursabschnittsbeginn.lehrmittel?
                                  .Select(x => new LehrmittelIdentifikation { kennung = x.kennung })
                                  .ToArray()
            };
        }
        #endregion

        #region kursDaten
        // kursDaten carries the general course data. beginn, kursart and zusatzangabe are copied
        // as they are, and the kursortAenderungen elements are converted the same way as in the
        // section above, with the same requirement that each element has a kursort.
        if (_res?.kursDaten != null)
        {
            _response.kursDaten = new KursGesamtAuskunft()
            {
                beginn = _res.kursDaten.beginn,
                kursart = _res.kursDaten.kursart,
                kursortAenderungen = _res.kursDaten.kursortAenderungen?
                                         .Select(x => new KursortÄnderung
                                         {
                                             gueltigAb = x.gueltigAb,
                                             kursort = new KursortIdentifikation { kennung = x.kursort.kennung }
                                         })
                                         .ToArray(),
                zusatzangabe = _res.kursDaten.zusatzangabe
            };
        }
        #endregion

        #region kursplanung
        // kursplanung is split into allgemein and verlauf, and both target objects are always
        // created. A missing allgemein therefore yields a KursGesamt whose kursart and
        // zusatzangabe are null and whose traeger object exists but has a null kennung.
        if (_res?.kursplanung != null)
        {
            // The verlauf conversion repeats the kursdurchfuehrung conversion field for field,
            // including angabeKiBe, angabeBarrierefreiheit and angabeKursform. Lists keep their
            // element order because Select preserves sequence.
            _response.kursplanung = new Kursplanung
            {
                allgemein = new KursGesamt
                {
                    kursart = _res.kursplanung.allgemein?.kursart,
                    traeger = new KursträgerIdentifikation { kennung = _res.kursplanung.allgemein?.traeger?.kennung },
                    zusatzangabe = _res.kursplanung.allgemein?.zusatzangabe
                },
                verlauf = new KursVerlauf
                {
                    abschnittPlanung = _res.kursplanung.verlauf?.abschnittPlanung?
                                           .Select(x => new Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt })
                                           .ToArray(),
                    kursort = new KursortIdentifikation { kennung = _res.kursplanung.verlauf?.kursort?.kennung },
                    maximaleAnzahlTN = _res.kursplanung.verlauf?.maximaleAnzahlTN ?? default(int),
                    angabeKiBe = _res.kursplanung.verlauf?.angabeKiBe ?? false,
                    angabeKiBeSpecified = _res.kursplanung.verlauf?.angabeKiBeSpecified ?? false,
                    angabeBarrierefreiheit = _res.kursplanung.verlauf?.angabeBarrierefreiheit,
                    teilnehmer = _res.kursplanung.verlauf?.teilnehmer?
                                     .Select(x => new TeilnehmerIdentifikation { Aktenzeichen = x.aktenzeichen, Geburtsdatum = x.geburtsdatum })
                                     .ToArray(),
                    unterbrechungen = _res.kursplanung.verlauf?.unterbrechungen?
                                          .Select(x => new Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund })
                                          .ToArray(),
                    unterbrechungInSchulferien = _res.kursplanung.verlauf?.unterbrechungInSchulferien ?? false,
                    unterbrechungInSchulferienSpecified = _res.kursplanung.verlauf?.unterbrechungInSchulferienSpecified ?? false,
                    unterrichtszeiten = _res.kursplanung.verlauf?.unterrichtszeiten?
                                           .Select(x => new Unterrichtszeit
                                           {
                                               von = x.von,
                                               bis = x.bis,
                                               pauseVon = x.pauseVon,
                                               pauseBis = x.pauseBis,
                                               stundenzahl = x.stundenzahl,
                                               wochentag = x.wochentag
                                           })
                                           .ToArray(),
                    angabeKursform = _res.kursplanung.verlauf?.angabeKursform
                }
            };
        }
        #endregion

        #region transaktionsdaten
        // Transaction data holds the transaction kennung and the list of messages from the
        // service. The kennung is copied first, and the messages are added only when the list
        // exists.
        if (_res.transaktionsdaten != null)
        {
            _response.transaktionsdaten = new Transaktionsdaten
            {
                kennung = _res.transaktionsdaten.kennung
            };
            // A missing meldung list leaves the result's meldung unset rather than an empty array,
            // so callers must handle both null and empty.
            if (_res.transaktionsdaten.meldung != null)
            {
                // Each Meldung keeps kennung, beschreibung, meldung and sequenz. Example: three
                // messages in the reply give an array of three Meldung objects in the same order.
                _response.transaktionsdaten.meldung = _res.transaktionsdaten.meldung.
                                                      Select(x => new Meldung
                                                      {
                                                          kennung = x.kennung,
                                                          beschreibung = x.beschreibung,
                                                          meldung = x.meldung,
                                                          sequenz = x.sequenz
                                                      }).ToArray();
            }
        }
        #endregion
        // Returns the converted reply. Nothing in this method inspects the messages for errors, so
        // callers have to examine transaktionsdaten themselves to learn the outcome.
        return _response;
    }

    /// <summary>
    /// Handles version 2.2. Request building and the section checks match Send_23 but use the 2.2
    /// generated types. The one mapping difference is that angabeKursform is not copied, so both
    /// KursVerlauf objects leave it at its default.
    /// </summary>
    private OutputMessages.Kursauskunft Send_22(out object InputMessage,
                                                out object OriginalOutputMessage)
    {
        // Requires Client to be the 2.2 generated client. Any other client type makes the cast
        // throw, and Send then returns null.
        var _client = (Priletra.bamf.KursAuskunftService22.KursAuskunftClient)Client;
        // Same values as the 2.3 request. The generated Transaktionssteuerung and
        // KursIdentifikation types are distinct per version, so this object cannot be shared with
        // the other senders even though its contents are identical.
        var __request = new Priletra.bamf.KursAuskunftService22.KursAuskunftInputMessage
        {
            transaktionssteuerung = new Priletra.bamf.KursAuskunftService22.Transaktionssteuerung
            {
                benutzer                 = Transaktionssteuerung.Benutzer,
                fortzusetzendeTransaktion= Transaktionssteuerung.FortzusetzendeTransaktion,
                mandant                  = Transaktionssteuerung.Mandant,
                nurSynchron              = Transaktionssteuerung.NurSynchron,
                nurSynchronSpecified     = Transaktionssteuerung.nurSynchronFieldSpecified,
                nurValidieren            = Transaktionssteuerung.NurValidieren,
                nurValidierenSpecified   = Transaktionssteuerung.nurValidierenFieldSpecified,
                hersteller               = StaticData.Producer,
                produkt                  = StaticData.Product,
                version                  = StaticData.ProductVersion
            },
            kurs = new Priletra.bamf.KursAuskunftService22.KursIdentifikation
            {
                kennung = kurs.kennung
            }
        };
        // As in every sender, the request goes out before the call, so it is available to the
        // caller when the call succeeds.
        InputMessage = __request;
        // The 2.2 service call. Exceptions are left to Send.
        var _res = _client.kursAuskunftAnfordern(__request);
        // Created up front, so the caller always gets a result object when the call returns, even
        // if every section is missing.
        var _response = new Priletra.bamf.OutputMessages.Kursauskunft();
        // Raw 2.2 reply for callers that need fields which are not mapped here.
        OriginalOutputMessage = _res;

        #region kursabschnittsbeginn
        // Same conversion as in 2.3 minus angabeKursform. When kursdurchfuehrung is missing,
        // angabeKiBe and its Specified flag fall back to false and angabeBarrierefreiheit to null.
        if (_res?.kursabschnittsbeginn != null)
        {
            // The nested defaults work as in 2.3: aktuellerKursabschnitt always exists, and
            // missing begin and end dates become DateTime.MinValue.
            _response.kursabschnittsbeginn = new Priletra.bamf.Data.Kursabschnittsbeginn()
            {
                aktuellerKursabschnitt = new Abschnitt
                {
                    beginn = _res.kursabschnittsbeginn.aktuellerKursabschnitt?.beginn ?? default(DateTime),
                    ende = _res.kursabschnittsbeginn.aktuellerKursabschnitt?.ende ?? default(DateTime),
                    kursabschnitt = _res.kursabschnittsbeginn.aktuellerKursabschnitt?.kursabschnitt
                },
                gesamteAnzahlTN = _res.kursabschnittsbeginn.gesamteAnzahlTN,
                vorzeitigesKursende = _res.kursabschnittsbeginn.vorzeitigesKursende,
                kursdurchfuehrung = new KursVerlauf
                {
                    abschnittPlanung = _res.kursabschnittsbeginn.kursdurchfuehrung?.abschnittPlanung?
                                           .Select(x => new Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt })
                                           .ToArray(),
                    kursort = new KursortIdentifikation { kennung = _res?.kursabschnittsbeginn.kursdurchfuehrung?.kursort?.kennung },
                    maximaleAnzahlTN = _res.kursabschnittsbeginn.kursdurchfuehrung?.maximaleAnzahlTN ?? default(int),
                    angabeKiBe = _res.kursabschnittsbeginn.kursdurchfuehrung?.angabeKiBe ?? false,
                    angabeKiBeSpecified = _res.kursabschnittsbeginn.kursdurchfuehrung?.angabeKiBeSpecified ?? false,
                    angabeBarrierefreiheit = _res.kursabschnittsbeginn.kursdurchfuehrung?.angabeBarrierefreiheit,
                    teilnehmer = _res.kursabschnittsbeginn.kursdurchfuehrung?.teilnehmer?
                                     .Select(x => new TeilnehmerIdentifikation { Aktenzeichen = x.aktenzeichen, Geburtsdatum = x.geburtsdatum })
                                     .ToArray(),
                    unterbrechungen = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungen?
                                          .Select(x => new Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund })
                                          .ToArray(),
                    unterbrechungInSchulferien = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferien ?? false,
                    unterbrechungInSchulferienSpecified = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferienSpecified ?? false,
                    unterrichtszeiten = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterrichtszeiten?
                                           .Select(x => new Unterrichtszeit
                                           {
                                               von = x.von,
                                               bis = x.bis,
                                               pauseVon = x.pauseVon,
                                               pauseBis = x.pauseBis,
                                               stundenzahl = x.stundenzahl,
                                               wochentag = x.wochentag
                                           })
                                           .ToArray()                    
                },
                kursleiter = _res.kursabschnittsbeginn.kursleiter?
                                 .Select(x => new LehrkraftIdentifikation { kennung = x.kennung })
                                 .ToArray(),
                kursortAenderungen = _res.kursabschnittsbeginn.kursortAenderungen?
                                         .Select(x => new KursortÄnderung
                                         {
                                             gueltigAb = x.gueltigAb,
                                             kursort = new KursortIdentifikation { kennung = x.kursort.kennung }
                                         })
                                         .ToArray(),
                lehrmittel = _res.kursabschnittsbeginn.lehrmittel?
                                  .Select(x => new LehrmittelIdentifikation { kennung = x.kennung })
                                  .ToArray()
            };
        }
        #endregion

        #region kursDaten
        // kursDaten is mapped exactly as in 2.3, including the direct read of each change entry's
        // kursort.
        if (_res?.kursDaten != null)
        {
            _response.kursDaten = new KursGesamtAuskunft()
            {
                beginn = _res.kursDaten.beginn,
                kursart = _res.kursDaten.kursart,
                kursortAenderungen = _res.kursDaten.kursortAenderungen?
                                         .Select(x => new KursortÄnderung
                                         {
                                             gueltigAb = x.gueltigAb,
                                             kursort = new KursortIdentifikation { kennung = x.kursort.kennung }
                                         })
                                         .ToArray(),
                zusatzangabe = _res.kursDaten.zusatzangabe
            };
        }
        #endregion

        #region kursplanung
        // kursplanung creates KursGesamt and KursVerlauf as in 2.3, again without angabeKursform.
        if (_res?.kursplanung != null)
        {
            _response.kursplanung = new Kursplanung
            {
                allgemein = new KursGesamt
                {
                    kursart = _res.kursplanung.allgemein?.kursart,
                    traeger = new KursträgerIdentifikation { kennung = _res.kursplanung.allgemein?.traeger?.kennung },
                    zusatzangabe = _res.kursplanung.allgemein?.zusatzangabe
                },
                verlauf = new KursVerlauf
                {
                    abschnittPlanung = _res.kursplanung.verlauf?.abschnittPlanung?
                                           .Select(x => new Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt })
                                           .ToArray(),
                    kursort = new KursortIdentifikation { kennung = _res.kursplanung.verlauf?.kursort?.kennung },
                    maximaleAnzahlTN = _res.kursplanung.verlauf?.maximaleAnzahlTN ?? default(int),
                    angabeKiBe = _res.kursplanung.verlauf?.angabeKiBe ?? false,
                    angabeKiBeSpecified = _res.kursplanung.verlauf?.angabeKiBeSpecified ?? false,
                    angabeBarrierefreiheit = _res.kursplanung.verlauf?.angabeBarrierefreiheit,
                    teilnehmer = _res.kursplanung.verlauf?.teilnehmer?
                                     .Select(x => new TeilnehmerIdentifikation { Aktenzeichen = x.aktenzeichen, Geburtsdatum = x.geburtsdatum })
                                     .ToArray(),
                    unterbrechungen = _res.kursplanung.verlauf?.unterbrechungen?
                                          .Select(x => new Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund })
                                          .ToArray(),
                    unterbrechungInSchulferien = _res.kursplanung.verlauf?.unterbrechungInSchulferien ?? false,
                    unterbrechungInSchulferienSpecified = _res.kursplanung.verlauf?.unterbrechungInSchulferienSpecified ?? false,
                    unterrichtszeiten = _res.kursplanung.verlauf?.unterrichtszeiten?
                                           .Select(x => new Unterrichtszeit
                                           {
                                               von = x.von,
                                               bis = x.bis,
                                               pauseVon = x.pauseVon,
                                               pauseBis = x.pauseBis,
                                               stundenzahl = x.stundenzahl,
                                               wochentag = x.wochentag
                                           })
                                           .ToArray()                    
                }
            };
        }
        #endregion

        #region transaktionsdaten
        // Transaction data and messages map the same way in every version; only the source type
        // comes from the 2.2 namespace.
        if (_res.transaktionsdaten != null)
        {
            _response.transaktionsdaten = new Transaktionsdaten
            {
                kennung = _res.transaktionsdaten.kennung
            };
            if (_res.transaktionsdaten.meldung != null)
            {
                _response.transaktionsdaten.meldung = _res.transaktionsdaten.meldung.
                                                      Select(x => new Meldung
                                                      {
                                                          kennung = x.kennung,
                                                          beschreibung = x.beschreibung,
                                                          meldung = x.meldung,
                                                          sequenz = x.sequenz
                                                      }).ToArray();
            }
        }
        #endregion
        // Returns the 2.2 result. Sections the reply omitted remain unset.
        return _response;
    }

    /// <summary>
    /// Handles version 2.1. Compared with 2.2, the course-run mapping drops angabeKiBe,
    /// angabeKiBeSpecified and angabeBarrierefreiheit as well as angabeKursform, so those stay at
    /// their type defaults in the converted KursVerlauf objects. The kursDaten section is still
    /// mapped.
    /// </summary>
    private OutputMessages.Kursauskunft Send_21(out object InputMessage,
                                                out object OriginalOutputMessage)
    {
        // Requires the 2.1 generated client. A mismatch throws InvalidCastException, which Send
        // catches.
        var _client = (Priletra.bamf.KursAuskunftService21.KursAuskunftClient)Client;
        // The request fields are the same as in the later versions, built from the 2.1 generated
        // request types.
        var __request = new Priletra.bamf.KursAuskunftService21.KursAuskunftInputMessage
        {
            transaktionssteuerung = new Priletra.bamf.KursAuskunftService21.Transaktionssteuerung
            {
                benutzer                 = Transaktionssteuerung.Benutzer,
                fortzusetzendeTransaktion= Transaktionssteuerung.FortzusetzendeTransaktion,
                mandant                  = Transaktionssteuerung.Mandant,
                nurSynchron              = Transaktionssteuerung.NurSynchron,
                nurSynchronSpecified     = Transaktionssteuerung.nurSynchronFieldSpecified,
                nurValidieren            = Transaktionssteuerung.NurValidieren,
                nurValidierenSpecified   = Transaktionssteuerung.nurValidierenFieldSpecified,
                hersteller               = StaticData.Producer,
                produkt                  = StaticData.Product,
                version                  = StaticData.ProductVersion
            },
            kurs = new Priletra.bamf.KursAuskunftService21.KursIdentifikation
            {
                kennung = kurs.kennung
            }
        };
        // Handed out before the call, so it is available whenever the call succeeds.
        InputMessage = __request;
        // The 2.1 service call, left unguarded here so that failures reach Send.
        var _res = _client.kursAuskunftAnfordern(__request);
        // An empty result that the sections below fill.
        var _response = new Priletra.bamf.OutputMessages.Kursauskunft();
        // The raw 2.1 reply is exposed for fields that are not converted.
        OriginalOutputMessage = _res;

        #region kursabschnittsbeginn
        // For the 2.1 reply the KursVerlauf conversion copies the planned sections, course
        // location, maximum participant count, participants, interruptions with their
        // school-holiday flag, and teaching times. Example: a reply with three teilnehmer entries
        // yields a TeilnehmerIdentifikation array of length 3 in the same order; an empty list
        // gives an empty array and a missing list gives null.
        if (_res?.kursabschnittsbeginn != null)
        {
            // Each Unterrichtszeit keeps von, bis, pauseVon, pauseBis, stundenzahl and wochentag
            // one to one; no times are checked or recalculated.
            _response.kursabschnittsbeginn = new Priletra.bamf.Data.Kursabschnittsbeginn()
            {
                aktuellerKursabschnitt = new Abschnitt
                {
                    beginn = _res.kursabschnittsbeginn.aktuellerKursabschnitt?.beginn ?? default(DateTime),
                    ende = _res.kursabschnittsbeginn.aktuellerKursabschnitt?.ende ?? default(DateTime),
                    kursabschnitt = _res.kursabschnittsbeginn.aktuellerKursabschnitt?.kursabschnitt
                },
                gesamteAnzahlTN = _res.kursabschnittsbeginn.gesamteAnzahlTN,
                vorzeitigesKursende = _res.kursabschnittsbeginn.vorzeitigesKursende,
                kursdurchfuehrung = new KursVerlauf
                {
                    abschnittPlanung = _res.kursabschnittsbeginn.kursdurchfuehrung?.abschnittPlanung?
                                           .Select(x => new Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt })
                                           .ToArray(),
                    kursort = new KursortIdentifikation { kennung = _res?.kursabschnittsbeginn.kursdurchfuehrung?.kursort?.kennung },
                    maximaleAnzahlTN = _res.kursabschnittsbeginn.kursdurchfuehrung?.maximaleAnzahlTN ?? default(int),
                    teilnehmer = _res.kursabschnittsbeginn.kursdurchfuehrung?.teilnehmer?
                                     .Select(x => new TeilnehmerIdentifikation { Aktenzeichen = x.aktenzeichen, Geburtsdatum = x.geburtsdatum })
                                     .ToArray(),
                    unterbrechungen = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungen?
                                          .Select(x => new Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund })
                                          .ToArray(),
                    unterbrechungInSchulferien = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferien ?? false,
                    unterbrechungInSchulferienSpecified = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferienSpecified ?? false,
                    unterrichtszeiten = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterrichtszeiten?
                                           .Select(x => new Unterrichtszeit
                                           {
                                               von = x.von,
                                               bis = x.bis,
                                               pauseVon = x.pauseVon,
                                               pauseBis = x.pauseBis,
                                               stundenzahl = x.stundenzahl,
                                               wochentag = x.wochentag
                                           })
                                           .ToArray()                    
                },
                kursleiter = _res.kursabschnittsbeginn.kursleiter?
                                 .Select(x => new LehrkraftIdentifikation { kennung = x.kennung })
                                 .ToArray(),
                kursortAenderungen = _res.kursabschnittsbeginn.kursortAenderungen?
                                         .Select(x => new KursortÄnderung
                                         {
                                             gueltigAb = x.gueltigAb,
                                             kursort = new KursortIdentifikation { kennung = x.kursort.kennung }
                                         })
                                         .ToArray(),
                lehrmittel = _res.kursabschnittsbeginn.lehrmittel?
                                  .Select(x => new LehrmittelIdentifikation { kennung = x.kennung })
                                  .ToArray()
            };
        }
        #endregion

        #region kursDaten
        // kursDaten is mapped as in the later versions, with each change entry expected to carry a
        // kursort.
        if (_res?.kursDaten != null)
        {
            _response.kursDaten = new KursGesamtAuskunft()
            {
                beginn = _res.kursDaten.beginn,
                kursart = _res.kursDaten.kursart,
                kursortAenderungen = _res.kursDaten.kursortAenderungen?
                                         .Select(x => new KursortÄnderung
                                         {
                                             gueltigAb = x.gueltigAb,
                                             kursort = new KursortIdentifikation { kennung = x.kursort.kennung }
                                         })
                                         .ToArray(),
                zusatzangabe = _res.kursDaten.zusatzangabe
            };
        }
        #endregion

        #region kursplanung
        // kursplanung without the KiBe, Barrierefreiheit and Kursform fields, matching the 2.1
        // reply types.
        if (_res?.kursplanung != null)
        {
            // Both allgemein and verlauf are created even when the reply lacks them, so consumers
            // always find non-null objects whose inner values may be null, 0 or false.
            _response.kursplanung = new Kursplanung
            {
                allgemein = new KursGesamt
                {
                    kursart = _res.kursplanung.allgemein?.kursart,
                    traeger = new KursträgerIdentifikation { kennung = _res.kursplanung.allgemein?.traeger?.kennung },
                    zusatzangabe = _res.kursplanung.allgemein?.zusatzangabe
                },
                verlauf = new KursVerlauf
                {
                    abschnittPlanung = _res.kursplanung.verlauf?.abschnittPlanung?
                                           .Select(x => new Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt })
                                           .ToArray(),
                    kursort = new KursortIdentifikation { kennung = _res.kursplanung.verlauf?.kursort?.kennung },
                    maximaleAnzahlTN = _res.kursplanung.verlauf?.maximaleAnzahlTN ?? default(int),
                    teilnehmer = _res.kursplanung.verlauf?.teilnehmer?
                                     .Select(x => new TeilnehmerIdentifikation { Aktenzeichen = x.aktenzeichen, Geburtsdatum = x.geburtsdatum })
                                     .ToArray(),
                    unterbrechungen = _res.kursplanung.verlauf?.unterbrechungen?
                                          .Select(x => new Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund })
                                          .ToArray(),
                    unterbrechungInSchulferien = _res.kursplanung.verlauf?.unterbrechungInSchulferien ?? false,
                    unterbrechungInSchulferienSpecified = _res.kursplanung.verlauf?.unterbrechungInSchulferienSpecified ?? false,
                    unterrichtszeiten = _res.kursplanung.verlauf?.unterrichtszeiten?
                                           .Select(x => new Unterrichtszeit
                                           {
                                               von = x.von,
                                               bis = x.bis,
                                               pauseVon = x.pauseVon,
                                               pauseBis = x.pauseBis,
                                               stundenzahl = x.stundenzahl,
                                               wochentag = x.wochentag
                                           })
                                           .ToArray()  
                }
            };
        }
        #endregion

        #region transaktionsdaten
        // Same transaction data conversion as in every version.
        if (_res.transaktionsdaten != null)
        {
            _response.transaktionsdaten = new Transaktionsdaten
            {
                kennung = _res.transaktionsdaten.kennung
            };
            // Skips the conversion when the reply carries no message list, so the result's meldung
            // stays unset.
            if (_res.transaktionsdaten.meldung != null)
            {
                _response.transaktionsdaten.meldung = _res.transaktionsdaten.meldung.
                                                      Select(x => new Meldung
                                                      {
                                                          kennung = x.kennung,
                                                          beschreibung = x.beschreibung,
                                                          meldung = x.meldung,
                                                          sequenz = x.sequenz
                                                      }).ToArray();
            }
        }
        #endregion
        // Returns the 2.1 result.
        return _response;
    }

    /// <summary>
    /// Handles version 2.0, the smallest mapping. It uses the same fields as 2.1 for
    /// kursabschnittsbeginn, kursplanung and transaktionsdaten but has no kursDaten section, so
    /// kursDaten on the result is never set on this path.
    /// </summary>
    private Priletra.bamf.OutputMessages.Kursauskunft Send_20(out object InputMessage,
                                                            out object OriginalOutputMessage)
    {
        // Requires the 2.0 generated client; any other client type fails the cast and Send returns
        // null.
        var _client = (Priletra.bamf.KursAuskunftService20.KursAuskunftClient)Client;
        // The request is built like the later versions, from the 2.0 generated types.
        var __request = new Priletra.bamf.KursAuskunftService20.KursAuskunftInputMessage
        {
            transaktionssteuerung = new Priletra.bamf.KursAuskunftService20.Transaktionssteuerung
            {
                benutzer                 = Transaktionssteuerung.Benutzer,
                fortzusetzendeTransaktion= Transaktionssteuerung.FortzusetzendeTransaktion,
                mandant                  = Transaktionssteuerung.Mandant,
                nurSynchron              = Transaktionssteuerung.NurSynchron,
                nurSynchronSpecified     = Transaktionssteuerung.nurSynchronFieldSpecified,
                nurValidieren            = Transaktionssteuerung.NurValidieren,
                nurValidierenSpecified   = Transaktionssteuerung.nurValidierenFieldSpecified,
                hersteller               = StaticData.Producer,
                produkt                  = StaticData.Product,
                version                  = StaticData.ProductVersion
            },
            kurs = new Priletra.bamf.KursAuskunftService20.KursIdentifikation
            {
                kennung = kurs.kennung
            }
        };
        // The request is exposed before the call, as in the other senders.
        InputMessage = __request;
        // The 2.0 service call, with failures left to Send.
        var _res = _client.kursAuskunftAnfordern(__request);
        // Created before mapping, so a reply without sections still gives a non-null, empty
        // result.
        var _response = new Priletra.bamf.OutputMessages.Kursauskunft();
        // Raw 2.0 reply for callers.
        OriginalOutputMessage = _res;

        #region kursabschnittsbeginn
        // Skipped when the reply or this section is null. Otherwise the nested objects are always
        // created, with the same fallbacks as in 2.1.
        if (_res?.kursabschnittsbeginn != null)
        {
            // The field set matches 2.1 exactly, so converted 2.0 and 2.1 replies for this section
            // differ only in values.
            _response.kursabschnittsbeginn = new Priletra.bamf.Data.Kursabschnittsbeginn()
            {
                aktuellerKursabschnitt = new Abschnitt
                {
                    beginn = _res.kursabschnittsbeginn.aktuellerKursabschnitt?.beginn ?? default(DateTime),
                    ende = _res.kursabschnittsbeginn.aktuellerKursabschnitt?.ende ?? default(DateTime),
                    kursabschnitt = _res.kursabschnittsbeginn.aktuellerKursabschnitt?.kursabschnitt
                },
                gesamteAnzahlTN = _res.kursabschnittsbeginn.gesamteAnzahlTN,
                vorzeitigesKursende = _res.kursabschnittsbeginn.vorzeitigesKursende,
                kursdurchfuehrung = new KursVerlauf
                {
                    abschnittPlanung = _res.kursabschnittsbeginn.kursdurchfuehrung?.abschnittPlanung?
                                           .Select(x => new Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt })
                                           .ToArray(),
                    kursort = new KursortIdentifikation { kennung = _res?.kursabschnittsbeginn.kursdurchfuehrung?.kursort?.kennung },
                    maximaleAnzahlTN = _res.kursabschnittsbeginn.kursdurchfuehrung?.maximaleAnzahlTN ?? default(int),
                    teilnehmer = _res.kursabschnittsbeginn.kursdurchfuehrung?.teilnehmer?
                                     .Select(x => new TeilnehmerIdentifikation { Aktenzeichen = x.aktenzeichen, Geburtsdatum = x.geburtsdatum })
                                     .ToArray(),
                    unterbrechungen = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungen?
                                          .Select(x => new Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund })
                                          .ToArray(),
                    unterbrechungInSchulferien = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferien ?? false,
                    unterbrechungInSchulferienSpecified = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterbrechungInSchulferienSpecified ?? false,
                    unterrichtszeiten = _res.kursabschnittsbeginn.kursdurchfuehrung?.unterrichtszeiten?
                                           .Select(x => new Unterrichtszeit
                                           {
                                               von = x.von,
                                               bis = x.bis,
                                               pauseVon = x.pauseVon,
                                               pauseBis = x.pauseBis,
                                               stundenzahl = x.stundenzahl,
                                               wochentag = x.wochentag
                                           })
                                           .ToArray()                    
                },
                kursleiter = _res.kursabschnittsbeginn.kursleiter?
                                 .Select(x => new LehrkraftIdentifikation { kennung = x.kennung })
                                 .ToArray(),
                kursortAenderungen = _res.kursabschnittsbeginn.kursortAenderungen?
                                         .Select(x => new KursortÄnderung
                                         {
                                             gueltigAb = x.gueltigAb,
                                             kursort = new KursortIdentifikation { kennung = x.kursort.kennung }
                                         })
                                         .ToArray(),
                lehrmittel = _res.kursabschnittsbeginn.lehrmittel?
                                  .Select(x => new LehrmittelIdentifikation { kennung = x.kennung })
                                  .ToArray()
            };
        }
        #endregion

        #region kursplanung
        // kursplanung is mapped as in 2.1. It directly follows kursabschnittsbeginn because this
        // version has no kursDaten section.
        if (_res?.kursplanung != null)
        {
            // allgemein and verlauf are both always instantiated; a missing traeger gives a
            // KursträgerIdentifikation with a null kennung.
            _response.kursplanung = new Kursplanung
            {
                allgemein = new KursGesamt
                {
                    kursart = _res.kursplanung.allgemein?.kursart,
                    traeger = new KursträgerIdentifikation { kennung = _res.kursplanung.allgemein?.traeger?.kennung },
                    zusatzangabe = _res.kursplanung.allgemein?.zusatzangabe
                },
                verlauf = new KursVerlauf
                {
                    abschnittPlanung = _res.kursplanung.verlauf?.abschnittPlanung?
                                           .Select(x => new Abschnitt { beginn = x.beginn, ende = x.ende, kursabschnitt = x.kursabschnitt })
                                           .ToArray(),
                    kursort = new KursortIdentifikation { kennung = _res.kursplanung.verlauf?.kursort?.kennung },
                    maximaleAnzahlTN = _res.kursplanung.verlauf?.maximaleAnzahlTN ?? default(int),
                    teilnehmer = _res.kursplanung.verlauf?.teilnehmer?
                                     .Select(x => new TeilnehmerIdentifikation { Aktenzeichen = x.aktenzeichen, Geburtsdatum = x.geburtsdatum })
                                     .ToArray(),
                    unterbrechungen = _res.kursplanung.verlauf?.unterbrechungen?
                                          .Select(x => new Kursunterbrechung { von = x.von, bis = x.bis, grund = x.grund })
                                          .ToArray(),
                    unterbrechungInSchulferien = _res.kursplanung.verlauf?.unterbrechungInSchulferien ?? false,
                    unterbrechungInSchulferienSpecified = _res.kursplanung.verlauf?.unterbrechungInSchulferienSpecified ?? false,
                    unterrichtszeiten = _res.kursplanung.verlauf?.unterrichtszeiten?
                                           .Select(x => new Unterrichtszeit
                                           {
                                               von = x.von,
                                               bis = x.bis,
                                               pauseVon = x.pauseVon,
                                               pauseBis = x.pauseBis,
                                               stundenzahl = x.stundenzahl,
                                               wochentag = x.wochentag
                                           })
                                           .ToArray()  
                }
            };
        }
        #endregion

        #region transaktionsdaten
        // Transaction data is converted as in every version.
        if (_res.transaktionsdaten != null)
        {
            _response.transaktionsdaten = new Transaktionsdaten
            {
                kennung = _res.transaktionsdaten.kennung
            };
            // A missing message list leaves meldung unset rather than empty.
            if (_res.transaktionsdaten.meldung != null)
            {
                // Copies kennung, beschreibung, meldung and sequenz for each message, keeping the
                // reply's order.
                _response.transaktionsdaten.meldung = _res.transaktionsdaten.meldung.
                                                      Select(x => new Meldung
                                                      {
                                                          kennung = x.kennung,
                                                          beschreibung = x.beschreibung,
                                                          meldung = x.meldung,
                                                          sequenz = x.sequenz
                                                      }).ToArray();
            }
        }
        #endregion
        // Returns the 2.0 result, in which kursDaten is always left unset.
        return _response;
    }
}
