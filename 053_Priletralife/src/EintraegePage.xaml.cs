/*
 * Shows the documentation entries of the active participation for the entry type given to the
 * constructor, where the Doku kind is an overview that holds several kinds. A background load
 * fills EinträgePageViewModel with markings, entries and the entries' services, and
 * LoadDataAsyncPartial turns them into rows on the UI side. LoadDataAsyncComplete then settles the
 * edit type and may open one entry for editing. Routed commands open the shared EditWindow to add,
 * edit or move an entry, and its OK and Close handlers save or roll back the shared db context,
 * the entry's service link and the list rows. Copies for other participations wait in Kopierziele
 * until SaveData adds them to the context, and SaveData also offers retry or ignore when a save
 * fails. Other commands send an entry by EMAW or mail, create a follow-up appointment, print, and
 * edit the topic list in EditTopicWindow.
 */
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Collections;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for EintraegePage.xaml
    /// </summary>
    public partial class EintraegePage : BasePage
    {
        /// <summary>
        /// Assigned in the constructor from the XAML resource named ViewModel. The page keeps its
        /// state here, and several CanExecute handlers check it for null.
        /// </summary>
        internal EinträgePageViewModel ViewModel;

        /// <summary>
        /// Holds new entities waiting to be added to db. CopyEntryCommandExecuted and the move path
        /// of the OK handler queue them here. SaveData adds each one to EintraegeBase and takes it
        /// out of the list before SaveChanges. LoadDataAsyncBegin drops whatever is still queued
        /// when the data is reloaded.
        /// </summary>
        private readonly List<EintraegeBase> Kopierziele = [];

        #region Constructors

        public EintraegePage(Raldero.Types.Enums.Eintragstypen Eintragstyp)
        {
            // This is static, so it is already set while InitializeComponent builds the XAML
            // resources, among them the view model fetched on the next line.
            EinträgePageViewModel.NextEntrytype = Eintragstyp;
            InitializeComponent();
            ViewModel = (EinträgePageViewModel)FindResource("ViewModel");
            ViewModel.Entrytype = Eintragstyp;
            ViewModel.Parent = this;
            EintraegePageThemenEditViewModel.NewParent = ViewModel;
            // The needed participant status comes from the static mapping for this entry type. It
            // is copied to the view model, so page and view model hold the same value.
            NeededTnStatus = EinträgePageViewModel.EintragstypTnStatusMapping[Eintragstyp];
            ViewModel.NeededTnStatus = NeededTnStatus;
            // A page whose kind is AusbildungOderLerndokumentation opens on the user's own
            // entries, and every other kind opens on all entries. LoadDataAsyncBegin falls back to
            // own entries when the user may not read all of them.
            ViewModel.View = EinträgePageViewModel.Kind(Eintragstyp) == Raldero.Types.Enums.Eintragstypen.AusbildungOderLerndokumentation ? Ansichtstypen.EinträgeAktuellerUser : Ansichtstypen.AlleEinträge;
            ViewModel.Refresh();
            // Both edit dialogs are shared by the commands below. Their OK and Close events drive
            // saving and rollback.
            EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;
            EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;

            EditTopicWindow.OkButtonClicked += EditTopicWindow_OkButtonClicked;
            EditTopicWindow.CloseButtonClicked += EditTopicWindow_CloseButtonClicked;
        }

        public EintraegePage(Raldero.Types.Enums.Eintragstypen Eintragstyp, int EditEntryID) : this(Eintragstyp)
        {
            // Runs after the other constructor, so the view model already exists.
            // LoadDataAsyncComplete opens this entry for editing once the rows are loaded, then
            // clears the ID.
            ViewModel.AutoEditEntryID = EditEntryID;
        }

        #endregion

        #region static Methods

        /// <summary>
        /// Decides by substring. Any page name that contains the text of MedDatTBetreuung or
        /// MedDatPBetreuung yields AmmTn, and every other name yields Tn.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            if (Pagename.Contains(Raldero.Types.Enums.Eintragstypen.MedDatTBetreuung.ToString()) || Pagename.Contains(Raldero.Types.Enums.Eintragstypen.MedDatPBetreuung.ToString()))
            {
                return Raldero.Types.Enums.PageRightZuständigkeitart.AmmTn;
            }
            else
            {
                return Raldero.Types.Enums.PageRightZuständigkeitart.Tn;
            }
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            // Follows the same rule as the static overload, but compares the page's Entrytype
            // directly instead of searching a name.
            if (ViewModel.Entrytype == Raldero.Types.Enums.Eintragstypen.MedDatTBetreuung || ViewModel.Entrytype == Raldero.Types.Enums.Eintragstypen.MedDatPBetreuung)
            {
                return Raldero.Types.Enums.PageRightZuständigkeitart.AmmTn;
            }
            else
            {
                return Raldero.Types.Enums.PageRightZuständigkeitart.Tn;
            }
        }

        /// <summary>
        /// The title is the description of Entrytype. The setter ignores assignments, so the title
        /// always follows the entry type.
        /// </summary>
        public override string RightsTitle { get => EnumFunctions.GetEnumDescription(ViewModel.Entrytype, true); set { } }

        public override string RightsDescription
        {
            get
            {
                // Notiz and Doku have fixed texts. Any other kind reuses RightsTitle, so a title T
                // gives "Dieser Programmbereich enthält die T".
                if (ViewModel.Entrytype == Raldero.Types.Enums.Eintragstypen.Notiz)
                    return "Dieser Programmbereich enthält allgemeine Notizen";

                if (ViewModel.Entrytype == Raldero.Types.Enums.Eintragstypen.Doku)
                    return "Dieser Programmbereich enthält eine Übersicht über alle Eintragungen in der Programmgruppe Dokumentation.";

                return $"Dieser Programmbereich enthält die {RightsTitle}";
            }
            set { }
        }

        public static string getTitle(params object[] Params)
        {
            // Params[0] must be a boxed Eintragstypen. Any other first argument makes the cast
            // throw InvalidCastException, and an empty array throws IndexOutOfRangeException.
            return EnumFunctions.GetEnumDescription((Raldero.Types.Enums.Eintragstypen)Params[0], true);
        }

        #endregion

        #region Actiondmenu

        protected override void ActivateActionMenu()
        {
            // Items appear in the order of these calls. Edit, delete and copy start disabled. The
            // MOVE item runs EditEntryCommand with the parameter MOVE, which makes
            // EditEntryCommandExecuted edit a copy.
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Priletra.Navigator.BasePageCore.Icons.close);
            AddMenuItem(AddEntryCommand, "Neuen Eintrag erstellen", Priletra.Navigator.BasePageCore.Icons.add);
            AddMenuItem(EditEntryCommand, "Gewählten Eintrag bearbeiten", Priletra.Navigator.BasePageCore.Icons.edit, Foreground: Priletra.Navigator.BasePageCore.IconColors.Yellow).IsEnabled = false;
            AddMenuItem(DeleteEntryCommand, "Gewählte Einträge löschen", Priletra.Navigator.BasePageCore.Icons.delete, Foreground: Priletra.Navigator.BasePageCore.IconColors.Red).IsEnabled = false;
            AddMenuItem(EditEntryCommand, "MOVE", "Eintrag übergeben/übernehmen", Priletra.Navigator.BasePageCore.Icons.add);
            AddMenuItem(CopyEntryCommand, "Auswahl in andere Dokumentation übergeben", Priletra.Navigator.BasePageCore.Icons.copy, Foreground: Priletra.Navigator.BasePageCore.IconColors.Blue).IsEnabled = false;
            AddMenuItem(AddAppointmentCommand, "Zur Wiedervorlage als Termin übernehmen", "appointment-add-small");

            // The EMAW item needs an active registration with EmawAktiv and an Auftrag type whose
            // Kuerzel is not AGH. A missing Auftrag or Typ makes the Kuerzel null, which also
            // differs from AGH, so the item is shown then too.
            if (ActiveRegistration != null && ActiveRegistration.EmawAktiv)
            {
                if (ActiveRegistration.Auftrag?.Typ?.Kuerzel != "AGH")
                {
                    AddMenuItem(SendEmawMessageCommand, "EMAW", "Mitteilung zum Eintrag senden", Priletra.Navigator.BasePageCore.Icons.umhuellung, Foreground: Priletra.Navigator.BasePageCore.IconColors.Yellow);
                }
            }

            // The mail item shares SendEmawMessageCommand. Its parameter MAIL sends the handler
            // down the mailto path.
            AddMenuItem(SendEmawMessageCommand, "MAIL", "E-Mail zum Eintrag senden", Priletra.Navigator.BasePageCore.Icons.mail, Foreground: Priletra.Navigator.BasePageCore.IconColors.Red);
            AddMenuItem(TopicEditCommand, "Themenliste bearbeiten", Priletra.Navigator.BasePageCore.Icons.edit, Foreground: Priletra.Navigator.BasePageCore.IconColors.Blue);
            AddMenuItem(ViewCommand, Ansichtstypen.AlleEinträge, "Ansicht: Alle Einträge", Priletra.Navigator.BasePageCore.Icons.view, Foreground: Priletra.Navigator.BasePageCore.IconColors.Yellow);
            AddMenuItem(ViewCommand, Ansichtstypen.EinträgeAktuellerUser, "Ansicht: Eigene Einträge", Priletra.Navigator.BasePageCore.Icons.view);

            // The service link check is offered only to support users or on the development
            // database.
            if (IdentityManager.User.IsSeltaniaSupport || IdentityManager.IsSeltaniaDevDB)
                AddMenuItem(FixCopiedLeistungen, "Leistungszuordnung Prüfung/Korrektur", Priletra.Navigator.BasePageCore.Icons.edit);
        }

        private void OpenHub(object sender, RoutedEventArgs e)
        {
            // Opens the Doku hub page through the main window's page manager.
            MainWindow.PageManager.OpenPage(typeof(Content.Overview.DokuHubPage), null, "Doku-Hub");
        }

        #endregion

        #region Commands

        // Add Appointment Command
        public static RoutedCommand AddAppointmentCommand = new();

        private void AddAppointmentCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Creating an appointment needs a selected entry, a current Mandant and an active
            // registration.
            e.CanExecute = ViewModel?.SelectedEntry != null && MainModule.ActMandant != null && HasActiveRegistration;
        }

        private void AddAppointmentCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Nothing happens when no scheduler is available.
            if (MainWindowViewModel.Scheduler is { } scheduler)
            {
                var selectedEntry = ViewModel.SelectedEntry;
                // The appointment is tied to the entry's ID as a Dokumentation participant and
                // placed as a whole-day item on the entry's date with no end time. It reminds 15
                // minutes ahead and is filed under a category containing wiedervorlage.
                scheduler.AddTermin(
                      (int)selectedEntry.DbEntry.ID
                    , AppointmentParticipantTypes.Dokumentation
                    , selectedEntry.EintragsartString ?? ""
                    , GenerateEintragSourceNote(selectedEntry)
                    , true
                    , GenerateEintragTitel(selectedEntry)
                    , selectedEntry.Datum
                    , Endzeit: null
                    , Ganztagstermin: true
                    , Beschreibung: GenerateEintragText()
                    , Erinnerung: new TimeSpan(0, 15, 0)
                    , KategorisierungContains: "wiedervorlage"
                );
            }
        }

        private static string GenerateEintragSourceNote(EintragViewModel Eintrag)
        {
            // Combines the short creation date, the creator's acronym in upper case and the topic.
            // For acronym abc and topic Termin it gives: Eintrag vom <date>|ABC zum Thema
            // "Termin".
            return $"Eintrag vom {Eintrag.ErstelltZeit:d}|{Eintrag.ErstelltKürzel.ToUpper()} zum Thema \"{Eintrag.Thema}\"";
        }

        /// <summary>
        /// Support tool: entries copied to another participation may still point at the service of
        /// the original one; such links are removed, so each service stays with its own entry.
        /// </summary>
        private void FixCopiedLeistungen(object sender, RoutedEventArgs e)
        {
            // Works in its own context named after the method, apart from the page's db.
            using var context = ConnectionManager.NewDataContext(nameof(FixCopiedLeistungen));
            // Finds every entry whose LeistungID points at a service with a different
            // TeilnahmeverlaufID. Entries without a service, or whose service row is missing, stay
            // untouched because Any then finds no match.
            var wrong = context.EintraegeBase.Where(x => x.LeistungID != null && context.Leistungen.Any(l => l.ID == x.LeistungID && l.TeilnahmeverlaufID != x.TeilnahmeverlaufID)).ToArray();
            foreach (var entry in wrong)
                entry.LeistungID = null;
            // All cleared links are stored by one SaveChanges. The message reports how many
            // entries changed, and RefreshData reloads the page so its own context shows the
            // result.
            context.SaveChanges();
            Msg.Show("Leistungszuordnung", "Prüfung abgeschlossen", $"{wrong.Length} Einträge verwiesen auf die Leistung einer anderen Teilnahme; diese Zuordnungen wurden entfernt.", MsgButtons.OK, MsgIcons.Information);
            RefreshData();
        }

        private string GenerateEintragTitel(EintragViewModel Eintrag)
        {
            // Builds: Wv.: <kind> "<topic>"; <suffix>. The suffix is the case name for a case, and
            // otherwise the participant's name as first name followed by last name.
            return $"Wv.: {Eintrag.EintragsartString} \"{Eintrag.Thema}\"" + (
            TnData.IsFall ? "; " + TnData.FallData.Fallbezeichnung
            : "; " + TnData.Data.Name.ToString(data.ValueTypeClasses.NameType.NameFormat.VornameNachname)
            );
        }

        private string GenerateEintragText()
        {
            // Builds HTML for the appointment description. The first paragraph holds the case
            // name, or the name as last name followed by first name. A second paragraph with the
            // Auftrag's display name is added only when that name is not blank.
            return "<p>" + (TnData.IsFall ? $"Fall: {TnData.FallData.Fallbezeichnung}"
            : TnData.Data.Name.ToString(data.ValueTypeClasses.NameType.NameFormat.NachnameVorname)) + "</p>" + (
            string.IsNullOrWhiteSpace(ActiveRegistration?.Auftrag?.Anzeigename) ? string.Empty : "<p>" + ActiveRegistration.Auftrag.Anzeigename + "</p>"
            );

        }

        // Send EMAW Message Command
        public static RoutedCommand SendEmawMessageCommand = new("Mitteilung_SEND|Mitteilung senden (EMAW oder E-Mail)|Ermöglicht es eine EMAW- bzw. E-Mail Nachricht zu einem Eintrag zu senden.", typeof(EintraegePage));


        private void SendEmawMessageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Needs a selected grid row and an active registration. The handler itself reads
            // ViewModel.SelectedEntry.
            e.CanExecute = Grid != null && Grid.SelectedItem != null && ActiveRegistration != null;
        }

        private void SendEmawMessageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The menu passes EMAW or MAIL. Only EMAW is tested below, so every other parameter
            // takes the mail path.
            var EMAW = e.Parameter.ToString() == "EMAW";
            var MAIL = e.Parameter.ToString() == "MAIL";
            // On the mail path this subject gains a reference suffix. EMAW sends it unchanged.
            var Subject = "Mitteilung zum Sachverhalt";

            string Text;
            var Entry = ViewModel.SelectedEntry.DbEntry;
            // The text comes from the concrete entity type. Only these five types can be sent, and
            // any other type throws NotSupportedException.
            if (Entry is EintraegeVerlaufsErfolgskontrolle)
                Text = ((EintraegeVerlaufsErfolgskontrolle)Entry).Eintrag;
            else if (Entry is EintraegeAusbildungsdoku)
                Text = ((EintraegeAusbildungsdoku)Entry).Eintrag;
            else if (Entry is EintraegeGespraechsnotizen GesprächsNotiz)
            {
                string Beschreibung;
                // Each communication type gets its own wording. The external partner is added only
                // when PartnerFremd is not blank, and an unknown or null type falls to the general
                // Gespräch wording.
                Beschreibung = GesprächsNotiz.Kommunikationsart switch
                {
                    (int)Raldero.Types.Enums.GesprächsArten.Telefonisch => $"Telefongespräch zwischen Tn und {GesprächsNotiz.PartnerEigen}{(string.IsNullOrWhiteSpace(GesprächsNotiz.PartnerFremd) ? string.Empty : ", sowie " + GesprächsNotiz.PartnerFremd)}",
                    (int)Raldero.Types.Enums.GesprächsArten.Post => $"Schriftliche Korrespondenz zwischen Tn und {GesprächsNotiz.PartnerEigen}{(string.IsNullOrWhiteSpace(GesprächsNotiz.PartnerFremd) ? string.Empty : ", sowie " + GesprächsNotiz.PartnerFremd)}",
                    (int)Raldero.Types.Enums.GesprächsArten.EMail => $"E-Mail-Korrespondenz zwischen Tn und {GesprächsNotiz.PartnerEigen}{(string.IsNullOrWhiteSpace(GesprächsNotiz.PartnerFremd) ? string.Empty : ", sowie " + GesprächsNotiz.PartnerFremd)}",
                    _ => $"Gespräch zwischen Tn und {GesprächsNotiz.PartnerEigen}{(string.IsNullOrWhiteSpace(GesprächsNotiz.PartnerFremd) ? string.Empty : ", sowie " + GesprächsNotiz.PartnerFremd)}"
                };

                // The note text and the bracketed description go on separate lines.
                Text = string.Join(Environment.NewLine, GesprächsNotiz.Eintrag, $"({Beschreibung})");
            }
            else if (Entry is EintraegeNotizen)
                Text = ((EintraegeNotizen)Entry).Eintrag;
            else if (Entry is EintraegeSozpaedBetreuung)
                Text = ((EintraegeSozpaedBetreuung)Entry).Eintrag;
            else
                throw new NotSupportedException("Diese Eintragsart kann nicht gesendet werden.");

            // The body starts with the entry date in short date format, followed by the text on a
            // new line.
            var Body = $"Folgender Sachverhalt hat sich am {Entry.Datum:d} ergeben: {Environment.NewLine}{Text}";

            if (EMAW)
            {
                // Sending by EMAW needs the Emaw_NEW command right of the mailbox page. Without
                // it, only a no-permission message appears.
                if (MainModule.RightManager().AllowCommand(nameof(PostfachPageBase), "Emaw_NEW", PostfachPageBase.get_Zuständigkeitart(nameof(PostfachPageBase), false)))
                {
                    // The success message appears only when the wizard returns true. Cancelling
                    // the wizard shows nothing.
                    if (new emawUi.EmawWizardWindow(ActiveRegistration
                        , emawUi.EmawSendTypes.Mitteilung
                        , new object[] { Subject, Body }
                    ).ShowDialog(false) == true)
                    {
                        Msg.ShowThread("EMAW-Nachricht versenden", Priletra.life.Resources.Strings.NachrichtErfolgreichErstellt, Priletra.life.Resources.Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.Ok, MsgIcons.Ok);
                    }
                }
                else
                    Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Keine Berechtigung", "Sie haben keine ausreichenden Berechtigungen, um EMAW-Nachrichten zu versenden.", MsgButtons.Ok, MsgIcons.NoPermissions);
            }
            else
            {
                // The subject suffix takes the first non-empty reference number in a fixed order.
                // For an Auftrag type with InGeUnterstuetzung the order is BAMF, ABH, TGS, then
                // BVA; otherwise it is BA customer number, then Az. For example, no BAMF number
                // but ABH number 12 gives "Mitteilung zum Sachverhalt - ABH-Az: 12".
                if (ActiveRegistration?.Auftrag?.Typ?.InGeUnterstuetzung == true)
                {
                    var Wert = MainModule.GetReferenzNr(Raldero.Types.Enums.RefNrArten.BAMFAktenzeichen, TnData);
                    var Bezeichnung = "BAMF-Az: ";

                    if (string.IsNullOrEmpty(Wert))
                    {
                        Wert = MainModule.GetReferenzNr(Raldero.Types.Enums.RefNrArten.ABHAktenzeichen, TnData);
                        Bezeichnung = "ABH-Az: ";

                        if (string.IsNullOrEmpty(Wert))
                        {
                            Wert = MainModule.GetReferenzNr(Raldero.Types.Enums.RefNrArten.TGSAktenzeichen, TnData);
                            Bezeichnung = "TGS-Az: ";

                            if (string.IsNullOrEmpty(Wert))
                            {
                                Wert = MainModule.GetReferenzNr(Raldero.Types.Enums.RefNrArten.BVAAktenzeichen, TnData);
                                Bezeichnung = "BVA-Az: ";

                                if (string.IsNullOrEmpty(Wert))
                                {
                                    // With no reference number at all, the suffix is the first
                                    // letter of Vorname, a dot and Nachname. Vorname Max with
                                    // Nachname Muster gives "Name: M.Muster". The [..1] range
                                    // needs a non-empty Vorname.
                                    Wert = $"{TnData.Data.Name.Vorname[..1]}.{TnData.Data.Name.Nachname}";
                                    Bezeichnung = "Name:" + ' ';
                                }
                            }
                        }
                    }
                    Subject += $" - {Bezeichnung}{Wert}";
                }
                else
                {
                    var Wert = MainModule.GetReferenzNr(Raldero.Types.Enums.RefNrArten.BAKundenNr, TnData);
                    var Bezeichnung = "BA-Kunden-Nr.: ";

                    if (string.IsNullOrEmpty(Wert))
                    {
                        Wert = MainModule.GetReferenzNr(Raldero.Types.Enums.RefNrArten.AzAuftraggeber, TnData);
                        Bezeichnung = "Az: ";

                        if (string.IsNullOrEmpty(Wert))
                        {
                            Wert = $"{TnData.Data.Name.Vorname[..1]}.{TnData.Data.Name.Nachname}";
                            Bezeichnung = "Name:" + ' ';
                        }
                    }
                    Subject += $" - {Bezeichnung}{Wert}";
                }

                // The mail path always ends in SendMail, which may still stop on any Cancel
                // answer.
                SendMail(Subject, Body);
            }
        }

        /// <summary>
        /// Chooses the recipient from the first e-mail address of the Auftraggeber and of the
        /// contact person, confirms it in a dialog, then hands a mailto link to the default mail
        /// program. Every Cancel returns without opening anything.
        /// </summary>
        private void SendMail(string Subject, string Body)
        {
            // Stays null when the user goes on without a known address, and the mailto link then
            // has no recipient.
            string? Empfänger = null;

            if (ActiveRegistration.DebitorID.HasValue)
            {
                // Single() throws unless exactly one debtor row exists. The contact person's address
                // query below likewise throws unless exactly one correspondence address exists.
                var KontaktID = db.AuftraegeDebitoren.Where(x => x.ID == ActiveRegistration.DebitorID).Select(x => x.DebitorID).Single();
                // Only the first correspondence address of the firm is read. A firm without one
                // gives a null address.
                var AuftraggeberMail = db.FirmenAdressen.Where(x => x.FirmaId == KontaktID && x.IstKorrespondenzanschrift == true).FirstOrDefault()?.Kommunikation.EMail1;
                string? AnsprechpartnerMail = null;

                if (ActiveRegistration.DebitorAnsprechpartnerID.HasValue)
                    AnsprechpartnerMail = db.PersonenAdressen.Where(x => x.PersonID == ActiveRegistration.DebitorAnsprechpartnerID.Value && x.IstKorrespondenzanschrift == true).Single().Kommunikation.EMail1;

                // The address cases: with none known, the user is asked whether to go on without a
                // recipient. With only the contact person's address, or two equal addresses, the
                // mail goes to the contact person. With only the Auftraggeber's address it goes
                // there. With two different addresses the user picks one.
                if (string.IsNullOrWhiteSpace(AuftraggeberMail) && string.IsNullOrWhiteSpace(AnsprechpartnerMail))
                {
                    if (Msg.Show("Mitteilung senden", "Senden nicht möglich", "Bei diesem Tn wurde weder beim Auftraggeber noch beim Ansprechpartner eine E-Mail-Adresse (E-Mail 1) hinterlegt. Geben Sie die E-Mail-Adresse(n) in den Kontaktdaten ein.", MsgButtons.Yes | MsgButtons.Cancel, MsgIcons.Question, MsgResult.Cancel) == MsgResult.Cancel)
                        return;
                }
                else if (string.IsNullOrWhiteSpace(AuftraggeberMail) && !string.IsNullOrWhiteSpace(AnsprechpartnerMail) || AuftraggeberMail == AnsprechpartnerMail)
                {
                    if (Msg.Show("Mitteilung senden", "Senden einer E-Mail", $"Es wird eine E-Mail an den Ansprechpartner beim Auftraggeber ({AnsprechpartnerMail}) vorbereitet. Im Folgenden öffnet sich Ihr E-Mailprogramm. Vervollständigen Sie die Inhalte und versenden Sie die Nachricht.", MsgButtons.Ok | MsgButtons.Cancel, MsgIcons.Info, MsgResult.Ok) == MsgResult.Cancel)
                        return;

                    Empfänger = AnsprechpartnerMail;
                }
                else if (string.IsNullOrWhiteSpace(AnsprechpartnerMail) && !string.IsNullOrWhiteSpace(AuftraggeberMail))
                {
                    if (Msg.Show("Mitteilung senden", "Senden einer E-Mail", $"Es wird eine E-Mail an den Auftraggeber ({AuftraggeberMail}) vorbereitet. Im Folgenden öffnet sich Ihr E-Mailprogramm. Vervollständigen Sie die Inhalte und versenden Sie die Nachricht.", MsgButtons.Ok | MsgButtons.Cancel, MsgIcons.Info, MsgResult.Ok) == MsgResult.Cancel)
                        return;

                    Empfänger = AuftraggeberMail;
                }
                else
                {
                    // Yes stands for Auftraggeber and No for Ansprechpartner. Cancel, or any other
                    // result, returns.
                    var Buttons = new MsgCustomButtons
                    {
                        Button1Content = "Auftraggeber",
                        Button2Content = "Ansprechpartner",
                        Button3Content = "Abbrechen",
                        MsgButtons = MsgButtons.Yes | MsgButtons.No | MsgButtons.Cancel
                    };

                    switch (Msg.Show("Mitteilung senden", "Senden einer E-Mail", $"Es wird eine E-Mail vorbereitet. Wählen Sie den Empfänger aus:<br/><br/>Auftraggeber: {AuftraggeberMail}<br/>Ansprechpartner: {AnsprechpartnerMail}<br /><br/>Im Folgenden öffnet sich Ihr E-Mailprogramm. Vervollständigen Sie die Inhalte und versenden Sie die Nachricht.", Buttons, MsgIcons.Info, MsgResult.Ok))
                    {
                        case MsgResult.Yes:
                            Empfänger = AuftraggeberMail;
                            break;
                        case MsgResult.No:
                            Empfänger = AnsprechpartnerMail;
                            break;
                        default:
                            return;
                    }
                }
            }
            else if (Msg.Show("Mitteilung senden", "Senden einer E-Mail", "Bei diesem Tn wurde kein Auftraggeber hinterlegt. Stellen Sie sicher, dass Sie in den \"Maßnahmdaten\" einen Auftraggeber ausgewählt haben.", MsgButtons.Yes | MsgButtons.Cancel, MsgIcons.Question, MsgResult.Cancel) == MsgResult.Cancel)
            {
                return;
            }

            try
            {
                // Subject and body are percent-encoded by Uri.EscapeDataString, so line breaks and
                // quotes survive inside the URI. UseShellExecute hands the mailto URI to the
                // program the system has registered for it.
                Process.Start(new ProcessStartInfo($"mailto:{Empfänger}?subject={Uri.EscapeDataString(Subject)}&Body={Uri.EscapeDataString(Body)}") { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                // Starting fails when no program handles mailto. The exception is passed on to the
                // message.
                Msg.Show("E-Mail schreiben", "Kein Standard-E-Mail-Programm", "Stellen Sie sicher, dass Sie ein Programm installiert haben, mit dem Sie E-Mails verschicken können.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, ex);
            }
        }

        // View Command
        public static RoutedCommand ViewCommand = new("CHANGEVIEW|Ansicht ändern|Ermöglicht es dem Benutzer, alle Einträge, statt nur eigene, aufzurufen.", typeof(EintraegePage));


        private void ViewCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only Ansichtstypen parameters are accepted. Switching to own entries is allowed
            // whenever that view is not shown, and switching to all entries also needs
            // CanReadAllEntries. Any other Ansichtstypen value leaves CanExecute at its default
            // false.
            if (e.Parameter is Ansichtstypen param && ViewModel != null)
            {
                switch (param)
                {
                    case Ansichtstypen.EinträgeAktuellerUser:
                        e.CanExecute = ViewModel.View != Ansichtstypen.EinträgeAktuellerUser;
                        break;
                    case Ansichtstypen.AlleEinträge:
                        e.CanExecute = ViewModel.View != Ansichtstypen.AlleEinträge && CanReadAllEntries;
                        break;
                }

            }
            else
                e.CanExecute = false;
        }

        private void ViewCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // RefreshData reloads the rows, and the entry query reads ViewModel.View to decide
            // between all and own entries.
            ViewModel.View = (Ansichtstypen)e.Parameter;
            RefreshData();
        }

        // TopicEdit Command
        public static RoutedCommand TopicEditCommand = new("TopicEditCommand|Themenliste bearbeiten|Ermöglicht das Bearbeiten der Themenliste im Auswahlfeld \"Thema\".", typeof(EintraegePage));

        private void TopicEditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void TopicEditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Log.Info($"{GetPageName(ViewModel.Entrytype)}: Themen editieren gestartet");
            // Without automatic topics, a non-Doku page edits the topics of its own entry type.
            // With automatic topics, EditEntrytype becomes null. A Doku page without automatic
            // topics keeps its current EditEntrytype.
            if (!App.ClientDbSettings.DokuUseAutoTopics && ViewModel.Entrytype != Raldero.Types.Enums.Eintragstypen.Doku)
                ViewModel.set_EditEntrytypeWithUpdate(false, ViewModel.Entrytype);
            else if (App.ClientDbSettings.DokuUseAutoTopics)
                ViewModel.set_EditEntrytypeWithUpdate(false, null);
            ViewModel.InitializeEditThemeList();
            // The title calls the list Dynamische when automatic topics are on, and Statische
            // otherwise.
            EditTopicWindow.EditTitel = (App.ClientDbSettings.DokuUseAutoTopics ? "Dynamische" : "Statische") + " Themenliste bearbeiten";
            EditTopicWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.EditWithoutSaving);
        }

        private void EditTopicWindow_CloseButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
        {
            Log.Info($"{GetPageName(ViewModel.Entrytype)}: Themen editieren abgebrochen");
            // A null EditEntrytype left by the dynamic list is replaced, because
            // LoadDataAsyncComplete casts it to a value.
            if (ViewModel.EditEntrytype == null) ViewModel.EditEntrytype = Raldero.Types.Enums.Eintragstypen.RuecksprachenichtEembBetreuung;
        }

        private void EditTopicWindow_OkButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
        {
            Log.Info($"{GetPageName(ViewModel.Entrytype)}: Themen editieren bestätigt");
            // Closes the window itself, then applies the same reset as the cancel path.
            EditTopicWindow.Close();
            if (ViewModel.EditEntrytype == null) ViewModel.EditEntrytype = Raldero.Types.Enums.Eintragstypen.RuecksprachenichtEembBetreuung;
        }

        #region Buttons

        // Add Entry Command
        public static RoutedCommand AddEntryCommand = new("Eintrag_ADD|Eintrag hinzufügen|Erstellt einen neuen Eintrag.", typeof(EintraegePage));

        private void AddEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding needs a current Mandant, an active registration and the right to write own
            // entries.
            e.CanExecute = MainModule.ActMandant != null && HasActiveRegistration && CanWriteOwnEntries;
        }

        private void AddEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The dialog binds to the page's view model. Both dialog handlers set DataContext back
            // to null when they finish.
            EditWindow.DataContext = ViewModel;
            // The overview (Doku) preselects the last saved entry kind, and every other page uses
            // the kind its menu type stands for.
            var pageKind = EinträgePageViewModel.Kind(ViewModel.Entrytype);
            if (pageKind != Raldero.Types.Enums.Eintragstypen.Doku)
                ViewModel.set_EditEntrytypeWithUpdate(false, pageKind);
            else
                ViewModel.set_EditEntrytypeWithUpdate(false, EinträgePageViewModel.Kind(App.Settings.DokuLetzteEintragsart));
            // The topic list follows the entry type about to be created.
            ViewModel.UpdateTopicList((Raldero.Types.Enums.Eintragstypen)ViewModel.EditEntrytype);

            // Doku, Rücksprache and social-pedagogical care all create an EintraegeSozpaedBetreuung.
            // Conversation notes start with the remembered communication type.
            switch (ViewModel.EditEntrytype)
            {
                case Raldero.Types.Enums.Eintragstypen.ErfolgskontrollOderVerlaufsdokumentation:
                    ViewModel.SelectedEntry = new EintragViewModel(new EintraegeVerlaufsErfolgskontrolle(), ViewModel);
                    break;
                case Raldero.Types.Enums.Eintragstypen.AusbildungOderLerndokumentation:
                    ViewModel.SelectedEntry = new EintragViewModel(new EintraegeAusbildungsdoku(), ViewModel);
                    break;
                case Raldero.Types.Enums.Eintragstypen.Gespraechsnotiz:
                    // Conversation notes also receive the partner roles and start with the
                    // communication type the OK handler stored after the last saved note.
                    ViewModel.SelectedEntry = new EintragViewModel(new EintraegeGespraechsnotizen { Kommunikationsart = (int?)Settings.Default["DefaultKommunikationsart"] }, ViewModel, ViewModel.GesprächspartnerRoles);
                    break;
                case Raldero.Types.Enums.Eintragstypen.Notiz:
                    ViewModel.SelectedEntry = new EintragViewModel(new EintraegeNotizen(), ViewModel);
                    break;
                case Raldero.Types.Enums.Eintragstypen.MedDatTBetreuung:
                    ViewModel.SelectedEntry = new EintragViewModel(new MedDatTBetreuung(), ViewModel);
                    break;
                case Raldero.Types.Enums.Eintragstypen.Doku:
                case Raldero.Types.Enums.Eintragstypen.RuecksprachenichtEembBetreuung:
                case Raldero.Types.Enums.Eintragstypen.SozPaedBetreuung:
                    ViewModel.SelectedEntry = new EintragViewModel(new EintraegeSozpaedBetreuung(), ViewModel);
                    break;
                case Raldero.Types.Enums.Eintragstypen.MedDatPBetreuung:
                    ViewModel.SelectedEntry = new EintragViewModel(new MedDatPBetreuung(), ViewModel);
                    break;
                default:
                    throw new NotImplementedException("Eintragstyp nicht implementiert!");
            }

            // The new entity belongs to the active registration and is dated now. It stays outside
            // the context until the OK handler adds and saves it.
            ViewModel.SelectedEntry.DbEntry.TeilnahmeverlaufID = ActiveRegistration.ID;
            ViewModel.SelectedEntry.Datum = DateTime.Now;
            // The type chooser is shown only on the overview (Doku), where the user picks the kind.
            ViewModel.SelectedEntry.TypeVisibility = (pageKind == Raldero.Types.Enums.Eintragstypen.Doku).ToVisibility();
            // Copy fields stay hidden and ChangeTypeAsCopy stays false, so OK handles this entry
            // on the AddingNew path.
            ViewModel.SelectedEntry.CopyVisibility = Visibility.Collapsed;
            ViewModel.SelectedEntry.ChangeTypeAsCopy = false;

            // The OK, Close and delete handlers test the AddingNew mode to treat the entry as not
            // yet stored.
            EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.AddingNew);
            Log.Info($"{GetPageName(ViewModel.Entrytype)}: Neuer Eintrag vom Typ {GetPageName(ViewModel.SelectedEntry.Eintragsart)}");
        }

        // Edit Entry Command
        public static RoutedCommand EditEntryCommand = new("Eintrag_EDIT|Eintrag ändern|Gestattet die Barbeitung eines Eintrags.", typeof(EintraegePage));

        private void EditEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Editing needs a selected entry, a current Mandant and an active registration.
            e.CanExecute = ViewModel != null && ViewModel.SelectedEntry != null && MainModule.ActMandant != null && HasActiveRegistration;
        }

        /// <summary>
        /// Opens the selected entry for editing. With "MOVE" a copy of it is edited with the type
        /// chooser shown: the OK handler saves the copy as a new entry and keeps the source or
        /// marks it deleted (ChangeTypeAsCopy).
        /// </summary>
        private void EditEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            EditWindow.DataContext = ViewModel;
            // The edit type starts at the selected entry's own kind before the dialog opens.
            ViewModel.set_EditEntrytypeWithUpdate(true, ViewModel.SelectedEntry.Eintragsart);
            if (e.Parameter as string == "MOVE")
            {
                // The original row is kept in SourceEntry. Close can select it again, and OK
                // either marks it deleted or keeps it.
                ViewModel.SourceEntry = ViewModel.SelectedEntry;
                // The copy is an untracked entity from CopyOf. The type and copy controls are
                // shown, and ChangeTypeAsCopy starts false, which means saving marks the source
                // deleted unless the user sets it.
                ViewModel.SelectedEntry = new EintragViewModel(CopyOf(ViewModel.SourceEntry.DbEntry), ViewModel, ViewModel.GesprächspartnerRoles)
                {
                    TypeVisibility = Visibility.Visible,
                    CopyVisibility = Visibility.Visible,
                    ChangeTypeAsCopy = false
                };
                // The copy takes over the goal links that the source has as a child entry.
                ApplyPreselectedZielzuordnungen(ViewModel.SourceEntry, ViewModel.SelectedEntry);
            }
            // In the EditWithoutSaving mode the OK handler saves through SavePage itself. Close
            // uses the same mode to decide whether to roll back a tracked entity.
            EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.EditWithoutSaving);
            Log.Info($"{GetPageName(ViewModel.Entrytype)}: Eintrag bearbeiten ({GetPageName(ViewModel.SelectedEntry.Eintragsart)})");
        }

        /// <summary>
        /// A new, unsaved entry with the values of the given one; its service link stays with the
        /// original.
        /// </summary>
        private EintraegeBase CopyOf(EintraegeBase source)
        {
            // PropertyValues.ToObject builds a new instance of the entity's type from the current
            // values tracked for source. The copy is therefore untracked and a separate object,
            // and source must be known to db.
            var copy = (EintraegeBase)db.Entry(source).CurrentValues.ToObject();
            // ID 0 lets the database assign a new key when the copy is saved.
            copy.ID = 0;
            copy.LeistungID = null;
            // Creation data belong to the current user and the current time. The remaining
            // TechDaten fields keep the defaults of a new TechDatenType.
            copy.TechDaten = new data.ValueTypeClasses.TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = MainModule.ActUser.Acronym };
            return copy;
        }

        private void ApplyPreselectedZielzuordnungen(EintragViewModel template, EintragViewModel target)
        {
            // The controller comes from the host's services, and the null-forgiving operator
            // assumes it is registered.
            var elc = App.Host.Services.GetService<EntryLinksController>()!;
            // RunSync blocks until the links in which template is the child are loaded.
            var info = AsyncHelper.RunSync(async () =>
                await elc.LoadEntryDataLinkByChildIdAsync(template)).ToArray();

            // Parents are kept as (ID, type) pairs. EditedParents gets its own list, so editing it
            // leaves PreselectedParents as loaded.
            target.PreselectedParents = [.. info.Select(x => (x.ParentEntryId, x.ParentEntryType))];
            target.EditedParents = [.. target.PreselectedParents];

            var displayItems = new List<EntryLinkDataViewModel>();

            foreach (var preselectedParent in target.PreselectedParents)
            {
                // For every preselected parent, the link data of target are fetched again and the
                // matching entry is taken. First throws InvalidOperationException when none
                // matches.
                var dataLinkVm = AsyncHelper.RunSync(async () =>
                    await elc.GetEntryLinkDataAsync(target, false)).First(e => e.ParentEntryId == preselectedParent.Item1 && e.ParentEntryType == preselectedParent.Item2);

                displayItems.Add(dataLinkVm);
            }

            target.DisplayItems = displayItems.ToArray();
        }

        internal string GetPageName(Raldero.Types.Enums.Eintragstypen Eintragsart)
        {
            // Returns the description text of the enum value through the shared converter
            // instance.
            return seltania.controlsWPF.ValueConverter.EnumToDiscriptionAttributeConverter.Instance.Convert(Eintragsart, typeof(string), typeof(Raldero.Types.Enums.Eintragstypen), null).ToString();
        }

        private void EditWindow_CloseButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
        {
            if (ViewModel?.SelectedEntry != null)
            {
                Log.Info($"{GetPageName(ViewModel.SelectedEntry.Eintragsart)}: Eintrag erstellen/bearbeiten abgebrochen");

                // A visible type chooser means a copy from the MOVE path or a new entry on the
                // Doku page. The row kept in SourceEntry is selected again and SourceEntry is
                // cleared.
                if (ViewModel.SelectedEntry.TypeVisibility == Visibility.Visible)
                {
                    ViewModel.SelectedEntry = ViewModel.SourceEntry;
                    ViewModel.SourceEntry = null;
                }
                else if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.EditWithoutSaving)
                {
                    // For an existing entry edited in place, partner values and categories are
                    // rebuilt from the stored data.
                    ViewModel.SelectedEntry.RejectGesprächspartnerValues(db);
                    ViewModel.SelectedEntry.ReadCategories(ViewModel.SelectedEntry.DbEntry.Categories);

                    if (ViewModel.SelectedEntry.DbEntry != null && db.IsInContext(ViewModel.SelectedEntry.DbEntry))
                    {
                        // When entry is not in context refresh will destroy currently selected item.
                        db.RejectChanges(ViewModel.SelectedEntry.DbEntry);
                    }
                    else
                    {
                        // Force Refresh to restore deleted items.
                        RefreshData();
                        // Returns early, so the service and link cleanup below is skipped in this
                        // case.
                        return;
                    }
                }
                else
                {
                    // A cancelled new entry outside the type chooser was never added to the
                    // context, so clearing the selection is enough.
                    ViewModel.SelectedEntry = null;
                }
            }


            // A service created during this edit is removed from the context again when it is
            // tracked, so the next save does not store it.
            if (ViewModel?.SelectedEntry?.IsNewLeistung ?? false)
            {
                if (ViewModel.SelectedEntry?.LinkedLeistung?.OriginalItem is not null && db.IsInContext(ViewModel.SelectedEntry.LinkedLeistung.OriginalItem))
                {
                    db.Remove(ViewModel.SelectedEntry.LinkedLeistung.OriginalItem);
                }
            }

            if (ViewModel?.SelectedEntry is not null)
            {
                // Both service view models are detached from the row.
                ViewModel.SelectedEntry.LinkedLeistung = null;
                ViewModel.SelectedEntry.RelatedLeistung = null;
                // Refresh DataRow -> Update DisplayItems
                ViewModel.SelectedEntry.Refresh();
                var elc = App.Host.Services.GetService<EntryLinksController>()!;
                // The parent links are reapplied without waiting for the returned task.
                elc.ApplyParentItemsAsync([ViewModel.SelectedEntry], false);
            }

            Grid.Focus();
            // Clearing DataContext unbinds the dialog until the next command sets it again.
            EditWindow.DataContext = null;
        }

        private void EditWindow_OkButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
        {
            Log.Info($"{GetPageName(ViewModel.SelectedEntry.Eintragsart)}: Eintrag speichern angefordert");

            var Entry = ViewModel.SelectedEntry.DbEntry;

            // Without an edit type nothing is saved, and the dialog stays open.
            if (!ViewModel.EditEntrytype.HasValue) return;
            ViewModel.EnsureCached((Raldero.Types.Enums.Eintragstypen)ViewModel.EditEntrytype);

            // Invalid conversation partners keep the dialog open without saving.
            if (!ViewModel.SelectedEntry.GesprächspartnerValuesValid())
                return;

            // Partners and categories are written into the entity before any save, so they go out
            // with the same SaveChanges.
            ViewModel.SelectedEntry.ApplyGesprächspartnerValues(db);
            ViewModel.SelectedEntry.WriteCategories(Entry.Categories);

            // New entries, and copies kept alongside their source, get ID 0 and are added to the
            // context unless already tracked.
            if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.AddingNew ||
                (ViewModel.SelectedEntry.TypeVisibility == Visibility.Visible && ViewModel.SelectedEntry.ChangeTypeAsCopy))
            {
                Entry.ID = 0;
                if (!db.IsInContext(Entry))
                    db.EintraegeBase.Add(Entry);
            }
            else if (ViewModel.SelectedEntry.TypeVisibility == Visibility.Visible && !ViewModel.SelectedEntry.ChangeTypeAsCopy)
            {
                // For a move that does not keep the source, the copy is added and also queued in
                // Kopierziele. The source is marked deleted by the current user now, in the same
                // save.
                Entry.ID = 0;
                if (!db.IsInContext(Entry))
                {
                    db.EintraegeBase.Add(Entry);
                    Kopierziele.Add(Entry);
                }
                ViewModel.SourceEntry.DbEntry.TechDaten.Geloescht = true;
                ViewModel.SourceEntry.DbEntry.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                ViewModel.SourceEntry.DbEntry.TechDaten.GeloeschtDatum = DateTime.Now;

                // The source's service is deleted only when its QuelleID names the source entry. A
                // service that another entry created stays.
                if (ViewModel.SourceEntry.LeistungID is int lId)
                {
                    var leistung = db.Leistungen.SingleOrDefault(x => x.ID == lId && !x.TechDaten.Geloescht);

                    // There is a program behaviour that ensures that leistungen may be shared
                    if (leistung is not null && leistung.QuelleID == (int)ViewModel.SourceEntry.DbEntry.ID)
                        leistung.TechDaten.DeletedNow();
                }
            }

            // In the copy dialog, the effort fields are copied into the linked service before
            // saving.
            if (ViewModel.SelectedEntry.CopyVisibility == Visibility.Visible && ViewModel.SelectedEntry.LinkedLeistung != null)
            {
                ViewModel.SelectedEntry.LinkedLeistung.DauerEinheit = ViewModel.SelectedEntry.AufwandEinheit;
                ViewModel.SelectedEntry.LinkedLeistung.DauerWert = ViewModel.SelectedEntry.Aufwand;
            }

            if (SavePage())
            {
                // On the Doku overview the entry's link data are updated, blocking until that
                // finishes.
                if (EinträgePageViewModel.Kind(ViewModel.Entrytype) == Raldero.Types.Enums.Eintragstypen.Doku)
                {
                    var elc = App.Host.Services.GetService<EntryLinksController>()!;
                    AsyncHelper.RunSync(async () =>
                    {
                        return await elc.UpdateItemAsync(ViewModel.SelectedEntry);
                    });
                }

                // Partner values are read back from the saved entity.
                ViewModel.SelectedEntry.ReadGesprächspartnerValues();

                Log.Info($"{GetPageName(ViewModel.SelectedEntry.Eintragsart)}: Eintrag speichern ausgeführt");

                // A related service is handled by UpdateRelatedLeistung. Otherwise a linked
                // service gets its source from the entry: the entry's ID exists only after the
                // save above, so QuelleID is set now. A new service is added and saved first, so
                // its ID exists before LeistungID is set and saved again.
                if (ViewModel.SelectedEntry.RelatedLeistung is not null)
                {
                    UpdateRelatedLeistung(ViewModel.SelectedEntry.RelatedLeistung);
                }
                else if (ViewModel.SelectedEntry.LinkedLeistung is not null)
                {
                    db.DetectChanges();
                    var linkedDataLeistung = ViewModel.SelectedEntry.LinkedLeistung.OriginalItem;
                    ViewModel.SelectedEntry.LinkedLeistung.AcceptValues();
                    linkedDataLeistung.Quelle = (int)GetLeistungserfassungQuelle(ViewModel.SelectedEntry.Eintragsart);
                    linkedDataLeistung.QuelleID = (int?)ViewModel.SelectedEntry.DbEntry.ID;
                    ViewModel.SelectedEntry.LinkedLeistung.WriteAdditionalProperties(linkedDataLeistung);
                    ViewModel.SelectedEntry.LinkedLeistung.CheckAutomaticGroupSelection(db);

                    if (ViewModel.SelectedEntry.IsNewLeistung)
                    {
                        db.Leistungen.Add(linkedDataLeistung);
                        SavePage();
                    }

                    ViewModel.SelectedEntry.LeistungID = linkedDataLeistung.ID;
                    SavePage();
                }

                // Attendance changes are applied after the entry is stored. A missing view model
                // is only logged.
                if (ViewModel.AnwesenheitAbgleichVm is not null)
                {
                    ViewModel.AnwesenheitAbgleichVm.ApplyValues();
                }
                else
                {
                    Log.Error("EintraegePage::EditWindow_OkButtonClicked - ViewModel.AnwesenheitAbgleichVm is NULL");
                }

                EditWindow.Close();

                // A new entry goes to the top of the list and records its kind as OrgEintragsart.
                if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.AddingNew)
                {
                    ViewModel.SelectedEntry.OrgEintragsart = ViewModel.SelectedEntry.Eintragsart;
                    ViewModel.Entries.Insert(0, ViewModel.SelectedEntry);
                }
                else if (ViewModel.SelectedEntry.TypeVisibility == Visibility.Visible)
                {
                    // A save through the type chooser on Doku puts a fresh row for the saved
                    // entity on top. It drops the source row when the entry was moved rather than
                    // copied, then selects the top row.
                    if (EinträgePageViewModel.Kind(ViewModel.Entrytype) == Raldero.Types.Enums.Eintragstypen.Doku)
                    {
                        //Update Eintrag
                        ViewModel.SelectedEntry.OrgEintragsart = ViewModel.SelectedEntry.Eintragsart;
                        var newEntry = new EintragViewModel(ViewModel.SelectedEntry.DbEntry, ViewModel, ViewModel.GesprächspartnerRoles)
                        {
                            ParentItemsDisplayText = ViewModel.SelectedEntry.ParentItemsDisplayText
                        };
                        ViewModel.Entries.Insert(0, newEntry);

                        if (!ViewModel.SelectedEntry.ChangeTypeAsCopy)
                            ViewModel.Entries.Remove(ViewModel.SourceEntry);

                        ViewModel.SelectedEntry = ViewModel.Entries.FirstOrDefault();
                    }
                    else
                    {
                        ViewModel.SelectedEntry.DbEntry = ViewModel.SourceEntry.DbEntry;
                    }
                }

                // On Doku, the kind just saved becomes the preselected kind for the next new entry
                // in AddEntryCommandExecuted.
                if (ViewModel.SelectedEntry?.TypeVisibility == Visibility.Visible && EinträgePageViewModel.Kind(ViewModel.Entrytype) == Raldero.Types.Enums.Eintragstypen.Doku)
                    App.Settings.DokuLetzteEintragsart = ViewModel.SelectedEntry.Eintragsart;

                // The communication type of a saved note becomes the default for the next new
                // note.
                if (ViewModel.SelectedEntry?.DbEntry is EintraegeGespraechsnotizen GesprächsNotiz && GesprächsNotiz.Kommunikationsart != null)
                    Settings.Default["DefaultKommunikationsart"] = GesprächsNotiz.Kommunikationsart;

                // The source row of a moved entry leaves the list. Any other saved row is
                // refreshed.
                if (ViewModel.SelectedEntry is { TypeVisibility: Visibility.Visible, CopyVisibility: Visibility.Visible, ChangeTypeAsCopy: false })
                    ViewModel.Entries.Remove(ViewModel.SourceEntry);
                else
                    ViewModel.SelectedEntry?.Refresh();

                Grid.Focus();
                Grid.UpdateTotalSummary();
            }
            else if (ViewModel.AnwesenheitAbgleichVm?.HasDateChange == true)
            {
                return;
            }
            else
            {
                // Any other failed save undoes the additions: the new entity, or a MOVE copy not
                // kept as a copy, is removed from the context. The source's deletion mark is
                // rejected, and so is the deletion mark of its service if it is loaded.
                if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.AddingNew)
                    db.EintraegeBase.Remove(ViewModel.SelectedEntry.DbEntry);
                else if (ViewModel.SelectedEntry.TypeVisibility == Visibility.Visible && ViewModel.SelectedEntry.CopyVisibility == Visibility.Visible && !ViewModel.SelectedEntry.ChangeTypeAsCopy)
                    db.EintraegeBase.Remove(ViewModel.SelectedEntry.DbEntry);

                if (ViewModel.SelectedEntry.TypeVisibility == Visibility.Visible && !ViewModel.SelectedEntry.ChangeTypeAsCopy && ViewModel.SourceEntry is not null)
                {
                    db.RejectChanges(ViewModel.SourceEntry.DbEntry);
                    if (ViewModel.SourceEntry.LeistungID is int srcLId && db.Leistungen.Local.FirstOrDefault(x => x.ID == srcLId && x.TechDaten.Geloescht) is { } srcLeistung)
                        db.RejectChanges(srcLeistung);
                }
            }

            // Reached after a success and after a rolled-back failure. The service view models are
            // detached and the dialog is unbound.
            ViewModel.SelectedEntry.LinkedLeistung = null;
            ViewModel.SelectedEntry.RelatedLeistung = null;

            EditWindow.DataContext = null;
        }

        private void UpdateRelatedLeistung(LeistungBaseViewModel relatedStdLeistung)
        {
            // Id 0 marks a service not yet stored. Its source becomes this entry, it is added and
            // saved, and then RestoreOriginalValues runs on the view model. A stored service only
            // accepts the edited values.
            if (relatedStdLeistung.Id == 0)
            {
                // Save related Leistung only.
                relatedStdLeistung.Quelle = GetLeistungserfassungQuelle(ViewModel.SelectedEntry.Eintragsart);
                relatedStdLeistung.QuelleId = (int)ViewModel.SelectedEntry.DbEntry.ID;
                relatedStdLeistung.AcceptValues();

                db.Leistungen.Add(relatedStdLeistung.OriginalItem);
                SavePage();
                relatedStdLeistung.RestoreOriginalValues();
            }
            else
            {
                relatedStdLeistung.AcceptValues();
            }

            // The entry then points at the service through LeistungID and is saved once more.
            ViewModel.SelectedEntry.LeistungID = relatedStdLeistung.Id;
            SavePage();
        }

        private Raldero.Types.Enums.LeistungserfassungQuellen GetLeistungserfassungQuelle(Raldero.Types.Enums.Eintragstypen eintragsart)
        {
            // Maps the entry kind to the source recorded on a service. Only the seven listed kinds
            // have a source. Any other kind throws NotSupportedException, and neither the OK
            // handler nor UpdateRelatedLeistung catches it.
            Raldero.Types.Enums.LeistungserfassungQuellen result = eintragsart switch
            {
                Raldero.Types.Enums.Eintragstypen.Notiz => Raldero.Types.Enums.LeistungserfassungQuellen.DokuNotiz,
                Raldero.Types.Enums.Eintragstypen.Ausbildungsdoku => Raldero.Types.Enums.LeistungserfassungQuellen.DokuAusbildung,
                Raldero.Types.Enums.Eintragstypen.Gespraech => Raldero.Types.Enums.LeistungserfassungQuellen.DokuGespraech,
                Raldero.Types.Enums.Eintragstypen.Erfolgskontrolle => Raldero.Types.Enums.LeistungserfassungQuellen.DokuProgramm,
                Raldero.Types.Enums.Eintragstypen.RuecksprachenichtEembBetreuung => Raldero.Types.Enums.LeistungserfassungQuellen.DokuRuecksprache,
                Raldero.Types.Enums.Eintragstypen.MedDatTBetreuung => Raldero.Types.Enums.LeistungserfassungQuellen.DokuMedXTBetreuung,
                Raldero.Types.Enums.Eintragstypen.MedDatPBetreuung => Raldero.Types.Enums.LeistungserfassungQuellen.DokuMedXPBetreuung,
                _ => throw new NotSupportedException(),
            };
            return result;
        }


        // Delete Entry Command
        public static RoutedCommand DeleteEntryCommand = new("Eintrag_DEL|Eintrag löschen|Ermöglicht das Löschen eines Eintrags.", typeof(EintraegePage));

        private void DeleteEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Deleting needs a selection, a current Mandant, the write right and a selected entry.
            // That entry must also be new, in the type chooser, or tracked by db.
            e.CanExecute = ViewModel.SelectedItems.Any() && MainModule.ActMandant != null && CanWriteOwnEntries && ViewModel.SelectedEntry != null
                && (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.AddingNew || ViewModel.SelectedEntry.TypeVisibility == Visibility.Visible || db.IsInContext(ViewModel.SelectedEntry.DbEntry));
        }

        // Copy Entry Command
        public static RoutedCommand CopyEntryCommand = new("Eintrag_COPY|Eintrag kopieren|Kopiert einen Eintrag auf andere Teilnehmer.", typeof(EintraegePage));

        private void CopyEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copying needs a selection, a current Mandant and an active registration.
            e.CanExecute = ViewModel.SelectedItems.Any() && MainModule.ActMandant != null && HasActiveRegistration;
        }

        /// <summary>
        /// Copies the selected entries into the documentation of the participants chosen in the
        /// dialog.
        /// </summary>
        private void CopyEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var sources = ViewModel.SelectedItems.Select(x => x.DbEntry).ToArray();
            // The participant chooser receives the active registration IDs and an empty status
            // filter. A null result ends the command without copying.
            var people = Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), Priletra.life.Resources.Strings.TitleSelectDoke, 0, TnData.GetActiveRegistrationIDs(), new Raldero.Types.Enums.Teilnahmestatus[] { });
            if (people == null)
                return;
            // Every chosen participant with a TvID gets a copy of every selected entry, so three
            // entries for two participants queue six copies. Each copy has a new creation stamp
            // and no service link.
            foreach (var tvId in people.Where(p => p.TvID.HasValue).Select(p => p.TvID.Value))
            {
                foreach (var source in sources)
                {
                    var copy = CopyOf(source);
                    copy.TeilnahmeverlaufID = tvId;
                    Kopierziele.Add(copy);
                }
            }
            // SaveData adds the queued copies. The log counts the source entries, not the copies.
            if (SavePage())
                Log.Info($"{GetPageName(ViewModel.Entrytype)}: {sources.Length} Einträge in andere Dokumentation übergeben");
        }

        /// <summary>
        /// Marks the selected entries deleted after a confirmation and takes them out of the list
        /// once the save succeeded.
        /// </summary>
        private void DeleteEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The selection is copied to an array, so the list can be changed while looping after
            // the save.
            var entries = ViewModel.SelectedItems.ToArray();
            if (Msg.Show(GetPageName(ViewModel.Entrytype), "Einträge löschen", $"Wollen Sie {entries.Length} Eintrag/Einträge wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) != MsgResult.Yes)
                return;
            // Entries are soft-deleted through TechDaten. Rows leave the list only when the save
            // succeeds; otherwise they stay visible and their changed entities remain in the
            // context.
            foreach (var entry in entries)
                entry.DbEntry.TechDaten.DeletedNow();
            if (SavePage())
            {
                foreach (var entry in entries)
                    ViewModel.Entries.Remove(entry);
                Log.Info($"{GetPageName(ViewModel.Entrytype)}: {entries.Length} Einträge gelöscht");
            }
        }
        #endregion

        #endregion

        protected override bool LoadDataAsyncBegin(object? Argument)
        {
            // Runs before the background load: it shows the busy text, drops queued copies and
            // resets the view model.
            ViewModel.SetBusy("Einträge werden abgerufen...");
            Kopierziele.Clear();

            ViewModel.Reset();
            ViewModel.LeistungenLoaded = false;

            // Prevent all entries view by user without right capability.
            if (ViewModel.View == Ansichtstypen.AlleEinträge && !CanReadAllEntries)
                ViewModel.View = Ansichtstypen.EinträgeAktuellerUser;
            return true;
        }

        /// <summary>
        /// Reports, in the order LoadDataAsyncPartial needs them, the markings, the entries of the
        /// page's kind of the active registration and those it follows on (all or the user's own,
        /// by the view), then the entries' services with their products. Returns whether LBR is
        /// active for the registration, which LoadDataAsyncComplete takes as IstLBRAktiv.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // The context is renewed for this load before any query runs.
            RenewContext(worker);
            var Registration = ActiveRegistration;
            // Without an active registration the result is false, and LoadDataAsyncComplete stores
            // it as IstLBRAktiv.
            if (Registration == null)
                return false;

            var TnvIDs = TnData.GetActiveRegistrationIDs();
            EntryCategories[] Categories;
            EintraegeBase[] Entries;
            bool IstLBRAktiv;
            // All queries on the shared context run inside dbLock, and a cancellation returns
            // null.
            using (dbLock.EnterScope())
            {
                if (worker.CancellationPending) return null;
                Categories = MainModule.Queries.QueryMarkierungenForEintraegePage(db, IdentityManager.ClientId).ToArray();
                // EntryQuery picks the query for the page's entry type. It is called with the
                // registration IDs, whether all entries are wanted, and the user's acronym.
                Entries = EinträgePageViewModel.EntryQuery(MainModule.Queries, ViewModel.Entrytype)(db, TnvIDs, ViewModel.View == Ansichtstypen.AlleEinträge, MainModule.ActUser.Acronym).ToArray();
                // The result is false when the registration has no Auftrag or its Auftrag has no
                // Konfig.
                IstLBRAktiv = db.Teilnahmeverlauf.AsNoTracking().Where(x => x.ID == Registration.ID).Select(x => x.Auftrag == null || x.Auftrag.Konfig == null ? false : x.Auftrag.Konfig.IsLbrActive).FirstOrDefaultSafe();
            }
            PartialdataLoaded(Categories);

            foreach (var Entry in Entries)
            {
                if (worker.CancellationPending) return null;
                // Each entry is reported on its own, wrapped in a view model, so rows appear while
                // loading continues.
                PartialdataLoaded(new EintragViewModel(Entry, ViewModel, ViewModel.GesprächspartnerRoles));
            }

            // Services are loaded, with their product, only for the distinct IDs the entries
            // reference. When none is referenced there is no service report.
            var LeistungIDs = Entries.Where(x => x.LeistungID.HasValue).Select(x => x.LeistungID.Value).Distinct().ToArray();
            if (LeistungIDs.Length > 0)
            {
                Leistungen[] Leistungen;
                using (dbLock.EnterScope())
                    Leistungen = db.Leistungen.Include(x => x.Produkt).Where(x => LeistungIDs.Contains(x.ID)).ToArray();
                // Reported as a tuple of the array and a map from service ID to product, which is
                // the shape LoadDataAsyncPartial matches.
                PartialdataLoaded((Leistungen, Leistungen.ToDictionary(x => x.ID, x => x.Produkt)));
            }
            return IstLBRAktiv;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object? PartialLoadedData, int PercentageLoaded)
        {
            // Dispatches by payload type. The service case needs both tuple elements to have the
            // expected types, checked by the positional pattern on ITuple.
            if (PartialLoadedData is EntryCategories[] categories)
            {
                ProcessLoadedCategories(categories);
                ViewModel.InitializeCategories(categories);
            }
            else if (PartialLoadedData is ITuple tuple
                && tuple is [Leistungen[] leistungen, Dictionary<int, Produkte> produkte])
            {
                ProcessLoadedLeistungen(leistungen, produkte);
            }
            else if (PartialLoadedData is EintragViewModel data)
            {
                ProcessLoadedEintrag(data);
            }
        }

        private void ProcessLoadedEintrag(EintragViewModel data)
        {
            // An entry is shown only when its kind is allowed on this page and either the current
            // user created it, or the right manager is a RightsGuard that allows viewing all
            // entries of that kind. With any other right manager, only own entries appear.
            if (ViewModel.AllowedViewTypes.Contains(data.Eintragsart))
                if (data.TechDaten.ErstelltUser == MainModule.ActUser.Acronym || MainModule.RightManager() is Managers.Permissions.RightsGuard && ((Managers.Permissions.RightsGuard)MainModule.RightManager()).AllowViewAllEntries(typeof(EintraegePage), new object[] { data.Eintragsart }))
                    ViewModel.Entries.Add(data);
        }

        private void ProcessLoadedCategories(EntryCategories[] data)
        {
            foreach (var category in data)
                ViewModel.Categories.Add(category);
        }

        private void ProcessLoadedLeistungen(Leistungen[] Leistungen, Dictionary<int, Produkte> Produkte)
        {
            // Frozen services are determined once for the whole batch.
            var frozen = LeistungenManager.Instance.GetFrozenTnEntries(Leistungen);
            // An active registration is required. Its billing mode decides the view model type of
            // every service in the batch.
            var tv = TnData.ActiveRegistration ?? throw new ArgumentNullException();
            var mode = LeistungenPageViewModel.ResolveTnAbrechnungsmodus(tv);
            // Only rows already added that reference a service are linked.
            var vms = ViewModel.Entries
                .Where(d => d.LeistungID.HasValue)
                .ToArray();

            for (var i = 0; i < vms.Length; i++)
            {
                var Item = vms[i];
                var leistung = Leistungen.SingleOrDefault(d => d.ID == (Item.LeistungID ?? 0));
                // Rows whose service was not loaded, or has no TeilnahmeverlaufID, keep no linked
                // service.
                if (leistung is null || leistung.TeilnahmeverlaufID is null) continue;
                var tnvId = (int)leistung.TeilnahmeverlaufID;


                // The working time container and UE factor are cached per registration ID and
                // created only the first time that ID appears.
                if (!ViewModel.Arbeitszeiten.ContainsKey(tnvId))
                {
                    ViewModel.Arbeitszeiten.Add(tnvId, new ArbeitszeitenContainer(tnvId));
                    if (!ViewModel._ÜbernahmeUE.ContainsKey(tnvId))
                    {
                        var t = MerkmaleManager.GetUeFaktorTnv(tnvId);
                        ViewModel._ÜbernahmeUE.Add(tnvId, t);
                    }
                }

                var isLbe = mode == Raldero.Types.Enums.TnAbrechnungModus.TnLbrBasierend;
                // Without a UE factor for the registration, the client setting UEMinutes is used.
                var param = new LeistungParameters(isLbe, ViewModel.GetUeFactor(tnvId) ?? App.ClientDbSettings.UEMinutes);
                // Each billing mode gets its own service view model. An unlisted mode throws
                // NotSupportedException with the mode in its message.
                LeistungBaseViewModel linkedLeistung = mode switch
                {
                    Raldero.Types.Enums.TnAbrechnungModus.StandardUE or Raldero.Types.Enums.TnAbrechnungModus.UEM => new GsLeistungPersonViewModel(leistung, param, tv.EnhancedProps),
                    Raldero.Types.Enums.TnAbrechnungModus.TnLbrBasierend => new LbrLeistungPersonViewModel(leistung, param),
                    Raldero.Types.Enums.TnAbrechnungModus.Standard => new StdLeistungPersonViewModel(leistung, param),
                    Raldero.Types.Enums.TnAbrechnungModus.AsaFlex or Raldero.Types.Enums.TnAbrechnungModus.AsaFlexU => new AsaFlexLeistungPersonViewModel(leistung, param),
                    _ => throw new NotSupportedException($"Der Abrechnungsmodus {mode} wird für zugeordnete Leistungen nicht unterstützt.")
                };
                linkedLeistung.Teilnahme = tv;
                linkedLeistung.Leistungsempfänger = tv.Teilnehmer;
                linkedLeistung.IsFrozen = frozen.Contains(leistung);
                linkedLeistung.ÜbernahmeArbeitszeiten = ViewModel.Arbeitszeiten[tnvId];
                linkedLeistung.ÜbernahmeUE = ViewModel.GetUeFactor(tnvId);

                // A non-null product is applied and a null product is cleared. The map was built
                // from the same array, so every loaded service has a key in it.
                if (Produkte.TryGetValue(leistung.ID, out var Product))
                    if (Product is not null)
                        linkedLeistung.ApplyProduct(Product);
                    else
                        linkedLeistung.ClearProduct();

                Item.LinkedLeistung = linkedLeistung;
            }

        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object? LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception is not null)
            {
                // Ignore and Cancel both clear the busy state and return true.
                var result = Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.Ignore | MsgButtons.Cancel, MsgIcons.Error, MsgResult.Cancel, Exception);

                if (result == MsgResult.Cancel || result == MsgResult.Ignore)
                    ViewModel.ClearBusy();
                else if (result == MsgResult.Exit)
                    return false;
            }
            else if (!Canceled)
            {
                InitializeActionMenu((Raldero.Components.ActionMenu.ISupportsActionMenu?)null); // That method might be called to refresh all actionbuttons and insert additional ones

                // The loader's boolean becomes IstLBRAktiv.
                ViewModel.IstLBRAktiv = (bool)LoadedData;

                // An edit type not allowed on this page is replaced by the first allowed save type
                // other than Doku, or kept when there is none. EditEntrytype must not be null at
                // this point.
                if (!ViewModel.AllowedSaveTypes.Contains((Raldero.Types.Enums.Eintragstypen)ViewModel.EditEntrytype))
                    ViewModel.EditEntrytype = ViewModel.AllowedSaveTypes.Except([Raldero.Types.Enums.Eintragstypen.Doku]).DefaultIfEmpty(ViewModel.EditEntrytype.Value).FirstOrDefault();

                // An entry ID passed to the constructor opens that entry now that the rows exist.
                if (ViewModel.AutoEditEntryID.HasValue)
                {
                    StartEditingEntryByID(ViewModel.AutoEditEntryID.Value);
                }

                ViewModel.ClearBusy();
            }

            return true;
        }

        private void StartEditingEntryByID(int EntryID)
        {
            // SingleOrDefault gives null when no loaded row has this ID.
            ViewModel.SelectedEntry = ViewModel.Entries.SingleOrDefault(x => x.DbEntry.ID == EntryID);

            // Cleared before editing, so a later reload does not open the entry again.
            ViewModel.AutoEditEntryID = null;
            EditEntryCommand.Execute(null, this);
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Repeats until the save succeeds or the user chooses Ignore or Cancel. Retry, or any
            // other answer, runs the loop again.
            while (true)
            {
                try
                {
                    // With Cancel set nothing is written, and the result is true.
                    if (!Cancel)
                    {
                        // EditWindow is locked, then dbLock, so this save does not overlap the
                        // loader's locked queries on the context.
                        lock (EditWindow)
                        {
                            using (dbLock.EnterScope())
                            {
                                db.DetectChanges();

                                db.FixHandlungsbedarfe();

                                // Queued copies are added and dequeued before SaveChanges. If
                                // SaveChanges throws they remain added to the context, so a retry
                                // still stores them.
                                foreach (var entry in Kopierziele.ToList())
                                {
                                    db.EintraegeBase.Add(entry);
                                    Kopierziele.Remove(entry);
                                }

                                // Unterricht verschieben
                                if (ViewModel.AnwesenheitAbgleichVm?.HasDateChange == true)
                                {
                                    // A pending date change is saved by SaveDateChange, and its
                                    // result is returned without calling SaveChanges here.
                                    if (ViewModel.AnwesenheitAbgleichVm.SaveDateChange(db) == false)
                                        return false;
                                    else
                                        return true;
                                }

                                db.SaveChanges();
                            }
                        }
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.Ignore | MsgButtons.Cancel | MsgButtons.Retry, MsgIcons.Error, MsgResult.Cancel, ex))
                    {
                        case MsgResult.Ignore:
                            // Ignore counts as success unless a date change is pending.
                            return ViewModel.AnwesenheitAbgleichVm?.HasDateChange != true;
                        case MsgResult.Cancel:
                            return false;
                    }
                }
            }
        }

        internal override void TNOpenCanceled(object sender, PersonOperations.OpenCanceledEventArgs e)
        {
            // A cancelled participant switch removes the busy text set in TNBeginOpening.
            ViewModel.ClearBusy();
            base.TNOpenCanceled(sender, e);
        }

        public override string InEditModeText { get { return "Eintrag wird noch bearbeitet"; } }

        internal override void TNBeginOpening(object sender, PersonOperations.BeginOpeningEventArgs e)
        {
            ViewModel.SetBusy("Teilnehmer wird gewechselt");
        }

        #region Reporting
        public override void Print(bool Preview, bool Design)
        {
            var dataview = new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties("Einträge", "", null);

            // The report data navigate from the entries to Categories and on to each Category.
            dataview
                .Add("Categories", "Kategorien")
                .Add("Category", "Kategorie");

            Raldero.Types.Enums.PrintDocument documentType;

            // The page prints the document of the kind its menu type stands for; social-pedagogical
            // care prints as Rücksprache, whose entries it holds.
            var pageKind = EinträgePageViewModel.Kind(ViewModel.Entrytype);
            // Picks the report document by page kind. A kind without a report throws
            // NotImplementedException.
            switch (pageKind)
            {
                case Raldero.Types.Enums.Eintragstypen.ErfolgskontrollOderVerlaufsdokumentation:
                    documentType = Raldero.Types.Enums.PrintDocument.DokuErfolgskontrolle;
                    break;
                case Raldero.Types.Enums.Eintragstypen.AusbildungOderLerndokumentation:
                    documentType = Raldero.Types.Enums.PrintDocument.DokuAusbildung;
                    break;
                case Raldero.Types.Enums.Eintragstypen.Gespraechsnotiz:
                    documentType = Raldero.Types.Enums.PrintDocument.DokuGespräche;
                    break;
                case Raldero.Types.Enums.Eintragstypen.Notiz:
                    documentType = Raldero.Types.Enums.PrintDocument.DokuNotizen;
                    break;
                case Raldero.Types.Enums.Eintragstypen.MedDatPBetreuung:
                    documentType = Raldero.Types.Enums.PrintDocument.DokuMedizinischeAmm;
                    break;
                case Raldero.Types.Enums.Eintragstypen.Doku:
                    documentType = Raldero.Types.Enums.PrintDocument.DokuSonstiges;
                    break;
                case Raldero.Types.Enums.Eintragstypen.RuecksprachenichtEembBetreuung:
                case Raldero.Types.Enums.Eintragstypen.SozPaedBetreuung:
                    documentType = Raldero.Types.Enums.PrintDocument.DokuRuecksprache;
                    break;
                case Raldero.Types.Enums.Eintragstypen.MedDatTBetreuung:
                    documentType = Raldero.Types.Enums.PrintDocument.DokuMedizinischeTN;
                    break;
                case Raldero.Types.Enums.Eintragstypen.Rueckstandsanzeige:
                    documentType = Raldero.Types.Enums.PrintDocument.DokuRueckstandsanzeige;
                    break;
                default:
                    throw new NotImplementedException($"Eintragstyp nicht implementiert!");
            }

            var list = new List<object>();

            // An open edit dialog prints only the selected entry. Otherwise every row that passes
            // the grid filter is printed.
            bool isSingleEntry = EditWindow?.IsWindowOpen ?? false;

            if (isSingleEntry)
            {
                // The Doku report receives the view models, and every other report receives the
                // entities.
                if (pageKind == Raldero.Types.Enums.Eintragstypen.Doku)
                    list.AddRange(new EintragViewModel[] { ViewModel.SelectedEntry });
                else
                    list.AddRange(new EintragViewModel[] { ViewModel.SelectedEntry }.Select(x => x.DbEntry));
            }
            else
            {
                if (pageKind == Raldero.Types.Enums.Eintragstypen.Doku)
                    list.AddRange(Grid.GetFilteredRows<EintragViewModel>());
                else
                    list.AddRange(Grid.GetFilteredRows<EintragViewModel>().Select(x => x.DbEntry));
            }

            // Nothing is printed when the filter leaves no rows.
            if (!list.Any())
            {
                Msg.Show("Dokumentation drucken", "Drucken nicht möglich", "Die Ansicht enthält keine Einträge, daher kann nicht gedruckt werden.<br/><br/>Ändern Sie ggf. Ihre Filtereinstellungen.");
                return;
            }

            var customParams = new Dictionary<string, object?>();
            // The report receives IsSingleEntryPrint, which tells the single entry case apart from
            // the list case.
            customParams.Add("IsSingleEntryPrint", isSingleEntry);

            base.Print(documentType, list, dataview, customParams, Preview, Design);
        }
        #endregion

        #region TableView
        private void TableView_InitNewRow(object sender, InitNewRowEventArgs e)
        {

        }

        private void TableView_ValidateRow(object sender, GridRowValidationEventArgs e)
        {
            // A topic row is valid only with a non-blank Thema. Otherwise the grid flags it as a
            // critical error.
            if (string.IsNullOrWhiteSpace(((EintraegePageThemenEditViewModel)e.Row).Thema))
            {
                e.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
                e.ErrorContent = "Das Feld \"Thema\" muss zwingend gefüllt sein.";
                e.IsValid = false;
            }
            else
                e.IsValid = true;
        }

        private void TableView_RowUpdated(object sender, RowEventArgs e)
        {
            var Row = (EintraegePageThemenEditViewModel)e.Row;
            if (Row.Parent.IsDynamicThemeList)
            {
                // For a dynamic list, the user must confirm unless exactly one entry is affected,
                // and a null count also asks. Declining resets the row to its stored values.
                if (Row.AffectedEntriesCount != 1)
                {
                    if (Msg.Show("Themenliste", "Massenaktualisierung", $"Ihre Änderung wird auf {Row.AffectedEntriesCount?.SelectCaseNz("einen Tn-Eintrag", "{} Tn-Einträge")} angewandt. D.h. das Feld \"Thema\" bei den betroffenen Einträgen wird mit dem neuen Wert überschrieben.<br/><br/>Dieser Vorgang kann nicht rückgängig gemacht werden und er dauert länger, je größer die Anzahl betroffener Einträge ist.<br/>Fortfahren?", MsgButtons.Yes | MsgButtons.No, MsgIcons.Question, MsgResult.No) != MsgResult.Yes)
                    {
                        Row.ResetToDbValues();
                        return;
                    }
                }

                // The splash screen stays up while the row saves its change into the entries. The
                // row then leaves the edit list.
                MainModule.ActivateSplashScreen("Änderungen werden gespeichert...", true, false, SplashScreenPosition.CenterPage);

                Row.SaveData(true);
                ViewModel.EditThemenList.Remove(Row);
            }
            else
            {
                // Prüfung auf vorhandene Zuordnungen
                var saveToDB = false;
                // A static topic asks only when entries use it. Yes also rewrites their Thema, No
                // saves the topic alone, and any other answer resets the row. Without affected
                // entries, the topic is saved alone.
                if (Row.AffectedEntryIDs?.Any() ?? false)
                    switch (Msg.Show("Themenliste", "Massenaktualisierung", $"Möchten Sie, dass Ihre Änderung auf {Priletra.common.MainClass.SelectCase(Row.AffectedEntriesCount.GetValueOrDefault(), "", "den einen Tn-Eintrag", "die {} Tn-Einträge")} angewandt wird? D.h. das Feld \"Thema\" bei den betroffenen Einträgen wird mit dem neuen Wert überschrieben. Dieser Vorgang kann nicht rückgängig gemacht werden.", MsgButtons.Yes | MsgButtons.No, MsgIcons.Question, MsgResult.No))
                    {
                        case MsgResult.Yes:
                            saveToDB = true;
                            break;
                        case MsgResult.No:
                            saveToDB = false;
                            break;
                        default:
                            Row.ResetToDbValues();
                            return;
                    }

                Row.SaveData(saveToDB);
            }
        }

        private void TableView_KeyUp(object sender, KeyEventArgs e)
        {
            var Grid = (Raldero.Components.GridControl.TableView)sender;
            // Ctrl+Delete outside cell editing removes the selected topic.
            if (!Grid.IsEditing && e.Key == Key.Delete && Keyboard.Modifiers == ModifierKeys.Control)
            {
                var Row = (EintraegePageThemenEditViewModel)Grid.Grid.SelectedItem;
                if (Grid.Grid.SelectedItem != null)
                {
                    // For a dynamic list, Thema is cleared on its entries. The user is asked first
                    // unless exactly one entry is affected.
                    if (Row.Parent.IsDynamicThemeList)
                    {
                        if (Row.AffectedEntriesCount == 1 || Msg.Show("Themenliste", "Massenlöschung", $"Ihre Änderung wird auf {Row.AffectedEntriesCount} Tn-Einträge angewandt. D.h. der Inhalt des Felds \"Thema\" bei den betroffenen Einträgen entfernt. Dieser Vorgang kann nicht rückgängig gemacht werden. Fortfahren?", MsgButtons.Yes | MsgButtons.No, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
                        {
                            Row.Thema = null;
                            Row.SaveData(true);
                            ViewModel.EditThemenList.Remove(Row);
                        }
                    }
                    else if (Msg.Show("Themenliste", "Thema löschen", "Wollen Sie das ausgewählte Thema wirklich löschen?", MsgButtons.Yes | MsgButtons.No, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
                    {
                        // A static topic is soft-deleted in its own short-lived context. The row's
                        // entity is attached, its TechDaten are marked deleted by the current user
                        // now, and the change is saved.
                        using var db = ConnectionManager.NewDataContext();
                        db.EinträgeThemen.Attach(Row.DbEntry);

                        var TechDaten = Row.DbEntry.TechDaten;
                        TechDaten.Geloescht = true;
                        TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                        TechDaten.GeloeschtDatum = DateTime.Now;

                        db.DetectChanges();
                        db.SaveChanges();

                        ViewModel.EditThemenList.Remove(Row);
                    }
                }
            }
        }
        #endregion
    }
}
