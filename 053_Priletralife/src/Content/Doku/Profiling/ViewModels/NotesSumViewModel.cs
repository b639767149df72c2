/*
 * A view model for editing an analysis profile's overall rating, one rating and support-need text
 * per competency of the profile's template. LoadData picks the analysis from the navigation
 * parameter, locks its record for editing and builds Results from the template's competencies and
 * any stored rows. SaveData writes only the entries that changed or were never stored. The
 * action-menu command first saves, then merges the texts of the individual forms into the overall
 * rows, and reloads. Leaving the page releases the lock through Unload.
 */
using System;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.WindowsUI.Navigation;
using Microsoft.EntityFrameworkCore;
using NLog;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Data;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;


namespace Priletra.life.Content.Doku.Profiling.ViewModels
{
    /// <summary>
    /// ViewModel zum Bearbeiten der Gesamteinschätzung
    /// </summary>
    public class NotesSumViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu
    {
        // set while a load or a save runs, so neither starts twice
        internal bool IsLoading;
        internal bool IsSaving;

        internal const string ViewPermissionId = "9D3B231D-AFBB-421B-BBDE-9CCB63B49797";
        internal const string SumResultsPermissionId = "D727CFD3-2790-4E46-9787-5E57BA2D638C";


        /// <summary>
        /// True when LockEntity reports that the record is locked elsewhere; it is set on each load
        /// and reset to false by Unload.
        /// </summary>
        public bool IsReadOnly
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Unload runs before the base handler, so the edit lock is released as soon as the page is
        /// left.
        /// </summary>
        public override void NavigatedFrom(NavigationEventArgs e)
        {
            Unload();
            base.NavigatedFrom(e);
        }

        /// <summary>
        /// Befehle vollständig ausführen bzw. abbrechen und Bearbeitungssperre aufheben
        /// </summary>
        public void Unload()
        {
            // Releases and disposes the lock taken by LockEntity; EntityLock is null if no load
            // has locked anything yet.
            DataManager.Unlock(EntityLock);
            EntityLock?.Dispose();
            IsReadOnly = false;
        }

        /// <summary>
        /// Competencies of the loaded template, kept after loading so that SaveData can put the
        /// Kompetenz back onto freshly saved rows.
        /// </summary>
        Priletra.life.data.EntityClasses.Kompetenzen[] comps;
        TransactionLock EntityLock;

        // Sperrt den Datensatz für die Bearbeitung und liefert den Zustand, ob er schreibgeschützt geöffnet werden muss oder nicht
        private bool LockEntity()
        {
            // The loop repeats only when the user chooses Retry on the warning, which asks for the
            // lock again.
            do
            {
                EntityLock = DataManager.Lock(Analysis.OriginalItem, "Gesamteinschätzung bearbeiten", EntityLock);

                // A fake lock with a nonzero key is handled as a record being edited by another
                // user, as the message text says; any other lock counts as held by this view.
                if (EntityLock.IsFakeLock && EntityLock.PrimaryKeyValue != 0)
                {
                    const string title = "Stärken-/Schwächenanalyse";
                    const string message = "Gesamteinschätzung wird bearbeitet";

                    var result = Msg.Show(title, message,
                        $"Die Einschätzung wird zurzeit von {(App.ClientDbSettings.EnableEmployeeNames
                            ? EntityLock.UserFullname
                            : EntityLock.UserAcronym)} mit folgendem Hinweis bearbeitet:<br/><br/>{EntityLock.Reason}<br/><br/>Sie können die Daten ansehen, jedoch nicht bearbeiten.",
                        MsgButtons.OKCancelRetry,
                        MsgIcons.Warning,
                        MsgResult.Cancel
                    );

                    // Cancel leaves the switch and falls to return true, and OK does the same.
                    // Retry jumps to the loop condition, which is still true, so the lock is
                    // requested again.
                    switch (result)
                    {
                        case MsgResult.Cancel:

                            break;

                        case MsgResult.Retry:

                            continue;
                    }

                    // True means the data opens read-only.
                    return true;
                }

                // Reached only when the lock is really held, so the loop ends and the view stays
                // editable.
                break;
            }
            while (EntityLock.IsFakeLock && EntityLock.PrimaryKeyValue != 0);

