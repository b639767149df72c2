/*
 * Prepares the data for course and exam reports on a page view model. It also holds the state of
 * the course sections that the report screens bind to. TransformAsync opens one data context and
 * reads the current user's access credentials, the provider identifier, the course identifier and
 * the course location identifier. Each value that is missing or unusable becomes an error note
 * with a shortcut to the place where it can be entered. The method then hands off to TransformLid
 * or TransformKurs depending on Mode. After that it raises change notifications for the properties
 * that depend on the outcome. ValidateAccessibility and the IstZugelassen overloads are checks for
 * callers elsewhere in the class.
 */
using System.Xml.Serialization;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.WindowsAPICodePack.Dialogs;
using Microsoft.WindowsAPICodePack.Shell;
using Priletra.ai.Desktop.Services;
using Priletra.connect.core;
using Priletra.emaw.Core;
using Priletra.life.Controls.Bamf;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Pages.Auftragsbearbeitung.InGe.Meldungen;
using Priletra.life.Reporting.Meldungen;
using Priletra.life.Reporting.Meldungen.Transforms.Lid;
using Priletra.life.ValueConverter;
using seltania.StatusMessage.Contracts;
using evrilix.Reporting;
using Raldero.bamf.inge;
using Raldero.bamf.inge.Data;
using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Types.Enums;
using Priletra.life;
using Priletra.bamf.inge;

namespace Priletra.life;

public partial class KursmeldungenPageViewModel : NavigationViewModelBase
{
    public AuftraegeStufen[] Abschnittsstufen { get; set; }
    /// <summary>
    /// Properties built on GetValue/SetValue raise change notifications, so bindings see new
    /// values. The plain auto-properties around them do not notify.
    /// </summary>
    public Abschnitt[] Abschnitte
    {
        get { return GetValue<Abschnitt[]>(); }
        set { SetValue(value); }
    }

    public bool IsKursplanErfassen { get; set; }
    public bool IsAbschnittsmeldung { get; set; }
    public bool IsAbschnittEnde { get; set; }
    public bool IsAbschnittAusgelassen { get; set; }
    public bool IsKursmeldung { get; set; }
    public bool IsAbschnittsaktualisierung { get; set; }

    public AuftraegeStufen AktualisierbareAbschnittsstufe { get; set; }
    public AuftraegeStufen AktuelleAbschnittsstufe { get; set; }
    public Abschnitt BeginnAbschnitt { get; set; }
    public AuftraegeStufen VorherigeAbschnittsstufe { get; set; }
    public IEnumerable<AuftraegeStufen> VorherigeAbschnittsstufen { get; set; }
    public IEnumerable<AuftraegeStufen> ZukünftigeAbschnitteStufen { get; set; }
    public BamfKursarten Kursart { get; set; }
    public ZugelasseneKursabschnitteAttribute Zulassung { get; set; }
    public BamfKursabschnitte? AktufenveRixbschnittArt { get; set; }
    public BamfKursabschnitte? VorherigerAbschnittArt { get; set; }
    public BamfKursabschnitte[] VorherigerAbschnittArten { get; set; }
    public BamfKursabschnitte? ErwarteterAbschnittArt { get; set; }
    public Abschnitt AktufenveRixbschnitt { get; set; }
    public Abschnitt[] ZukünftigeAbschnitte { get; set; }

    public AuftraegeStufen SelektierteAbschnittstufe { get; set; }
    public Abschnitt SelektierterAbschnitt { get; set; }

    public Kursplanung Kursplanung
    {
        get { return GetValue<Kursplanung>(); }
        set { SetValue(value); }
    }

    public Kursabschnittsbeginn Kursabschnittsbeginn
    {
        get { return GetValue<Kursabschnittsbeginn>(); }
        // The callback passed to SetValue re-announces Kursbeginn, which is derived from this
        // value and has no setter of its own.
        set { SetValue(value, KursabschnittsbeginnChanged); }
    }

    public KursabschnittAktualisierung KursabschnittAktualisierung
    {
        get { return GetValue<KursabschnittAktualisierung>(); }
        set { SetValue(value); }
    }

    public bool SendKursAktualisierung
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    public KursIdentifikation KursIdentifikation
    {
        get { return GetValue<KursIdentifikation>(); }
        set { SetValue(value); }
    }

