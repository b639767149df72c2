/*
 * Builds a course-planning request from this message's properties, sends it to whichever service
 * version is configured, and maps the reply back into the shared output type. Send picks one of
 * four private methods from the major.minor version. Each method copies Transaktionssteuerung,
 * kursplanung and grundNachtraeglichErfasst into that version's generated client types, calls
 * kursplanungErfassen on Client cast to that version's client, and converts the reply. The out
 * parameters hand back the raw request and raw reply. Exceptions go to
 * Helper.HandleWebRequestException; if it returns, the result and both out values are null.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using Priletra.bamf.Data;
using Priletra.bamf.OutputMessages;

namespace Priletra.bamf.InputMessages
{
  /// <summary>
  /// Daten zur Kursplanung erfassen.
  /// </summary>
  [MessageDescription("Kursplanung erfassen", BamfDatentypen.KursplanErfassen)]
  public class KursplanungErfassen : InputMessageBase
  {
    /// <summary>
    /// Gibt die URL der Schnittstelle zurück.
    /// </summary>
    public override string EndpointAddress => "KursplanungErfassen/";

    /// <summary>
    /// Standardkonstruktor.
    /// </summary>
    public KursplanungErfassen() : base()
    { }

    /// <summary>
    /// Konstruktor mit Übergabe der Parameter.
    /// Hierüber kann der Benutzer, das Passwort und die Umgebung direkt übergeben werden.
    /// </summary>
    /// <param name="UseTestEnvironment"></param>
    /// <param name="Username"></param>
    /// <param name="Password"></param>
    public KursplanungErfassen(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password)
    { }

    /// <summary>
    /// Erfasste Kursplanung.
    /// </summary>
    [XmlElement(Order = 1)]
    public Kursplanung kursplanung { get; set; }

    /// <summary>
    /// Grund für nachträgliche Erfassung.
    /// </summary>
    [XmlElement(Order = 2)]
    public string grundNachtraeglichErfasst { get; set; }

    /// <summary>
    /// Sends the planning using the configured service version and returns the mapped reply.
    /// Version.Version.ToString(2) keeps only major and minor, so version 2.3.1 yields "2.3" and
    /// goes to Send_23. A value such as "2.1" reaches the default arm, whose exception is caught
    /// below like any other.
    /// </summary>
    public override OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
    {
      // The try covers building the request, the service call and the reply mapping, so a failure
      // at any of these steps ends in the catch.
      try
      {
        return Version.Version.ToString(2) switch
        {
          "1.0" => Send_10(out InputMessage, out OriginalOutputMessage),
          "2.0" => Send_20(out InputMessage, out OriginalOutputMessage),
          "2.2" => Send_22(out InputMessage, out OriginalOutputMessage),
          "2.3" => Send_23(out InputMessage, out OriginalOutputMessage),
          _ => throw new Exception($"Version {Version.Version.ToString(2)} is not implemented.")
        };
      }
      catch (Exception ex)
      {
        // If HandleWebRequestException returns instead of throwing, the caller gets null and must
        // treat that as failure.
        Helper.HandleWebRequestException(ex);
        // Out parameters must be assigned on every path, and the exception may have occurred
        // before the Send_xx method assigned them, so both are reset to null here.
        InputMessage = null;
        OriginalOutputMessage = null;
        return null;
      }
    }

    /// <summary>
    /// Maps to the 2.3 service. It matches Send_22 except for the extra angabeKursform at the end
    /// of the course flow.
    /// </summary>
    private OutputMessages.KursplanungErfassen Send_23(out object InputMessage, out object OriginalOutputMessage)
    {
      // Client must already be the 2.3 client. Any other type makes this cast throw, and Send's
      // catch handles it.
      var Service = (KursplanungErfassenService23.KursplanungErfassenClient)Client;

      // Producer, product and version come from StaticData, not from the caller. Each *Specified
      // flag is copied with its value, so the XmlSerializer writes the optional boolean only when
      // the flag is true.
      var input = new KursplanungErfassenService23.KursplanungErfassenInputMessage()
      {
        transaktionssteuerung = new KursplanungErfassenService23.Transaktionssteuerung()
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
        kursplanung = new KursplanungErfassenService23.Kursplanung(),
        grundNachtraeglichErfasst = grundNachtraeglichErfasst
      };

      // kursplanung, allgemein and traeger are dereferenced without null checks, so all three must
      // be set before Send. A NullReferenceException here ends in Send's catch. traeger is always
      // created, even when its kennung is null.
      input.kursplanung.allgemein = new KursplanungErfassenService23.KursGesamt()
      {
        kursart = kursplanung.allgemein.kursart,
        traeger = new KursplanungErfassenService23.KurstraegerIdentifikation()
        {
          kennung = kursplanung.allgemein.traeger.kennung
        },
        zusatzangabe = kursplanung.allgemein.zusatzangabe
      };
      // verlauf on the target is always created, and the source verlauf must be non-null because
      // the lines below read it directly.
      input.kursplanung.verlauf = new KursplanungErfassenService23.KursVerlauf();

      // The course location is optional. Without one, the target kursort stays null and is left
      // out of the request.
      if (kursplanung.verlauf.kursort != null)
      {
        input.kursplanung.verlauf.kursort = new KursplanungErfassenService23.KursortIdentifikation()
        {
          kennung = kursplanung.verlauf.kursort.kennung
        };
      }

      // These scalar fields are copied as they are, with no validation or range check on
      // maximaleAnzahlTN.
      input.kursplanung.verlauf.angabeBarrierefreiheit = kursplanung.verlauf.angabeBarrierefreiheit;
      input.kursplanung.verlauf.angabeKiBe = kursplanung.verlauf.angabeKiBe;
      input.kursplanung.verlauf.angabeKiBeSpecified = kursplanung.verlauf.angabeKiBeSpecified;
      input.kursplanung.verlauf.maximaleAnzahlTN = kursplanung.verlauf.maximaleAnzahlTN;
      // abschnittPlanung is read without a null check, so the source needs at least an empty
      // collection. Each section becomes a new Abschnitt in source order, and an empty source
      // gives an empty array.
      input.kursplanung.verlauf.abschnittPlanung =
      [
        .. kursplanung.verlauf.abschnittPlanung.Select(x => new KursplanungErfassenService23.Abschnitt()
        {
          beginn = x.beginn,
          ende = x.ende,
          kursabschnitt = x.kursabschnitt
        })
      ];

      // Participants are optional. A null source leaves the target null, while an empty list gives
      // an empty array.
      if (kursplanung.verlauf.teilnehmer != null)
      {
        // Source properties Aktenzeichen and Geburtsdatum map to the lower-case fields of the
        // generated type.
        input.kursplanung.verlauf.teilnehmer =
        [
          .. kursplanung.verlauf.teilnehmer.Select(x => new KursplanungErfassenService23.TeilnehmerIdentifikation()
          {
            aktenzeichen = x.Aktenzeichen,
            geburtsdatum = x.Geburtsdatum
          })
        ];
      }
      // Interruptions are copied one to one, with von, bis and grund kept as they are. No date
      // order is checked here.
      if (kursplanung.verlauf.unterbrechungen != null)
      {
        input.kursplanung.verlauf.unterbrechungen =
          [
          .. kursplanung.verlauf.unterbrechungen.Select(x => new KursplanungErfassenService23.Kursunterbrechung()
          {
            bis = x.bis,
            von = x.von,
            grund = x.grund
          })
        ];
      }

      // The value and its Specified flag travel together. If the flag is false, the value is not
      // serialized.
      input.kursplanung.verlauf.unterbrechungInSchulferien = kursplanung.verlauf.unterbrechungInSchulferien;
      input.kursplanung.verlauf.unterbrechungInSchulferienSpecified = kursplanung.verlauf.unterbrechungInSchulferienSpecified;
      // Each teaching time keeps its weekday, times, break window and stundenzahl. Nothing here
      // checks that the break lies inside von and bis.
      if (kursplanung.verlauf.unterrichtszeiten != null)
      {
        input.kursplanung.verlauf.unterrichtszeiten =
          [
          .. kursplanung.verlauf.unterrichtszeiten.Select(x => new KursplanungErfassenService23.Unterrichtszeit()
          {
            bis = x.bis,
            pauseBis = x.pauseBis,
            von = x.von,
            pauseVon = x.pauseVon,
            stundenzahl = x.stundenzahl,
            wochentag = x.wochentag
          })
        ];
      }
      // Only version 2.3 sends angabeKursform. Older versions have no such field.
      input.kursplanung.verlauf.angabeKursform = kursplanung.verlauf.angabeKursform;

      // Set before the call so the out value is assigned once the request is complete. If the call
      // throws, Send's catch replaces it with null.
      InputMessage = input;

      // A synchronous call on the generated client. It blocks until the service replies or the
      // call fails.
      var output = Service.kursplanungErfassen(input);

      var ret = new OutputMessages.KursplanungErfassen();

      // The unmapped reply is handed back so callers can read fields that the mapping below leaves
      // out.
      OriginalOutputMessage = output;

      // ret.kurs is created only when the reply names a course, so callers must expect null when
      // no course was created.
      if (output?.kurs != null)
      {
        ret.kurs = new KursIdentifikation()
        {
          kennung = output.kurs.kennung
        };
      }
      // Only the transaction kennung and the messages are carried over. Other fields of the
      // reply's transaktionsdaten are dropped.
      if (output.transaktionsdaten != null)
      {
        ret.transaktionsdaten = new Transaktionsdaten()
        {
          kennung = output.transaktionsdaten.kennung
        };
        if (output.transaktionsdaten.meldung != null)
        {
          // Each message keeps kennung, description, text and sequenz, in the order the service
          // sent them.
          ret.transaktionsdaten.meldung =
          [
            .. output.transaktionsdaten.meldung.Select(x => new Meldung()
            {
              kennung = x.kennung,
              beschreibung = x.beschreibung,
              meldung = x.meldung,
              sequenz = x.sequenz
            })
          ];
        }
      }

      // Fields the reply did not fill stay null on ret.
      return ret;
    }

    /// <summary>
    /// Maps to the 2.2 service. It builds the same request as Send_23 but without angabeKursform.
    /// </summary>
    private OutputMessages.KursplanungErfassen Send_22(out object InputMessage, out object OriginalOutputMessage)
    {
      // Requires Client to be the 2.2 client. A mismatch throws InvalidCastException, which Send's
      // catch handles.
      var Service = (KursplanungErfassenService22.KursplanungErfassenClient)Client;

      var input = new KursplanungErfassenService22.KursplanungErfassenInputMessage()
      {
        transaktionssteuerung = new KursplanungErfassenService22.Transaktionssteuerung()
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
        kursplanung = new KursplanungErfassenService22.Kursplanung(),
        grundNachtraeglichErfasst = grundNachtraeglichErfasst
      };

      // The same preconditions apply as in Send_23: kursplanung, allgemein and traeger must be
      // non-null.
      input.kursplanung.allgemein = new KursplanungErfassenService22.KursGesamt()
      {
        kursart = kursplanung.allgemein.kursart,
        traeger = new KursplanungErfassenService22.KurstraegerIdentifikation()
        {
          kennung = kursplanung.allgemein.traeger.kennung
        },
        zusatzangabe = kursplanung.allgemein.zusatzangabe
      };
      input.kursplanung.verlauf = new KursplanungErfassenService22.KursVerlauf();
      if (kursplanung.verlauf.kursort != null)
      {
        input.kursplanung.verlauf.kursort = new KursplanungErfassenService22.KursortIdentifikation()
        {
          kennung = kursplanung.verlauf.kursort.kennung
        };
      }
      // Accessibility and KiBe details exist from 2.2 on. angabeKiBe is sent only when
      // angabeKiBeSpecified is true.
      input.kursplanung.verlauf.angabeBarrierefreiheit = kursplanung.verlauf.angabeBarrierefreiheit;
      input.kursplanung.verlauf.angabeKiBe = kursplanung.verlauf.angabeKiBe;
      input.kursplanung.verlauf.angabeKiBeSpecified = kursplanung.verlauf.angabeKiBeSpecified;
      input.kursplanung.verlauf.maximaleAnzahlTN = kursplanung.verlauf.maximaleAnzahlTN;
      // abschnittPlanung must not be null. Sections are copied in order.
      input.kursplanung.verlauf.abschnittPlanung =
      [
        .. kursplanung.verlauf.abschnittPlanung.Select(x => new KursplanungErfassenService22.Abschnitt()
        {
          beginn = x.beginn,
          ende = x.ende,
          kursabschnitt = x.kursabschnitt
        })
      ];
      // Participants, interruptions and teaching times are each optional and are copied only when
      // present.
      if (kursplanung.verlauf.teilnehmer != null)
      {
        input.kursplanung.verlauf.teilnehmer =
        [
          .. kursplanung.verlauf.teilnehmer.Select(x => new KursplanungErfassenService22.TeilnehmerIdentifikation()
          {
            aktenzeichen = x.Aktenzeichen,
            geburtsdatum = x.Geburtsdatum
          })
        ];
      }
      if (kursplanung.verlauf.unterbrechungen != null)
      {
        input.kursplanung.verlauf.unterbrechungen =
        [
          .. kursplanung.verlauf.unterbrechungen.Select(x => new KursplanungErfassenService22.Kursunterbrechung()
          {
            bis = x.bis,
            von = x.von,
            grund = x.grund
          })
        ];
      }
      input.kursplanung.verlauf.unterbrechungInSchulferien = kursplanung.verlauf.unterbrechungInSchulferien;
      input.kursplanung.verlauf.unterbrechungInSchulferienSpecified = kursplanung.verlauf.unterbrechungInSchulferienSpecified;
      if (kursplanung.verlauf.unterrichtszeiten != null)
      {
        input.kursplanung.verlauf.unterrichtszeiten =
        [
          .. kursplanung.verlauf.unterrichtszeiten.Select(x => new KursplanungErfassenService22.Unterrichtszeit()
          {
            bis = x.bis,
            pauseBis = x.pauseBis,
            von = x.von,
            pauseVon = x.pauseVon,
            stundenzahl = x.stundenzahl,
            wochentag = x.wochentag
          })
        ];
      }
      // The raw 2.2 request object goes back to the caller.
      InputMessage = input;

      var output = Service.kursplanungErfassen(input);
      var ret = new OutputMessages.KursplanungErfassen();
      OriginalOutputMessage = output;
      // The reply mapping is the same as for 2.3: course id, transaction kennung and messages.
      if (output?.kurs != null)
      {
        ret.kurs = new KursIdentifikation()
        {
          kennung = output.kurs.kennung
        };
      }
      if (output.transaktionsdaten != null)
      {
        ret.transaktionsdaten = new Transaktionsdaten()
        {
          kennung = output.transaktionsdaten.kennung
        };
        if (output.transaktionsdaten.meldung != null)
        {
          ret.transaktionsdaten.meldung =
          [
            .. output.transaktionsdaten.meldung.Select(x => new Meldung()
            {
              kennung = x.kennung,
              beschreibung = x.beschreibung,
              meldung = x.meldung,
              sequenz = x.sequenz
            })
          ];
        }
      }

      // Returns the mapped reply. Unfilled parts stay null.
      return ret;
    }

    /// <summary>
    /// Maps to the 2.0 service. It sends neither accessibility, KiBe nor course-form details, so
    /// those source fields are ignored for this version.
    /// </summary>
    private OutputMessages.KursplanungErfassen Send_20(out object InputMessage, out object OriginalOutputMessage)
    {
      // Requires Client to be the 2.0 client. Any other type throws on this cast.
      var Service = (KursplanungErfassenService20.KursplanungErfassenClient)Client;

      // Like the newer versions, 2.0 sends producer, product and version from StaticData with each
      // transaction.
      var input = new KursplanungErfassenService20.KursplanungErfassenInputMessage()
      {
        transaktionssteuerung = new KursplanungErfassenService20.Transaktionssteuerung()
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
        kursplanung = new KursplanungErfassenService20.Kursplanung(),
        grundNachtraeglichErfasst = grundNachtraeglichErfasst
      };

      // General course data has the same shape as in 2.2 and 2.3, with traeger always created.
      input.kursplanung.allgemein = new KursplanungErfassenService20.KursGesamt()
      {
        kursart = kursplanung.allgemein.kursart,
        traeger = new KursplanungErfassenService20.KurstraegerIdentifikation()
        {
          kennung = kursplanung.allgemein.traeger.kennung
        },
        zusatzangabe = kursplanung.allgemein.zusatzangabe
      };
      input.kursplanung.verlauf = new KursplanungErfassenService20.KursVerlauf();
      if (kursplanung.verlauf.kursort != null)
      {
        input.kursplanung.verlauf.kursort = new KursplanungErfassenService20.KursortIdentifikation()
        {
          kennung = kursplanung.verlauf.kursort.kennung
        };
      }
      // After the optional location, the course flow carries only the participant limit, the
      // sections and the optional lists below.
      input.kursplanung.verlauf.maximaleAnzahlTN = kursplanung.verlauf.maximaleAnzahlTN;
      // abschnittPlanung is again read without a null check and copied section by section.
      input.kursplanung.verlauf.abschnittPlanung =
      [
        .. kursplanung.verlauf.abschnittPlanung.Select(x => new KursplanungErfassenService20.Abschnitt()
        {
          beginn = x.beginn,
          ende = x.ende,
          kursabschnitt = x.kursabschnitt
        })
      ];
      if (kursplanung.verlauf.teilnehmer != null)
      {
        input.kursplanung.verlauf.teilnehmer =
        [
          .. kursplanung.verlauf.teilnehmer.Select(x => new KursplanungErfassenService20.TeilnehmerIdentifikation()
          {
            aktenzeichen = x.Aktenzeichen,
            geburtsdatum = x.Geburtsdatum
          })
        ];
      }
      if (kursplanung.verlauf.unterbrechungen != null)
      {
        input.kursplanung.verlauf.unterbrechungen =
        [
          .. kursplanung.verlauf.unterbrechungen.Select(x => new KursplanungErfassenService20.Kursunterbrechung()
          {
            bis = x.bis,
            von = x.von,
            grund = x.grund
          })
        ];
      }
      // School-holiday interruption is sent only if its Specified flag is set.
      input.kursplanung.verlauf.unterbrechungInSchulferien = kursplanung.verlauf.unterbrechungInSchulferien;
      input.kursplanung.verlauf.unterbrechungInSchulferienSpecified = kursplanung.verlauf.unterbrechungInSchulferienSpecified;
      if (kursplanung.verlauf.unterrichtszeiten != null)
      {
        input.kursplanung.verlauf.unterrichtszeiten =
        [
          .. kursplanung.verlauf.unterrichtszeiten.Select(x => new KursplanungErfassenService20.Unterrichtszeit()
          {
            bis = x.bis,
            pauseBis = x.pauseBis,
            von = x.von,
            pauseVon = x.pauseVon,
            stundenzahl = x.stundenzahl,
            wochentag = x.wochentag
          })
        ];
      }
      // Assigned before the call. Send's catch resets it if the call fails.
      InputMessage = input;

      var output = Service.kursplanungErfassen(input);

      var ret = new OutputMessages.KursplanungErfassen();

      OriginalOutputMessage = output;

      // As in the newer versions, the course identifier comes from output.kurs.
      if (output?.kurs != null)
      {
        ret.kurs = new KursIdentifikation()
        {
          kennung = output.kurs.kennung
        };
      }
      if (output.transaktionsdaten != null)
      {
        ret.transaktionsdaten = new Transaktionsdaten()
        {
          kennung = output.transaktionsdaten.kennung
        };
        if (output.transaktionsdaten.meldung != null)
        {
          ret.transaktionsdaten.meldung =
          [
            .. output.transaktionsdaten.meldung.Select(x => new Meldung()
            {
              kennung = x.kennung,
              beschreibung = x.beschreibung,
              meldung = x.meldung,
              sequenz = x.sequenz
            })
          ];
        }
      }

      // Returns the mapped reply.
      return ret;
    }

    /// <summary>
    /// Maps to the 1.0 service, whose request has a different layout. Course fields sit in
    /// kursdaten, participants sit beside it, sections are called modulplanung, and the transaction
    /// carries no producer or product data.
    /// </summary>
    private OutputMessages.KursplanungErfassen Send_10(out object InputMessage, out object OriginalOutputMessage)
    {
      // Requires Client to be the 1.0 client. A mismatch throws here.
      var Service = (KursplanungErfassenService10.KursplanungErfassenClient)Client;

      // Version 1.0's Transaktionssteuerung has no hersteller, produkt or version, so StaticData
      // is not sent.
      var input = new KursplanungErfassenService10.KursplanungErfassenInputMessage()
      {
        transaktionssteuerung = new KursplanungErfassenService10.Transaktionssteuerung()
        {
          benutzer = Transaktionssteuerung.Benutzer,
          fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
          mandant = Transaktionssteuerung.Mandant,
          nurSynchron = Transaktionssteuerung.NurSynchron,
          nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
          nurValidieren = Transaktionssteuerung.NurValidieren,
          nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified
        },
        kursplanung = new KursplanungErfassenService10.KursplanungDaten(),
        grundNachtraeglichErfasst = grundNachtraeglichErfasst
      };

      // Only kursart is set up front. The other kursdaten fields are filled in one by one below.
      input.kursplanung.kursdaten = new KursplanungErfassenService10.Kursdaten()
      {
        kursart = kursplanung.allgemein.kursart
      };
      // Unlike the newer versions, the location is sent only when it carries a non-null kennung,
      // not merely when the kursort object exists.
      if (kursplanung?.verlauf?.kursort?.kennung != null)
      {
        input.kursplanung.kursdaten.kursort = new KursplanungErfassenService10.KursortIdentifikation()
        {
          kennung = kursplanung.verlauf.kursort.kennung
        };
      }
      // The provider is left out when its kennung is null, while the newer versions always create
      // traeger.
      if (kursplanung.allgemein.traeger.kennung != null)
      {
        input.kursplanung.kursdaten.traeger = new KursplanungErfassenService10.KurstraegerIdentifikation()
        {
          kennung = kursplanung.allgemein.traeger.kennung
        };
      }
      input.kursplanung.kursdaten.maximaleAnzahlTN = kursplanung.verlauf.maximaleAnzahlTN;
      // The source's abschnittPlanung becomes 1.0's modulplanung, copied field by field. It must
      // not be null.
      input.kursplanung.kursdaten.modulplanung =
      [
        .. kursplanung.verlauf.abschnittPlanung.Select(x => new KursplanungErfassenService10.ModulplanungDaten()
        {
          beginn = x.beginn,
          ende = x.ende,
          kursabschnitt = x.kursabschnitt
        })
      ];
      // zusatzangabe belongs to kursdaten in 1.0, not to a separate general block.
      input.kursplanung.kursdaten.zusatzangabe = kursplanung.allgemein.zusatzangabe;
      // Participants go on kursplanung itself, beside kursdaten rather than inside it.
      if (kursplanung.verlauf.teilnehmer != null)
      {
        input.kursplanung.teilnehmer =
        [
          .. kursplanung.verlauf.teilnehmer.Select(x => new KursplanungErfassenService10.TeilnehmerIdentifikation()
          {
            aktenzeichen = x.Aktenzeichen,
            geburtsdatum = x.Geburtsdatum
          })
        ];
      }
      // Interruptions, holiday flag and teaching times sit in kursdaten and follow the same null
      // rules as the newer versions.
      if (kursplanung.verlauf.unterbrechungen != null)
      {
        input.kursplanung.kursdaten.unterbrechungen =
        [
          .. kursplanung.verlauf.unterbrechungen.Select(x => new KursplanungErfassenService10.Kursunterbrechung()
          {
            bis = x.bis,
            von = x.von,
            grund = x.grund
          })
        ];
      }
      input.kursplanung.kursdaten.unterbrechungInSchulferien = kursplanung.verlauf.unterbrechungInSchulferien;
      input.kursplanung.kursdaten.unterbrechungInSchulferienSpecified = kursplanung.verlauf.unterbrechungInSchulferienSpecified;
      if (kursplanung.verlauf.unterrichtszeiten != null)
      {
        input.kursplanung.kursdaten.unterrichtszeiten =
        [
          .. kursplanung.verlauf.unterrichtszeiten.Select(x => new KursplanungErfassenService10.Unterrichtszeit()
          {
            bis = x.bis,
            pauseBis = x.pauseBis,
            von = x.von,
            pauseVon = x.pauseVon,
            stundenzahl = x.stundenzahl,
            wochentag = x.wochentag,
          })
        ];
      }
      // Hands back the raw 1.0 request.
      InputMessage = input;

      var output = Service.kursplanungErfassen(input);

      var ret = new OutputMessages.KursplanungErfassen();

      OriginalOutputMessage = output;

      // Version 1.0 returns the course id as the string kursplanungKennung. Both null and empty
      // count as absent, so ret.kurs stays null in either case.
      if (!string.IsNullOrEmpty(output?.kursplanungKennung))
      {
        ret.kurs = new KursIdentifikation()
        {
          kennung = output.kursplanungKennung
        };
      }
      // The transaction data and messages are mapped just as in the newer versions.
      if (output.transaktionsdaten != null)
      {
        ret.transaktionsdaten = new Transaktionsdaten()
        {
          kennung = output.transaktionsdaten.kennung
        };
        if (output.transaktionsdaten.meldung != null)
        {
          ret.transaktionsdaten.meldung =
          [
            .. output.transaktionsdaten.meldung.Select(x => new Meldung()
            {
              kennung = x.kennung,
              beschreibung = x.beschreibung,
              meldung = x.meldung,
              sequenz = x.sequenz
            })
          ];
        }
      }

      // Returns the mapped 1.0 reply.
      return ret;
    }
  }
}
