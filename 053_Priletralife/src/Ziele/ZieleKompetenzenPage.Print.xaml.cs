/*
 * Builds the print output of the goals-and-competencies page and wires the page's dialogs. The
 * constructor subscribes handlers to the type combo, the competence window, the conflict window
 * and the strengths/weaknesses window, and Clear removes each of those seven subscriptions before
 * clearing the view model and then the base page. Print either hands off to PrintLuv, or it
 * collects navigation properties and report parameters (order, responsible staff name, signer) and
 * passes the selected Zv's print model to a print routine. The three Add…Competencies helpers each
 * append three module rows to a ZvPrintModel and fill values only into the row that matches the
 * current section position.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Scheduling;
using Priletra.life.data.EntityClasses;
using Priletra.life.Reporting;
using Priletra.life.Types;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.DX.CustomEditors.FielddefinitionViewModel;
using Raldero.Components.Extensions;
using Ql.Printing.ViewModels.PrintParameterControl;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Ql.Tokenization.TokenBasedSql;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Ziele;

/// <summary>
///     Interaktionslogik für ZieleKompetenzenPage.xaml
/// </summary>
public partial class ZieleKompetenzenPage : BasePage
{
    public ZieleKompetenzenPage()
    {
        // LuvConfigObject is built from TnData before InitializeComponent runs, so it already
        // exists when the XAML is loaded.
        LuvConfigObject = new CreateLuvViewModel(TnData);
        InitializeComponent();
        // TypCombo is a named XAML element, which is created by InitializeComponent, so its
        // handler can only be attached after that call. The next statement fills
        // AuftragTypenViewSource with all Auftragstyp values sorted by their names as text, not by
        // numeric value.
        TypCombo.EditValueChanged += MassnahmeTyp_Changed;
        ((CollectionViewSource)FindResource("AuftragTypenViewSource")).Source = Enum.GetValues(typeof(Auftragstyp)).OfType<Auftragstyp>().OrderBy(x => x.ToString()).ToList();
        // PageViewModel is the XAML resource "ViewModel", so it is the instance the page's
        // resources hold. Clear and Print both depend on it being set here.
        PageViewModel = (ZieleKompetenzenPageViewModel)FindResource("ViewModel");
        KompetenzWindow.OkButtonClicked += CloseKompetenz;
        ConflictWindow.OkButtonClicked += ConflictOk;
        ConflictWindow.CloseButtonClicked += ConflictCancel;
        StärkenSchwächenÜbernahmeWindow.OkButtonClicked += StärkenSchwächenÜbernahmeWindowOk;
        StärkenSchwächenÜbernahmeWindow.CloseButtonClicked += StärkenSchwächenÜbernahmeWindowCancel;

        // Attached to PreviewKeyUp; Clear detaches the same handler from the same event, so the
        // two lines must change together.
        PreviewKeyUp += ZieleKompetenzenPage_PreviewKeyDown;
    }

    /// <summary>
    /// Detaches every handler the constructor attached, so the combo, the windows and the page
    /// event no longer reference this page through them. It then clears the view model before the
    /// base page.
    /// </summary>
    protected override void Clear()
    {
        TypCombo.EditValueChanged -= MassnahmeTyp_Changed;
        KompetenzWindow.OkButtonClicked -= CloseKompetenz;
        ConflictWindow.OkButtonClicked -= ConflictOk;
        ConflictWindow.CloseButtonClicked -= ConflictCancel;
        StärkenSchwächenÜbernahmeWindow.OkButtonClicked -= StärkenSchwächenÜbernahmeWindowOk;
        StärkenSchwächenÜbernahmeWindow.CloseButtonClicked -= StärkenSchwächenÜbernahmeWindowCancel;
        PreviewKeyUp -= ZieleKompetenzenPage_PreviewKeyDown;

        PageViewModel.Clear();
        base.Clear();
    }

    /// <summary>
    /// Returns ZÜD for any page name and rights flag; both parameters are ignored.
    /// </summary>
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        return PageRightZuständigkeitart.ZÜD;
    }

    /// <summary>
    /// Instance counterpart of the static method; it also returns ZÜD whatever ChangeRights is.
    /// </summary>
    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        return PageRightZuständigkeitart.ZÜD;
    }

    /// <summary>
    /// Fixed title; any Params passed are ignored.
    /// </summary>
    public static string getTitle(params object[] Params) => "Ziele und Kompetenzen";

    /// <summary>
    /// Holds an Auftragstyp and starts at Auftragstyp.Null.
    /// </summary>
    private Auftragstyp ActMT = Auftragstyp.Null;

    /// <summary>
    /// Appends three rows for the same competence, one per module (section positions 0, 1 and 2).
    /// Einschätzung and Förderbedarf are filled only in the row whose index equals
    /// PrintObject.CurrentAbschnittPosition, while the headers are set in all three rows from the
    /// Show flags. Example: position 1 with both flags true puts LeftSide.Value and RightSide.Value
    /// into the second row and leaves the first and third empty. A position outside 0 to 2 leaves
    /// all values empty. Aufgabenliste must contain k.ID or the indexer throws
    /// KeyNotFoundException, and all three rows reference the same list.
    /// </summary>
    private void AddThbStartBerufswahlreifeCompetencies(ZvPrintModel PrintObject
        , Dictionary<int, List<AufgabePrintModel>> Aufgabenliste
        , bool ShowEinschätzung
        , bool ShowFörderbedarf
        , ZvDoubleRow Field
        , KompetenzPrintModel k)
    {
        // The position test is applied before the flag, so a hidden column stays empty even in the
        // active row.
        PrintObject.Kompetenzen.Add(new KompetenzVergleichPrintModel
        {
            EnumId = (int?)Field.KompetenzEnumID,
            Kompetenz = "Aktueller Stand im beruflichen Entscheidungsprozess" + System.Environment.NewLine + "(nur im Modul 1 auszufüllen; Abweichungen von der durch die Beratungsfachkraft vorgesehenen Planung sind zu begründen)",
            Einschätzung = PrintObject.CurrentAbschnittPosition == 0 ? (ShowEinschätzung ? Field.LeftSide.Value : string.Empty) : string.Empty,
            Förderbedarf = PrintObject.CurrentAbschnittPosition == 0 ? (ShowFörderbedarf ? Field.RightSide.Value : string.Empty) : string.Empty,
            EinschätzungHeader = ShowEinschätzung ? Field.LeftSide.Header : string.Empty,
            FörderbedarfHeader = ShowFörderbedarf ? "Förderbedarf" : string.Empty,
            Aufgaben = Aufgabenliste[k.ID],
            LuvEmaw = k.LuvEmaw,
            LuvNichtEmaw = k.Luv
        });
        PrintObject.Kompetenzen.Add(new KompetenzVergleichPrintModel
        {
            EnumId = (int?)Field.KompetenzEnumID,
            Kompetenz = "Aktueller Stand bei der Suche nach Ausbildung/ Umschulung/ Beschäftigung" + System.Environment.NewLine + "(nur im Modul 2 auszufüllen)",
            Einschätzung = PrintObject.CurrentAbschnittPosition == 1 ? (ShowEinschätzung ? Field.LeftSide.Value : string.Empty) : string.Empty,
            Förderbedarf = PrintObject.CurrentAbschnittPosition == 1 ? (ShowFörderbedarf ? Field.RightSide.Value : string.Empty) : string.Empty,
            EinschätzungHeader = ShowEinschätzung ? Field.LeftSide.Header : string.Empty,
            FörderbedarfHeader = ShowFörderbedarf ? "Förderbedarf" : string.Empty,
            Aufgaben = Aufgabenliste[k.ID],
            LuvEmaw = k.LuvEmaw,
            LuvNichtEmaw = k.Luv,
        });
        PrintObject.Kompetenzen.Add(new KompetenzVergleichPrintModel
        {
            EnumId = (int?)Field.KompetenzEnumID,
            Kompetenz = "Aktueller Stand in der Ausbildung/ Umschulung/ Beschäftigung" + System.Environment.NewLine + "(nur im Modul 3 auszufüllen)",
            Einschätzung = PrintObject.CurrentAbschnittPosition == 2 ? (ShowEinschätzung ? Field.LeftSide.Value : string.Empty) : string.Empty,
            Förderbedarf = PrintObject.CurrentAbschnittPosition == 2 ? (ShowFörderbedarf ? Field.RightSide.Value : string.Empty) : string.Empty,
            EinschätzungHeader = ShowEinschätzung ? Field.LeftSide.Header : string.Empty,
            FörderbedarfHeader = ShowFörderbedarf ? "Förderbedarf" : string.Empty,
            Aufgaben = Aufgabenliste[k.ID],
            LuvEmaw = k.LuvEmaw,
            LuvNichtEmaw = k.Luv,
        });
    }

    /// <summary>
    /// Builds the same three module rows as the start variant, plus the previous Förderbedarf and
    /// Einschätzung, which also go only into the active row. A null previous row becomes an empty
    /// string, so a missing predecessor prints as blank instead of throwing.
    /// </summary>
    private void AddThbVerlaufRightSideBerufswahlreifeCompetencies(ZvPrintModel PrintObject
        , Dictionary<int, List<AufgabePrintModel>> Aufgabenliste
        , bool ShowEinschätzung
        , bool ShowFörderbedarf
        , ZvDoubleRow Field
        , KompetenzPrintModel k
        , ZvFoerderbedarfRow? prevFörderbedarf
        , ZvFoerderbedarfRow? prevEinschätzung)
    {
        // At position 0 this row gets both the previous and the current values. At positions 1 or
        // 2 it keeps only headers, Aufgaben and the Luv values.
        PrintObject.Kompetenzen.Add(new KompetenzVergleichPrintModel
        {
            EnumId = (int?)Field.KompetenzEnumID,
            Kompetenz = "Aktueller Stand im beruflichen Entscheidungsprozess" + System.Environment.NewLine + "(nur im Modul 1 auszufüllen; Abweichungen von der durch die Beratungsfachkraft vorgesehenen Planung sind zu begründen)",
            VorhFörderbedarf = PrintObject.CurrentAbschnittPosition == 0 ? (prevFörderbedarf == null ? string.Empty : prevFörderbedarf.Value) : string.Empty,
            VorhEinschätzung = PrintObject.CurrentAbschnittPosition == 0 ? (prevEinschätzung == null ? string.Empty : prevEinschätzung.Value) : string.Empty,
            Einschätzung = PrintObject.CurrentAbschnittPosition == 0 ? (ShowEinschätzung ? Field.LeftSide.Value : string.Empty) : string.Empty,
            Förderbedarf = PrintObject.CurrentAbschnittPosition == 0 ? (ShowFörderbedarf ? Field.RightSide.Value : string.Empty) : string.Empty,
            EinschätzungHeader = ShowEinschätzung ? Field.LeftSide.Header : string.Empty,
            FörderbedarfHeader = ShowFörderbedarf ? "Förderbedarf" : string.Empty,
            Aufgaben = Aufgabenliste[k.ID],
            LuvEmaw = k.LuvEmaw,
            LuvNichtEmaw = k.Luv,
        });
        PrintObject.Kompetenzen.Add(new KompetenzVergleichPrintModel
        {
            EnumId = (int?)Field.KompetenzEnumID,
            Kompetenz = "Aktueller Stand bei der Suche nach Ausbildung/ Umschulung/ Beschäftigung" + System.Environment.NewLine + "(nur im Modul 2 auszufüllen)",
            VorhFörderbedarf = PrintObject.CurrentAbschnittPosition == 1 ? (prevFörderbedarf == null ? string.Empty : prevFörderbedarf.Value) : string.Empty,
            VorhEinschätzung = PrintObject.CurrentAbschnittPosition == 1 ? (prevEinschätzung == null ? string.Empty : prevEinschätzung.Value) : string.Empty,
            Einschätzung = PrintObject.CurrentAbschnittPosition == 1 ? (ShowEinschätzung ? Field.LeftSide.Value : string.Empty) : string.Empty,
            Förderbedarf = PrintObject.CurrentAbschnittPosition == 1 ? (ShowFörderbedarf ? Field.RightSide.Value : string.Empty) : string.Empty,
            EinschätzungHeader = ShowEinschätzung ? Field.LeftSide.Header : string.Empty,
            FörderbedarfHeader = ShowFörderbedarf ? "Förderbedarf" : string.Empty,
            Aufgaben = Aufgabenliste[k.ID],
            LuvEmaw = k.LuvEmaw,
            LuvNichtEmaw = k.Luv,
        });
        PrintObject.Kompetenzen.Add(new KompetenzVergleichPrintModel
        {
            EnumId = (int?)Field.KompetenzEnumID,
            Kompetenz = "Aktueller Stand in der Ausbildung/ Umschulung/ Beschäftigung" + System.Environment.NewLine + "(nur im Modul 3 auszufüllen)",
            VorhFörderbedarf = PrintObject.CurrentAbschnittPosition == 2 ? (prevFörderbedarf == null ? string.Empty : prevFörderbedarf.Value) : string.Empty,
            VorhEinschätzung = PrintObject.CurrentAbschnittPosition == 2 ? (prevEinschätzung == null ? string.Empty : prevEinschätzung.Value) : string.Empty,
            Einschätzung = PrintObject.CurrentAbschnittPosition == 2 ? (ShowEinschätzung ? Field.LeftSide.Value : string.Empty) : string.Empty,
            Förderbedarf = PrintObject.CurrentAbschnittPosition == 2 ? (ShowFörderbedarf ? Field.RightSide.Value : string.Empty) : string.Empty,
            EinschätzungHeader = ShowEinschätzung ? Field.LeftSide.Header : string.Empty,
            FörderbedarfHeader = ShowFörderbedarf ? "Förderbedarf" : string.Empty,
            Aufgaben = Aufgabenliste[k.ID],
            LuvEmaw = k.LuvEmaw,
            LuvNichtEmaw = k.Luv,
        });
    }

    /// <summary>
    /// Variant without an Einschätzung column: each row takes Förderbedarf from f rather than from
    /// Field.RightSide, and its header is always "Förderbedarf". f.Value is read only in the row
    /// matching the current position, so f must be non-null whenever the position is 0, 1 or 2.
    /// Previous values are handled as in the right-side variant.
    /// </summary>
    private void AddThbVerlaufLeftSideBerufswahlreifeCompetencies(ZvPrintModel PrintObject
        , Dictionary<int, List<AufgabePrintModel>> Aufgabenliste
        , bool ShowEinschätzung
        , ZvDoubleRow Field
        , KompetenzPrintModel k
        , ZvFoerderbedarfRow? prevFörderbedarf
        , ZvFoerderbedarfRow? prevEinschätzung
        , ZvFoerderbedarfRow f)
    {
        // No EinschätzungHeader or Einschätzung is assigned, so both keep the model's defaults.
        PrintObject.Kompetenzen.Add(new KompetenzVergleichPrintModel
        {
            EnumId = (int?)Field.KompetenzEnumID,
            Kompetenz = "Aktueller Stand im beruflichen Entscheidungsprozess" + System.Environment.NewLine + "(nur im Modul 1 auszufüllen; Abweichungen von der durch die Beratungsfachkraft vorgesehenen Planung sind zu begründen)",
            VorhFörderbedarf = PrintObject.CurrentAbschnittPosition == 0 ? (prevFörderbedarf == null ? string.Empty : prevFörderbedarf.Value) : string.Empty,
            VorhEinschätzung = PrintObject.CurrentAbschnittPosition == 0 ? (prevEinschätzung == null ? string.Empty : prevEinschätzung.Value) : string.Empty,
            Förderbedarf = PrintObject.CurrentAbschnittPosition == 0 ? (f.Value) : string.Empty,
            FörderbedarfHeader = "Förderbedarf",
            Aufgaben = Aufgabenliste[k.ID],
            LuvEmaw = k.LuvEmaw,
            LuvNichtEmaw = k.Luv,
        });
        PrintObject.Kompetenzen.Add(new KompetenzVergleichPrintModel
        {
            EnumId = (int?)Field.KompetenzEnumID,
            Kompetenz = "Aktueller Stand bei der Suche nach Ausbildung/ Umschulung/ Beschäftigung" + System.Environment.NewLine + "(nur im Modul 2 auszufüllen)",
            VorhFörderbedarf = PrintObject.CurrentAbschnittPosition == 1 ? (prevFörderbedarf == null ? string.Empty : prevFörderbedarf.Value) : string.Empty,
            VorhEinschätzung = PrintObject.CurrentAbschnittPosition == 1 ? (prevEinschätzung == null ? string.Empty : prevEinschätzung.Value) : string.Empty,
            Förderbedarf = PrintObject.CurrentAbschnittPosition == 1 ? (f.Value) : string.Empty,
            FörderbedarfHeader = "Förderbedarf",
            Aufgaben = Aufgabenliste[k.ID],
            LuvEmaw = k.LuvEmaw,
            LuvNichtEmaw = k.Luv
        });
        PrintObject.Kompetenzen.Add(new KompetenzVergleichPrintModel
        {
            EnumId = (int?)Field.KompetenzEnumID,
            Kompetenz = "Aktueller Stand in der Ausbildung/ Umschulung/ Beschäftigung" + System.Environment.NewLine + "(nur im Modul 3 auszufüllen)",
            VorhFörderbedarf = PrintObject.CurrentAbschnittPosition == 2 ? (prevFörderbedarf == null ? string.Empty : prevFörderbedarf.Value) : string.Empty,
            VorhEinschätzung = PrintObject.CurrentAbschnittPosition == 2 ? (prevEinschätzung == null ? string.Empty : prevEinschätzung.Value) : string.Empty,
            Förderbedarf = PrintObject.CurrentAbschnittPosition == 2 ? (f.Value) : string.Empty,
            FörderbedarfHeader = "Förderbedarf",
            Aufgaben = Aufgabenliste[k.ID],
            LuvEmaw = k.LuvEmaw,
            LuvNichtEmaw = k.Luv,
        });
    }

    /// <summary>
    /// Holding the left Ctrl key, or having the create-Luv view open, switches to PrintLuv for the
    /// selected Zv and skips everything below. Otherwise the method assembles includes and
    /// parameters and aborts with an error dialog if there is no current user. It prints only when
    /// a Zv is selected; with none selected it returns with no output and no message.
    /// </summary>
    public override void Print(bool Preview, bool Design)
    {
        if (Keyboard.IsKeyDown(Key.LeftCtrl) || IsCreateLuvViewOpen)
        {
            PrintLuv(Preview, Design, PageViewModel.SelectedZv);
            return;
        }
        // Navigation properties of the ZieleKompetenzen data to load: each task group plus
        // Einschätzung and Förderbedarf, so the report can reach them.
        var includes = new EntityDataProvider.NavigationProperties("ZieleKompetenzen", "", null)
        {
            "Aufgaben_Tn",
            "Aufgaben_Ausbilder",
            "Aufgaben_Lehrkraft",
            "Aufgaben_Sozialpädagoge",
            "Aufgaben_Betreuer",
            "Aufgaben_Gemeinsame",
            "Aufgaben_Psychologen",
            "Aufgaben_Therapeuten",
            "Einschätzung",
            "Förderbedarf"
        };
        var pars = new Dictionary<string, object>();
        // Requires ActiveRegistration and its Auftrag to be set; their display name becomes the
        // "Auftrag" parameter.
        pars.Add("Auftrag", ActiveRegistration.Auftrag.Anzeigename);
        // Value compared against Zustaendigkeit.InternArt in the query below.
        var primbetreuerart = 1;
        // Read without change tracking. It takes the name of the first staff member whose
        // responsibility row for this Teilnahmeverlauf is not deleted, has InternArt 1 and has
        // Status 0. With no match, FirstOrDefault gives null, which the next line turns into an
        // empty string. No ordering is applied, so with several matches the database decides which
        // name comes first.
        var Betreuer = db.TeilnehmerZustaendigkeiten.AsNoTracking().Where(z => z.TechDaten.Geloescht == false && z.TeilnahmeverlaufID == (ActiveRegistration as Teilnahmeverlauf)!.ID && z.Zustaendigkeit.InternArt == (int?)primbetreuerart && z.Status == 0).Select(x => x.Mitarbeiter.Name).FirstOrDefault();
        pars.Add("Betreuer", Betreuer?.ToString() ?? string.Empty);
        // The signer is the current user's full name; without a current user the method shows an
        // error and prints nothing.
        if (MainModule.ActUser != null)
        {
            pars.Add("Unterzeichner", MainModule.ActUser.FullName);
        }
        else
        {
            Raldero.Components.Dialogs.Msg.Show("Fehlende Daten", "Aktuellem Nutzer ist kein Mitarbeiter zugewiesen", "Kontaktieren Sie den Support", Raldero.Components.Dialogs.MsgButtons.ok, Raldero.Components.Dialogs.MsgIcons.error);
            return;
        }
        // True only when the participant is a Fälle instance; a null ActiveRegistration or
        // Teilnehmer yields false.
        var fallant = ActiveRegistration?.Teilnehmer is Fälle;
        if (PageViewModel.SelectedZv != null)
        {
            if (fallant)
            {
                // For Fälle the overload with the extra argument 1 is used, and the base routine
                // below is skipped.
                Print(PrintDocument.ZieleKompetenzen_Antrag, (int?)1, GetLuvPrintModel(PageViewModel.SelectedZv), includes, pars, Preview, Design);
                return;
            }
            // All other participants go through the base print routine with the same model,
            // includes and parameters.
            base.Print(PrintDocument.ZieleKompetenzen_Antrag, GetLuvPrintModel(PageViewModel.SelectedZv), includes, pars, Preview, Design);
        }
    }

    /// <summary>
    /// Dedicated lock instance; because it is readonly, every lock taken on it uses the same
    /// object.
    /// </summary>
    private readonly Lock AddingZvSync = new Lock();

    /// <summary>
    /// Starts as an empty array rather than null, so it can be enumerated before any competences
    /// are assigned.
    /// </summary>
    private KompetenzPrintModel[] Kompetenzen = new KompetenzPrintModel[] { };
}