    public KursabschnittIdentifikation KursabschnittIdentifikation
    {
        get { return GetValue<KursabschnittIdentifikation>(); }
        set { SetValue(value); }
    }

    public AbrechnungsrelevanteKursabschnittsdaten AbrechnungAbschnittDaten
    {
        get { return GetValue<AbrechnungsrelevanteKursabschnittsdaten>(); }
        set { SetValue(value); }
    }

    private void KursabschnittsbeginnChanged() => RaisePropertyChanged(nameof(Kursbeginn));

    /// <summary>
    /// The as-cast returns null whenever the current section start is not a Kursbeginn instance, so
    /// callers must handle null.
    /// </summary>
    public Kursbeginn Kursbeginn => Kursabschnittsbeginn as Kursbeginn;

    /// <summary>
    /// Runs synchronously despite its name. It assigns Username, Password, Trägerkennung,
    /// Kurskennung and Kursortkennung before the mode-specific transform is called.
    /// </summary>
    internal void TransformAsync()
    {
        // Called before any check, so the notes added below describe this run and not an earlier
        // one.
        Notes.RemoveNonCommonNotes();

        // Every database read happens inside this using block, and the context is disposed before
        // the mode-specific transform runs.
        using (var Ctx = ConnectionManager.NewDataContext())
        {
            // Uses the rights manager's user when one is available and falls back to the active
            // user otherwise. The log line records when someone else's credentials are used.
            var UserID = MainModule.GetRightsManager()?.User?.UserId ?? MainModule.ActUser.UserId;
            if (UserID != MainModule.ActUser.UserId) Log.Info($"Nutzung der DeBeV-Zugangsdaten von Benutzer Id {UserID}.");
            // SingleOrDefault returns null when no row exists and throws when more than one row
            // matches the user.
            var PersonZugang = Ctx.DeBeVUsers.Where(x => x.UserID == UserID).SingleOrDefault();
            // There are three outcomes: no credential row, a row with an empty username or
            // password, or complete data whose password is decrypted.
            if (PersonZugang is null)
            {
                Notes.Add(
                    KursNoteTypes.Error,
                    "Benutzerdaten fehlen",
                    $"Beim aktuellen Benutzer wurden keine Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt. Geben Sie Ihre Zugangsdaten in Ihrem Konto (PRILETRA&rarr;Mein Benutzerkonto) ein.",
                    false,
                    "Zugangsdaten eingeben",
                    new RelayCommand(_ => Messenger.Default.Send(new BackstageNavigationMessage("Benutzerkonto")), _ => true));
            }
            else if ((string.IsNullOrEmpty(PersonZugang.Username) || string.IsNullOrEmpty(PersonZugang.Password)))
            {
                Notes.Add(
                    KursNoteTypes.Error,
                    "Benutzerdaten unvollständig",
                    $"Beim aktuellen Benutzer wurden Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt, jedoch Benutzername und/oder Kennwort nicht eingegeben. Geben Sie Ihre Zugangsdaten in Ihrem Konto (PRILETRA&rarr;Mein Benutzerkonto) ein.",
                    false,
                    "Zugangsdaten eingeben",
                    new RelayCommand(_ => Messenger.Default.Send(new BackstageNavigationMessage("Benutzerkonto")), _ => true));
            }
            else
            {
                Username = PersonZugang.Username;
                try
                {
                    // A decryption exception is turned into an error note instead of ending the
                    // run.
                    Password = EncryptedToDecryptedTextConverter.Instance.Convert(PersonZugang.Password, null, null, null)?.ToString();
                }
                catch (Exception)
                {
                    Notes.Add(
                        KursNoteTypes.Error,
                        "Benutzerdaten ungültig",
                        $"Beim aktuellen Benutzer wurden Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt, jedoch konnte das Kennwort nicht entschlüsselt werden. Geben Sie Ihre Zugangsdaten in Ihrem Konto (PRILETRA&rarr;Mein Benutzerkonto) erneut ein.",
                        false,
                        "Zugangsdaten eingeben",
                        new RelayCommand(_ => Messenger.Default.Send(new BackstageNavigationMessage("Benutzerkonto")), _ => true));
                }
            }

            // Kursortkennung is only set conditionally further down, so clearing it here stops a
            // value from an earlier run from surviving.
            Trägerkennung = string.Empty;
            Kursortkennung = string.Empty;

            var BamfKennungArt = (int)RefNrArten.BamfKennung;
            // Takes the current client's non-deleted reference number of the provider-identifier
            // kind. More than one match makes SingleOrDefault throw.
            var TrägerkennungRef = Ctx.Referenznummern.Where(a => a.FirmaID == IdentityManager.ClientId && a.Art.EnumID == BamfKennungArt && !a.TechDaten.Geloescht).SingleOrDefault();
            // A missing row and a missing value both become an empty string, and trimming makes a
            // whitespace-only value count as missing as well.
            Trägerkennung = (TrägerkennungRef?.Wert ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(Trägerkennung))
            {                
                Notes.Add(KursNoteTypes.Error, "Trägerkennung fehlt", $"Beim Kursträger (der aktuelle Mandant) wurde keine Trägerkennung (Kennziffer BAMF) hinterlegt. Diese ist jedoch unbedingt erforderlich. Öffnen Sie die Stammdaten des Mandanten und fügen Sie die Trägerkennung als \"Kennziffer BAMF\" den Referenznummern hinzu.", false, "Stammdaten öffnen", MainCommands.NavigateLinkCommand, "priletra://app.priletra.life/Mandantenstammdaten?titel=Stammdaten%3a+Mandant");
            }

            Kurskennung = MainModule.GetReferenzNr(RefNrArten.BamfKurskennung, Auftrag)?.Trim();

            // In course mode the exam identifier reference is used as a fallback. The note is
            // suppressed while a new course plan is being created, because no identifier exists
            // yet at that point.
            if (string.IsNullOrEmpty(Kurskennung) && Mode == BamfMeldungenPageMode.Kurs)
            {
                Kurskennung = MainModule.GetReferenzNr(RefNrArten.BamfPruefungskennung, Auftrag)?.Trim();
                if (string.IsNullOrEmpty(Kurskennung) && SelectedItem.Action != BamfActionTypes.KursplanNew)
                {
                    // The first action jumps to the first menu item. The second opens the order's
                    // master data through its navigation link.
                    var NotesActions = new List<KursNotesAction>()
                    {
                        new KursNotesAction("Zu Kursplan erfassen", new RelayCommand("KursNotesAction1", () => this.SelectedItem = MenuItems.First(), () => true)),
                        new KursNotesAction("Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink)
                    };
                    Notes.Add(KursNoteTypes.Error, "Kurskennung fehlt", "Bei diesem Kurs wurde keine Kurskennung hinterlegt. Die Kurskennung erhalten Sie, wenn Sie die Kursplanung übermittelt haben. Alternativ kann die Kurskennung auch manuell eingegeben werden, sofern der Kurs bei einem anderen Träger geplant wurde.", false, NotesActions);
                }
            }
            else if (string.IsNullOrEmpty(Kurskennung) && Mode == BamfMeldungenPageMode.LiD)
            {
                // Exam mode has no fallback identifier. The note is skipped only when the selected
                // action creates a new exam.
                if (SelectedItem.Action != BamfActionTypes.LidNew)
                {
                    var NotesActions = new List<KursNotesAction>()
                    {
                        new KursNotesAction("Zu LiD-Prüfung erfassen", new RelayCommand("KursNotesAction1", () => this.SelectedItem = MenuItems.First(), () => true)),
                            new KursNotesAction("Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink)
                    };
                    Notes.Add(KursNoteTypes.Error, "Prüfungskennung fehlt", "Bei dieser Prüfung wurde keine Prüfungskennung hinterlegt. Die Prüfungskennung erhalten Sie, wenn Sie die Prüfung übermittelt haben. Alternativ kann die Prüfungskennung auch als Referenznummer \"BAMF-Kurskennung\" manuell eingegeben werden, sofern die Prüfung bei einem anderen Träger oder mit anderer Software übermittelt wurde.", false, NotesActions);
                }
            }

            // A location-specific identifier stored for the order's site takes precedence. Only
            // the text before the first separator character is kept, so a stored value of "K1",
            // separator, "X" yields "K1".
            if (Auftrag.StandortID != null && Kursortkennungen.ContainsKey(Auftrag.StandortID.Value))
            {
                Kursortkennung = Kursortkennungen[Auftrag.StandortID.Value].Split('\x001E')[0];
            }

            // If the site gives no identifier, the order's own reference number is used. The
            // wording of the error note depends on the mode.
            if (string.IsNullOrEmpty(Kursortkennung))
            {
                Kursortkennung = MainModule.GetReferenzNr(RefNrArten.BamfKursortkennung, Auftrag)?.Trim();
                if (string.IsNullOrEmpty(Kursortkennung))
                {
                    Notes.Add(KursNoteTypes.Error, "Kursortkennung fehlt", Mode == BamfMeldungenPageMode.LiD ?
                        $"Bei der Prüfung und beim Prüfungsort wurde keine Kursortkennung hinterlegt. Diese ist jedoch unbedingt erforderlich. Öffnen Sie die Stammdaten dieses Mandanten und geben Sie zu jedem Standort (den zugelassenen Kursorten) die Kursortkennung ein. Ersatzweise können Sie auch die Kursortkennung als Referenznummer zu diesem Auftrag in seinen Stammdaten hinterlegen."
                        : "Beim Kurs und beim Durchführungsstandort wurde keine Kursortkennung hinterlegt. Diese ist jedoch unbedingt erforderlich. Öffnen Sie die Stammdaten dieses Mandanten und geben Sie zu jedem Standort (den zugelassenen Kursorten) die Kursortkennung ein. Ersatzweise können Sie auch die Kursortkennung als Referenznummer zu diesem Auftrag in seinen Stammdaten hinterlegen.", false, "Stammdaten öffnen", MainCommands.NavigateLinkCommand, "priletra://app.priletra.life/Mandantenstammdaten/AdressenTab?titel=Stammdaten%3a+Mandant");
                }
            }
        }

        // Each branch continues with the credentials and identifiers set above, even when notes
        // already report that some of them are missing.
        if (Mode == BamfMeldungenPageMode.LiD)
        {
            TransformLid();
        }
        else
        {
            TransformKurs();
        }

        // These notifications come after the transform so that bindings re-read note visibility
        // and the funding flags once the transform has finished.
        RaisePropertyChanged(nameof(NotesVisibility));
        RaisePropertyChanged(nameof(Gefördert));
        RaisePropertyChanged(nameof(Selbstzahlend));
    }

    /// <summary>
    /// Adds an error note when the reference day is on or after the cutoff and the order's enhanced
    /// properties contain no accessibility entries. The cutoff month is earlier when the test
    /// environment is enabled.
    /// </summary>
    private void ValidateAccessibility(DateTime ReferenceDay)
    {
        bool TestEnvironment = App.ClientDbSettings.EnableBamfTestEnvironment;
        DateTime AccessibilityDateLimit = new DateTime(2022, TestEnvironment ? 3 : 5, 1);
        var Enhanced = AufträgeManager.GetEnhancedProperties(this.Auftrag);

        if (ReferenceDay >= AccessibilityDateLimit)
        {
            // The comparison with true treats a null list and an empty list the same way, so both
            // produce the note.
            if (Enhanced.AngabeBarrierefreiheit?.Any() != true)
            {
                // The extra text is added to the message only in the test environment, so users
                // there can see the earlier cutoff.
                var TesMessage = TestEnvironment ? " (Testumgebung ab 01.03.2022)" : "";
                this.Notes.Add(
                    KursNoteTypes.Error,
                    "Angaben zur Barrierefreiheit",
                    $"Bei Kurs(abschnitts)beginn ab dem 01.05.2022{TesMessage} ist eine Angabe zur Barrierefreiheit des Kursortes verpflichtend. Bei diesem Kurs liegt aktuell keine Angabe vor. Erfassen Sie die fehlenden Angaben in den Auftragsstammdaten unter \"Besondere Zusatzleistungen\".",
                    false, "Auftragsstammdaten öffnen", MainCommands.NavigateLinkCommand, AuftragNavLink);
            }
        }
    }

    /// <summary>
    /// A null status is replaced by keine, so it counts as approved only if ZugelassenStatus
    /// contains keine.
    /// </summary>
    internal bool IstZugelassen(BamfZulassungsstatus? Status) => ZugelassenStatus.Contains(Status ?? BamfZulassungsstatus.keine);
    /// <summary>
    /// Casts the stored integer to the enum and reuses the overload above, so null is handled the
    /// same way.
    /// </summary>
    internal bool IstZugelassen(int? Status) => IstZugelassen((BamfZulassungsstatus?)Status);
}
