/*
 * Builds the person-information panel for a participant, case or employee in two steps.
 * GetConfigurationAsync uses the current user's permissions and the person's kind to choose which
 * groups of labelled source columns appear, and returns them as a configuration named "DEFAULT".
 * LoadDataAsync loads one person's list data for exactly those columns through a shared
 * TeilnehmerListen source. It then turns each group into view-model rows, merging columns that
 * share an alias and expanding reference numbers, filter fields and responsibilities into several
 * rows. InitializeManagerAsync creates that source on a background thread and must finish before
 * LoadDataAsync runs; until then LoadDataAsync throws.
 */
using System.Linq.Expressions;
using System.Reflection;
using System.Security;

using Microsoft.EntityFrameworkCore;

using Raldero.Infrastructure;
using Raldero.Types.Enums;

using Priletra.life.Content.Personen;
using Priletra.life.Content.Stammdaten;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Managers.Permissions;
using static Priletra.life.Settings;

using Referenznummerarten = Priletra.life.data.EntityClasses.Referenznummerarten;

namespace Priletra.life.Content.Allgemein;

/// <summary>
/// Holds the list source and the readiness flag as instance state. Configuration building and row
/// mapping are static and keep no state between calls.
/// </summary>
public class PersonInfoManager
{
  /// <summary>
  /// Set only by the Instance getter; once it holds an object, the public constructor refuses to
  /// run.
  /// </summary>
  private static PersonInfoManager _instance;
  /// <summary>
  /// Written by the initializer thread and read by LoadDataAsync without a lock; it stays false
  /// until TeilnehmerListen has been created.
  /// </summary>
  private bool isInitialized;

  /// <summary>
  /// Created once on the initializer thread, then used by each LoadDataAsync call to fetch the
  /// records for the requested person.
  /// </summary>
  private TeilnehmerListen TnListSource;

  public PersonInfoManager()
  {
    // The check looks only at _instance, which only the Instance getter assigns; after that getter
    // has run once, any further construction throws.
    if (_instance != null)
    {
      throw new InvalidOperationException("singleton class!");
    }
  }

  /// <summary>
  /// Creates the object on first access with ??=. The field is assigned only after the constructor
  /// returns, so that first construction passes its own check.
  /// </summary>
  public static PersonInfoManager Instance => _instance ??= new PersonInfoManager();

  /// <summary>
  /// Runs the synchronous builder on the thread pool so the caller is not blocked while permissions
  /// are checked. Nothing is cached, so each call reflects the permissions at that moment.
  /// </summary>
  internal static async Task<PersonInfoConfiguration> GetConfigurationAsync(
    PersonInfoNavigationParameter TnData)
  {
    return await Task.Run(() => GetDefaultPersonInfoConfiguration(TnData));
  }