            return false;
        }
        
        /// <summary>
        /// Runs as async void, so the caller doesn't wait for it. IsLoading makes a second call
        /// return at once while a load is still running.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            if (IsLoading) return;

            Log.Debug($"{nameof(FormsViewModel)}::{nameof(LoadData)} begin");

            var param = data?.Parameters;

            OverviewAnalysisViewModel newAnalysis;
            // A page view model supplies its selected analysis and an analysis view model is used
            // directly. A person to auto-load goes to the overview page instead of loading. Null
            // does nothing, and any other type throws.
            switch (param)
            {
                case ProfilingPageViewModel pageViewModel:
                    newAnalysis = pageViewModel.SelectedAnalysis;
                    break;
                case OverviewAnalysisViewModel selectedAnalysis:
                    newAnalysis = selectedAnalysis;
                    break;
                case AutoLoadPerson:
                    var menuViewModel = (HamburgerMenuViewModelBase)NavigationViewModel;
                    var overviewItem = menuViewModel.HamburgerMenuItems
                        .OfType<NavigationItem>().Single(x => x.NavigationTarget == typeof(Views.OverviewView));
                    // Looks up the menu entry whose target is the overview view; Single throws
                    // unless exactly one such entry exists.
                    menuViewModel.NavigationService.Navigate("OverviewView", overviewItem.NavigationTargetParameter, this);
                    return;
                case null:
                    return;
                default:
                    throw new ArgumentException();
            }

            IsLoading = true;
            Analysis = newAnalysis;
            // The lock is taken before loading, so a record opened read-only is still shown.
            IsReadOnly = LockEntity();

            this.SetBusy("Analyseprofil wird abgerufen...");
            // The busy indicator stays up until the competencies and results are built.
            await LoadFormsAsync(newAnalysis); 
            this.ClearBusy();
            Log.Debug($"{nameof(FormsViewModel)}::{nameof(LoadData)} end");
            IsLoading = false;
            IsLoaded = true;
        }
        
        private async Task LoadFormsAsync(OverviewAnalysisViewModel Analysis)
        {
            // The competencies of the analysis' template, and the overall ratings stored so far.
            await using var db = ConnectionManager.NewDataContext(nameof(LoadFormsAsync));
            comps = await db.Kompetenzen.Where(x => x.ProfilingVorlagenKompetenzen.Any(p => p.ProfilvorlageID == Analysis.ProfileTemplateId)).ToArrayAsync();
            var usedComp = comps.Select(x => x.ID).ToArray();
            // Rows stored for competencies outside the template are read but left out of Results.
            var results = await db.ProfilingTnErgebnisse2.Where(x => x.ProfilingTnID == Analysis.TnProfileId).ToArrayAsync();

            var parentVm = (ProfilingPageViewModel)NavigationViewModel;
            // Each template competency gets its stored row, or a new unsaved row (Id 0). For
            // example, with competencies 3, 5 and 8 and a stored row only for 5, three entries
            // result and two of them are unsaved. SingleOrDefault throws if two stored rows share
            // a competency.
            Results = usedComp
                .Select(x =>
                {
                    var r = results.SingleOrDefault(y => y.KompetenzID == x)
                    ?? new ProfilingTnErgebnisse2
                    {
                        KompetenzID = x,
                        ProfilingTnID = Analysis.TnProfileId,
                        Kompetenz = comps.Single(c => c.ID == x)
                    };
                    return new AnalysisResultsViewModel(r, parentVm.Categories);
                })
                .ToArray();
        }

        /// <summary>
        /// Das Analyseprofil mit dem die Aktionen ausgeführt werden sollen
        /// </summary>
        public OverviewAnalysisViewModel Analysis
        {
            get => GetValue<OverviewAnalysisViewModel>(); 
            set => SetValue(value);
        }

        /// <summary>
        /// Die Analyseprofil - Ergebnisse
        /// </summary>
        public AnalysisResultsViewModel[] Results
        {
            get => GetValue<AnalysisResultsViewModel[]>();
            set => SetValue(value);
        }
        
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            // A load is allowed only while no other load runs.
            return !IsLoading;

        }
        
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            if (IsSaving) return false;

            // New entries still have Id 0, so a save is offered as long as any template competency
            // has no stored row, even if nothing was typed.
            return Results?.Any(x => x.HasChanges || x.Id == 0) == true;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            if (IsSaving) return false;
            IsSaving = true;
            try
            {

            // Entries with no changes and an existing row are skipped.
            var results = Results.Where(x => x.HasChanges || x.Id == 0).ToArray();

            using var db = ConnectionManager.NewDataContext(nameof(SaveData));
            // Rows are read again in a new context so that the updates go against the current
            // database state.
            var usedCompetencies = db.ProfilingTnErgebnisse2.Where(x => x.ProfilingTnID == Analysis.TnProfileId).ToArray();

            foreach (AnalysisResultsViewModel entry in results)
            {
                // A stored entry must still exist by its ID, or Single throws. An unsaved entry
                // first takes a row stored meanwhile for its competency, for example one created
                // by the merge command, before a new row is made.
                ProfilingTnErgebnisse2 existingItem = entry.Id != 0 ?
                    usedCompetencies.Single(x => x.ID == entry.Id) : usedCompetencies.SingleOrDefault(x => x.KompetenzID == entry.KompetenzId)
                                                                    ?? new ProfilingTnErgebnisse2();

                // Only rows not yet stored are added; rows matched by competency id are updated
                // in place.
                if (existingItem.ID == 0) db.EntryBase.Add(existingItem);
                
                entry.WriteValues(existingItem);

                // From here on the entry refers to the row that was just written.
                entry.OriginalItem = existingItem;
            }

            db.SaveChanges();

            foreach (AnalysisResultsViewModel entry in results)
            {
                // The rows come from a query that doesn't include Kompetenz, so it is set from the
                // competencies loaded earlier; Single throws if the competency isn't in that set.
                entry.OriginalItem.Kompetenz = comps.Single(c => c.ID == entry.KompetenzId); ;
                entry.RestoreOriginalValues();
            }
              
            return true;
            }
            finally
            {
                IsSaving = false;
            }
        }

        ActionItemBase[] actionMenuItems;
        /// <summary>
        /// Built once on first access and reused afterwards.
        /// </summary>
        public ActionItemBase[] ActionMenuItems => actionMenuItems ??= [
            new ActionItem("Einschätzungen zusammenfassen", "comment-sum-small", new RelayCommand(SumResultsFromFormsExecuted, SumResultsFromFormsCanExecute) )
            {
                Description = "Übernimmt die Einschätzungen und Förderbedarfe aus den einzelnen Formularen in die Gesamteinschätzung."
            }
        ];

        public ActionItemBase[] ContextMenuItems => null;

        bool SumResultsFromFormsCanExecute(object arg) => true;

        async void SumResultsFromFormsExecuted(object obj)
        {
            // Pending edits are saved first so that the merge reads current overall rows. SaveData
            // returns false while another save runs, and then the command stops with an exception.
            if (!SaveData(SaveEventMessage.DefaultSelfRequest(this)))
            {
                throw new Exception("Das Speichern war nicht möglich. Deshalb wurde die Operation abgebrochen.");
            }

            // The analysis comes from the page's current selection, not from the Analysis
            // property.
            var currentAnalysis = ((ProfilingPageViewModel)NavigationViewModel).SelectedAnalysis ?? throw new ArgumentNullException();

            await using var db = ConnectionManager.NewDataContext(nameof(SumResultsFromFormsExecuted));

            // Form results are only read, so they aren't tracked. The overall rows below are
            // tracked so that edits to them are saved.
            var formResults = await db.ProfilingTnErgebnisse1
                .AsNoTracking()
                .Where(x => x.TnFormular.ProfilTnID == currentAnalysis.TnProfileId).ToArrayAsync();

            var notesEntry = await db.ProfilingTnErgebnisse2
                .Where(x => x.ProfilingTnID == currentAnalysis.TnProfileId).ToArrayAsync();

            var hasChanges = false;

            // The mode question is asked only when both the overall rows and the forms hold text.
            // Otherwise userChoice stays OK and append mode runs, which gives the same result when
            // the overall rows are empty.
            var isOverwriteMandatory = notesEntry.Any(x => !string.IsNullOrWhiteSpace(x.Bewertung) || !string.IsNullOrWhiteSpace(x.Foerderbedarf));
            var hasEntries = formResults.Any(x => !string.IsNullOrWhiteSpace(x.Bewertung) || !string.IsNullOrWhiteSpace(x.Foerderbedarf));

            var replaceTexts = false;
            var userChoice = MsgResult.OK;
            if (hasEntries && isOverwriteMandatory)
            {
                userChoice = Msg.Show("Profiling", "Übernahmemodus wählen",
                    "Es sind bereits Texte in der Gesamteinschätzung vorhanden." +
                    "<br/>Wie soll vorgegangen werden?<br/><br/>" +
                    "<u>Ersetzen</u>" +
                    "<br/>Die Texte werden gelöscht und dann aus den Formularen übernommen" +
                    "<br/><br/>" +
                    "<u>Anfügen</u>" +
                    "<br/>Die Texte aus den Formularen werden an vorhandene Texte angehängt." +
                    "<br/><br/>Wählen Sie die Verfahrensweise.",
                    new MsgCustomButtons(MsgButtons.YesNo, "Ersetzen", "Anfügen", "Abbrechen"),
                    MsgIcons.Question,
                    MsgResult.Cancel);

                // Yes stands for the replace button and No for append; Cancel skips the merge.
                replaceTexts = userChoice == MsgResult.Yes;
            }

            if (userChoice != MsgResult.Cancel)
            {
                // There is one overall row per competency that has form results, found or created.
                foreach (var comp in formResults.GroupBy(x => x.KompetenzID))
                {
                    //competency id
                    var by = notesEntry.SingleOrDefault(x => x.KompetenzID == comp.Key);

                    if (by == null)
                    {
                        by = new ProfilingTnErgebnisse2
                        {
                            ProfilingTnID = currentAnalysis.TnProfileId,
                            KompetenzID = comp.Key
                        };
                    }

                    // A newly created row counts as a change even if no form adds text, so it is
                    // inserted with whatever text results.
                    if (by.ID == 0)
                    {
                        db.EntryBase.Add(by);
                        hasChanges = true;
                    }

                    // Replace starts from empty text; append starts from the trimmed stored text.
                    var bewertung = replaceTexts ? string.Empty : by.Bewertung?.Trim();
                    var foerder = replaceTexts ? string.Empty : by.Foerderbedarf?.Trim();

                    foreach (var single in comp)
                    {
                        var addBewertung = !string.IsNullOrWhiteSpace(single.Bewertung);
                        var addFoerder = !string.IsNullOrWhiteSpace(single.Foerderbedarf);

                        if (addBewertung || addFoerder)
                        {
                            // AddStringIfModified turns a null buffer into an empty string even
                            // when it adds nothing, so the buffer is copied back only when text
                            // was appended. This keeps a null value from counting as a change.
                            var compareBuffer = bewertung;
                            if (addBewertung && AddStringIfModified(ref compareBuffer, single.Bewertung.Trim(), "\n"))
                                bewertung = compareBuffer;

                            compareBuffer = foerder;

                            if (addFoerder && AddStringIfModified(ref compareBuffer, single.Foerderbedarf.Trim(), "\n"))
                                foerder = compareBuffer;
                        }
                    }

                    // Ordinal comparison against the stored value, so trimming stored text alone
                    // also counts as a change and is saved.
                    if (string.CompareOrdinal(by.Bewertung, bewertung) != 0)
                    {
                        by.Bewertung = bewertung;
                        hasChanges = true;
                    }

                    if (string.CompareOrdinal(by.Foerderbedarf, foerder) != 0)
                    {
                        by.Foerderbedarf = foerder;
                        hasChanges = true;
                    }
                }

                // Nothing is written when no row was added or altered.
                if (hasChanges)
                    await db.SaveChangesAsync();

                Log.Info($"Benutzer hat die Funktion zum Zusammenführen der Formulartexte " +
                         $"durch {(replaceTexts ? "Ersetzen" : "Anfügen")} aufgerufen. " +
                         $"Es gab {(hasChanges ? "" : "keine ")}Änderungen");

                // Reloads so that Results shows the merged texts; this call returns at once if a
                // load is already running.
                LoadData(LoadEventMessage.DefaultSelfRequest(this, currentAnalysis));

                Msg.Show("Profiling",
                    (hasChanges ? "Textübernahme erfolgreich" : "Keine Texte vorhanden"),
                    (hasChanges ? "Die Texte aus den einzelnen Formularen wurden übernommen." :
                        "In keinem der Formulare sind Texte vorhanden " +
                        "oder sie sind bereits übernommen worden und es gibt keine Änderungen." +
                        "<br/>Daher ist keine Übernahme möglich."),
                    icon: hasChanges ? MsgIcons.OkShield : MsgIcons.Information);
            }
        }


        /// <summary>
        /// Appends textToAdd with the delimiter unless target already contains it as a substring.
        /// Returns whether target changed. For example, "gut" is skipped when the target is "sehr
        /// gut".
        /// </summary>
        bool AddStringIfModified(ref string target, string textToAdd, string delimiter)
        {
            target ??= string.Empty;

            if (target.Contains(textToAdd)) return false;

            target = target.ConcatString(textToAdd, delimiter);

            return true;
        }

        public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }
    }
}
