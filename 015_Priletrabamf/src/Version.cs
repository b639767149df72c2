/*
 * Holds a fixed, in-memory table that says which numbered version of each message type, and which
 * client type with it, applies on a given day in either the test or the productive environment.
 * The static constructor fills the shared list once, before any lookup can read it. Each
 * GetVersion overload ends in one query: keep the entries for the requested message type whose
 * start date for the chosen environment is not after the reference date, then return the one with
 * the latest start. Overloads without a date use today's local date, and the enum overload first
 * turns an enum value into a message type.
 */
using System.Xml.Serialization;

namespace Priletra.bamf;
/// <summary>
/// Only static members are declared, so every caller shares one history list and no instance state
/// exists.
/// </summary>
public class Version {
  /// <summary>
  /// Shared version table: one entry per message type and version, with separate start and optional
  /// end dates for the productive and test environments, plus the client type to use. Lookups read
  /// it without locking, which holds as long as nothing adds to it after the static constructor has
  /// run.
  /// </summary>
  [XmlIgnore]
  internal static readonly List<InputMessages.IngeHistoryType> IngeHistory = new();
  /// <summary>
  /// The runtime runs a static constructor once per type, before the first access to any static
  /// member, so IngeHistory is already filled when any GetVersion overload reads it.
  /// </summary>
  static Version() => Version.InitializeIngeHistory();
  /// <summary>
  /// Builds every history entry in one AddRange call. Start and end dates come from the shared
  /// anchors below, so several message types switch versions on the same day.
  /// </summary>
  private static void InitializeIngeHistory() {
    // Guard against filling twice: if the list already has entries, a second call would otherwise
    // append duplicates. Duplicates would not change which version a lookup returns, but they
    // would double the list.
    if (Version.IngeHistory.Any())
      return;
    // dtTest is the ValidFromTest of the first listed 1.x entries for Anmeldung Erstverfahren,
    // Kursbeginn and Teilnehmerauskunft. dtTest16 below is the ValidFromTest of Kursbeginn 1.3 and
    // of the Kursplanung 1.0 entries, and minus one day it is the ValidToTest of Kursbeginn 1.2.
    DateTime dtTest = new DateTime(2017, 07, 01);
    DateTime dtTest16 = new DateTime(2017, 11, 01);
    // dtTest20 is the ValidFromProductive of each 2.0 entry. Minus one day, it is the
    // ValidToProductive of the 1.x entries that 2.0 replaces, so productive 1.x coverage ends on
    // the day before.
    DateTime dtTest20 = new DateTime(2018, 11, 01);
    // dtProd20 is the ValidFromTest of each 2.0 entry. Minus one day, it is the ValidToTest of the
    // replaced 1.x entries.
    DateTime dtProd20 = new DateTime(2018, 09, 07);
    // The 2.1 pair follows the same pattern: dtTest21 is the productive start of the 2.1 entries
    // and dtProd21 is their test start. Each minus one day gives the end dates of KursbeginnMelden
    // 2.0.
    DateTime dtProd21 = new DateTime(2019, 01, 01);
    DateTime dtTest21 = new DateTime(2019, 05, 01);
    // The 2.2 anchors follow the pattern of the 2.1 pair. They give the start dates of the 2.2
    // entries and, minus one day, the end dates of the 2.0 and 2.1 entries that come before them.
    DateTime dtProd22 = new DateTime(2022, 03, 09);
    DateTime dtTest22 = new DateTime(2022, 05, 01);
    // The 2.3 anchors are used only as start dates. No entry in the table takes an end date from
    // them, so every 2.3 entry is open-ended.
    DateTime dtProd23 = new DateTime(2023, 03, 01);
    DateTime dtTest23 = new DateTime(2023, 05, 01);
    // Entries are grouped by message type in rising version order, but lookups sort by start date,
    // so list order matters only for a tie. OrderByDescending is a stable sort, so when two
    // entries of one type share a start date in the chosen environment, the one listed first wins.
    // A new version needs only a new entry with a later start date. From that date the lookup
    // prefers it over the older entries, with or without end dates on them.
    IngeHistory.AddRange([
      // Anmeldung
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.AnmeldungBeimTrägerErstverfahren), Version = new System.Version("1.1"), ValidFromProductive = new DateTime(2017, 08, 01), ValidFromTest = dtTest, ValidToProductive = dtTest20.AddDays(-1), ValidToTest = dtProd20.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.AnmeldungBeimTraegerErstverfahrenService11.AnmeldungBeimTraegerErstverfahrenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.AnmeldungBeimTrägerErstverfahren), Version = new System.Version("2.0"), ValidFromProductive = dtTest20, ValidFromTest = dtProd20, ClientDataType = typeof(global::Priletra.bamf.AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahrenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.AnmeldungBeimTrägerErstverfahren), Version = new System.Version("2.3"), ValidFromProductive = dtTest23, ValidFromTest = dtProd23, ClientDataType = typeof(global::Priletra.bamf.AnmeldungBeimTraegerErstverfahrenService23.AnmeldungBeimTraegerErstverfahrenClient) },
      // Wiederholerverfahren
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.AnmeldungBeimTrägerWiederholerverfahren), Version = new System.Version("1.0"), ValidFromProductive = DateTime.Parse("2014-01-01"), ValidFromTest = DateTime.Parse("2014-01-01"), ValidToProductive = dtTest20.AddDays(-1), ValidToTest = dtProd20.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService10.AnmeldungBeimTraegerWiederholerverfahrenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.AnmeldungBeimTrägerWiederholerverfahren), Version = new System.Version("2.0"), ValidFromProductive = dtTest20, ValidFromTest = dtProd20, ClientDataType = typeof(global::Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.AnmeldungBeimTrägerWiederholerverfahren), Version = new System.Version("2.3"), ValidFromProductive = dtTest23, ValidFromTest = dtProd23, ClientDataType = typeof(global::Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerverfahrenClient) },
      // Kursbeginn
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursbeginnMelden), Version = new System.Version("1.2"), ValidFromProductive = new DateTime(2017, 08, 01), ValidFromTest = dtTest, ValidToProductive = new DateTime(2018,01,31), ValidToTest = dtTest16.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.KursbeginnMeldenService12.KursbeginnMeldenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursbeginnMelden), Version = new System.Version("1.3"), ValidFromProductive = new DateTime(2018,02,01), ValidFromTest = dtTest16, ValidToProductive = dtTest20.AddDays(-1), ValidToTest = dtProd20.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.KursbeginnMeldenService13.KursbeginnMeldenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursbeginnMelden), Version = new System.Version("2.0"), ValidFromProductive = dtTest20, ValidFromTest = dtProd20, ValidToProductive =  dtTest21.AddDays(-1), ValidToTest = dtProd21.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.KursbeginnMeldenService20.KursbeginnMeldenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursbeginnMelden), Version = new System.Version("2.1"), ValidFromProductive = dtTest21, ValidFromTest = dtProd21, ValidToProductive = dtTest22.AddDays(-1), ValidToTest = dtProd22.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.KursbeginnMeldenService21.KursbeginnMeldenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursbeginnMelden), Version = new System.Version("2.2"), ValidFromProductive = dtTest22, ValidFromTest = dtProd22, ClientDataType = typeof(global::Priletra.bamf.KursbeginnMeldenService22.KursbeginnMeldenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursbeginnMelden), Version = new System.Version("2.3"), ValidFromProductive = dtTest23, ValidFromTest = dtProd23, ClientDataType = typeof(global::Priletra.bamf.KursbeginnMeldenService23.KursbeginnMeldenClient) },
      // Sprachtest
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.SprachtestMelden), Version = new System.Version("1.0"), ValidFromProductive = DateTime.Parse("2015-04-01"), ValidFromTest = DateTime.Parse("2015-01-01"), ValidToProductive = dtTest20.AddDays(-1), ValidToTest = dtProd20.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.SprachtestMeldenService10.SprachtestMeldenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.SprachtestMelden), Version = new System.Version("2.0"), ValidFromProductive = dtTest20, ValidFromTest = dtProd20, ClientDataType = typeof(global::Priletra.bamf.SprachtestMeldenService20.SprachtestMeldenClient) },
      // Teilnehmerauskunft
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.TeilnehmerAuskunft), Version = new System.Version("1.2"), ValidFromProductive = new DateTime(2017, 08, 01), ValidFromTest = dtTest, ValidToProductive = dtTest20.AddDays(-1), ValidToTest = dtProd20.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.TeilnehmerAuskunftService12.TeilnehmerAuskunftClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.TeilnehmerAuskunft), Version = new System.Version("2.0"), ValidFromProductive = dtTest20, ValidFromTest = dtProd20, ClientDataType = typeof(global::Priletra.bamf.TeilnehmerAuskunftService20.TeilnehmerAuskunftClient) },
      // Kursplanung
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursplanungAktualisieren), Version = new System.Version("1.0"), ValidFromProductive = new DateTime(2017, 11, 01), ValidFromTest = dtTest16, ValidToProductive = dtTest20.AddDays(-1), ValidToTest = dtProd20.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.KursplanungAktualisierenService10.KursplanungAktualisierenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursplanungAktualisieren), Version = new System.Version("2.0"), ValidFromProductive = dtTest20, ValidFromTest = dtProd20, ValidToProductive = dtTest22.AddDays(-1), ValidToTest = dtProd22.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.KursplanungAktualisierenService20.KursplanungAktualisierenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursplanungAktualisieren), Version = new System.Version("2.2"), ValidFromProductive = dtTest22, ValidFromTest = dtProd22, ClientDataType = typeof(global::Priletra.bamf.KursplanungAktualisierenService22.KursplanungAktualisierenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursplanungAktualisieren), Version = new System.Version("2.3"), ValidFromProductive = dtTest23, ValidFromTest = dtProd23, ClientDataType = typeof(global::Priletra.bamf.KursplanungAktualisierenService23.KursplanungAktualisierenClient) },
      // Kursplanung Auskunftm
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursplanungAuskunft), Version = new System.Version("1.0"), ValidFromProductive = new DateTime(2017, 11, 01), ValidFromTest = dtTest16, ValidToProductive = dtTest20.AddDays(-1), ValidToTest = dtProd20.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.KursplanungAuskunftService10.KursplanungAuskunftClient) },
      // Kurspanung Erfassen
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursplanungErfassen), Version = new System.Version("1.0"), ValidFromProductive = new DateTime(2017, 11, 01), ValidFromTest = dtTest16, ValidToProductive = dtTest20.AddDays(-1), ValidToTest = dtProd20.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.KursplanungErfassenService10.KursplanungErfassenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursplanungErfassen), Version = new System.Version("2.0"), ValidFromProductive = dtTest20, ValidFromTest = dtProd20, ValidToProductive = dtTest22.AddDays(-1), ValidToTest = dtProd22.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.KursplanungErfassenService20.KursplanungErfassenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursplanungErfassen), Version = new System.Version("2.2"), ValidFromProductive = dtTest22, ValidFromTest = dtProd22, ClientDataType = typeof(global::Priletra.bamf.KursplanungErfassenService22.KursplanungErfassenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursplanungErfassen), Version = new System.Version("2.3"), ValidFromProductive = dtTest23, ValidFromTest = dtProd23, ClientDataType = typeof(global::Priletra.bamf.KursplanungErfassenService23.KursplanungErfassenClient) },
      // Kursplanung Stornieren
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursplanungStornieren), Version = new System.Version("1.0"), ValidFromProductive = new DateTime(2017, 11, 01), ValidFromTest = dtTest16, ClientDataType = typeof(global::Priletra.bamf.KursplanungStornierenService10.KursplanungStornierenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursplanungStornieren), Version = new System.Version("2.0"), ValidFromProductive = dtTest20, ValidFromTest = dtProd20, ClientDataType = typeof(global::Priletra.bamf.KursplanungStornierenService20.KursplanungStornierenClient) },
      // Kursabschnitt Beginn
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursabschnittbeginnMelden), Version = new System.Version("2.0"), ValidFromProductive = dtTest20, ValidFromTest = dtProd20, ClientDataType = typeof(global::Priletra.bamf.KursabschnittbeginnMeldenService20.KursabschnittbeginnMeldenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursabschnittbeginnMelden), Version = new System.Version("2.1"), ValidFromProductive = dtTest21, ValidFromTest = dtProd21, ValidToProductive = dtTest22.AddDays(-1), ValidToTest = dtProd22.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.KursabschnittbeginnMeldenService21.KursabschnittbeginnMeldenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursabschnittbeginnMelden), Version = new System.Version("2.2"), ValidFromProductive = dtTest22, ValidFromTest = dtProd22, ClientDataType = typeof(global::Priletra.bamf.KursabschnittbeginnMeldenService22.KursabschnittbeginnMeldenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursabschnittbeginnMelden), Version = new System.Version("2.3"), ValidFromProductive = dtTest23, ValidFromTest = dtProd23, ClientDataType = typeof(global::Priletra.bamf.KursabschnittbeginnMeldenService23.KursabschnittbeginnMeldenClient) },
      // Kursabschnitt Aktualisieren
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursabschnittAktualisieren), Version = new System.Version("2.0"), ValidFromProductive = dtTest20, ValidFromTest = dtProd20, ClientDataType = typeof(global::Priletra.bamf.KursabschnittAktualisierenService20.KursabschnittAktualisierenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursabschnittAktualisieren), Version = new System.Version("2.1"), ValidFromProductive = dtTest21, ValidFromTest = dtProd21, ValidToProductive = dtTest22.AddDays(-1), ValidToTest = dtProd22.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.KursabschnittAktualisierenService21.KursabschnittAktualisierenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursabschnittAktualisieren), Version = new System.Version("2.2"), ValidFromProductive = dtTest22, ValidFromTest = dtProd22, ClientDataType = typeof(global::Priletra.bamf.KursabschnittAktualisierenService22.KursabschnittAktualisierenClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursabschnittAktualisieren), Version = new System.Version("2.3"), ValidFromProductive = dtTest23, ValidFromTest = dtProd23, ClientDataType = typeof(global::Priletra.bamf.KursabschnittAktualisierenService23.KursabschnittAktualisierenClient) },
      // Kursortänderung
      new InputMessages.IngeHistoryType() { MessageType = typeof(KursortAenderungenMelden), Version = new System.Version("2.0"), ValidFromProductive = dtTest20, ValidFromTest = dtProd20, ClientDataType = typeof(global::Priletra.bamf.KursortAenderungenMeldenService20.KursortAenderungenMeldenClient) },
      // Kursauskunft
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursAuskunft), Version = new System.Version("2.0"), ValidFromProductive = dtTest20, ValidFromTest = dtProd20, ClientDataType = typeof(global::Priletra.bamf.KursAuskunftService20.KursAuskunftClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursAuskunft), Version = new System.Version("2.1"), ValidFromProductive = dtTest21, ValidFromTest = dtProd21, ValidToProductive = dtTest22.AddDays(-1), ValidToTest = dtProd22.AddDays(-1), ClientDataType = typeof(global::Priletra.bamf.KursAuskunftService21.KursAuskunftClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursAuskunft), Version = new System.Version("2.2"), ValidFromProductive = dtTest22, ValidFromTest = dtProd22, ClientDataType = typeof(global::Priletra.bamf.KursAuskunftService22.KursAuskunftClient) },
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.KursAuskunft), Version = new System.Version("2.3"), ValidFromProductive = dtTest23, ValidFromTest = dtProd23, ClientDataType = typeof(global::Priletra.bamf.KursAuskunftService23.KursAuskunftClient) },
      // Lid Teilnahme NEU BAMF 2.3
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.LiDPruefungErfassen), Version = new System.Version("2.3"), ValidFromProductive = dtTest23, ValidFromTest = dtProd23, ClientDataType = typeof(global::Priletra.bamf.LiDPruefungErfassenService23.LiDPruefungErfassenClient) },
      // Lid Teilnahme Aktualisieren NEU BAMF 2.3
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.LiDPruefungAktualisieren), Version = new System.Version("2.3"), ValidFromProductive = dtTest23, ValidFromTest = dtProd23, ClientDataType = typeof(global::Priletra.bamf.LiDPruefungAktualisierenService23.LiDPruefungAktualisierenClient) },
      // Lid Teilnahme Teilnehmende melden NEU BAMF 2.3
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.LiDPruefungTeilnehmendeMelden), Version = new System.Version("2.3"), ValidFromProductive = dtTest23, ValidFromTest = dtProd23, ClientDataType = typeof(global::Priletra.bamf.LiDPruefungTeilnehmendeMeldenService23.LiDPruefungTeilnehmendeMeldenClient) },
      // Lid Teilnahme Auskunft NEU BAMF 2.3
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.LiDPruefungAuskunft), Version = new System.Version("2.3"), ValidFromProductive = dtTest23, ValidFromTest = dtProd23, ClientDataType = typeof(global::Priletra.bamf.LiDPruefungAuskunftService23.LiDPruefungAuskunftAnfordernClient) },
      // Lid Teilnahme Stornieren NEU BAMF 2.3
      new InputMessages.IngeHistoryType() { MessageType = typeof(InputMessages.LiDPruefungStornieren), Version = new System.Version("2.3"), ValidFromProductive = dtTest23, ValidFromTest = dtProd23, ClientDataType = typeof(global::Priletra.bamf.LiDPruefungStornierenService23.LiDPruefungStornierenClient) },
    ]);
  }
  /// <summary>
  /// Uses the local clock's date with the time cut to midnight. A version whose start date is today
  /// therefore counts as already in force.
  /// </summary>
  public static InputMessages.IngeHistoryType GetVersion(bool UseTestEnvironment, Type MessageType) => Version.GetVersion(DateTime.Now.Date, UseTestEnvironment, MessageType);
  /// <summary>
  /// Enum variant of the today lookup: passes the local date to the enum overload, which maps the
  /// enum value to a message type or throws NotSupportedException.
  /// </summary>
  public static InputMessages.IngeHistoryType GetVersion(bool UseTestEnvironment, BamfDatentypen MessageType) => Version.GetVersion(DateTime.Now.Date, UseTestEnvironment, MessageType);
  /// <summary>
  /// Core lookup by runtime Type, for callers that only have a Type object. Matching uses exact
  /// Type equality, so a subclass of a listed message type finds no entry.
  /// </summary>
  public static InputMessages.IngeHistoryType GetVersion(DateTime ReferenceDate, bool UseTestEnvironment, Type MessageType) {
	  // In the filter, && binds tighter than ||, so the date test uses the chosen environment's
	  // start date only, and the type check applies to both branches. Example: KursbeginnMelden,
	  // test environment, reference date after dtProd22 but before dtProd23. Versions 1.2, 1.3,
	  // 2.0, 2.1 and 2.2 pass the filter, the descending sort by ValidFromTest puts 2.2 first, so
	  // 2.2 is returned. Before the earliest start date for a type, nothing passes and
	  // FirstOrDefault returns the default value.
	  return Version.IngeHistory.OrderByDescending(y => UseTestEnvironment ? y.ValidFromTest : y.ValidFromProductive).FirstOrDefault(x => (UseTestEnvironment && x.ValidFromTest <= ReferenceDate || !UseTestEnvironment && x.ValidFromProductive <= ReferenceDate) && x.MessageType == MessageType);
  }
  /// <summary>
  /// Turns each BamfDatentypen value into its message class and forwards to the generic overload,
  /// so the query logic lives in the two core overloads and not here.
  /// </summary>
  public static InputMessages.IngeHistoryType GetVersion(
    DateTime ReferenceDate,
    bool UseTestEnvironment,
    BamfDatentypen MessageType)
  {
    // Each arm must name the same class that the matching history entries use as MessageType;
    // otherwise the lookup finds nothing and returns the default value. Alle is rejected on
    // purpose. Any other value with no arm, including an integer cast to the enum, reaches the
    // discard arm and throws NotSupportedException with the value in the message.
    return MessageType switch
    {
      BamfDatentypen.AnmeldungErstverfahren => Version.GetVersion<InputMessages.AnmeldungBeimTrägerErstverfahren>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.AnmeldungWiederholverfahren => Version.GetVersion<InputMessages.AnmeldungBeimTrägerWiederholerverfahren>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.Kursbeginn => Version.GetVersion<InputMessages.KursbeginnMelden>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.Teilnehmerauskunft => Version.GetVersion<InputMessages.TeilnehmerAuskunft>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.Sprachtest => Version.GetVersion<InputMessages.SprachtestMelden>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.KursplanErfassen => Version.GetVersion<InputMessages.KursplanungErfassen>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.KursplanAktualisieren => Version.GetVersion<InputMessages.KursplanungAktualisieren>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.KursplanStornieren => Version.GetVersion<InputMessages.KursplanungStornieren>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.KursplanAuskunft => Version.GetVersion<InputMessages.KursplanungAuskunft>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.Kursabschnittsbeginn => Version.GetVersion<InputMessages.KursabschnittbeginnMelden>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.Kursabschnittsaktualisierung => Version.GetVersion<InputMessages.KursabschnittAktualisieren>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.Kursortänderung => Version.GetVersion<KursortAenderungenMelden>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.Kursauskunft => Version.GetVersion<InputMessages.KursAuskunft>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.LiDPruefungErfassen => Version.GetVersion<InputMessages.LiDPruefungErfassen>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.LiDPruefungAktualisieren => Version.GetVersion<InputMessages.LiDPruefungAktualisieren>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.LiDPruefungStornieren => Version.GetVersion<InputMessages.LiDPruefungStornieren>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.LiDPruefungTeilnehmendeMelden => Version.GetVersion<InputMessages.LiDPruefungTeilnehmendeMelden>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.LiDPruefungAuskunft => Version.GetVersion<InputMessages.LiDPruefungAuskunft>(ReferenceDate, UseTestEnvironment),
      BamfDatentypen.Alle => throw new NotSupportedException("'Alle' ist nicht erlaubt."),
      _ => throw new NotSupportedException($"Der Datentyp '{MessageType}' ist nicht erlaubt oder nicht implementiert."),
    };
  }
  /// <summary>
  /// Generic core lookup. The constraint limits TMessageType to InputMessageBase types at compile
  /// time, but a type that derives from it with no history entry still compiles and yields the
  /// default value.
  /// </summary>
  public static InputMessages.IngeHistoryType GetVersion<TMessageType>(
    DateTime ReferenceDate,
    bool UseTestEnvironment)
    where TMessageType : InputMessages.InputMessageBase {
    // Same query as the Type-based overload, with typeof(TMessageType) as the type to match; keep
    // the two in step when the selection rule changes. If the selection is applied to a date after
    // every start date of a type, the entry with the latest start date is returned, even when that
    // entry carries an end date.
    return Version.IngeHistory.OrderByDescending(y => UseTestEnvironment ? y.ValidFromTest : y.ValidFromProductive).FirstOrDefault(x => (UseTestEnvironment && x.ValidFromTest <= ReferenceDate || !UseTestEnvironment && x.ValidFromProductive <= ReferenceDate) && x.MessageType == typeof(TMessageType));
  }
  /// <summary>
  /// Generic shortcut for today. It uses the same local date, time cut to midnight, as the
  /// non-generic today overloads, so both forms return the same entry on the same day.
  /// </summary>
  public static InputMessages.IngeHistoryType GetVersion<TMessageType>(bool UseTestEnvironment) where TMessageType : InputMessages.InputMessageBase => Version.GetVersion<TMessageType>(DateTime.Now.Date, UseTestEnvironment);
}