  /// <summary>
  /// Assembles the groups in display order: Stammdaten first. Participants and cases then get the
  /// participation and practical-activity groups, and employees get the employment group.
  /// Ausbildung and Zuständigkeiten follow. Each row names a source column, an optional alias label
  /// and a SourceColumnTypes value that ApplyDataToRows later uses to decide how the value becomes
  /// rows.
  /// </summary>
  private static PersonInfoConfiguration GetDefaultPersonInfoConfiguration(
    PersonInfoNavigationParameter TnData)
  {
    var PersonInfoGroups = new List<PersonInfoGroupModel>();
    // When start-page security is off for the client database, every show flag below is true and,
    // because || short-circuits, no permission is queried at all.
    var withoutPermissions = !MandantDbSettings.Default.EnableStartPageSecurity;

    var showStammdaten = withoutPermissions ||
                         PermissionManager.AllowViewPage<SdPersonPage>();
    var showStammdatenPage = withoutPermissions ||
                             PermissionManager.CanReadViewData<SdPersonPage, PersonendatenView>();
    // showDaten gates the address, phone, mail and mobile rows; showDatenFelder gates the single
    // person filter-field row. Both are checked by a fixed key string instead of page and view
    // types.
    var showDaten = withoutPermissions ||
                    PermissionManager.CanReadViewData("A923DF8F-53D8-44A9-ACDE-6D6739E29651");
    var showDatenFelder = withoutPermissions ||
                          PermissionManager.CanReadViewData("0C1B77FF-5F87-4686-9296-CD1E89930AD3");
    var showMassnahme = withoutPermissions ||
                        PermissionManager.AllowViewPage<Teilnahme.Views.TnPage>();
    var showaktTnPage = withoutPermissions ||
                        PermissionManager.CanReadViewData<Teilnahme.Views.TnPage,
                          Teilnahme.Views.TnView>();
    // showAktTätigkeit gates the supervisor and contact rows of the current participation and,
    // together with showMassnahme, the Zuständigkeiten group. showAktTnFelder gates the
    // participation filter-field row.
    var showAktTätigkeit = withoutPermissions ||
                           PermissionManager.CanReadViewData("6BAE1D91-58FE-432E-9F7F-1DA068017D13");
    var showAktTnFelder = withoutPermissions ||
                          PermissionManager.CanReadViewData("F0E13F5E-66B2-4119-A8E3-65B1FC3CE989");
    var showTätigkeitInfo = withoutPermissions ||
                            PermissionManager.AllowViewPage<Doku.Praktika.Views.TätigkeitenPage>();
    // Both flags come from the same SchuleBerufPage check, so the Ausbildung group appears exactly
    // when that page may be viewed.
    var showAusbildung = withoutPermissions ||
                         PermissionManager.AllowViewPage<SchuleBerufPage>();
    var showZust = withoutPermissions ||
                   PermissionManager.AllowViewPage<SchuleBerufPage>();

    // The name row is added before any permission check, so the Stammdaten group is never empty
    // and is always part of the configuration.
    var rowsStammdaten = new List<PersonInfoRowModel>
    {
      new(new PersonenInfoSourceColumn("AnredeTitelVornameNachname", "Name")),
    };
    if (showStammdaten)
    {
      // Birthday and reference numbers need both the page check and the view check. Address and
      // filter fields need the page check plus their own key.
      if (showStammdatenPage)
      {
        rowsStammdaten.Add(new PersonInfoRowModel(
          new PersonenInfoSourceColumn(nameof(Teilnehmer.Geburtsdatum), SourceColumnTypes.Birthday)));
        // This single column expands into one row per person reference-number kind when the data
        // is applied.
        rowsStammdaten.Add(new PersonInfoRowModel(
          new PersonenInfoSourceColumn("TnRefnummern", SourceColumnTypes.TnReferenznummern)));
      }

      if (showDaten)
      {
        rowsStammdaten.Add(new PersonInfoRowModel(new PersonenInfoSourceColumn("Strasse", "Straße")));
        // Postleitzahl and Ort share the alias Wohnort with SpaceMergeByAlias, so ApplyDataToRows
        // appends the place to the postal code's row as "<PLZ> <Ort>". Postleitzahl must stay
        // first for that order. If it is null, Ort gets a row of its own.
        rowsStammdaten.Add(new PersonInfoRowModel(new PersonenInfoSourceColumn("Postleitzahl",
          "Wohnort", SourceColumnTypes.SpaceMergeByAlias)));
        rowsStammdaten.Add(new PersonInfoRowModel(new PersonenInfoSourceColumn("Ort", "Wohnort",
          SourceColumnTypes.SpaceMergeByAlias)));
        // Phone and mail columns are never merged, even when labels repeat. Each non-null value
        // becomes its own row.
        rowsStammdaten.Add(new PersonInfoRowModel(new PersonenInfoSourceColumn("KTelefon1", "Telefon",
          SourceColumnTypes.Phone)));
        rowsStammdaten.Add(new PersonInfoRowModel(new PersonenInfoSourceColumn("KTelefon2", "Telefon",
          SourceColumnTypes.Phone)));
        rowsStammdaten.Add(new PersonInfoRowModel(new PersonenInfoSourceColumn("KEMail1", "E-Mail",
          SourceColumnTypes.Mail)));
        rowsStammdaten.Add(new PersonInfoRowModel(new PersonenInfoSourceColumn("KEMail2", "E-Mail",
          SourceColumnTypes.Mail)));
        rowsStammdaten.Add(
          new PersonInfoRowModel(new PersonenInfoSourceColumn("KMobiltelefon1", "Mobiltelefon",
            SourceColumnTypes.Phone)));
        rowsStammdaten.Add(
          new PersonInfoRowModel(new PersonenInfoSourceColumn("KMobiltelefon2", "Mobiltelefon",
            SourceColumnTypes.Phone)));
      }

      if (showDatenFelder)
      {
        // This column does not name one value. It becomes one row per person filter field that has
        // a value and fits the person's type and the licensed modules.
        rowsStammdaten.Add(new PersonInfoRowModel(new PersonenInfoSourceColumn("PsFilterFelder",
          SourceColumnTypes.PsFilterfelder)));
      }
    }

    // Added unconditionally. Rows without data are dropped later, when the data is applied.
    PersonInfoGroups.Add(new PersonInfoGroupModel("Stammdaten", rowsStammdaten.ToArray()));

    // Participants and cases get the participation-related groups. Employees get the shorter
    // employment group instead, and any other person type gets neither.
    if (TnData.IsTeilnehmer || TnData.IsFall)
    {
      if (showMassnahme)
      {
        var rowsAktuelleMassnahme = new List<PersonInfoRowModel>();
        if (showaktTnPage)
        {
          // FoerderdauerVon/Bis and AuftragBegin/Ende are pairs under one alias with
          // DateMergeByAlias. The start date opens the row and the end date is appended as "start
          // - end". The start must be listed first; if it is null, the end date forms its own row.
          // The Status column carries Teilnahmestatus as its additional value, so the stored
          // number is shown as a member name.
          rowsAktuelleMassnahme.AddRange(new[]
          {
            new PersonInfoRowModel(new PersonenInfoSourceColumn("Auftrag")),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("AuftragStufe")),
            new PersonInfoRowModel(new PersonenInfoSourceColumn(nameof(Teilnahmeverlauf.Status), SourceColumnTypes.Enum,
              new[] { typeof(Teilnahmestatus), })),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("FoerderdauerVon",
              "Förderzeitraum", SourceColumnTypes.DateMergeByAlias)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("FoerderdauerBis",
              "Förderzeitraum", SourceColumnTypes.DateMergeByAlias)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("AuftragBegin",
              "Teilnahmezeitraum", SourceColumnTypes.DateMergeByAlias)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("AuftragEnde",
              "Teilnahmezeitraum", SourceColumnTypes.DateMergeByAlias)),
          });
        }

        if (showAktTätigkeit)
        {
          // Rows grouped under the labels Primärer Betreuer, Auftraggeber and Maßnahmebetreuung,
          // each with its contact data. Repeated labels such as Telefon stay separate rows.
          rowsAktuelleMassnahme.AddRange([
            new PersonInfoRowModel(new PersonenInfoSourceColumn("PrimärerBetreuer",
              "Primärer Betreuer")),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("PbTelefon1", "Telefon", SourceColumnTypes.Phone)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("PbTelefon2", "Telefon 2", SourceColumnTypes.Phone)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("PbEMail1", "E-Mail", SourceColumnTypes.Mail)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("PbEMail2", "E-Mail", SourceColumnTypes.Mail)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("PbMobiltelefon1", "Mobiltelefon", SourceColumnTypes.Phone)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("PbMobiltelefon2", "Mobiltelefon", SourceColumnTypes.Phone)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("DName", "Auftraggeber")),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("DAPAnredeVornameNachname", "Ansprechpartner")),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("DAPAbteilung", "Org.-Zeichen")),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("DAPTelefon1", "Telefon", SourceColumnTypes.Phone)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("DAPTelefon2", "Telefon", SourceColumnTypes.Phone)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("DAPEMail1", "E-Mail", SourceColumnTypes.Mail)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("DAPEMail2", "E-Mail", SourceColumnTypes.Mail)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("DAPMobiltelefon1", "Mobiltelefon", SourceColumnTypes.Phone)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("DAPMobiltelefon2", "Mobiltelefon", SourceColumnTypes.Phone)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("MBName", "Maßnahmebetreuung")),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("MBAPAnredeVornameNachname", "Ansprechpartner")),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("MBAPAbteilung", "Org.-Zeichen")),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("MBAPTelefon1", "Telefon", SourceColumnTypes.Phone)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("MBAPTelefon2", "Telefon", SourceColumnTypes.Phone)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("MBAPEMail1", "E-Mail", SourceColumnTypes.Mail)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("MBAPEMail2", "E-Mail", SourceColumnTypes.Mail)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("MBAPMobiltelefon1", "Mobiltelefon", SourceColumnTypes.Phone)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("MBAPMobiltelefon2", "Mobiltelefon", SourceColumnTypes.Phone)),
          ]);
        }

        if (showAktTnFelder)
        {
          rowsAktuelleMassnahme.Add(new PersonInfoRowModel(new PersonenInfoSourceColumn("FilterFelder",
            SourceColumnTypes.MnFilterfelder)));
        }

        // Skipped when none of the three permission blocks added a row, so page access alone does
        // not produce an empty heading.
        if (rowsAktuelleMassnahme.Any())
        {
          PersonInfoGroups.Add(new PersonInfoGroupModel("Aktuelle Teilnahme",
            rowsAktuelleMassnahme.ToArray()));
        }
      }

      // The practical-activity group does not depend on showMassnahme; it needs only access to the
      // activities page.
      if (showTätigkeitInfo)
      {
        PersonInfoGroups.Add(new PersonInfoGroupModel("Aktuelle praktische Tätigkeit",
          new[]
          {
            new PersonInfoRowModel(new PersonenInfoSourceColumn("AktTätigkeit", "Tätigkeit")),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("AktTätigkeitBetrieb", "Betrieb")),
            new PersonInfoRowModel(
              new PersonenInfoSourceColumn("AktTätigkeitAPAnredeVornameNachname", "Ansprechpartner")),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("AktTätigkeitAPTelefon1", "Telefon",
              SourceColumnTypes.Phone)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("AktTätigkeitAPTelefon2", "Telefon",
              SourceColumnTypes.Phone)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("AktTätigkeitAPEMail1", "E-Mail",
              SourceColumnTypes.Mail)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("AktTätigkeitAPEMail2", "E-Mail",
              SourceColumnTypes.Mail)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("AktTätigkeitAPMobiltelefon1", "Mobiltelefon",
              SourceColumnTypes.Phone)),
            new PersonInfoRowModel(new PersonenInfoSourceColumn("AktTätigkeitAPMobiltelefon2", "Mobiltelefon",
              SourceColumnTypes.Phone)),
          }));
      }
    }
    else if (TnData.IsMitarbeiter && showMassnahme && showaktTnPage)
    {
      // Employees reuse the participation columns, with the begin/end pair merged under
      // Beschäftigungszeitraum. It needs both the page and the view permission.
      PersonInfoGroups.Add(new PersonInfoGroupModel("Arbeitsverhältnis", new[]
      {
        new PersonInfoRowModel(new PersonenInfoSourceColumn("AuftragStufe")),
        new PersonInfoRowModel(new PersonenInfoSourceColumn(nameof(Teilnahmeverlauf.Status), SourceColumnTypes.Enum,
          new[] { typeof(Teilnahmestatus), })),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("AuftragBegin",
          "Beschäftigungszeitraum", SourceColumnTypes.DateMergeByAlias)),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("AuftragEnde",
          "Beschäftigungszeitraum", SourceColumnTypes.DateMergeByAlias)),
      }));
    }

    if (showAusbildung && showZust)
    {
      PersonInfoGroups.Add(new PersonInfoGroupModel("Ausbildung", new[]
      {
        new PersonInfoRowModel(new PersonenInfoSourceColumn("Berufsausbildung", "Ausbildungsberuf")),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungBetrieb", "Ausbildungsbetrieb")),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungBetriebTelefon1", "Telefon",
          SourceColumnTypes.Phone)),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungBetriebTelefon2", "Telefon",
          SourceColumnTypes.Phone)),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungBetriebMobiltelefon1",
          "Mobiltelefon", SourceColumnTypes.Phone)),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungBetriebMobiltelefon2",
          "Mobiltelefon", SourceColumnTypes.Phone)),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungBetriebEMail1", "E-Mail",
          SourceColumnTypes.Mail)),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungBetriebEMail2", "E-Mail",
          SourceColumnTypes.Mail)),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungAPAnredeTitelVornameNachname",
          "Ansprechpartner")),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungAPTelefon1", "Telefon",
          SourceColumnTypes.Phone)),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungAPTelefon2", "Telefon",
          SourceColumnTypes.Phone)),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungAPMobiltelefon1", "Mobiltelefon",
          SourceColumnTypes.Phone)),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungAPMobiltelefon2", "Mobiltelefon",
          SourceColumnTypes.Phone)),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungAPEMail1", "E-Mail",
          SourceColumnTypes.Mail)),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungAPEMail2", "E-Mail",
          SourceColumnTypes.Mail)),
        new PersonInfoRowModel(new PersonenInfoSourceColumn("BerufsausbildungAPFax", "Fax")),
      }));
    }

    // Added for any person type, as one column that ApplyDataToRows expands into a row per
    // responsibility kind that has a value.
    if (showMassnahme && showAktTätigkeit)
    {
      PersonInfoGroups.Add(new PersonInfoGroupModel("Zuständigkeiten", new[]
      {
        new PersonInfoRowModel(new PersonenInfoSourceColumn("Zuständigkeiten", SourceColumnTypes.Zuständigkeiten)),
      }));
    }

    // LoadDataAsync renders the groups of Config.Items in their order and skips groups that end up
    // without rows.
    return new PersonInfoConfiguration("DEFAULT", PersonInfoGroups);
  }

  /// <summary>
  /// Despite its name, this returns at once and cannot be awaited. It starts a background STA
  /// thread that creates the list source if none exists and then sets isInitialized. As a
  /// background thread, it does not keep the process alive. Callers see completion only when
  /// LoadDataAsync stops throwing.
  /// </summary>
  public void InitializeManagerAsync()
  {
    var thread = new Thread(() =>
    {
      // ??= keeps a source that an earlier thread has already stored, so repeated calls reuse it.
      TnListSource ??= new TeilnehmerListen(false);
      // Set after the source is assigned, which is the order LoadDataAsync relies on when it
      // checks the flag before using TnListSource.
      isInitialized = true;
    })
    {
      IsBackground = true,
    };

    // The apartment state must be set before Start, so the source is created on an STA thread
    // rather than on the thread pool.
    thread.SetApartmentState(ApartmentState.STA);
    thread.Start();
  }

  /// <summary>
  /// Fails fast with a user-facing German message while initialization is still running. Otherwise
  /// it asks the list source for only the columns the configuration names, for one person and
  /// optionally one participation, and maps each group onto the loaded records.
  /// </summary>
  public async Task<PersonInfoGroupViewModel[]> LoadDataAsync(
    PersonInfoNavigationParameter TnData, PersonInfoConfiguration Config)
  {
    if (!isInitialized)
    {
      throw new InvalidOperationException(
        "Die Personenauskunft ist noch nicht für den Vorgang vorbereitet. Warten Sie einen Augenblick und wiederholen Sie den Vorgang.");
    }

    var InfoProperties = Config.GetSourceColumnInfos();
    // Without a TeilnahmeverlaufID, null is passed for the participation filter rather than an
    // empty array.
    var tnList = await TnListSource.GetDataAsync(InfoProperties, new[] { TnData.PersonID, },
      TnData.TeilnahmeverlaufID.HasValue ? new[] { TnData.TeilnahmeverlaufID.Value, } : null);
    var LoadedData = tnList;

    // Each group is mapped separately with the person's type, so alias merges and the once-only
    // filter-field handling never cross group borders. Groups whose rows are empty are removed.
    // Any() also runs the deferred final filter of ApplyDataToRows.
    var result = Config.Items.Select(Group => new PersonInfoGroupViewModel(Group)
    {
      Rows = ApplyDataToRows(Group.Rows.Select(x => x.SourceColumn).ToArray(), LoadedData, TnData.PersonType),
    }).Where(GroupVm => GroupVm.Rows?.Any() == true).ToArray();
    return result;
  }

  /// <summary>
  /// Turns the configured columns into display rows for each loaded record, in column order. Only
  /// PersonenInfoSourceColumn entries are handled; OfType skips other PersonenInfoSourceBase kinds.
  /// Depending on its type, a column adds one row, several rows, none, or updates an earlier row.
  /// Empty-string rows are filtered out lazily when the result is enumerated.
  /// </summary>
  private static IEnumerable<PersonInfoRowViewModel> ApplyDataToRows(
    PersonenInfoSourceBase[] SourceColumns, IEnumerable<TnListDaten> Data,
    Type PersonType)
  {
    var resultColumns = new List<PersonInfoRowViewModel>();

    // Shared by both filter-field types and by all records of this call. The first filter-field
    // column met produces the rows. Every later one is skipped, including one of the other
    // filter-field type or one for a further record.
    var filterfelderApplied = false;

    foreach (var Datum in Data)
    {
      foreach (var SourceColumn in SourceColumns.OfType<PersonenInfoSourceColumn>())
      {
        var property = SourceColumn.PropertyInfo;
        switch (SourceColumn.Type)
        {
          // These types differ only in how the view shows them. The raw value is passed through,
          // and a null value produces no row.
          case SourceColumnTypes.Normal:
          case SourceColumnTypes.Birthday:
          case SourceColumnTypes.Phone:
          case SourceColumnTypes.Mail:
          case SourceColumnTypes.Url:
          {
            var val = property.GetValue(Datum);
            if (val != null)
            {
              resultColumns.Add(new PersonInfoRowViewModel(SourceColumn, SourceColumn.DisplayName,
                val));
            }

            break;
          }

          case SourceColumnTypes.Enum:
          {
            var val = property.GetValue(Datum);

            if (val != null)
            {
              // The enum type travels as the first additional value. The stored value is compared
              // through its text as an integer: a stored 3, as int or as "3", picks the member
              // whose numeric value is 3 and shows its name. int.Parse throws for text that is not
              // an integer.
              if (SourceColumn.AdditionalValues != null && SourceColumn.AdditionalValues.Any())
              {
                var enumType = (Type)SourceColumn.AdditionalValues.First();
                foreach (var enumValue in enumType.GetEnumValues())
                {
                  if (Convert.ToInt32(enumValue) != int.Parse(val.ToString()))
                  {
                    continue;
                  }

                  val = enumValue.ToString();
                  break;
                }
              }

              // If no member matched, val was never replaced and the number itself is shown.
              resultColumns.Add(new PersonInfoRowViewModel(SourceColumn, SourceColumn.DisplayName, val));
            }

            break;
          }

          case SourceColumnTypes.TnReferenznummern:
          {
            IEnumerable<Referenznummerarten> refArten;
            // Additional values, when present, keep only kinds whose EnumID they contain, so a
            // non-null but empty list yields no reference rows. Both branches keep only undeleted
            // person kinds, ordered by Bezeichnung so rows appear alphabetically.
            if (SourceColumn.AdditionalValues != null)
            {
              refArten = Listings.ReferenzNrArten.OrderBy(x => x.Bezeichnung)
                .Where(x => SourceColumn.AdditionalValues.Contains(x.EnumID) &&
                            x.IstPerson && !x.TechDaten.Geloescht).ToList();
            }
            else
            {
              refArten = Listings.ReferenzNrArten.OrderBy(x => x.Bezeichnung)
                .Where(x => x.IstPerson && !x.TechDaten.Geloescht).ToList();
            }

            foreach (var refArt in refArten)
            {
              // The column value is an IndexProperty<string> keyed by the kind's ID. Each kind
              // with a number becomes a row labelled with the kind's Bezeichnung. The property is
              // read again for every kind.
              var val = (property.GetValue(Datum) as IndexProperty<string>)[refArt.ID];
              if (val != null)
              {
                resultColumns.Add(new PersonInfoRowViewModel(SourceColumn, refArt.Bezeichnung, val));
              }
            }

            break;
          }

          case SourceColumnTypes.MnFilterfelder:
          case SourceColumnTypes.PsFilterfelder:
          {
            if (filterfelderApplied)
            {
              break;
            }

            filterfelderApplied = true;
            var filterfelder = Listings.Filterfelder;
            // Licences are read once per call. fact gates participation filter fields and case
            // filters, base gates employee filters, and club gates member filters. Participant
            // filters need no licence.
            var hasClub = Licensing.IsLicensed(Licensing.Modules.club);
            var hasBase = Licensing.IsLicensed(Licensing.Modules.@base);
            var hasFact = Licensing.IsLicensed(Licensing.Modules.fact);
            foreach (var FilterFeld in filterfelder)
            {
              // Two separate decisions: whether the field belongs to the participation data and
              // whether it belongs to the person data. The column type checked below chooses which
              // one applies, and the value is read from FilterFelder or PsFilterFelder
              // accordingly.
              var showMnFilterfeld = hasFact && FilterFeld.IstPersonenfilter &&
                                     (PersonType == typeof(Teilnehmer) || PersonType == typeof(Fälle));
              var showPsFilterfeld =
                (FilterFeld.IstTeilnehmerfilter && PersonType == typeof(Teilnehmer)) ||
                (FilterFeld.IstFallfilter && PersonType == typeof(Fälle) && hasFact) ||
                (FilterFeld.IstMitarbeiterfilter && PersonType == typeof(Mitarbeiter) && hasBase) ||
                (FilterFeld.IstMitgliederfilter && PersonType == typeof(Mitglieder) && hasClub);

              if (showMnFilterfeld &&
                  SourceColumn.Type == SourceColumnTypes.MnFilterfelder &&
                  Datum.FilterFelder[FilterFeld.ID] != null)
              {
                Type type = typeof(string);
                object value = Datum.FilterFelder[FilterFeld.ID];
                // Compared with != true, so a null flag counts as false and the field is handled
                // as a plain value.
                if (FilterFeld.DatentypIsLink != true)
                {
                  // Datentyp is cast to FilterfeldDatentyp here and to FilterfeldDatentypLink in
                  // the link branch, so the link flag decides which enum the number is read
                  // against. Kinds not listed keep the type string.
                  switch ((FilterfeldDatentyp)FilterFeld.Datentyp)
                  {
                    case FilterfeldDatentyp.Boolean:
                      type = typeof(bool);
                      // Only text that bool.TryParse accepts, such as "True" or "false", becomes
                      // Ja or Nein. Anything else is kept as is but still typed bool.
                      if (bool.TryParse(value.ToString(), out var boolValue))
                      {
                        if (boolValue)
                        {
                          value = "Ja";
                        }
                        else
                        {
                          value = "Nein";
                        }
                      }

                      break;
                    // DatumZeit, Datum and Uhrzeit are all shown as DateTime.
                    case FilterfeldDatentyp.DatumZeit:
                      type = typeof(DateTime);
                      break;
                    case FilterfeldDatentyp.Datum:
                      type = typeof(DateTime);
                      break;
                    case FilterfeldDatentyp.Uhrzeit:
                      type = typeof(DateTime);
                      break;
                    // All static and variable period kinds are shown through ZeitraumType.
                    case FilterfeldDatentyp.DatumZeitStatisch:
                      type = typeof(ZeitraumType);
                      break;
                    case FilterfeldDatentyp.DatumStatisch:
                      type = typeof(ZeitraumType);
                      break;
                    case FilterfeldDatentyp.UhrzeitStatisch:
                      type = typeof(ZeitraumType);
                      break;
                    case FilterfeldDatentyp.DatumZeitVariabel:
                      type = typeof(ZeitraumType);
                      break;
                    case FilterfeldDatentyp.Ganzzahl:
                      type = typeof(int);
                      break;
                    case FilterfeldDatentyp.Fließkommazahl:
                      type = typeof(double);
                      break;
                  }

                  resultColumns.Add(new PersonInfoRowViewModel(SourceColumn, FilterFeld.Bezeichnung,
                    value, type));
                }
                else
                {
                  // For company, department and contact links, an integer value is looked up and
                  // shown as its display text, typed string. If no undeleted record is found, the
                  // lookup returns an empty string, which the final filter removes. Other link
                  // kinds, or non-integer values, are shown raw.
                  var linkType = (FilterfeldDatentypLink)FilterFeld.Datentyp;
                  if ((linkType is FilterfeldDatentypLink.LinkFirmen
                        or FilterfeldDatentypLink.LinkFirmenAbteilungen
                        or FilterfeldDatentypLink.LinkPersonen) &&
                      int.TryParse(value.ToString(), out var id))
                  {
                    // Each such field opens its own data context in DatentypLinkGetContent, so
                    // many link fields mean as many synchronous queries.
                    var linkValue =
                      DatentypLinkGetContent((FilterfeldDatentypLink)FilterFeld.Datentyp, id);
                    resultColumns.Add(new PersonInfoRowViewModel(SourceColumn, FilterFeld.Bezeichnung,
                      linkValue, type));
                  }
                  else
                  {
                    resultColumns.Add(new PersonInfoRowViewModel(SourceColumn, FilterFeld.Bezeichnung,
                      value, type));
                  }
                }
              }

              // Skips the rest unless the field is a visible person filter field, the column is
              // the person filter-field type and the record has a value. The block that follows
              // maps the value exactly like the participation block above, but reads
              // PsFilterFelder.
              if (!showPsFilterfeld ||
                  SourceColumn.Type != SourceColumnTypes.PsFilterfelder ||
                  Datum.PsFilterFelder[FilterFeld.ID] == null)
              {
                continue;
              }

              {
                Type type = typeof(string);
                object value = Datum.PsFilterFelder[FilterFeld.ID];
                if (FilterFeld.DatentypIsLink != true)
                {
                  switch ((FilterfeldDatentyp)FilterFeld.Datentyp)
                  {
                    case FilterfeldDatentyp.Boolean:
                      type = typeof(bool);
                      if (bool.TryParse(value.ToString(), out var boolValue))
                      {
                        if (boolValue)
                        {
                          value = "Ja";
                        }
                        else
                        {
                          value = "Nein";
                        }
                      }

                      break;
                    case FilterfeldDatentyp.DatumZeit:
                      type = typeof(DateTime);
                      break;
                    case FilterfeldDatentyp.Datum:
                      type = typeof(DateTime);
                      break;
                    case FilterfeldDatentyp.Uhrzeit:
                      type = typeof(DateTime);
                      break;
                    case FilterfeldDatentyp.DatumZeitStatisch:
                      type = typeof(ZeitraumType);
                      break;
                    case FilterfeldDatentyp.DatumStatisch:
                      type = typeof(ZeitraumType);
                      break;
                    case FilterfeldDatentyp.UhrzeitStatisch:
                      type = typeof(ZeitraumType);
                      break;
                    case FilterfeldDatentyp.DatumZeitVariabel:
                      type = typeof(ZeitraumType);
                      break;
                    case FilterfeldDatentyp.Ganzzahl:
                      type = typeof(int);
                      break;
                    case FilterfeldDatentyp.Fließkommazahl:
                      type = typeof(double);
                      break;
                  }

                  resultColumns.Add(new PersonInfoRowViewModel(SourceColumn, FilterFeld.Bezeichnung,
                    value, type));
                }
                else
                {
                  var linkType = (FilterfeldDatentypLink)FilterFeld.Datentyp;
                  if ((linkType is FilterfeldDatentypLink.LinkFirmen
                        or FilterfeldDatentypLink.LinkFirmenAbteilungen
                        or FilterfeldDatentypLink.LinkPersonen) &&
                      int.TryParse(value.ToString(), out var id))
                  {
                    var linkValue =
                      DatentypLinkGetContent((FilterfeldDatentypLink)FilterFeld.Datentyp, id);
                    resultColumns.Add(new PersonInfoRowViewModel(SourceColumn, FilterFeld.Bezeichnung,
                      linkValue, type));
                  }
                  else
                  {
                    resultColumns.Add(new PersonInfoRowViewModel(SourceColumn, FilterFeld.Bezeichnung,
                      value, type));
                  }
                }
              }
            }

            break;
          }

          case SourceColumnTypes.Zuständigkeiten:
          {
            // Starts from every declared responsibility kind, in declaration order.
            var enumValues = typeof(Zuständigkeitsarten).GetEnumValues().OfType<Zuständigkeitsarten>().ToArray();

            // Unless the client database setting allows them, kinds numbered 100 to 149 are
            // removed. These are the ones the label scheme below calls Auftrag.
            if (!MandantDbSettings.Default.ShowAuftragszuständigkeitenInTnInfo)
            {
              enumValues = enumValues.Where(x => (int)x < 100 || (int)x > 149).ToArray();
            }

            foreach (Zuständigkeitsarten Art in enumValues)
            {
              // Kinds without an entry for this record produce no row.
              if (Datum.get_Zuständigkeiten((int)Art) == null)
              {
                continue;
              }

              // The label is the enum description cut at its first '(', plus a category from the
              // numeric range: below 50 Teilnahme, 50–99 Medizinisch, 100–149 Auftrag, 150–249
              // Gruppe, otherwise Nicht Implementiert. Example: value 60 with description "Xyz"
              // gives "Xyz (Medizinisch)".
              var zustDescr = EnumFunctions.GetEnumDescription(Art, true).Split('(')[0] + " (" +
                              ((int)Art < 50 ? "Teilnahme" :
                                ((int)Art < 100 ? "Medizinisch" :
                                  ((int)Art < 150 ? "Auftrag" :
                                    ((int)Art < 250 ? "Gruppe" :
                                      "Nicht Implementiert")))) + ")";
              // Labels over 23 characters lose the category. A 10-character description plus "
              // (Medizinisch)" gives 24 characters, so only the description remains.
              if (zustDescr.Length > 23)
              {
                zustDescr = EnumFunctions.GetEnumDescription(Art, true).Split('(')[0];
              }

              // The stored text is split at line breaks into a string array with empty lines
              // dropped, and the row is typed string[] so the view receives the entries
              // separately.
              resultColumns.Add(new PersonInfoRowViewModel(SourceColumn, zustDescr,
                Datum.get_Zuständigkeiten((int)Art).Split(new[] { Environment.NewLine, },
                  StringSplitOptions.RemoveEmptyEntries), typeof(string[])));
            }

            break;
          }

          // The first row already collected in this call with the same non-empty alias receives
          // this value. Its content becomes "{old:d} - {new:d}" in short date format; a start and
          // end under Förderzeitraum yield one "start - end" row. The search covers every row
          // added so far, not only date rows.
          case SourceColumnTypes.DateMergeByAlias:
          {
            var val = property.GetValue(Datum);
            if (val != null)
            {
              if (SourceColumn.NameAlias != null)
              {
                var match =
                  resultColumns.FirstOrDefault(x =>
                    !string.IsNullOrEmpty(x.SourceColumn.NameAlias) &&
                    x.SourceColumn.NameAlias == SourceColumn.NameAlias);
                if (match != null)
                {
                  // After the merge, Content is a string, so a third column with the same alias
                  // would append to text and :d no longer formats it.
                  match.Content = $"{match.Content:d} - {val:d}";
                }
                else
                {
                  // No earlier row has this alias, so this value opens the row that a later column
                  // can join.
                  resultColumns.Add(new PersonInfoRowViewModel(SourceColumn, SourceColumn.DisplayName, val));
                }
              }
              else
              {
                resultColumns.Add(new PersonInfoRowViewModel(SourceColumn, SourceColumn.DisplayName, val));
              }
            }

            break;
          }

          // Works like the date merge, but joins with a single space and no formatting, as a
          // postal code followed by the place.
          case SourceColumnTypes.SpaceMergeByAlias:
          {
            var val = property.GetValue(Datum);
            if (val != null)
            {
              if (SourceColumn.NameAlias != null)
              {
                var match =
                  resultColumns.Where(x =>
                    x.SourceColumn.NameAlias != null &&
                    x.SourceColumn.NameAlias == SourceColumn.NameAlias).FirstOrDefault();
                if (match != null)
                {
                  match.Content = $"{match.Content} {val}";
                }
                else
                {
                  resultColumns.Add(new PersonInfoRowViewModel(SourceColumn, SourceColumn.DisplayName, val));
                }
              }
              else
              {
                resultColumns.Add(new PersonInfoRowViewModel(SourceColumn, SourceColumn.DisplayName, val));
              }
            }

            break;
          }
        }
      }
    }

    // Drops rows whose content is an empty string, such as unresolved links. Non-string contents
    // such as dates or string arrays are always kept.
    return resultColumns.Where(x => x.Content is not string || x.Content?.ToString() != string.Empty);
  }

  /// <summary>
  /// Resolves a link filter field's stored ID to display text with a short-lived, non-tracking data
  /// context named after this method. Deleted records are ignored, and no match yields an empty
  /// string.
  /// </summary>
  private static string DatentypLinkGetContent(FilterfeldDatentypLink link, int aId)
  {
    using var dbContext = ConnectionManager.NewDataContext(nameof(DatentypLinkGetContent));
    switch (link)
    {
      case FilterfeldDatentypLink.LinkFirmen:
        // SingleOrDefault throws if more than one undeleted company has this ID.
        return dbContext.FirmenBase.AsNoTracking().SingleOrDefault(a =>
          a.ID == aId && !a.TechDaten.Geloescht)?.Anzeigename ?? string.Empty;
      case FilterfeldDatentypLink.LinkFirmenAbteilungen:
        // Departments are shown as the company's display name and the department's display name
        // joined by " - ".
        return dbContext.FirmenAdressen.AsNoTracking()
          .Where(a => a.ID == aId && !a.TechDaten.Geloescht)
          .Select(a => new { data = a.Firma.Anzeigename + " - " + a.Anzeigename, })
          .FirstOrDefault()?.data ?? string.Empty;
      case FilterfeldDatentypLink.LinkPersonen:
        // Only KontakteAnsprechpartner are searched, and both the person and the contact it
        // belongs to must be undeleted.
        return dbContext.PersonenBase.AsNoTracking().OfType<KontakteAnsprechpartner>().Where(a =>
            a.ID == aId &&
            !a.Kontakt.TechDaten.Geloescht &&
            !a.TechDaten.Geloescht)
          .FirstOrDefault()?.Name?.ToString() ?? string.Empty;
    }

    // Reached for any other link kind; ApplyDataToRows calls this only for the three kinds handled
    // above.
    throw new ArgumentOutOfRangeException();
  }
}
