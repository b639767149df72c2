/*
 * Handles the page's routed commands for conducted lessons (Unterrichtsdurchführung) and planned
 * lessons (Unterrichtsplanung): add, duplicate, edit and delete. Each Executed handler builds a
 * new entity or reloads the selected one from db, wraps it in a row view model and assigns it to
 * ViewModel.CurrentEditUnterricht, then sets the caption and edit mode on the selected
 * ContentTabItem. The CanExecute handlers allow these commands depending on loading state, page
 * edit mode, ViewModel and the current selection. Deleting is a soft delete: TechDaten flags are
 * set and persisted with SavePage, and the row leaves the ViewModel collection only if saving
 * succeeds. Deleting a conducted lesson first removes a linked Leistungen entry and, when the
 * registration has an AuftragID, its attendance entries.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Priletra.life.Aw;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.UI.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for TnUnterrichtePage.xaml
    /// </summary>
    public partial class TnUnterrichtePage : BasePage
    {
        #region Durchgeführter Unterricht

        /// <summary>
        /// Starts a new conducted lesson for the active registration, switching the ViewModel to
        /// conducted mode first and also making the new row the selected one, unlike the duplicate
        /// handler.
        /// </summary>
        private void DUnterrichtAddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // VM SetDurchgeführterUnterrichteMode
            ViewModel.SetDurchgeführterUnterrichteMode();

            // Neuen Eintrag anlegen
            var now = DateTime.Now;
            // The date comes from now while the hour comes from one hour earlier, with minutes and
            // seconds cut to zero. For example, 14:37 gives a start of 13:00, and with ActiveUEMin
            // of 45 the end becomes 13:45.
            DateTime date = new DateTime(now.Year, now.Month, now.Day, now.AddHours(-1).Hour, 0, 0);

            // One teaching unit of ActiveUEMin minutes with IstBerechnet set, owned by the active
            // registration and the logged-in user.
            var newUnterrichtsdurchführung = new Unterrichtsdurchführung()
            {
                TeilnahmeverlaufID = ActiveRegistration.ID,
                LehrkraftID = MainModule.ActUser.UserId,
                UE = new UnterrichtszeitType()
                { 
                    UE = 1,
                    UeBasis = ActiveUEMin, 
                    IstBerechnet = true,
                    Zeitraum = new ZeitraumType()
                    {
                        Bis = date.AddMinutes(ActiveUEMin),
                        Von = date
                    }
                }
            };

            // The attendance sync control is hidden when the registration has no AuftragID. When
            // LastCourseAwSyncSetting is true, the first AnwesenheitValues entry is preselected;
            // First throws if that list is empty.
            ViewModel.SelectedDurchgeführterUnterricht =
                new TnDurchgeführterUnterrichtViewModel(ViewModel)
                {
                    DbEntry = newUnterrichtsdurchführung,
                    AwAbgleichVisible = ActiveRegistration.AuftragID == null 
                        ? Visibility.Hidden 
                        : Visibility.Visible,
                    VorlageVisibility = Visibility.Visible,
                    SelectedAnwesenheit = App.Settings.LastCourseAwSyncSetting
                        ? ViewModel.AnwesenheitValues.First()
                        : null
                };

            // Vorlage aus dem ausgewählten geplanten Unterricht übernehmen
            if (ViewModel.SelectedGeplanterUnterricht != null)
            {
                // A planned lesson can only serve as a template under a category flagged
                // IsGeplanterUnterrichte, so any other category, or none, is replaced by the first
                // category.
                if (ViewModel.SelectedKategorie == null || !ViewModel.SelectedKategorie.IsGeplanterUnterrichte)
                    ViewModel.SelectedKategorie = ViewModel.Unterrichtskategorien.First();

                // The call is not awaited, so the edit view is opened while the template may still
                // be applied; true here differs from the false passed when editing.
                ViewModel.SelectedDurchgeführterUnterricht.SetVorlageAsync(ViewModel.SelectedKategorie, ViewModel.SelectedGeplanterUnterricht, true);
            }

            // Edit Control des angezeigten Datenraster Eintrags setzen
            ViewModel.CurrentEditUnterricht = ViewModel.SelectedDurchgeführterUnterricht;

            // Edit Mode am aktuell ausgewählten Tab aktivieren
            ((ContentTabItem)this.MainTab.SelectedItem).EditContentCaption = "Neuer Unterricht";
            // The caption is set in every case, but the tab switches to Add mode only when the
            // page has finished loading.
            if (!IsLoading && IsLoaded)
                ((ContentTabItem)this.MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.Add;
        }

        /// <summary>
        /// A null parameter is the plain add. "PERFORMPLANUNG" also needs a selected planned
        /// lesson. Any other parameter leaves CanExecute at its default of false.
        /// </summary>
        private void DUnterrichtAddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter == null)
            {
                e.CanExecute =
                    !IsLoading &&                     // Wenn nicht noch lädt
                    IsLoaded &&                       // Wenn fertig geladen wurde
                    !this.PageIsInEditMode            // wenn nicht im Edit Modus
                    ;
            }
            else if (e.Parameter.ToString() == "PERFORMPLANUNG")
            {
                e.CanExecute =
                    !IsLoading &&
                    IsLoaded &&
                    !this.PageIsInEditMode &&
                    ViewModel?.SelectedGeplanterUnterricht != null
                    ;
            }
        }

        /// <summary>
        /// Copies the selected conducted lesson into a new entry. Unlike add, it does not replace
        /// the selection, and it hides the template chooser.
        /// </summary>
        private void DUnterrichtDuplicateCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // VM SetDurchgeführterUnterrichteMode
            ViewModel.SetDurchgeführterUnterrichteMode();

            // Neuen Eintrag anlegen
            var newUnterrichtsdurchführung =
                CloneUnterrichtsdurchführung(
                    ViewModel.SelectedDurchgeführterUnterricht.DbEntry);

            // The attendance sync visibility is taken from the source row rather than recomputed
            // from ActiveRegistration.
            ViewModel.CurrentEditUnterricht =
                new TnDurchgeführterUnterrichtViewModel(ViewModel)
                {
                    DbEntry = newUnterrichtsdurchführung,
                    AwAbgleichVisible = ViewModel.SelectedDurchgeführterUnterricht.AwAbgleichVisible,
                    VorlageVisibility = Visibility.Hidden
                };

            // Edit Mode am aktuell ausgewählten Tab aktivieren
            ((ContentTabItem)this.MainTab.SelectedItem).EditContentCaption = "Neuer Unterricht";
            if (!IsLoading && IsLoaded)
                ((ContentTabItem)this.MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.Add;
        }

        /// <summary>
        /// Unlike the other handlers, this does not check IsLoading or IsLoaded. The ViewModel null
        /// test must come first so the short-circuit protects the selection access.
        /// </summary>
        private void DUnterrichtDuplicateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute =
                ViewModel != null &&                                    // Wenn die ViewMOdel bereits gesetzt wurde
                !this.PageIsInEditMode &&                               // wenn nicht im Edit Modus
                ViewModel.SelectedDurchgeführterUnterricht != null 
                ;
        }

        /// <summary>
        /// Edits the selected row view model in place rather than creating a new one, so changes
        /// show up on the grid's object.
        /// </summary>
        private void DUnterrichtEditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            TnDurchgeführterUnterrichtViewModel viewEntry = ViewModel.SelectedDurchgeführterUnterricht;
            viewEntry.VorlageVisibility = Visibility.Hidden;

            Unterrichtsdurchführung dbDurchUnterricht = viewEntry.DbEntry;
            // Attendance is only preselected when both a start time and a unit count exist;
            // otherwise SelectedAnwesenheit keeps whatever value it had.
            if (dbDurchUnterricht.UE.Zeitraum.Von != null)
            {
                if (dbDurchUnterricht.UE.UE != null)
                {
                    // Looks up an attendance entry from the lesson source for this registration,
                    // entry ID and start time.
                    if (Anwesenheiten.HasAnwesenheit(this.db, ActiveRegistration.ID, AwHerkunft.Unterrichte, dbDurchUnterricht.ID, dbDurchUnterricht.UE.Zeitraum.Von.Value))
                    {
                        // Single throws unless exactly one attendance value has IsAnwesend set.
                        viewEntry.SelectedAnwesenheit = ViewModel.AnwesenheitValues.Where(x => x.IsAnwesend).Single();
                    }
                    else
                        viewEntry.SelectedAnwesenheit = null;
                }
            }
            // Reloads the entity from db by ID so the editor works on the stored state rather than
            // the grid's copy, then refreshes the view model.
            viewEntry.DbEntry =
                (from x in this.db.EntryBase.OfType<Unterrichtsdurchführung>()
                 where x.ID == viewEntry.DbEntry.ID
                 select x).SingleOrDefaultSafe();
            viewEntry.Refresh();

            // Only entries linked to a lesson (UnterrichtID) get their category and template
            // restored.
            if (viewEntry.DbEntry.UnterrichtID != null)
            {
                // Only the KategorieID of the linked lesson is read; null means no category is
                // selected and no template is set.
                var katID = (from x in this.db.Unterrichte.OfType<Unterrichte>()
                             where x.ID == viewEntry.DbEntry.UnterrichtID.Value
                             select x.KategorieID).FirstOrDefaultSafe();

                if (katID != null)
                {
                    // FirstOrDefault yields null if no category has a matching KatID, and that
                    // value is still passed on to SetVorlageAsync.
                    ViewModel.SelectedKategorie = ViewModel.Unterrichtskategorien
                        .FirstOrDefault(y => y.KatID != null && y.KatID.Value == katID.Value);
                    viewEntry.SetVorlageAsync(ViewModel.SelectedKategorie, viewEntry.DbEntry.UnterrichtID.Value, false);
                }
            }

            // The linked Leistung is loaded before the row becomes the current edit entry.
            viewEntry.LoadLeistung();

            ViewModel.CurrentEditUnterricht = viewEntry;
            ((ContentTabItem)this.MainTab.SelectedItem).EditContentCaption = "Unterricht bearbeiten";
            if (!IsLoading && IsLoaded)
                ((ContentTabItem)this.MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.Edit;
        }

        /// <summary>
        /// Requires conducted mode and an active registration, because the executed handler uses
        /// ActiveRegistration.ID for the attendance lookup.
        /// </summary>
        private void DUnterrichtEditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute =
                !IsLoading &&                     // Wenn nicht noch lädt
                IsLoaded &&                       // Wenn fertig geladen wurde
                !this.PageIsInEditMode &&         // wenn nicht im Edit Modus
                this.ViewModel != null &&                    // Wenn die ViewMOdel bereits gesetzt wurde
                this.ViewModel.SelectedDurchgeführterUnterricht != null &&     // Wenn ein Eintrag ausgewählt wurde
                this.ViewModel.IsDurchgeführteUnterrichteMode && // In jedem Fall der Durchgeführten Unterrichtseinträge Modus aktiv ist                
                this.ActiveRegistration != null             // dann erst prüfen wir nach der aktiven Teilnahme
                ;
        }

        /// <summary>
        /// Deletes the selected conducted lesson after confirmation, cleaning up linked data first.
        /// </summary>
        private void DUnterrichtDelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Reads SelectedUnterricht and casts it; CanExecute checked
            // SelectedDurchgeführterUnterricht and conducted mode.
            var viewEntry = (TnDurchgeführterUnterrichtViewModel)ViewModel.SelectedUnterricht;

            // Short-circuiting means exactly one dialog appears. Entries with a KursbuchID get a
            // warning that the next sync will recreate them; others are confirmed by their Thema.
            if (
                (
                   viewEntry.DbEntry.KursbuchID.HasValue &&
                   Msg.Show("Unterricht löschen", "Automatisch angelegter Unterricht",
                   "Dieser Unterricht wurde aufgrund eines Eintrags im Kursbuch automatisch angelegt. " +
                               "Wenn Sie diesen löschen, wird er bei der nächsten Synchronisation erneut angelegt. " +
                               "Dies ist nur erforderlich, wenn Sie diesen Eintrag aufgrund geänderter Inhalte neu anlegen möchten oder zur Problembehebung. " +
                               "Wollen Sie diesen Unterricht wirklich löschen?",
                   MsgButtons.YesNo, MsgIcons.QuestionMark) == MsgResult.Yes
                )
                                    ||
                (
                   !viewEntry.DbEntry.KursbuchID.HasValue &&
                   Msg.Show("Unterricht löschen", "Unterricht löschen", "Wollen Sie den Unterricht '" + viewEntry.DbEntry.Thema + "' wirklich löschen?",
                   MsgButtons.YesNo, MsgIcons.SecurityShield) == MsgResult.Yes
                )
                )
            {

                // If a linked Leistung exists, it is deleted first, and a refused or failed
                // deletion ends the handler before the lesson or any attendance entry is touched.
                viewEntry.LoadLeistung();

                if (viewEntry.HasLinkedLeistung)
                {
                    var deleteLinkedResult = LeistungenManager.Instance.DeleteLinked(new Leistungen[] { viewEntry.LinkedLeistung.DbEntry });

                    if (!deleteLinkedResult.CanDelete || !deleteLinkedResult.SuccessfulDeleted)
                        return;
                }

                {

                    // Reload from db so the soft-delete flags are set on the current stored
                    // entity.
                    viewEntry.DbEntry =
                        (from x in this.db.EntryBase.OfType<Unterrichtsdurchführung>()
                         where x.ID == viewEntry.DbEntry.ID
                         select x).SingleOrDefaultSafe();



                    // Attendance cleanup applies only to registrations with an AuftragID. Retry
                    // runs the removal again, Abort refreshes the page and leaves the lesson
                    // undeleted, and Ignore goes on with the delete despite remaining entries.
                    if (ActiveRegistration.AuftragID != null)
                    {
                        MsgResult res;
                        do
                        {
                            // Removes every attendance entry from the lesson source that belongs
                            // to this lesson entry ID.
                            var anwRem =
                                Anwesenheiten.RemoveAnwesenheit(this.db, ActiveRegistration.ID, ActiveRegistration.AuftragID, (int)AwHerkunft.Unterrichte, viewEntry.DbEntry.ID, null, false);                            

                            // A dialog is needed either for an exception or for dates that could
                            // not be removed because they are frozen; any other result leaves the
                            // loop.
                            if (anwRem.Exception != null || anwRem.FrozenRemoveDates.Any())
                            {
                                // Abort is passed as the default result; title, details and icon
                                // are chosen by whether an exception occurred.
                                res =
                                    Msg.Show("Anwesenheiten",
                                        anwRem.Exception != null ? "Fehler beim Abgleich mit der Anwesenheitsliste." : "Es konnten nicht alle Anwesenheiten entfernt werden.",
                                        anwRem.Exception != null ? AnwesenheitenError.MsgExceptionDetails() : anwRem.MsgFrozenRemoveDetails(),
                                        MsgButtons.AbortRetryIgnore,
                                        anwRem.Exception != null ? MsgIcons.Error : MsgIcons.QuestionMark,
                                        MsgResult.Abort);

                                // Refreshing reloads the page so the pending entity state is
                                // discarded before returning.
                                if (res == MsgResult.Abort)
                                {
                                    RefreshData(null);
                                    return;
                                }

                                if (res == MsgResult.Ignore)
                                    break;
                            }
                            else
                                break;
                        } while (res == MsgResult.Retry);
                    }

                    // Soft delete: the record is flagged with the time and the current user's
                    // Acronym rather than removed.
                    var techdata = viewEntry.DbEntry.TechDaten;
                    techdata.Geloescht = true;
                    techdata.GeloeschtDatum = DateTime.Now;
                    techdata.GeloeschtUser = MainModule.ActUser.Acronym;

                    // Only after a successful save does the row leave the grid. On failure the
                    // Geloescht flag is reset, but GeloeschtDatum and GeloeschtUser keep their new
                    // values.
                    if (this.SavePage(false))
                    {
                        ViewModel.DurchgeführteUnterrichte.Remove(viewEntry);
                    }
                    else
                        viewEntry.DbEntry.TechDaten.Geloescht = false;
                }
            }
        }

        /// <summary>
        /// Same conditions as edit, so delete is available exactly when edit is.
        /// </summary>
        private void DUnterrichtDelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute =
                !IsLoading &&                     // Wenn nicht noch lädt
                IsLoaded &&                       // Wenn fertig geladen wurde
                !this.PageIsInEditMode &&         // wenn nicht im Edit Modus
                this.ViewModel != null &&                    // Wenn die ViwMOdel bereits gesetzt wurde
                this.ViewModel.SelectedDurchgeführterUnterricht != null &&     // Wenn ein Eintrag ausgewählt wurde
                this.ViewModel.IsDurchgeführteUnterrichteMode && // In jedem Fall der Durchgeführten Unterrichtseinträge Modus aktiv ist
                this.ActiveRegistration != null             // dann erst prüfen wir nach der aktiven Teilnahme
                ;
        }

        #endregion

        #region Geplanter Unterricht

        /// <summary>
        /// Einen geplante Unterricht anlegen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GUnterrichtAddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // VM SetGeplanteUnterrichteMode
            ViewModel.SetGeplanterUnterrichteMode();

            // Neuen Eintrag anlegen
            var newUnterrichtsplanung = new Unterrichtsplanung
            {
                TeilnahmeverlaufID = ActiveRegistration.ID,
                LehrkraftID = MainModule.ActUser.UserId,
                Zeitraum = new ZeitraumType
                {
                    Von = DateTime.Now.Date
                },
                 Mo = new UnterrichtszeitType { Zeitraum = new ZeitraumType() }, 
                 Di = new UnterrichtszeitType { Zeitraum = new ZeitraumType() }, 
                 Mi = new UnterrichtszeitType { Zeitraum = new ZeitraumType() }, 
                 Do = new UnterrichtszeitType { Zeitraum = new ZeitraumType() }, 
                 Fr = new UnterrichtszeitType { Zeitraum = new ZeitraumType() }, 
                 Sa = new UnterrichtszeitType { Zeitraum = new ZeitraumType() }, 
                 So = new UnterrichtszeitType { Zeitraum = new ZeitraumType() }, 
            };

            // The new planning starts today at midnight with no end, and each weekday Mo to So
            // gets an empty time slot so the editor has non-null objects to bind to.
            ViewModel.CurrentEditUnterricht =
                new TnGeplanterUnterrichtViewModel(ViewModel)
                {
                    DbEntry = newUnterrichtsplanung
                };

            // Edit Mode am aktuell ausgewählten Tab aktivieren
            ((ContentTabItem)this.MainTab.SelectedItem).EditContentCaption = "Neuer geplanter Unterricht";
            // The caption is always set, but Add mode switches on only when the page is fully
            // loaded.
            if (!IsLoading && IsLoaded)
                ((ContentTabItem)this.MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.Add;
        }

        /// <summary>
        /// Needs an active registration because the executed handler reads ActiveRegistration.ID,
        /// and no selection is required.
        /// </summary>
        private void GUnterrichtAddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute =
                !IsLoading &&                     // Wenn nicht noch lädt
                IsLoaded &&                       // Wenn fertig geladen wurde
                !this.PageIsInEditMode &&         // wenn nicht im Edit Modus
                this.ActiveRegistration != null   // Nur wenn eine aktive Teilnahme ausgewählt ist
                ;
        }

        /// <summary>
        /// Copies the selected planned lesson into a new unsaved entry after switching the
        /// ViewModel to planned mode.
        /// </summary>
        private void GUnterrichtDuplicateCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // VM SetGeplanteUnterrichteMode
            ViewModel.SetGeplanterUnterrichteMode();

            // Duplizierten Eintrag anlegen
            var duplUnterrichtsplanung =
                CloneUnterrichtsplanung(
                    ViewModel.SelectedGeplanterUnterricht.DbEntry);

            // The copy gets a fresh row view model, so the selected row stays unchanged.
            ViewModel.CurrentEditUnterricht =
                new TnGeplanterUnterrichtViewModel(ViewModel)
                {
                    DbEntry = duplUnterrichtsplanung
                };

            // Edit Mode am aktuell ausgewählten Tab aktivieren
            ((ContentTabItem)this.MainTab.SelectedItem).EditContentCaption = "Neuer geplanter Unterricht";
            if (!IsLoading && IsLoaded)
                ((ContentTabItem)this.MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.Add;
        }

        /// <summary>
        /// Like the conducted duplicate, this skips the loading checks, and it relies on
        /// short-circuiting to avoid a null ViewModel.
        /// </summary>
        private void GUnterrichtDuplicateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute =
                ViewModel != null &&                                    // Wenn die ViewModel bereits gesetzt wurde
                !this.PageIsInEditMode &&                               // wenn nicht im Edit Modus
                ViewModel.SelectedGeplanterUnterricht != null
                ;
        }

        /// <summary>
        /// Edits the selected planned lesson in place.
        /// </summary>
        private void GUnterrichtEditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Casts SelectedUnterricht, while CanExecute checked SelectedGeplanterUnterricht and
            // planned mode.
            var viewEntry = (TnGeplanterUnterrichtViewModel)ViewModel.SelectedUnterricht;
            // Nur zur Sicherheit, falls andere Eigenschaften von TnGeplanterUnterrichtViewModel als DbEntry im Datenraster genutzt werden
            viewEntry.DbEntry =
                (from x in this.db.EntryBase.OfType<Unterrichtsplanung>()
                 where x.ID == viewEntry.DbEntry.ID
                 select x).SingleOrDefaultSafe();

            // The reloaded row view model itself becomes the edit target, so edits go to the
            // grid's object.
            ViewModel.CurrentEditUnterricht = viewEntry;
            ((ContentTabItem)this.MainTab.SelectedItem).EditContentCaption = "Geplanten Unterricht bearbeiten";
            if (!IsLoading && IsLoaded)
                ((ContentTabItem)this.MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.Edit;
        }

        /// <summary>
        /// No ActiveRegistration check here, unlike planned add.
        /// </summary>
        private void GUnterrichtEditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute =
                !IsLoading &&                                               // Wenn nicht noch lädt
                IsLoaded &&                                                 // Wenn fertig geladen wurde
                !this.PageIsInEditMode &&                                   // wenn nicht im Edit Modus
                this.ViewModel != null &&                                   // Wenn die ViewMOdel bereits gesetzt wurde
                this.ViewModel.SelectedGeplanterUnterricht != null &&       // Wenn ein Eintrag ausgewählt wurde
                this.ViewModel.IsGeplanteUnterrichteMode                    // In jedem Fall der Geplanten Unterrichtseinträge Modus aktiv ist                
                ;
        }

        /// <summary>
        /// Soft-deletes the selected planned lesson after a Yes in the confirmation dialog.
        /// </summary>
        private void GUnterrichtDelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var viewEntry = (TnGeplanterUnterrichtViewModel)ViewModel.SelectedUnterricht;

            // Confirmation names the entry by its Bezeichnung.
            if (Msg.Show("Unterricht löschen", "Unterricht löschen",
                "Wollen Sie den Unterricht '" + viewEntry.DbEntry.Bezeichnung + "' wirklich löschen?",
                MsgButtons.YesNo, MsgIcons.SecurityShield) == MsgResult.Yes)
            {
                // Reload from db so the flags are set on the stored entity.
                viewEntry.DbEntry =
                        (from x in this.db.EntryBase.OfType<Unterrichtsplanung>()
                         where x.ID == viewEntry.DbEntry.ID
                         select x).SingleOrDefaultSafe();

                // Same soft delete as for conducted lessons, but there is no linked-data cleanup
                // and no flag reset if saving fails.
                var techdata = viewEntry.DbEntry.TechDaten;
                techdata.Geloescht = true;
                techdata.GeloeschtDatum = DateTime.Now;
                techdata.GeloeschtUser = MainModule.ActUser.Acronym;

                // On a failed save, the row stays in the grid while its entity keeps the Geloescht
                // flag.
                if (this.SavePage(false))
                {
                    ViewModel.GeplanteUnterrichte.Remove(viewEntry);
                    // ResetVorlagen is called on the first category, the one the conducted add
                    // handler falls back to when it needs a planned-lesson category.
                    ViewModel.Unterrichtskategorien.First().ResetVorlagen();
                }
            }
        }

        #endregion
    }
}
