/*
 * Registers the variables a report layout can use when the report engine raises its
 * page-definition event. It adds fixed and tenant-defined images, title and origin texts, the
 * current person-filter selection, and person or contract data for the printing context. It then
 * adds tenant and user entities, and every entry of _PrintVariables under the "Programmbereich."
 * prefix. Most groups are built only when design mode is on, SetAllVariables is set, the
 * used-identifier list is null, or that list holds an identifier with the group's uppercase
 * prefix. The method reads and writes static PrintManager state, so _Document, _PrintVariables and
 * PrintCallerPage must be set before the event fires.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using evrilix.Reporting;


using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Printing.PrintModels;
using Priletra.life.Managers;
using Priletra.life.Enumerations;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;

namespace Priletra.life.Printing;

public partial class PrintManager : IDisposable
{
  /// <summary>
  /// The sender must be exactly a ListLabel instance. A null e is treated as "not in design mode",
  /// so the method can also be called directly outside the engine's event.
  /// </summary>
  public static void LLAutoDefineNewPage(object sender, AutoDefineNewPageEventArgs e = null)
  {
    // Off the main thread the method returns before anything is registered, and the static flags
    // keep their previous values.
    if (!IsInMainThread())
      return;
    string[] UsedIdentifiers;
    ListLabel LL;
    // The check compares exact types, so an instance of a subclass of ListLabel also throws.
    if (sender.GetType() == typeof(ListLabel))
      LL = (ListLabel) sender;
    else
      throw new NotSupportedException("Sender must be LL-Object");
    // The identifiers actually used by the layout are read through a reflected property on
    // LL.Core. A null list is treated everywhere below as "register everything". Prefixes are
    // compared in uppercase, such as "IMAGES.", so the list is expected to hold uppercase names.
    UsedIdentifiers = ((IEnumerable<string>) UsedIdentifierProp.GetValue(LL.Core))?.ToArray<string>();
    // The flag is stored statically because every later condition, and the helper calls, read it
    // from there.
    PrintManager.IsDesignMode = e?.IsDesignMode ?? false;
    // These fixed images are passed to the helper on every call, without checking a prefix here
    // first.
    PrintManager.LlVariablesAdd<byte[]>(LL, UsedIdentifiers, "Images.Checked", Priletra.life.My.Resources.Resources.Checked20, "das Aktiviert-Bild für ein Kontrollkästchen");
    PrintManager.LlVariablesAdd<byte[]>(LL, UsedIdentifiers, "Images.Unchecked", Priletra.life.My.Resources.Resources.Unchecked20, "das Deaktiviert-Bild für ein Kontrollkästchen");
    PrintManager.LlVariablesAdd<byte[]>(LL, UsedIdentifiers, "Images.Standard.BA_Logo", Priletra.life.Resources.Resources.BA_Logo, "das Logo das Bundesagentur für Arbeit in Farbe");
    PrintManager.LlVariablesAdd<byte[]>(LL, UsedIdentifiers, "Images.Standard.BA_Logo_SW", Priletra.life.Resources.Resources.BA_Logo_SW, "das Logo das Bundesagentur für Arbeit in Schwarz/Weiß");
    PrintManager.LlVariablesAdd<byte[]>(LL, UsedIdentifiers, "Images.Standard.BAMF_Logo", Priletra.life.Resources.Resources.BAMF_Logo, "das Logo des Bundesamts für Migration und Flüchtlinge");
    // Tenant images are looked up only when a tenant is active and the layout may refer to an
    // image: design mode, no identifier list, or any identifier starting with "IMAGES.".
    if (MainModule.ActMandant != null && (PrintManager.IsDesignMode || UsedIdentifiers == null || UsedIdentifiers.Any<string>(x => x.StartsWith("IMAGES."))))
    {
      // An entry is kept when its uppercased name is used; for example, an entry named "Logo" is
      // kept if the list contains "IMAGES.LOGO". Names already present in LL.Variables with a
      // non-null value are also skipped, so later page events do not load the same file again.
      ImageListEntryClass[] array = ImageListClass.LoadString(App.ClientDbSettings.ImagesForReporting).Where<ImageListEntryClass>(i => (PrintManager.IsDesignMode || UsedIdentifiers == null || ((IEnumerable<string>) UsedIdentifiers).Contains<string>("IMAGES." + i.Name.ToUpper())) && (!LL.Variables.Contains("Images." + i.Name) || ((ElementBaseCollection) LL.Variables)["Images." + i.Name] == null)).ToArray<ImageListEntryClass>();
      if (array.Any<ImageListEntryClass>())
      {
        // The library is initialized only when at least one image still needs loading.
        MandantOptionenPage.InitializeBibliothek();
        foreach (ImageListEntryClass imageListEntryClass in array)
        {
          // A document ID that the library cannot resolve returns null and is skipped without
          // logging.
          OnlineDirectoryEntryFile fileByID = MandantOptionenPage.Bibliothek.GetFileByID(imageListEntryClass.DocumentID, false);
          if (fileByID != null)
          {
            using (MemoryStream memoryStream = fileByID.ToStream(false, true, true))
            {
              try
              {
                // The Bitmap constructor throws for data that is not an image. The catch logs the
                // entry's name and moves on to the next entry, so one bad file does not stop the
                // rest.
                Bitmap Value = new Bitmap(memoryStream);
                PrintManager.LlVariablesAdd<Bitmap>(LL, UsedIdentifiers, "Images." + imageListEntryClass.Name, Value, "Ein Bild aus den Mandanten-Einstellungen.");
              }
              catch (Exception ex)
              {
                Log.Info("Das Dokument '" + imageListEntryClass.Name + "' wurde in den Mandanteneinstellungen als Bild hinterlegt, scheint aber kein Bitmap zu sein. Exception: " + ex.Message);
              }
            }
          }
        }
      }
    }
    Raldero.Types.Enums.PrintDocument document = PrintManager._Document;
    // For these three document kinds, every later group is registered regardless of the identifier
    // list.
    PrintManager.SetAllVariables = document == Raldero.Types.Enums.PrintDocument.Bericht || document == Raldero.Types.Enums.PrintDocument.CustomPageFormLayout || document == Raldero.Types.Enums.PrintDocument.CustomPageTableLayout;
    // The enum description is expected to hold "origin|title". For example,
    // "Liste|Teilnehmerliste" gives the title "Teilnehmerliste". A description without '|' makes
    // the [1] index throw.
    string titel = PrintManager._Document.GetEnumDescription(true).Split('|')[1];
    PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Titel", titel, "der vorgeschlagene Seitentitel");
    // Combines the major and minor application version with part [0] of the same description, for
    // example "Priletra.life 5.2 - Liste".
    PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Datenherkunft", $"Priletra.life {App.Info.Version.Major}.{App.Info.Version.Minor} - {PrintManager._Document.GetEnumDescription(true).Split('|')[0]}", "Gibt an, woher der Druck aufgerufen wurde.");
    // These flags default to false so a layout can use them in any report. The person branch below
    // adds them again with the active person's values.
    PrintManager.LlVariablesAdd<bool>(LL, UsedIdentifiers, "IsTeilnehmerReport", false, "Wenn aktiviert, handelt es sich um einen Bericht zu einer Teilnahme.");
    PrintManager.LlVariablesAdd<bool>(LL, UsedIdentifiers, "IsMitarbeiterrReport", false, "Veraltet - nicht verwenden!");
    PrintManager.LlVariablesAdd<bool>(LL, UsedIdentifiers, "IsMitarbeiterReport", false, "Wenn aktiviert, handelt es sich um einen Bericht zu einem Mitarbeiter.");
    // Export metadata is derived from the same title that is registered as "Titel" above.
    PrintManager.ExportOptions.MetaTitle = "Priletra.life-Auswertung " + titel;
    PrintManager.ExportOptions.MetaSubject = titel;
    PrintManager.ExportOptions.MetaKeywords = titel;
    // The author falls back to the user name when FullName is null.
    PrintManager.ExportOptions.Author = IdentityManager.User.FullName ?? IdentityManager.User.UserName;
    Auftraege auftrag = null;
    // A result of 0 means no contract is filtered. In that case auftrag stays null and the print
    // model is built from null.
    int filteredAuftragId = TeilnehmerFilter.GetFilteredAuftragID(true);
    if (filteredAuftragId != 0)
      auftrag = AufträgeManager.LoadAuftragData(new int?(filteredAuftragId), o =>
      {
        o.IncludeMerkmale = true;
        o.IncludeReferenznummern = true;
        o.IncludeReferenznummerArten = true;
        o.IncludeProdukt = true;
      });
    Teilnehmerfilter teilnehmerfilter = null;
    int filteredGruppenId = TeilnehmerFilter.GetFilteredGruppenID(true);
    if (filteredGruppenId != 0)
      teilnehmerfilter = PrintManager.LoadGruppe(filteredGruppenId);
    // The filter variables are always passed in, even with null models, so the layout fields exist
    // whether or not a filter is set.
    PrintManager.LlVariablesAddEntity(LL, UsedIdentifiers, "Personenfilter.Auftrag", new AuftragPrintModel(auftrag), "Der im Personenfilter ausgewählte Auftrag. Wenn mehrere ausgewählt sind, ist hier der erste enthalten.", false);
    PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Personenfilter.Personenart", TeilnehmerFilter.GetArtKurzform(), "Die gefilterte Personenart, also Tn, Mitarbeiter, etc.");
    PrintManager.LlVariablesAddEntity(LL, UsedIdentifiers, "Personenfilter.Gruppe", new GruppePrintModel(teilnehmerfilter), "Die gefilterte Gruppe. Wenn mehrere ausgewählt sind, ist hier der erste enthalten.");
    PrintManager.LlVariablesAddEntity(LL, UsedIdentifiers, "Personenfilter.Zeitraum", new ZeitraumTypePrintModel(TeilnehmerFilter.GetFilterZeitraum()), "Die gefilterte Gruppe. Wenn mehrere ausgewählt sind, ist hier der erste enthalten.");
    PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Personenfilter.Status", TeilnehmerFilter.GetFilterStatusString(), "Die kommaseparierten, gefilterten Teilnahme-, Mitgliedschafts- oder Beschäftigungsstatus der Personen.");
    Raldero.Types.Enums.PrintDocument[] modernPrintDocuments = PrintManager.modernPrintDocuments;
    // A document counts as a person report when it is not in modernPrintDocuments and lies in
    // [100,400), [1100,1199] (inclusive), [1300,2000) or [2400,2500), or is one of two named
    // documents. For example, 150 is a person report, and 2450 is both a person report and a
    // contract report.
    bool isPersonReport = !((IEnumerable<Raldero.Types.Enums.PrintDocument>) modernPrintDocuments).Contains<Raldero.Types.Enums.PrintDocument>(PrintManager._Document) && (PrintManager._Document >= (Raldero.Types.Enums.PrintDocument) 100 && PrintManager._Document < (Raldero.Types.Enums.PrintDocument) 400 || PrintManager._Document == Raldero.Types.Enums.PrintDocument.DLAnwesenheitslisteTn || PrintManager._Document == Raldero.Types.Enums.PrintDocument.Startseite || PrintManager._Document >= (Raldero.Types.Enums.PrintDocument) 1100 && PrintManager._Document <= (Raldero.Types.Enums.PrintDocument) 1199 || PrintManager._Document >= (Raldero.Types.Enums.PrintDocument) 1300 && PrintManager._Document < (Raldero.Types.Enums.PrintDocument) 2000 || PrintManager._Document >= (Raldero.Types.Enums.PrintDocument) 2400 && PrintManager._Document < (Raldero.Types.Enums.PrintDocument) 2500);
    if (!isPersonReport)
    {
      // When the document number does not decide it, the caller page's data type does. Person and
      // Teilnahme both count, and a null page gives false.
      PrintDataTypes? callerDataType = PrintManager.PrintCallerPage?.PrintDataType;
      isPersonReport = callerDataType.HasValue && (callerDataType.GetValueOrDefault() == PrintDataTypes.Person || callerDataType.GetValueOrDefault() == PrintDataTypes.Teilnahme);
    }
    // This flag is computed independently of isPersonReport, so both branches can run for one
    // document; the contract branch then runs second.
    bool isAuftragReport = ((IEnumerable<Raldero.Types.Enums.PrintDocument>) modernPrintDocuments).Contains<Raldero.Types.Enums.PrintDocument>(PrintManager._Document) || ((IEnumerable<Raldero.Types.Enums.PrintDocument>) PrintManager.auftragPrintDocuments).Contains<Raldero.Types.Enums.PrintDocument>(PrintManager._Document) || PrintManager._Document >= (Raldero.Types.Enums.PrintDocument) 2400 && PrintManager._Document < (Raldero.Types.Enums.PrintDocument) 2500 || PrintManager.PrintCallerPage != null && PrintManager.PrintCallerPage.PrintDataType == PrintDataTypes.Auftrag;
    if (isPersonReport)
    {
      // The active person may be null, for example when nothing is selected. Every access below
      // therefore uses null-conditional operators.
      AutoLoadPerson active = MainModule.TeilnehmerOperations.GetActive();
      // With no active person these values become null and replace the false defaults added
      // earlier.
      PrintManager.LlVariablesAdd<bool?>(LL, UsedIdentifiers, "IsTeilnehmerReport", active?.IsTeilnehmer, "Wenn aktiviert, handelt es sich um einen Bericht zu einer Teilnahme.");
      PrintManager.LlVariablesAdd<bool?>(LL, UsedIdentifiers, "IsMitarbeiterrReport", active?.IsMitarbeiter, "Veraltet - nicht verwenden!");
      PrintManager.LlVariablesAdd<bool?>(LL, UsedIdentifiers, "IsMitarbeiterReport", active?.IsMitarbeiter, "Wenn aktiviert, handelt es sich um einen Bericht zu einem Mitarbeiter.");
      PrintManager.LlVariablesAdd<bool?>(LL, UsedIdentifiers, "IsFallReport", active?.IsFall, "Wenn aktiviert, handelt es sich um einen Bericht zu einem Fall.");
      PrintManager.LlVariablesAdd<bool?>(LL, UsedIdentifiers, "IsMitgliedReport", active?.IsMitglied, "Wenn aktiviert, handelt es sich um einen Bericht zu einer Mitgliedschaft.");
      string p;
      // With no active person, empty placeholders are registered under the "Teilnehmer" prefix, so
      // the layout designer still offers these fields.
      if (active == null)
      {
        p = "Teilnehmer";
        PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Untertitel", $"Stand: {DateTime.Now:d}", "ein beschreibender Zusatztitel");
        // The prefix is compared as "TEILNEHMER" against the uppercase identifier list.
        if (PrintManager.IsDesignMode || PrintManager.SetAllVariables || UsedIdentifiers == null || UsedIdentifiers.Any<string>(x => x.StartsWith(p.ToUpper())))
        {
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, p + ".Maßnahme.Leistungstitel", string.Empty, null);
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, p + ".Maßnahme.GesetzlicheGrundlage", string.Empty, null);
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, p + ".Maßnahme.Anzeigename", string.Empty, null);
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, p + ".Maßnahme.Auftragstyp", string.Empty, null);
          PrintManager.LlVariablesAdd<DateTime?>(LL, UsedIdentifiers, p + ".Maßnahme.Förderzeitraum.Von", new DateTime?(), null);
          PrintManager.LlVariablesAdd<DateTime?>(LL, UsedIdentifiers, p + ".Maßnahme.Förderzeitraum.Bis", new DateTime?(), null);
          PrintManager.LlVariablesAdd<DateTime?>(LL, UsedIdentifiers, p + ".Maßnahme.Förderzeitraum.VonNeu", new DateTime?(), null);
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, p + ".Name", "", null);
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, p + ".Vorname", "", null);
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, p + ".Nachname", "", null);
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, p + ".Anrede", "", null);
          PrintManager.LlVariablesAdd<DateTime?>(LL, UsedIdentifiers, p + ".Geburtsdatum", new DateTime?(), null);
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, p + ".Geburtsort", string.Empty, null);
          // The placeholder value lists the allowed codes so a designer sees them in the preview.
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, p + ".Geschlecht", "m (männlich), w (weiblich), x (divers) oder leer", null);
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, p + ".GeschlechtNr", "", "Die Nummer des Geschlechts wird in der Geschlecht-Funktion verwendet.");
          PrintManager.LlVariablesAdd<byte[]>(LL, UsedIdentifiers, p + ".Foto", Priletra.life.My.Resources.Resources.UnknownUserPicturePng, "Ein Foto der betroffenen Person.");
          PrintManager.LlVariablesAdd<bool>(LL, UsedIdentifiers, p + ".HatFoto", false, "Gibt an, ob ein Foto vorhanden ist.");
          // Placeholders are added for every reference-number kind, not only the IstPerson kinds
          // used below.
          foreach (Referenznummerarten referenzNrArten in Listings.ReferenzNrArten)
            PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, p + "." + referenzNrArten.Kurzname.AsVariableName(false, true, true), "", null);
        }
      }
      else
      {
        PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Untertitel", $"{active.Data.Name}; Stand: {DateTime.Now:d}", null);
        // The prefix comes from the first matching flag, in the order Teilnehmer, Mitglied, Fall,
        // then Mitarbeiter. For example, a person flagged both Mitglied and Fall gets "Mitglied".
        p = active.IsTeilnehmer ? "Teilnehmer" : (active.IsMitglied ? "Mitglied" : (active.IsFall ? "Fall" : "Mitarbeiter"));
      }
      // This block runs for a null person too, in which case LlVariablesAddPersonenBase receives
      // null data.
      if (PrintManager.SetAllVariables || PrintManager.IsDesignMode || UsedIdentifiers == null || UsedIdentifiers.Any<string>(x => x.StartsWith(p.ToUpper())))
      {
        // Staff members are registered through their MitarbeiterData entity, and all other persons
        // through their base person data.
        if (active?.IsMitarbeiter == true)
          PrintManager.LlVariablesAddEntity(LL, UsedIdentifiers, p, active.MitarbeiterData);
        else
          PrintManager.LlVariablesAddPersonenBase(LL, UsedIdentifiers, p, active?.Data);
        // Only reference-number kinds marked IstPerson are added. Each variable name is derived
        // from the kind's short name, and the description marks these variables as deprecated.
        foreach (Referenznummerarten referenzNrArten2 in Listings.ReferenzNrArten.Where<Referenznummerarten>(x => x.IstPerson))
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, p + "." + referenzNrArten2.Kurzname.AsVariableName(false, true, true), MainModule.GetReferenzNr((RefNrArten) referenzNrArten2.EnumID, active, ""), "VERALTET: Verwenden Sie Referenznummern." + referenzNrArten2.Kurzname.AsVariableName(false, false, true));
        // These names always use the fixed "Teilnehmer" prefix, whatever p is, so Mitglied and
        // Fall reports also get Teilnehmer.* variables.
        if (active?.IsMitarbeiter != true)
        {
          PrintManager.LlVariablesAdd<int?>(LL, UsedIdentifiers, "Teilnehmer.Id", active?.ID, null);
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Teilnehmer.Maßnahme.Leistungstitel", active?.ActiveRegistration?.Auftrag != null ? active.ActiveRegistration.Auftrag.Leistungstitel : string.Empty, null);
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Teilnehmer.Maßnahme.GesetzlicheGrundlage", active?.ActiveRegistration?.Auftrag != null ? active.ActiveRegistration.Auftrag.GesetzlicheGrundlage : string.Empty, null);
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Teilnehmer.Maßnahme.Anzeigename", active?.ActiveRegistration?.Auftrag != null ? active.ActiveRegistration.Auftrag.Anzeigename : string.Empty, null);
          PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Teilnehmer.Maßnahme.Auftragstyp", active?.ActiveRegistration?.Auftrag?.Typ != null ? active.ActiveRegistration.Auftrag.Typ.Kuerzel : string.Empty, null);
          PrintManager.LlVariablesAdd<DateTime?>(LL, UsedIdentifiers, "Teilnehmer.Maßnahme.Förderzeitraum.Von", active?.ActiveRegistration?.FoerderZeitraum.Von, null);
          PrintManager.LlVariablesAdd<DateTime?>(LL, UsedIdentifiers, "Teilnehmer.Maßnahme.Förderzeitraum.Bis", active?.ActiveRegistration?.FoerderZeitraum.Bis, null);
          // VonNeu is the day after Bis; for example, Bis 31.03. gives 01.04. A null Bis, or no
          // registration, gives null.
          PrintManager.LlVariablesAdd<DateTime?>(LL, UsedIdentifiers, "Teilnehmer.Maßnahme.Förderzeitraum.VonNeu", active?.ActiveRegistration?.FoerderZeitraum.Bis?.AddDays(1.0), "VERALTET: nicht mehr verwenden");
          PrintManager.LlVariablesAdd<int?>(LL, UsedIdentifiers, "Teilnehmer.TnId", active?.ActiveRegistration?.ID, "die interne Teilnahme-Id");
        }
      }
      // The Teilnahme.* variables are added for every person report, outside the prefix check
      // above.
      PrintManager.LlVariablesAdd<int?>(LL, UsedIdentifiers, "Teilnahme.Id", active?.ActiveRegistration?.ID, null);
      PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Teilnahme.Leistungstitel", active?.ActiveRegistration?.Auftrag != null ? active.ActiveRegistration.Auftrag.Leistungstitel : string.Empty, null);
      PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Teilnahme.GesetzlicheGrundlage", active?.ActiveRegistration?.Auftrag != null ? active.ActiveRegistration.Auftrag.GesetzlicheGrundlage : string.Empty, null);
      PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Teilnahme.Anzeigename", active?.ActiveRegistration?.Auftrag != null ? active.ActiveRegistration.Auftrag.Anzeigename : string.Empty, null);
      PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Teilnahme.Auftragstyp", active?.ActiveRegistration?.Auftrag?.Typ != null ? active.ActiveRegistration.Auftrag.Typ.Kuerzel : string.Empty, null);
      PrintManager.LlVariablesAdd<DateTime?>(LL, UsedIdentifiers, "Teilnahme.Förderzeitraum.Von", active?.ActiveRegistration?.FoerderZeitraum.Von, null);
      PrintManager.LlVariablesAdd<DateTime?>(LL, UsedIdentifiers, "Teilnahme.Förderzeitraum.Bis", active?.ActiveRegistration?.FoerderZeitraum.Bis, null);
      PrintManager.LlVariablesAdd<DateTime?>(LL, UsedIdentifiers, "Teilnahme.Förderzeitraum.VonNeu", active?.ActiveRegistration?.FoerderZeitraum.Bis?.AddDays(1.0), null);
      // The text forms use the range's own ToString and are null when there is no active
      // registration.
      PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Teilnahme.Förderzeitraum.Text", active?.ActiveRegistration?.FoerderZeitraum.ToString(), null);
      PrintManager.LlVariablesAdd<DateTime?>(LL, UsedIdentifiers, "Teilnahme.Zeitraum.Von", active?.ActiveRegistration?.Zeitraum.Von, null);
      PrintManager.LlVariablesAdd<DateTime?>(LL, UsedIdentifiers, "Teilnahme.Zeitraum.Bis", active?.ActiveRegistration?.Zeitraum.Bis, null);
      PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Teilnahme.Zeitraum.Text", active?.ActiveRegistration?.Zeitraum.ToString(), null);
    }
    if (isAuftragReport)
    {
      // The active contract may be null. The subtitle then starts directly with "Stand:".
      Auftraege aktivAuftrag = AuftragContainer.AktivAuftrag;
      // For example, a contract displayed as "Kurs A" gives "Kurs A; Stand: " followed by today's
      // short date.
      PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Untertitel", $"{(aktivAuftrag == null ? "" : aktivAuftrag.Anzeigename + "; ")}Stand: {DateTime.Now:d}", "");
      if (PrintManager.IsDesignMode || PrintManager.SetAllVariables || UsedIdentifiers == null || UsedIdentifiers.Any<string>(x => x.StartsWith("AKTAUFTRAG")))
      {
        // The contract is loaded again by ID with extra includes, instead of using the container's
        // instance.
        if (aktivAuftrag != null)
          PrintManager.LlVariablesAddEntity(LL, UsedIdentifiers, "AktAuftrag", new AuftragPrintModel(AufträgeManager.LoadAuftragData(new int?(aktivAuftrag.ID), o =>
          {
            o.IncludeEmawNr = true;
            o.IncludeMerkmale = true;
          })), "Der zurzeit aktive Auftrag.", true);
      }
    }
    // Fallback subtitle for documents where neither branch added one.
    if (!LL.Variables.Contains("Untertitel"))
      PrintManager.LlVariablesAdd<string>(LL, UsedIdentifiers, "Untertitel", $"Stand: {DateTime.Now:d}", null);
    // The tenant and user entities are registered only when they exist and their prefix is wanted.
    if (MainModule.ActMandant != null && (PrintManager.SetAllVariables || PrintManager.IsDesignMode || UsedIdentifiers == null || UsedIdentifiers.Any<string>(x => x.StartsWith("MANDANT."))))
      PrintManager.LlVariablesAddEntity(LL, UsedIdentifiers, "Mandant", MainModule.ActMandant);
    if (MainModule.ActUser != null && (PrintManager.SetAllVariables || PrintManager.IsDesignMode || UsedIdentifiers == null || UsedIdentifiers.Any<string>(x => x.StartsWith("BENUTZER."))))
      PrintManager.LlVariablesAddEntity(LL, UsedIdentifiers, "Benutzer", MainModule.ActUser);
    // "TITEL" must match exactly, not as a prefix. A caller-supplied title in _PrintVariables,
    // matched by name ignoring case, replaces the computed one, with tuple values unwrapped to
    // Item1. A null value keeps the computed title.
    if (PrintManager.SetAllVariables || PrintManager.IsDesignMode || UsedIdentifiers == null || ((IEnumerable<string>) UsedIdentifiers).Contains<string>("TITEL"))
    {
      object titelVariable = PrintManager._PrintVariables.Where<KeyValuePair<string, object>>(x => x.Key.ToUpper() == "TITEL").Select<KeyValuePair<string, object>, object>(x => x.Value is Tuple<object, LlFieldType> ? ((Tuple<object, LlFieldType>) x.Value).Item1 : x.Value).FirstOrDefault<object>();
      if (titelVariable != null)
        PrintManager.LlVariablesAdd<object>(LL, UsedIdentifiers, "Titel", titelVariable, null);
    }
    // Same rule for the subtitle, applied after the branches above so a caller-supplied value is
    // added last.
    if (PrintManager.SetAllVariables || PrintManager.IsDesignMode || UsedIdentifiers == null || ((IEnumerable<string>) UsedIdentifiers).Contains<string>("UNTERTITEL"))
    {
      object untertitelVariable = PrintManager._PrintVariables.Where<KeyValuePair<string, object>>(x => x.Key.ToUpper() == "UNTERTITEL").Select<KeyValuePair<string, object>, object>(x => x.Value is Tuple<object, LlFieldType> ? ((Tuple<object, LlFieldType>) x.Value).Item1 : x.Value).FirstOrDefault<object>();
      if (untertitelVariable != null)
        PrintManager.LlVariablesAdd<object>(LL, UsedIdentifiers, "Untertitel", untertitelVariable, null);
    }
    // Returns early unless some identifier starts with "PROGRAMMBEREICH". The prefix has no
    // trailing dot, so it also matches the bare group name.
    if (!PrintManager.SetAllVariables && !PrintManager.IsDesignMode && UsedIdentifiers != null && !UsedIdentifiers.Any<string>(x => x.StartsWith("PROGRAMMBEREICH")))
      return;
    // Each remaining entry is registered as "Programmbereich." plus its key. Titel and Untertitel
    // are skipped because they were handled above.
    foreach (KeyValuePair<string, object> printVariable in PrintManager._PrintVariables)
    {
      // Title and subtitle keys are compared in uppercase, so keys such as "titel" are skipped as
      // well.
      if (!new string[2]{ "TITEL", "UNTERTITEL" }.Contains<string>(printVariable.Key.ToUpper()))
      {
        switch (printVariable.Value)
        {
          // The WritableTuple and Tuple cases apply the same three rules: a null value, the string
          // field type, and everything else.
          case WritableTuple<object, LlFieldType> _:
            WritableTuple<object, LlFieldType> writableTuple = printVariable.Value as WritableTuple<object, LlFieldType>;
            // For a null value with the first field-type value, a default DateTime is registered.
            // Any other field type gets an empty string with the tuple's field type, so the layout
            // keeps the declared type.
            if (writableTuple.Item1 == null)
            {
              if (writableTuple.Item2 == (LlFieldType) 67108864)
              {
                PrintManager.LlVariablesAdd<DateTime>(LL, UsedIdentifiers, "Programmbereich." + printVariable.Key, new DateTime(), null);
                continue;
              }
              PrintManager.LlVariablesAdd(LL, UsedIdentifiers, "Programmbereich." + printVariable.Key, "", writableTuple.Item2, null);
              continue;
            }
            // For this field type, the value is passed as its ToString text together with the
            // explicit field type.
            if (writableTuple.Item2 == (LlFieldType) 4194304)
            {
              WritableTuple<object, LlFieldType> writableTuple2 = writableTuple;
              PrintManager.LlVariablesAdd(LL, UsedIdentifiers, "Programmbereich." + printVariable.Key, writableTuple2.Item1.ToString(), writableTuple2.Item2, null);
              continue;
            }
            WritableTuple<object, LlFieldType> writableTuple3 = writableTuple;
            // All other non-null values are passed as object, and the helper receives no explicit
            // field type.
            PrintManager.LlVariablesAdd<object>(LL, UsedIdentifiers, "Programmbereich." + printVariable.Key, writableTuple3.Item1, null);
            continue;
          // The read-only Tuple case repeats the WritableTuple logic unchanged.
          case Tuple<object, LlFieldType> _:
            Tuple<object, LlFieldType> tuple = printVariable.Value as Tuple<object, LlFieldType>;
            if (tuple.Item1 == null)
            {
              if (tuple.Item2 == (LlFieldType) 67108864)
              {
                PrintManager.LlVariablesAdd<DateTime>(LL, UsedIdentifiers, "Programmbereich." + printVariable.Key, new DateTime(), null);
                continue;
              }
              PrintManager.LlVariablesAdd(LL, UsedIdentifiers, "Programmbereich." + printVariable.Key, "", tuple.Item2, null);
              continue;
            }
            if (tuple.Item2 == (LlFieldType) 4194304)
            {
              Tuple<object, LlFieldType> tuple2 = tuple;
              PrintManager.LlVariablesAdd(LL, UsedIdentifiers, "Programmbereich." + printVariable.Key, tuple2.Item1.ToString(), tuple2.Item2, null);
              continue;
            }
            Tuple<object, LlFieldType> tuple3 = tuple;
            PrintManager.LlVariablesAdd<object>(LL, UsedIdentifiers, "Programmbereich." + printVariable.Key, tuple3.Item1, null);
            continue;
          // Print models go through the entity helper rather than being added as a single value.
          case PrintModelBase _:
            PrintManager.LlVariablesAddEntity(LL, UsedIdentifiers, "Programmbereich." + printVariable.Key, printVariable.Value as PrintModelBase, null);
            continue;
          // Any other value is passed as a plain object under the same prefix.
          default:
            PrintManager.LlVariablesAdd<object>(LL, UsedIdentifiers, "Programmbereich." + printVariable.Key, printVariable.Value, null);
            continue;
        }
      }
    }
  }
}
