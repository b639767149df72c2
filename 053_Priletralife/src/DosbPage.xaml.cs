/*
 * Shows a club's member census for a key date and exports it as a fixed-width DOSB data file.
 * Loading runs on a background worker: LoadDataAsync reads the club record and counts members per
 * federation, sport and birth year. It reports the club with progress code 1 and each census row
 * with code 0, and LoadDataAsyncPartial puts both into the view model. LoadDataAsyncComplete then
 * links each row to the view model and clears the busy state. EditCommand writes the loaded rows
 * to a file the user picks, and ShowCommand toggles two list panels.
 */
namespace Priletra.life
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Input;
    using System.Windows.Markup;

    using Microsoft.EntityFrameworkCore;
    using Microsoft.Win32;

    using Priletra.life.data;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.ValueTypeClasses;
    using Priletra.life.Enumerations;
    using Priletra.life.Identity;
    using Priletra.life.Infrastructure;
    using Priletra.Navigator;
    using Raldero.Components.Dialogs;
    using Raldero.Infrastructure.Algorithms;
    using Raldero.Types.Enums;

    using Strings = Priletra.life.Resources.Strings;

    public partial class DosbPage : BasePage
    {
        public static RoutedCommand OkCommand = new RoutedCommand();
        public static RoutedCommand EditCommand = new RoutedCommand();
        public static RoutedCommand ShowCommand = new RoutedCommand();

        private readonly DosbPageViewModel ViewModel;

        public DosbPage()
        {
            this.InitializeComponent();
            // The view model is a resource declared in the page's markup, so it can only be looked
            // up after InitializeComponent has run. FindResource throws if no resource with that
            // key exists.
            this.ViewModel = (DosbPageViewModel)base.FindResource("ViewModel");
            this.ViewModel.SetParentPage(this);
        }

        /// <summary>
        /// A call with no argument binds to the parameterless constructor, so this overload's
        /// default only applies when it is chosen explicitly. The flag is set after the
        /// parameterless constructor has already built the view model.
        /// </summary>
        public DosbPage(bool AllowMultiSelection = true) : this()
        {
            this.ViewModel.AllowMultiSelection = AllowMultiSelection;
        }

        /// <summary>
        /// Both overloads return the member administration area, whatever arguments they are given.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Mitgliederverwaltung;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Mitgliederverwaltung;
        }

        private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
        }

        /// <summary>
        /// The page's result is the entry currently selected in the view model.
        /// </summary>
        public override Object GetReturnValue()
        {
            return this.ViewModel.SelectedEntry;
        }

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A missing parameter is treated as the export, so the command also exports when
            // invoked without one. Any other value does nothing.
            String Parameter = e.Parameter == null ? "EXPORT-JA" : e.Parameter.ToString();

            switch (Parameter)
            {
                case "EXPORT-JA": this.ExportJA(); break;
                default: break;
            }
        }

        private void ExportJA()
        {
            // The suggested name is the club's LSB number followed by ja.dat, and the first filter
            // shows only files with that ending.
            SaveFileDialog dialog = new SaveFileDialog
            {
                FileName = this.ViewModel.LsbVereinsnummer + "ja.dat",
                Filter = "DOSB-Mitgliederdatendateien|*ja.dat|Alle Dateien|*.*",
                CheckPathExists = true,
                CreatePrompt = false,
                OverwritePrompt = true,
                Title = "Speicherort auswählen"
            };

            if (dialog.ShowDialog() == true)
            {
                // Each census row becomes one fixed-width record: the club number padded to 10
                // characters, two blank 8-character fields, the 4-digit federation, sport and
                // birth-year fields, four 8-digit counts (male active, male passive, female
                // active, female passive) and the export time. For example, federation 0012, sport
                // 0034, year 1990 and 3 active men give 0012 0034 1990 00000003 followed by three
                // 00000000 fields (spaced here for reading). PadRight never shortens, so a club
                // number longer than 10 characters widens its record.
                StringBuilder builder = new StringBuilder();

                foreach (BestandserhebungViewModel item in this.ViewModel.Mitgliedschaften)
                {
                    builder.Append(this.ViewModel.LsbVereinsnummer.PadRight(10));
                    builder.Append("".PadRight(8));
                    builder.Append("".PadRight(8));
                    builder.Append(item.Verbandsnummer);
                    builder.Append(item.Sportartennummer);
                    // A missing birth year is written as 0000.
                    builder.Append((item.Jahrgang ?? 0).ToString("0000"));
                    builder.Append(item.Maktiv.ToString("00000000"));
                    builder.Append(item.Mpassiv.ToString("00000000"));
                    builder.Append(item.Waktiv.ToString("00000000"));
                    builder.Append(item.Wpassiv.ToString("00000000"));
                    // The time is read again for each record as it is written; it is not the key
                    // date stored in the row.
                    builder.Append(DateTime.Now.ToString("dd.MM.yyyy_HH:mm"));

                    // Line breaks go only between records, so the file has no trailing newline.
                    if (item != this.ViewModel.Mitgliedschaften.Last())
                    {
                        builder.AppendLine();
                    }
                }

                // A StreamWriter opened on a path writes UTF-8 without a byte order mark and
                // replaces any existing file. The dialog has already asked before overwriting.
                using (StreamWriter writer = new StreamWriter(dialog.FileName))
                {
                    writer.Write(builder.ToString());
                }

                Msg.Show("DOSB-Schnittstelle", "Export abgeschlossen", "Die Mitgliedsdaten wurden erfolgreich exportiert und können nun anderweitig verwendet werden.", MsgButtons.Ok, MsgIcons.Success);
            }
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Fachverband and Sportart are only filled in by LoadDataAsyncPartial when the club
            // has exactly one active sport with a matching federation. Without groups, the export
            // therefore stays disabled for every other club. A null view model disables the
            // command instead of throwing.
            e.CanExecute = this.ViewModel != null && this.ViewModel.Mitgliedschaften.Any() &&
                           (this.ViewModel.UseGroups || (!this.ViewModel.UseGroups && !String.IsNullOrEmpty(this.ViewModel.Fachverband) && !String.IsNullOrEmpty(this.ViewModel.Sportart)));
        }

        private void ShowCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // No parameter means NORMAL, which hides both lists. BESTAND and FILTER each show one
            // list and leave the other as it was, and unknown values change nothing.
            String Parameter = e.Parameter == null ? "NORMAL" : e.Parameter.ToString();

            switch (Parameter)
            {
                case "BESTAND":
                    this.ViewModel.BestandslisteVisibility = System.Windows.Visibility.Visible; break;
                case "FILTER":
                    this.ViewModel.FilterlisteVisibility = System.Windows.Visibility.Visible; break;
                case "NORMAL":
                    this.ViewModel.BestandslisteVisibility = System.Windows.Visibility.Collapsed;
                    this.ViewModel.FilterlisteVisibility = System.Windows.Visibility.Collapsed; break;
                default:
                    break;
            }
        }

        private void ShowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        protected override void ActivateActionMenu()
        {
            this.AddMenuItem(this.CloseAndSaveActionMenu, Strings.ActionButtonClose, BasePageCore.Icons.Zurück, false);
            // The EXPORT-JA parameter given here is the value EditCommandExecuted switches on.
            this.AddMenuItem(EditCommand, "EXPORT-JA", "DOSB-Mitgliederdaten exportieren", BasePageCore.Icons.Anlage, true, BasePageCore.IconColors.Bordeaux, BasePageCore.IconColors.Black, false);
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            this.ViewModel.SetBusy("Daten werden vom Server abgerufen...");
            // The list is emptied before the worker starts, so rows from an earlier load are not
            // mixed with the ones reported under code 0.
            this.ViewModel.Mitgliedschaften.Clear();

            return true;
        }

        /// <summary>
        /// The club record, then the census rows: the client's members (persons) on the key date,
        /// counted by birth year, gender and active or passive membership, under their sport and
        /// its federation. With groups a member counts under each group named after a sport that
        /// holds them, the federation being the one whose name is nearest the sport's; without
        /// groups every member counts under the club's only sport.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            int ClientId = IdentityManager.ClientId;
            // The time of day is dropped, so the key date is compared as midnight. An open Von or
            // Bis bound counts as unlimited.
            DateTime Stichtag = this.ViewModel.Stichtag.Date;
            bool UseGroups = this.ViewModel.UseGroups;

            using (dbLock.EnterScope())
            {
                // Progress code 1 carries the club to LoadDataAsyncPartial, which takes the LSB
                // number and the single-sport defaults from it. Without a club record nothing is
                // reported, and the rows carry a null club number.
                Vereinsdaten Club = this.db.Vereinsdaten.Include(x => x.VereinsdatenSportarten).SingleOrDefault(x => x.VereinID == ClientId);
                if (Club != null)
                    worker.ReportProgress(1, Club);

                // Memberships valid on the key date for undeleted persons are loaded, then reduced
                // in memory to one entry per person. Ordering true before false means a person
                // with both an active and a passive membership counts once, as active. Persons
                // without a birth date keep a null Geburtsdatum and later form their own row.
                var Mitglieder = this.db.Mitgliedschaften.AsNoTracking()
                    .Where(m => m.MandantKontaktID == ClientId && m.TechDaten.Geloescht == false && m.MitgliedPersonID != null &&
                                m.MitgliedPerson.TechDaten.Geloescht == false &&
                                (m.Zeitraum.Von == null || m.Zeitraum.Von <= Stichtag) && (m.Zeitraum.Bis == null || m.Zeitraum.Bis >= Stichtag))
                    .Select(m => new { PersonID = m.MitgliedPersonID.Value, m.IstAktiv, m.MitgliedPerson.Geburtsdatum, m.MitgliedPerson.Geschlecht })
                    .ToArray()
                    .GroupBy(m => m.PersonID).Select(g => g.OrderByDescending(m => m.IstAktiv).First()).ToArray();

                var Verbände = this.db.Fachverbände.AsNoTracking().ToArray();
                // Picks the federation whose name has the smallest Levenshtein distance to the
                // sport's name. On a tie the first in query order wins, because OrderBy is stable.
                // With no federations the result is null, and a federation without LsbNr gives
                // 0000; LsbNr 12 is written as 0012.
                string Verband(data.EntityClasses.Sportarten Sportart) =>
                    Verbände.OrderBy(x => Levenshtein.ComputeDistance(x.Bezeichnung, Sportart.Bezeichnung)).FirstOrDefault()?.LsbNr.GetValueOrDefault().ToString("0000");

                // every member with the sports (federation and sport number) they count under
                var Zuordnung = new List<(int PersonID, string Verband, string Sportart)>();
                if (UseGroups)
                {
                    var Sportarten = this.db.Sportarten.AsNoTracking().ToArray();
                    // Groups of this client, or with no client, that are not deleted are kept only
                    // when their name equals a sport's name, ignoring case. The first such sport
                    // is taken, and the dictionary maps each group ID to it.
                    var Gruppen = this.db.Teilnehmerfilter.AsNoTracking()
                        .Where(g => (g.MandantID == ClientId || g.MandantID == null) && g.TechDaten.Geloescht == false)
                        .Select(g => new { g.ID, g.Bezeichnung }).ToArray()
                        .Select(g => new { g.ID, Sportart = Sportarten.FirstOrDefault(x => string.Equals(x.Bezeichnung, g.Bezeichnung, StringComparison.OrdinalIgnoreCase)) })
                        .Where(g => g.Sportart != null).ToDictionary(g => g.ID, g => g.Sportart);
                    int[] GruppenIDs = Gruppen.Keys.ToArray();
                    // Distinct keeps one registration per person and group. A person in several
                    // sport groups gets one entry for each group, and so is counted under each
                    // sport.
                    foreach (var Reg in this.db.TeilnehmerfilterReg.AsNoTracking().Where(r => GruppenIDs.Contains(r.KategorieID))
                                                .Select(r => new { r.PersonID, r.KategorieID }).Distinct().ToArray())
                        Zuordnung.Add((Reg.PersonID, Verband(Gruppen[Reg.KategorieID]), Gruppen[Reg.KategorieID].LsbNr.GetValueOrDefault().ToString("0000")));
                }
                else
                {
                    // Without groups, members are only assigned when the club has exactly one
                    // undeleted sport. With none or several, no rows are produced.
                    var Sportarten = Club?.VereinsdatenSportarten.Where(x => !x.TechDaten.Geloescht).ToArray() ?? [];
                    if (Sportarten.Length == 1)
                    {
                        var Sportart = this.db.Sportarten.AsNoTracking().Single(x => x.ID == Sportarten[0].SportartID);
                        Zuordnung.AddRange(Mitglieder.Select(m => (m.PersonID, Verband(Sportart), Sportart.LsbNr.GetValueOrDefault().ToString("0000"))));
                    }
                }

                // Keys are unique because Mitglieder already holds one entry per person. Filtering
                // on these keys drops group members who have no membership valid on the key date.
                var Personen = Mitglieder.ToDictionary(m => m.PersonID);
                // One row is made per federation, sport and birth year, sorted in that order. A
                // null birth year sorts before every year.
                foreach (var Zeile in Zuordnung.Where(z => Personen.ContainsKey(z.PersonID))
                                               .GroupBy(z => (z.Verband, z.Sportart, Jahrgang: Personen[z.PersonID].Geburtsdatum?.Year))
                                               .OrderBy(g => g.Key.Verband).ThenBy(g => g.Key.Sportart).ThenBy(g => g.Key.Jahrgang))
                {
                    // On cancel the method stops and returns null. Rows already reported stay in
                    // the list.
                    if (worker.CancellationPending) return null;
                    var Mitgliedschaften = Zeile.Select(z => Personen[z.PersonID]).ToArray();
                    worker.ReportProgress(0, new BestandserhebungViewModel
                    {
                        Vereinsnummer = Club?.LsbVereinsnummer,
                        Verbandsnummer = Zeile.Key.Verband,
                        Sportartennummer = Zeile.Key.Sportart,
                        Jahrgang = Zeile.Key.Jahrgang,
                        Maktiv = Mitgliedschaften.Count(m => m.Geschlecht == (int)Geschlecht.Männlich && m.IstAktiv),
                        Mpassiv = Mitgliedschaften.Count(m => m.Geschlecht == (int)Geschlecht.Männlich && !m.IstAktiv),
                        Waktiv = Mitgliedschaften.Count(m => m.Geschlecht == (int)Geschlecht.Weiblich && m.IstAktiv),
                        Wpassiv = Mitgliedschaften.Count(m => m.Geschlecht == (int)Geschlecht.Weiblich && !m.IstAktiv),
                        Datum = Stichtag
                    });
                }
            }
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, Object PartialLoadedData, int PercentageLoaded)
        {
            switch (PercentageLoaded)
            {
                case 0:
                    // Code 0 carries one census row from LoadDataAsync.
                    this.ViewModel.Mitgliedschaften.Add((BestandserhebungViewModel)PartialLoadedData);
                    break;

                case 1:
                    // Code 1 carries the club record. The same nearest-name federation rule as in
                    // LoadDataAsync is applied here to the cached Listings. The sport and
                    // federation numbers and NotUseGroupsAllowed are only set when a federation is
                    // found.
                    Vereinsdaten Club = (Vereinsdaten)PartialLoadedData;
                    VereinsdatenSportarten[] Sportarten = Club.VereinsdatenSportarten.Where(x => !x.TechDaten.Geloescht).ToArray();

                    this.ViewModel.LsbVereinsnummer = Club.LsbVereinsnummer;

                    if (Sportarten.Length == 1)
                    {
                        data.EntityClasses.Sportarten sportart = Listings.Sportarten.Single(x => x.ID == Sportarten.First().SportartID);
                        data.EntityClasses.Fachverbände verband = Listings.Fachverbände.OrderBy(x => Levenshtein.ComputeDistance(x.Bezeichnung, sportart.Bezeichnung)).FirstOrDefault();

                        if (verband != null)
                        {
                            this.ViewModel.Sportart = sportart.LsbNr.GetValueOrDefault().ToString("0000");
                            this.ViewModel.Fachverband = verband.LsbNr.GetValueOrDefault().ToString("0000");
                            this.ViewModel.NotUseGroupsAllowed = true;
                        }
                    }

                    this.ViewModel.Refresh();
                    break;

                default:
                    break;
            }
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, Object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // Retry returns false. Ignore and Abort clear the busy state and return true,
                // while any other result returns true without clearing it.
                MsgResult result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, Exception);
                switch (result)
                {
                    case MsgResult.Ignore:
                        this.ViewModel.ClearBusy();
                        break;

                    case MsgResult.Abort:
                        this.ViewModel.ClearBusy();
                        break;

                    case MsgResult.Retry:
                        return false;
                    default:
                        break;
                }
            }
            else
            {
                if (!Canceled)
                {
                    // Rows are linked to the view model only after the whole load, and only when
                    // it was not cancelled.
                    foreach (BestandserhebungViewModel bestand in this.ViewModel.Mitgliedschaften)
                    {
                        bestand.Parent = this.ViewModel;
                    }

                    this.ViewModel.Refresh();
                    this.ViewModel.ClearBusy();
                }
            }

            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            bool Processed = false;

            // The loop keeps trying the save until it succeeds or the user chooses Ignore, Cancel
            // or Abort. When Cancel is true, nothing is saved and the call still counts as processed.
            while (true)
            {
                try
                {
                    if (!Cancel)
                    {
                        // The context is saved under dbLock, the same lock LoadDataAsync holds
                        // while reading from it.
                        using (var dlg = dbLock.EnterScope())
                            this.db.SaveChanges();
                    }

                    Processed = true;
                    break;
                }
                catch (Exception Exception)
                {
                    // Abort is the default result. Cancel is handled like Abort. Any other result
                    // leaves the switch and the loop tries the save again.
                    MsgResult result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Abort, Exception);
                    switch (result)
                    {
                        case MsgResult.Ignore:
                            Processed = true;
                            return Processed;

                        case MsgResult.Retry:
                            continue;

                        case MsgResult.Abort:
                            Processed = false;
                            return Processed;
                        default:
                            break;
                    }
                }
            }

            return Processed;
        }

        public override void Print(bool Preview, bool Design)
        {
        }
    }
}
