/*
 * Copies documented lessons (Unterrichtsdurchführung) and planned lessons (Unterrichtsplanung)
 * from this page onto other participant documentations that the user picks in a selection dialog.
 * The CanExecute handlers enable the commands based on page state, the current mode and the grid
 * rows. Each Execute handler clones every selected entry once per target documentation and stages
 * the clones in the shared db context. It matches the source entry's goal assignments against the
 * target's items, calls SavePage, and only then links the clones, because the links need the
 * clones' saved IDs. For documented lessons, attached Leistungen can also be duplicated: their
 * groups are copied before the save, and the duplicates are remapped and stored by a second save.
 */
using DevExpress.Xpf.Grid;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.Controls.Zielzuordnung;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions;
using Priletra.life.Managers;
using Priletra.life.ViewModels.Entries;
using Priletra.life.ViewModels.TN.Entries;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Windows.Input;
using System.Windows.Threading;
using Unterrichtsvorbereitung = Priletra.life.data.EntityClasses.Unterrichtsplanung;

namespace Priletra.life
{
    public partial class TnUnterrichtePage : BasePage
    {
        /// <summary>
        /// Returns the same fixed title whatever Params holds.
        /// </summary>
        public static string getTitle(params Object[] Params) { return "Unterrichte"; }

        /// <summary>
        /// Enabled only in planned-lesson mode, with a selected planned lesson whose
        /// TeilnahmeverlaufID equals the active registration's ID, so rows belonging to other
        /// documentations cannot be deleted from here.
        /// </summary>
        private void GUnterrichtDelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !IsLoading &&
                           IsLoaded &&
                           !PageIsInEditMode &&
                           ViewModel != null &&
                           ViewModel.SelectedGeplanterUnterricht != null &&
                           ViewModel.IsGeplanteUnterrichteMode &&
                           ViewModel.SelectedGeplanterUnterricht.DbEntry != null &&
                           ActiveRegistration != null &&
                           ViewModel.SelectedGeplanterUnterricht.DbEntry.TeilnahmeverlaufID == ActiveRegistration.ID;
        }

        /// <summary>
        /// OfType keeps only documented-lesson rows, so at least one such row must be selected in
        /// documented-lesson mode.
        /// </summary>
        private void CopyEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !IsLoading &&
                           IsLoaded &&
                           !PageIsInEditMode &&
                           ViewModel != null &&
                           DurchgeführteUnterrichtGrid.SelectedItems.OfType<TnDurchgeführterUnterrichtViewModel>().Any() &&
                            ViewModel.IsDurchgeführteUnterrichteMode;
        }

        private void CopyEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            //get selected entries to copy.
            var EntriesToCopy = DurchgeführteUnterrichtGrid.SelectedItems.OfType<TnDurchgeführterUnterrichtViewModel>()
                .Select(x => x.DbEntry).ToList();

            //stop copying if selected entries is auto generated.
            if (EntriesToCopy.Any(x => x.KursbuchID.HasValue))
            {
                // A single entry with a KursbuchID aborts the whole copy before the dialog opens,
                // so nothing is cloned or staged.
                Msg.Show("Einträge kopieren", "Kopiervorgang abgebrochen",
                    "In Ihrer Auswahl befinden sich automatisch generierte Einträge, diese können nicht auf andere Dokumentationen kopiert werden.<br/><br/>Wiederholen Sie den Vorgang ohne Einträge, die ein Häkchen in der Spalte \"A\" enthalten.",
                    MsgButtons.OK, MsgIcons.Warning);
                return;
            }

            // The dialog is seeded with the active registration IDs and a one-element
            // Teilnahmestatus array holding the enum's default value; a null result skips the
            // whole copy.
            var TeilnehmerAnschriften =
                Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(
                    typeof(TeilnehmerPage), "Dokumentationen auswählen", 0,
                    TnData.GetActiveRegistrationIDs(), new Teilnahmestatus[1]);

            if (TeilnehmerAnschriften != null)
            {
                //data holder for zielzuordnungen and entries it assigned to.
                Dictionary<Unterrichtsdurchführung, IEnumerable<ItemModel>> EntriesWithZielzuordnungen =
                    new Dictionary<Unterrichtsdurchführung, IEnumerable<ItemModel>>();

                // This is a deferred query over the already materialised list, and Contains is
                // evaluated inside the database query below.
                IEnumerable<long> EntriesToCopyIds = EntriesToCopy.Select(x => x.ID);
                // Loads the non-deleted Leistungen whose source is a TnUnterricht entry and whose
                // QuelleID is one of the selected entry IDs. AsNoTracking keeps these rows out of
                // the context, because they serve only as templates for duplicates.
                var LstgEntries = db.Leistungen.AsNoTracking().Where(x => x.Quelle.HasValue
                                                                          && x.QuelleID.HasValue
                                                                          && x.Quelle.Value == (int)LeistungserfassungQuellen.TnUnterricht
                                                                          && EntriesToCopyIds.Contains((long)x.QuelleID.Value)
                                                                          && x.TechDaten.Geloescht == false).ToArray();

                bool TransferLstg = false;

                // The user is asked only when at least one matching Leistung exists; Yes is the
                // default button, and only Yes sets TransferLstg.
                if (LstgEntries.Any())
                {
                    TransferLstg = Msg.Show("Kopiervorgang",
                        "Leistung übernehmen",
                        "Mindestens einer der ausgewählten Einträge hat eine zugeordnete Leistung. Sollen diese Leistungen ebenfalls übernommen werden?", MsgButtons.YesNo, MsgIcons.Question,
                        MsgResult.Yes) == MsgResult.Yes;
                }

                // Pairs each clone with its duplicated Leistung, so QuelleID can be filled in
                // after the save has given the clone its ID.
                List<Tuple<Unterrichtsdurchführung, Leistungen>> LstgCopy = new List<Tuple<Unterrichtsdurchführung, Leistungen>>();

                // Lazily yields the target documentation IDs, skipping addresses without TvID; it
                // is first enumerated by CopyLeistungenGroups.
                IEnumerable<int> NewTnvIds = TeilnehmerAnschriften
                    .Where(x => x.TvID.HasValue)
                    .Select(x => x.TvID.Value);
                
                // Stays null unless TransferLstg is true; it is only read for duplicates, and
                // those exist only when TransferLstg is true.
                List<Priletra.life.Managers.LeistungGroupIdTranslation> CopyLstgGroupsResult = null;
                
                //checking every selected Doku that will receive an entry copy.
                foreach (var Tna in TeilnehmerAnschriften)
                {
                    // Addresses without a TvID receive no copies.
                    if (Tna.TvID.HasValue)
                    {
                        //pre-load zielzuordnungen we have on that doku.
                        var TvZuordnungen = ItemModel.LoadItems(Tna.TvID.Value);

                        // Every selected entry is cloned for every target, so 2 entries and 3
                        // documentations give 6 clones.
                        foreach (var entry in EntriesToCopy)
                        {
                            //clone the entry
                            Unterrichtsdurchführung newEntryClone = CloneUnterrichtsdurchführung(entry, Tna.TvID.Value);

                            //find zielzuordnungen from source entry.
                            var _parents = ParentItemModel.LoadEntryParents(entry.TeilnahmeverlaufID, entry.ID, Raldero.Enums.EntryType.Unterricht)
                                .Where(x => x != null)
                                .Select(x => TvZuordnungen.FirstOrDefault(z =>
                                    z != null &&
                                    z.EntryType == x.ParentEntryType &&
                                    (z.Bezeichnung ?? string.Empty).Trim().ToLower() == (x.Bezeichnung ?? string.Empty).Trim().ToLower() &&
                                    (x.Details ?? string.Empty).Trim().ToLower() == (z.Details ?? string.Empty).Trim().ToLower()))
                                .Where(x => x != null).ToArray();

                            // _parents holds the target's own items that match a source parent by
                            // entry type and by name and details, compared trimmed and lower-cased
                            // with null treated as empty; source parents without a match on the
                            // target are dropped and never linked.
                            if (_parents.Any())
                            {
                                // Only clones with at least one matching goal item are recorded
                                // for linking after the save.
                                EntriesWithZielzuordnungen.Add(newEntryClone, _parents);
                            }
                            
                            //Add Entry to database.
                            lock (db)
                            {
                                // The clone is only staged here; it is persisted by SavePage
                                // below.
                                db.EntryBase.AddObject(newEntryClone);
                            }

                            if (TransferLstg)
                            {
                                // SingleOrDefault throws if two loaded Leistungen share this
                                // entry's ID as QuelleID, which ends the handler with the clones
                                // staged but unsaved.
                                Leistungen lstg = LstgEntries.SingleOrDefault(x => x.QuelleID.Value == entry.ID);

                                if (lstg != null)
                                {
                                    // The duplicate is moved to the target documentation. Its
                                    // QuelleID is set only after the save, and GruppeId still
                                    // holds the source group until it is remapped.
                                    var newLstg = LeistungenManager.Instance.Duplicate(lstg);
                                    newLstg.TeilnahmeverlaufID = Tna.TvID.Value;
                                    newLstg.Quelle = (int)LeistungserfassungQuellen.TnUnterricht;

                                    newLstg.GruppeId = lstg.GruppeId;
                                    LstgCopy.Add(new Tuple<Unterrichtsdurchführung, Leistungen>(newEntryClone, newLstg));
                                }
                            }
                        }
                    }
                }
                
                //handle lstg group
                if (TransferLstg)
                {
                    // Copies every group referenced by the loaded Leistungen, from the active
                    // registrations to each target documentation, within the same context; the
                    // result maps each target TnvId and source group ID to a target group ID.
                    IEnumerable<int> TnvIds = NewTnvIds;
                    IEnumerable<int> GroupIds = LstgEntries
                        .Where(x => x.GruppeId.HasValue)
                        .Select(x => x.GruppeId.Value);
                    CopyLstgGroupsResult = LeistungenManager.Instance.CopyLeistungenGroups(ActiveRegistrationIDs, TnvIds, GroupIds, db);
                }
                
                //now save whole page so we initially create the teilnahmen for entry.
                if (SavePage())
                {
                    //add back zielzuordnungen to new copied entries
                    foreach (var newEntryClone in EntriesWithZielzuordnungen)
                    {
                        // Each link uses the clone's ID as read after SavePage has run.
                        foreach (var parent in newEntryClone.Value)
                        {
                            //we need to link using static link. since we are adding the entryhere.
                            EntryLinkModel.AddLink(0,  newEntryClone.Key.ID, parent);
                        }
                    }

                    // Runs only when Leistungen were duplicated, which requires the user to have
                    // answered Yes.
                    if (LstgCopy.Any())
                    {
                        foreach (var item in LstgCopy)
                        {
                            Leistungen Leistung = item.Item2;
                            // The clone's saved ID becomes the duplicate's source reference.
                            Leistung.QuelleID = (int)item.Item1.ID;

                            if (Leistung.GruppeId.HasValue)
                            {
                                // Single requires exactly one translation for this target
                                // documentation and source group, and throws otherwise.
                                var group = CopyLstgGroupsResult.Single(x => x.TnvId == Leistung.TeilnahmeverlaufID.Value && x.SourceGroupId == Leistung.GruppeId.Value);
                                Leistung.GruppeId = group.TargetGroupId;
                            }

                            // The duplicates are added only after the first save, so their
                            // QuelleID and GruppeId are already final; SaveData then persists
                            // them.
                            db.Leistungen.AddObject(item.Item2);
                        }

                        //re-save it so the Lgst added.
                        db.SaveData();
                    }

                    // Shown only when SavePage succeeded; a failed save ends the handler without
                    // links, Leistungen or a message.
                    Msg.Show("Einträge kopieren", "Kopiervorgang erfolgreich", "\r\n                             Die ausgwählten Einträge wurden erfolgreich auf die ausgewählten Dokumentationen übertragen.");
                }
            }
        }
        
        /// <summary>
        /// Create a copy of <see cref="Unterrichtsdurchführung"/>
        /// </summary>
        private Unterrichtsdurchführung CloneUnterrichtsdurchführung(Unterrichtsdurchführung Entry, int? TnvID = null)
        {
            // True whenever any TnvID is passed, including the active registration's own ID.
            bool IsNewUe = TnvID.HasValue;
            
            Unterrichtsdurchführung Dup = new Unterrichtsdurchführung
            {
                ID = Entry.ID > 0 ? -Entry.ID : Entry.ID, //generate negative id before we save it, so that a new real ID is generated; the TeilnahmeverlaufID is what distinguishes the different dokus.
                TeilnahmeverlaufID = TnvID.HasValue ? TnvID.Value : Entry.TeilnahmeverlaufID,
                Bemerkung = Entry.Bemerkung,
                Handlungsbedarf = Entry.Handlungsbedarf,
                LehrkraftID = Entry.LehrkraftID,
                LehrkraftQL5 = Entry.LehrkraftQL5,
                Lerninhalte = Entry.Lerninhalte,
                Thema = Entry.Thema,
                UnterrichteInhaltID = Entry.UnterrichteInhaltID,
                UnterrichtID = Entry.UnterrichtID,
                Methoden = Entry.Methoden
            };

            // Deep-copying gives the clone its own time objects, so it shares no UE or Zeitraum
            // instances with the source; a null source Zeitraum yields a range with both ends
            // null.
            if (IsNewUe && Entry.UE != null)
            {
                //do a deep copy of entry ue when its for other doku
                Dup.UE = new UnterrichtszeitType
                {
                    IstBerechnet = Entry.UE.IstBerechnet,
                    UE = Entry.UE.UE,
                    UeBasis = Entry.UE.UeBasis,
                    Zeitraum = new ZeitraumType
                    {
                        Bis = Entry.UE.Zeitraum?.Bis,
                        Von = Entry.UE.Zeitraum?.Von
                    }
                };
            }
            else
            {
                //or else just autcalculated 1 hours.
                DateTime date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.AddHours(-1).Hour, 0, 0);

                // The UE factor comes from the target documentation when it differs from the
                // active registration, and from ActiveUEMin otherwise. The start is today at the
                // previous full hour: at 14:35 with a factor of 45, the range is 13:00 to 13:45.
                // At 00:20, AddHours(-1).Hour is 23, so the start is 23:00 of the same day.
                int activeUe = TnvID.HasValue && TnvID != ActiveRegistration.ID ? MerkmaleManager.GetUeFaktorTnv(TnvID.Value) : ActiveUEMin;
                Dup.UE = new UnterrichtszeitType
                {
                    UE = 1,
                    UeBasis = activeUe,
                    IstBerechnet = true,
                    Zeitraum = new ZeitraumType
                    {
                        Bis = date.AddMinutes(activeUe),
                        Von = date
                    }
                };
            }

            //Next copy all zielzuordnungen.
            foreach (EntryBaseCategoryLinks Category in Entry.Categories)
            {
                // Only CategoryID is carried over, into new link objects, so the source entry's
                // links stay untouched.
                Dup.Categories.Add(new EntryBaseCategoryLinks { CategoryID = Category.CategoryID });
            }

            return Dup;
        }

        /// <summary>
        /// Enabled by the grid's filtered rows, not by the selection; with nothing selected, the
        /// dialog still opens and SavePage still runs, but nothing is cloned.
        /// </summary>
        private void CopyGeplantEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !IsLoading &&
                           IsLoaded &&
                           !PageIsInEditMode &&
                           ViewModel != null &&
                           ViewModel.IsGeplanteUnterrichteMode &&
                           GeplanteUnterrichtGrid != null &&
                           GeplanteUnterrichtGrid.GetFilteredRows<TnGeplanterUnterrichtViewModel>().Count() > 0;
        }

        /// <summary>
        /// Clones a planned lesson with the same negative-ID scheme and target switch as the
        /// documented-lesson clone, copying the weekday flags and location instead of lesson units.
        /// </summary>
        private Unterrichtsvorbereitung CloneUnterrichtsplanung(Unterrichtsvorbereitung Entry, int? TnvID = null)
        {
            bool IsNewUe = TnvID.HasValue;

            Unterrichtsvorbereitung Dup = new Unterrichtsvorbereitung
            {
                ID = Entry.ID > 0 ? -Entry.ID : Entry.ID, //generate negative id before we save it, so that a new real ID is generated; the TeilnahmeverlaufID is what distinguishes the different dokus.
                TeilnahmeverlaufID = TnvID.HasValue ? TnvID.Value : Entry.TeilnahmeverlaufID,
                Bezeichnung = Entry.Bezeichnung,
                Bemerkung = Entry.Bemerkung,
                Handlungsbedarf = Entry.Handlungsbedarf,
                LehrkraftID = Entry.LehrkraftID,
                LehrkraftQL5 = Entry.LehrkraftQL5,
                Mo = Entry.Mo,
                Di = Entry.Di,
                Mi = Entry.Mi,
                Do = Entry.Do,
                Fr = Entry.Fr,
                Sa = Entry.Sa,
                So = Entry.So,
                StandortID = Entry.StandortID
            };

            // With a target documentation, the source range is deep-copied; otherwise the clone
            // starts today with no end date.
            if (IsNewUe && Entry.Zeitraum != null)
            {
                //do a deep copy of entry ue when its for other doku
                Dup.Zeitraum = new ZeitraumType
                {
                    Bis = Entry.Zeitraum?.Bis,
                    Von = Entry.Zeitraum?.Von
                };
            }
            else
            {
                //or else just set to current date
                Dup.Zeitraum = new ZeitraumType { Von = DateTime.Now.Date };
            }

            //Next copy all zielzuordnungen.
            foreach (EntryBaseCategoryLinks Category in Entry.Categories)
            {
                // Only CategoryID is copied into new link objects.
                Dup.Categories.Add(new EntryBaseCategoryLinks { CategoryID = Category.CategoryID });
            }

            return Dup;
        }

        private void CopyGeplantEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            //get selected entries to copy.
            var EntriesToCopy = GeplanteUnterrichtGrid.SelectedItems.OfType<TnGeplanterUnterrichtViewModel>()
                .Select(x => x.DbEntry).ToArray();

            // The dialog works as in the documented-lesson copy; a null result skips everything.
            var TeilnehmerAnschriften =
                Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(
                    typeof(TeilnehmerPage), "Dokumentationen auswählen", 0,
                    TnData.GetActiveRegistrationIDs(), new Teilnahmestatus[1]);

            if (TeilnehmerAnschriften != null)
            {
                //data holder for zielzuordnungen and entries it assigned to.
                Dictionary<Unterrichtsvorbereitung, IEnumerable<ItemModel>> EntriesWithZielzuordnungen =
                    new Dictionary<Unterrichtsvorbereitung, IEnumerable<ItemModel>>();

                //checking every selected Doku that will receive an entry copy.
                foreach (var Tna in TeilnehmerAnschriften)
                {
                    // Addresses without a TvID are skipped.
                    if (Tna.TvID.HasValue)
                    {
                        //pre-load zielzuordnungen we have on that doku.
                        var TvZuordnungen = ItemModel.LoadItems(Tna.TvID.Value);

                        // Each selected entry is cloned once per target documentation.
                        foreach (var entry in EntriesToCopy)
                        {
                            //clone the entry
                            Unterrichtsvorbereitung newEntryClone = CloneUnterrichtsplanung(entry, Tna.TvID.Value);

                            //find zielzuordnungen from source entry.
                            var _parents = ParentItemModel.LoadEntryParents(entry.TeilnahmeverlaufID, entry.ID, Raldero.Enums.EntryType.Geplanter_Unterricht)
                                .Select(x => TvZuordnungen.FirstOrDefault(z =>
                                    z.EntryType == x.ParentEntryType &&
                                    (z.Bezeichnung ?? string.Empty).Trim().ToLower() == (x.Bezeichnung ?? string.Empty).Trim().ToLower() &&
                                    (x.Details == null || (x.Details.Trim().ToLower() == (z.Details ?? string.Empty).Trim().ToLower()))))
                                .Where(x => x != null).ToArray();

                            // Here a source parent with null Details matches a target item with
                            // any details, unlike the documented-lesson path; unmatched parents
                            // are dropped.
                            if (_parents.Any())
                            {
                                EntriesWithZielzuordnungen.Add(newEntryClone, _parents);
                            }

                            //Add Entry to database.
                            lock (db)
                            {
                                // The clone is staged under a lock on db and persisted by SavePage
                                // below.
                                db.EntryBase.AddObject(newEntryClone);
                            }
                        }
                    }
                }

                //Save page so we initially create the teilnahmen for entry.
                if (SavePage())
                {
                    //add back zielzuordnungen to new copied entries
                    foreach (var newEntryClone in EntriesWithZielzuordnungen)
                    {
                        foreach (var parent in newEntryClone.Value)
                        {
                            //we need to link using static link. since we are adding the entryhere.
                            EntryLinkModel.AddLink(0, newEntryClone.Key.ID, parent);
                        }
                    }

                    // Shown only after a successful save.
                    Msg.Show("Einträge kopieren", "Kopiervorgang erfolgreich", "Die ausgewählten Einträge wurden erfolgreich auf die ausgewählten Dokumentationen übertragen.");
                }
            }
        }
    }
}
