/*
 * Loads the working-time rules of one owner (a Mandant, an Auftrag or a Teilnahmeverlauf, chosen
 * by ContentMode and OwnerId) into a sorted observable list, and lets the user add, edit, view,
 * delete and toggle them. Every command first goes through CheckPermissionCallback, then opens the
 * rule in the "ArbeitszeitEditDialog" service and validates it with
 * CheckFinalizationPrerequisites. Each accepted change is saved at once by SaveData, which reloads
 * through InitializeData when SaveDataAsync reports success. DeletedArbeitszeiten carries removed
 * stored rules into the save loop and is cleared on each reload. After every load, Validate marks
 * overlapping validity periods and gaps between them for the view.
 */
using Raldero.Components.ChangeTracking;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Persistence.Model;
using Raldero.Infrastructure.Collections;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Strings = Priletra.life.Resources.Strings;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;

namespace Priletra.life.Content.ViewModels.Components
{
    public class ArbeitszeitenEditViewModel : ViewModelBase
    {
        /// <summary>
        /// Receives an action for write access, an action for the read-only case and a flag. Only
        /// the Edit command passes a second action and true. Add, Delete and AzÜbernahme pass null
        /// and false.
        /// </summary>
        private readonly Action<Action, Action, bool> CheckPermissionCallback;
        internal ArbeitszeitenViewModel Parent;

        /// <summary>
        /// ReadEntryByDialog compares the dialog result against this exact instance, and
        /// EditEntryByDialog casts its Id to MessageResult. Both static commands are therefore
        /// shared by every dialog this class opens.
        /// </summary>
        private static readonly UICommand OkDialogCommand = new UICommand
        {
            Id = MessageResult.OK,
            Caption = Strings.ButtonTextSaveAndClose,
            IsCancel = false,
            IsDefault = true
        };

        /// <summary>
        /// When the dialog returns this command, EditEntryByDialog restores the entry's original
        /// values. ReadEntryByDialog restores them after any button.
        /// </summary>
        private static readonly UICommand CancelDialogCommand = new UICommand
        {
            Id = MessageResult.Cancel,
            Caption = Strings.ButtonTextCancelAndDiscard,
            IsCancel = true,
            IsDefault = false
        };

        /// <summary>
        ///     Liste der gelöschten Arbeitszeitenregelungen.
        /// </summary>
        public List<ArbeitszeitViewModel> DeletedArbeitszeiten { get; } = [];

        /// <summary>
        /// ownerType and ownerId decide which foreign key EnsureOwnerId sets and which rows
        /// GetArbeitszeitenQuery loads. The commands are created before InitializeData starts an
        /// async load that is not awaited, so Arbeitszeiten may still be unset when the constructor
        /// returns.
        /// </summary>
        public ArbeitszeitenEditViewModel(ArbeitszeitenOwnerType ownerType, int ownerId, Action<Action, Action, bool> checkPermissionCallback)
        {
            ContentMode = ownerType;
            OwnerId = ownerId;

            CheckPermissionCallback = checkPermissionCallback;

            AddCommand = new RelayCommand<ArbeitszeitViewModel>(AddCommandExecuted);
            EditCommand = new RelayCommand<ArbeitszeitViewModel>(EditCommandExecuted, EditCommandCanExecute);
            DeleteCommand = new RelayCommand<ArbeitszeitViewModel>(DeleteCommandExecuted, DeleteCommandCanExecute);
            // This command has no CanExecute, so it can toggle any rule, including one marked
            // HatRegelarbeitszeit.
            AzÜbernahmeCommand = new RelayCommand<ArbeitszeitViewModel>(AzÜbernahmeCommandExecuted);

            InitializeData();
        }

        /// <summary>
        /// With change tracking off, edits reach the database only through the explicit SaveData
        /// calls in this class.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// When true, CheckFinalizationPrerequisites rejects any rule with more than seven weekday
        /// entries.
        /// </summary>
        public bool IsAGH { get => GetValue<bool>(); set => SetValue(value); }

        /// <summary>
        ///     Aktuell gültige Regelung
        /// </summary>
        public ArbeitszeitViewModel GültigeRegelung { get => GetValue<ArbeitszeitViewModel>(); set => SetValue(value); }

        /// <summary>
        /// PopulateArbeitszeiten replaces this with a new collection on every reload. Code that
        /// keeps a reference to the old instance will not see later rules.
        /// </summary>
        public AdvancedObservableCollection<ArbeitszeitViewModel> Arbeitszeiten { get => GetValue<AdvancedObservableCollection<ArbeitszeitViewModel>>(); set => SetValue(value); }

        public ArbeitszeitenOwnerType ContentMode { get => GetValue<ArbeitszeitenOwnerType>(); set => SetValue(value); }
        public int OwnerId { get => GetValue<int>(); set => SetValue(value); }

        /// <summary>
        /// Validate always sets a text, even when nothing is wrong. GültigkeitenErrorVisibility
        /// alone decides whether the text is shown.
        /// </summary>
        public string GültigkeitenErrorText { get => GetValue<string>(); set => SetValue(value); }

        public Visibility GültigkeitenErrorVisibility { get => GetValue<Visibility>(); set => SetValue(value); }

        /// <summary>
        ///     Befehl zum Hinzufügen/Anlegen eines Arbeitszeiten-Eintrags.
        /// </summary>
        public RelayCommand<ArbeitszeitViewModel> AddCommand { get => GetValue<RelayCommand<ArbeitszeitViewModel>>(); set => SetValue(value); }

        /// <summary>
        ///     Befehl zum Bearbeiten eines Arbeitszeiten-Eintrags.
        /// </summary>
        public RelayCommand<ArbeitszeitViewModel> EditCommand { get => GetValue<RelayCommand<ArbeitszeitViewModel>>(); set => SetValue(value); }

        /// <summary>
        ///     Befehl zum Entfernen eines Arbeitszeiten-Eintrags.
        /// </summary>
        public RelayCommand<ArbeitszeitViewModel> DeleteCommand { get => GetValue<RelayCommand<ArbeitszeitViewModel>>(); set => SetValue(value); }

        public RelayCommand<ArbeitszeitViewModel> AzÜbernahmeCommand { get => GetValue<RelayCommand<ArbeitszeitViewModel>>(); set => SetValue(value); }

        /// <summary>
        /// Adding has no read-only fallback, so the callback gets null as its second action.
        /// </summary>
        private void AddCommandExecuted(ArbeitszeitViewModel item) => CheckPermissionCallback(() => PrepareAddArbeitszeit(item), null, false);

        private void PrepareAddArbeitszeit(ArbeitszeitViewModel item)
        {
            // A rule marked HatRegelarbeitszeit is converted into a normal rule and saved through
            // EditArbeitszeit, which does not append it to Arbeitszeiten.
            if (item is not null && item.HatRegelarbeitszeit)
            {
                // Die von den Komponenten übernommenen Arbeitszeiten erhalten per Design keine Beschreibung.
                // Im Hinzufügen-Modus wird beim Sicher die Eigenschaft "HatRegelarbeitszeit" auf false gesetzt, aber die Beschreibung
                // bleibt bestehen. Beim anschließenden Bearbeiten-Modus führt die Prüfung der Langen Regelung auf Maximal zwei Regelungen
                // zu einer Fehlermeldung, weil die geänderte Regelung als Lange Regelung angesehen wird. Deshalb wird an dieser Stelle der
                // Regelungstyp ebenfalls geändert.
                item.HatRegelarbeitszeit = false;
                EnsureOwnerId(item);
                EditEntryByDialog(item, "Arbeitszeitregelung erstellen", EditArbeitszeit);
                return;
            }

            // Any other argument, null included, is ignored. The dialog edits a fresh rule that
            // AddArbeitszeit appends only after the user confirms and validation passes, so a
            // cancelled new rule never enters the list.
            item = CreateNewArbeitszeitViewModel();
            EditEntryByDialog(item, "Arbeitszeitregelung erstellen", AddArbeitszeit);
        }

        /// <summary>
        /// Builds an unsaved regular rule without HatRegelarbeitszeit, so Edit and Delete stay
        /// enabled for it. SaveDataAsync treats rules whose Id is 0 as new and inserts their
        /// OriginalItem.
        /// </summary>
        private ArbeitszeitViewModel CreateNewArbeitszeitViewModel()
        {
            var neueArbeitszeit = new Arbeitszeiten { IstRegelmäßigeArbeitszeit = true, HatRegelarbeitszeit = false };

            var azItem = new ArbeitszeitViewModel(this, neueArbeitszeit);

            EnsureOwnerId(azItem);

            return azItem;
        }

        /// <summary>
        /// Only the foreign key matching ContentMode is set; the other two keys stay as they are.
        /// For example, with ContentMode Auftrag and OwnerId 42, only AuftragId becomes 42. Any
        /// other mode throws NotImplementedException.
        /// </summary>
        private void EnsureOwnerId(ArbeitszeitViewModel azItem)
        {
            switch (ContentMode)
            {
                case ArbeitszeitenOwnerType.Mandant:
                    azItem.FirmaID = OwnerId;
                    break;
                case ArbeitszeitenOwnerType.Auftrag:
                    azItem.AuftragId = OwnerId;
                    break;
                case ArbeitszeitenOwnerType.Teilnahmeverlauf:
                    azItem.TeilnahmeverlaufId = OwnerId;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The read action lets the permission callback fall back to a dialog that shows the rule
        /// but does not save it.
        /// </summary>
        private void EditCommandExecuted(ArbeitszeitViewModel item) => CheckPermissionCallback(
            () => PrepareEditArbeitszeit(item),
            () => PrepareEditReadArbeitszeit(item),
            true);

        /// <summary>
        /// The null-conditional comparison also disables the command for a null parameter, because
        /// null == false is false. Rules marked HatRegelarbeitszeit cannot be edited here.
        /// </summary>
        private bool EditCommandCanExecute(ArbeitszeitViewModel item) => item?.HatRegelarbeitszeit == false;

        private void PrepareEditArbeitszeit(ArbeitszeitViewModel item) => EditEntryByDialog(item, "Arbeitszeitregelung bearbeiten", EditArbeitszeit);

        private void PrepareEditReadArbeitszeit(ArbeitszeitViewModel item) => ReadEntryByDialog(item, "Arbeitszeitregelung einsehen");

        private void DeleteCommandExecuted(ArbeitszeitViewModel item) => CheckPermissionCallback(() => StartDeleteArbeitszeit(item), null, false);

        /// <summary>
        /// Uses the same rule as EditCommandCanExecute, so a rule marked HatRegelarbeitszeit cannot
        /// be deleted from the list.
        /// </summary>
        private bool DeleteCommandCanExecute(ArbeitszeitViewModel item) => item?.HatRegelarbeitszeit == false;

        private void StartDeleteArbeitszeit(ArbeitszeitViewModel item)
        {
            // Any result other than Yes, including closing the box, aborts without changes.
            if (Msg.Show("Arbeitszeitregelung löschen", "Arbeitszeitregelung löschen",
                    "Möchten Sie Arbeitszeitregelung wirklich löschen?",
                    MsgButtons.YesNo, MsgIcons.Question) != MsgResult.Yes)
            {
                return;
            }

            DeleteArbeitszeit(item);
        }

        private void DeleteArbeitszeit(ArbeitszeitViewModel item)
        {
            // Marking the last rule as HatRegelarbeitszeit instead of removing it keeps the list
            // from becoming empty. The mark also disables Edit and Delete for that rule.
            if (Arbeitszeiten.Count == 1)
            {
                // Die letzte AZ-Regelung wird nicht gelöscht. Stattdessen wird es als lange Regelung übernommen.
                item.HatRegelarbeitszeit = true;
                EnsureOwnerId(item);
                SaveData();
                return;
            }

            // An unsaved rule (Id 0) has no row to delete, so it is only dropped from the list
            // below.
            if (item.Id != 0)
            {
                // Nur gespeicherte Arbeitszeiten in die Liste packen
                item.TechDaten.DeletedNow();
                // The save loop walks this list after Arbeitszeiten, so the entry is still marked
                // deleted in the database once it has left Arbeitszeiten.
                DeletedArbeitszeiten.Add(item);
            }

            // After a successful save, InitializeData clears DeletedArbeitszeiten and reloads, so
            // the marked row is then excluded by GetArbeitszeitenQuery.
            Arbeitszeiten.Remove(item);
            SaveData();
        }

        /// <summary>
        /// Toggling goes through the same permission check as Add and Delete.
        /// </summary>
        private void AzÜbernahmeCommandExecuted(ArbeitszeitViewModel item) => CheckPermissionCallback(() => StartAzÜbernahme(item), null, false);

        /// <summary>
        ///     Initialisiert die Daten
        /// </summary>
        public async void InitializeData()
        {
            // Cleared before loading, so deletions already written by a previous save are not
            // processed again.
            DeletedArbeitszeiten.Clear();

            // PopulateArbeitszeiten must replace Arbeitszeiten before Validate runs, because
            // Validate reads that collection.
            PopulateArbeitszeiten(await LoadDataAsync());

            Validate();
        }

        /// <summary>
        ///     Lädt die Datenbankentity von Arbeitszeiten.
        /// </summary>
        private async Task<Arbeitszeiten[]> LoadDataAsync()
        {
            // Each load uses its own context, which is disposed when the method ends.
            await using QlDataContext db = ConnectionManager.NewDataContext();

            // The ids are materialised first so the next queries can filter with Contains on a
            // plain array. The query already excludes rows marked deleted.
            var arbeitszeitenIds = (from a in GetArbeitszeitenQuery(db) select a.ID).ToArray();
            var arbeitszeiten = await db.Arbeitszeiten.Where(a => arbeitszeitenIds.Contains(a.ID)).ToArrayAsync();

            var tageIds = (from t in db.ArbeitszeitenTage where arbeitszeitenIds.Contains(t.ArbeitszeitID) select t.ID).ToArray();
            // The weekday rows are loaded into the same context as their rules and are not
            // returned. They are tracked next to the rules, which is how they reach the rules'
            // Tage.
            await db.ArbeitszeitenTage.Where(t => tageIds.Contains(t.ID)).LoadAsync();

            return arbeitszeiten;
        }

        private void PopulateArbeitszeiten(Arbeitszeiten[] arbeitszeiten)
        {
            // With no stored rule, the list gets one unsaved placeholder marked
            // HatRegelarbeitszeit, so Arbeitszeiten is never empty after a load.
            if (!arbeitszeiten.Any())
            {
                // Es existiert bisher keine Arbeitszeitregelung
                arbeitszeiten = new[] { new Arbeitszeiten { HatRegelarbeitszeit = true, IstRegelmäßigeArbeitszeit = true } };
            }

            // Sucht die Arbeitszeitregelung heraus, die für einen spezifischen Zeitpunkt Gültigkeit besitzt
            List<Arbeitszeiten> gültigeRegelungen = arbeitszeiten.Where(r => DateTime.Now.Date >= (r.Gültigkeitszeitraum.Von.HasValue ? r.Gültigkeitszeitraum.Von.Value : DateTime.MinValue) &&
                                                                               DateTime.Now.Date <= (r.Gültigkeitszeitraum.Bis.HasValue ? r.Gültigkeitszeitraum.Bis.Value : DateTime.MaxValue)).ToList();

            // A missing Von or Bis counts as an open end (DateTime.MinValue or DateTime.MaxValue).
            // A rule is marked current only when exactly one rule covers today. Example: a rule
            // that ended yesterday plus an open-ended rule from today gives one match, and that
            // rule is marked. Two rules both covering today give no marked rule.
            Arbeitszeiten gültigeRegelung = gültigeRegelungen.Count == 1 ? gültigeRegelungen.First() : null;

            // The third argument is true only for the single current rule found above.
            var az = arbeitszeiten.Select(x => new ArbeitszeitViewModel(this, x, x == gültigeRegelung));

            // The sort function orders by Von descending, so the latest rule comes first.
            // EditArbeitszeit reapplies it through ApplySort after dates change.
            Arbeitszeiten = new AdvancedObservableCollection<ArbeitszeitViewModel>(l => l.OrderByDescending(x => x.Gültigkeitszeitraum.Von), az);
        }

        /// <summary>
        /// Reloads only when SaveDataAsync returns true, that is when its final SaveChanges call
        /// reports written rows. Otherwise the displayed list and DeletedArbeitszeiten stay as they
        /// are.
        /// </summary>
        private async void SaveData()
        {
            if (await SaveDataAsync()) InitializeData();
        }

        private async Task<bool> SaveDataAsync()
        {
            // Reloads the stored rules and weekday rows, just as LoadDataAsync does, so this
            // context tracks the entities it is about to update.
            using var db = ConnectionManager.NewDataContext();

            var arbeitszeitenIds = (from a in GetArbeitszeitenQuery(db) select a.ID).ToArray();
            var arbeitszeiten = await db.Arbeitszeiten.Where(a => arbeitszeitenIds.Contains(a.ID)).ToArrayAsync();

            var tageIds = (from t in db.ArbeitszeitenTage where arbeitszeitenIds.Contains(t.ArbeitszeitID) select t.ID).ToArray();
            await db.ArbeitszeitenTage.Where(t => tageIds.Contains(t.ID)).LoadAsync();

            // A listed rule whose Id is not among the loaded ids makes the indexer throw
            // KeyNotFoundException. A lookup with an unknown key returns an empty sequence
            // instead.
            var arbeitszeitenByIds = arbeitszeiten.ToDictionary(k => k.ID);
            var tageByIds = await Task.Run(() => db.ArbeitszeitenTage.Where(t => tageIds.Contains(t.ID))
                .ToLookup(k => k.ArbeitszeitID));

            // The three branches differ only in the owner entity they attach new rules to. A
            // change to the save logic has to be made in all three.
            if (ContentMode == ArbeitszeitenOwnerType.Mandant)
            {
                // The owner is loaded so that new rules can be linked through its Arbeitszeiten
                // collection.
                var firma = await db.FirmenBase.SingleOrDefaultAsync(x => x.ID == OwnerId);
                // Becomes true at the first processed rule with HatRegelarbeitszeit.
                // DeleteArbeitszeitenTage removes rows only while it is true, so the result
                // depends on order: Arbeitszeiten comes first, then DeletedArbeitszeiten. Example:
                // for [A normal, B HatRegelarbeitszeit, C normal], A's rows stay and C's are
                // passed with true.
                var hatRegelung = false;

                // Löscht zuerst die alleinige Arbeitszeitregelung
                foreach (var arbeitszeit in Arbeitszeiten.Concat(DeletedArbeitszeiten).ToArray())
                {
                    // Delete Arbeitszeit Regelung
                    if (arbeitszeit.TechDaten.Geloescht == true)
                    {
                        // The stored entity is marked deleted through its TechDaten. That change
                        // is written by the next SaveChangesAsync in the loop or by the final
                        // SaveChanges. The continue skips linking and weekday handling for this
                        // rule.
                        var arbeitszeitModel = arbeitszeitenByIds[arbeitszeit.Id];
                        DeleteArbeitszeitenTage(arbeitszeitModel, tageByIds[arbeitszeit.Id], hatRegelung);
                        arbeitszeitModel.TechDaten.DeletedNow();

                        continue;
                    }

                    if (arbeitszeit.HatRegelarbeitszeit) hatRegelung = true;

                    // Save or create Arbeitszeit and it's days
                    ArbeitszeitenTage[] tage;

                    // The rule is written into its entity: the stored row loaded above, or the new one it was made from.
                    var model = arbeitszeit.Id == 0 ? arbeitszeit.OriginalItem : arbeitszeitenByIds[arbeitszeit.Id];
                    // The view model's values are copied into the entity before it is added or
                    // updated.
                    arbeitszeit.WriteValues(model);
                    // A rule with Id 0 is new: its entity and a snapshot of its weekday entities
                    // are added to the context.
                    if (arbeitszeit.Id == 0)
                    {
                        db.Add(model);
                        // Wird benötigt wegen eine ArbeitszeitenTage kann eine Liste in ei andere Liste eingefügt werden.
                        // Erst wenn das Model gleich mit einem anderen verlinkt wird, wird die alte Liste entfernt.
                        tage = [.. model.Tage];
                        db.AddRange(tage);
                    }
                    else
                    {
                        // Wird benötigt. Löscht die Liste aus den Arbeitszeiten TAge. 
                        // Diese kann nicht einfach entfernt werden, weil Änderungen in der ViewModel enthalten sind und verloren gehen würden.
                        // Mit dieser Logik werden alle geänderte, neue oder zu entfernende Wochentage erkannt.
                        var arbeitszeitenModel = arbeitszeitenByIds[arbeitszeit.Id];
                        // The snapshot is taken before DeleteArbeitszeitenTage may remove stored
                        // rows from model.Tage, so the loop below still sets ArbeitszeitID on the
                        // weekdays held before the call.
                        tage = [.. model.Tage];
                        DeleteArbeitszeitenTage(arbeitszeitenModel, tageByIds[arbeitszeit.Id], hatRegelung);
                    }


                    // The Contains check stops the same entity from being added twice to the
                    // owner's collection.
                    if (!firma.Arbeitszeiten.Contains(model)) firma.Arbeitszeiten.Add(model);
                    // The first save gives a new rule its database id, which the weekdays below
                    // need as ArbeitszeitID.
                    await db.SaveChangesAsync();

                    foreach (var tag in tage)
                    {
                        // Every weekday in the snapshot gets the rule's id, which for a new rule
                        // exists only after the save above.
                        tag.ArbeitszeitID = model.ID;
                    }
                    // This second save writes the weekday foreign keys set just above.
                    await db.SaveChangesAsync();
                }

                // Everything pending has usually been saved inside the loop already. Whether this
                // last call still writes rows decides whether SaveData reloads.
                return db.SaveChanges() > 0;
            }

            // Same steps as the Mandant branch, but new rules are linked to the Auftrag.
            if (ContentMode == ArbeitszeitenOwnerType.Auftrag)
            {
                // The Auftrag is loaded so that new rules can be linked through its Arbeitszeiten
                // collection.
                var auftrag = await db.Auftraege.SingleOrDefaultAsync(x => x.ID == OwnerId);
                var hatRegelung = false;

                // Löscht zuerst die alleinige Arbeitszeitregelung
                foreach (var arbeitszeit in Arbeitszeiten.Concat(DeletedArbeitszeiten).ToArray())
                {
                    if (arbeitszeit.TechDaten.Geloescht == true)
                    {
                        var arbeitszeitModel = arbeitszeitenByIds[arbeitszeit.Id];
                        DeleteArbeitszeitenTage(arbeitszeitModel, tageByIds[arbeitszeit.Id], hatRegelung);
                        arbeitszeitModel.TechDaten.DeletedNow();
                        continue;
                    }

                    if (arbeitszeit.HatRegelarbeitszeit) hatRegelung = true;

                    // Save or create Arbeitszeit and it's days
                    ArbeitszeitenTage[] tage;

                    var model = arbeitszeit.Id == 0 ? arbeitszeit.OriginalItem : arbeitszeitenByIds[arbeitszeit.Id];
                    arbeitszeit.WriteValues(model);
                    if (arbeitszeit.Id == 0)
                    {
                        db.Add(model);

                        // Wird benötigt wegen eine ArbeitszeitenTage kann eine Liste in ei andere Liste eingefügt werden.
                        // Erst wenn das Model gleich mit einem anderen verlinkt wird, wird die alte Liste entfernt.
                        tage = [.. model.Tage];
                        db.AddRange(tage);
                    }
                    else
                    {
                        // Wird benötigt. Löscht die Liste aus den Arbeitszeiten TAge. 
                        // Diese kann nicht einfach entfernt werden, weil Änderungen in der ViewModel enthalten sind und verloren gehen würden.
                        // Mit dieser Logik werden alle geänderte, neue oder zu entfernende Wochentage erkannt.
                        var arbeitszeitenModel = arbeitszeitenByIds[arbeitszeit.Id];
                        tage = [.. model.Tage];
                        DeleteArbeitszeitenTage(arbeitszeitenModel, tageByIds[arbeitszeit.Id], hatRegelung);
                    }

                    if (!auftrag.Arbeitszeiten.Contains(model)) auftrag.Arbeitszeiten.Add(model);
                    // First save, which gives a new rule its id before the weekday foreign keys
                    // are set.
                    await db.SaveChangesAsync();

                    foreach (var tag in tage)
                    {
                        tag.ArbeitszeitID = model.ID;
                    }
                    await db.SaveChangesAsync();
                }

                return db.SaveChanges() > 0;
            }

            // Same steps as the Mandant branch, but new rules are linked to the Teilnahmeverlauf.
            if (ContentMode == ArbeitszeitenOwnerType.Teilnahmeverlauf)
            {
                // The Teilnahmeverlauf is loaded so that new rules can be linked through its
                // Arbeitszeiten collection.
                var teilnahmeverlauf = await db.Teilnahmeverlauf.SingleOrDefaultAsync(x => x.ID == OwnerId);
                var hatRegelung = false;

                // Löscht zuerst die alleinige Arbeitszeitregelung
                foreach (var arbeitszeit in Arbeitszeiten.Concat(DeletedArbeitszeiten).ToArray())
                {
                    if (arbeitszeit.TechDaten.Geloescht == true)
                    {
                        var arbeitszeitModel = arbeitszeitenByIds[arbeitszeit.Id];
                        DeleteArbeitszeitenTage(arbeitszeitModel, tageByIds[arbeitszeit.Id], hatRegelung);
                        arbeitszeitModel.TechDaten.DeletedNow();
                        continue;
                    }

                    if (arbeitszeit.HatRegelarbeitszeit) hatRegelung = true;

                    // Save or create Arbeitszeit and it's days
                    ArbeitszeitenTage[] tage;

                    var model = arbeitszeit.Id == 0 ? arbeitszeit.OriginalItem : arbeitszeitenByIds[arbeitszeit.Id];
                    arbeitszeit.WriteValues(model);
                    if (arbeitszeit.Id == 0)
                    {
                        db.Add(model);
                        // Wird benötigt wegen eine ArbeitszeitenTage kann eine Liste in ei andere Liste eingefügt werden.
                        // Erst wenn das Model gleich mit einem anderen verlinkt wird, wird die alte Liste entfernt.
                        tage = [.. model.Tage];
                        db.AddRange(tage);
                    }
                    else
                    {
                        // Wird benötigt. Löscht die Liste aus den Arbeitszeiten TAge. 
                        // Diese kann nicht einfach entfernt werden, weil Änderungen in der ViewModel enthalten sind und verloren gehen würden.
                        // Mit dieser Logik werden alle geänderte, neue oder zu entfernende Wochentage erkannt.
                        var arbeitszeitenModel = arbeitszeitenByIds[arbeitszeit.Id];
                        tage = [.. model.Tage];
                        DeleteArbeitszeitenTage(arbeitszeitenModel, tageByIds[arbeitszeit.Id], hatRegelung);
                    }

                    if (!teilnahmeverlauf.Arbeitszeiten.Contains(model)) teilnahmeverlauf.Arbeitszeiten.Add(model);
                    // First save, which gives a new rule its id before the weekday foreign keys
                    // are set.
                    await db.SaveChangesAsync();

                    foreach (var tag in tage)
                    {
                        tag.ArbeitszeitID = model.ID;
                    }
                    await db.SaveChangesAsync();
                }

                return db.SaveChanges() > 0;
            }

            // Reached only for a ContentMode outside the three handled values.
            // GetArbeitszeitenQuery would already have thrown for such a value.
            throw new ArgumentOutOfRangeException(nameof(ContentMode), ContentMode, "Value of ContentMode was not part of enum ArbeitszeitenOwnerType");
        }

        /// <summary>
        /// Shared by LoadDataAsync and SaveDataAsync, so both see the same set of rules for the
        /// owner.
        /// </summary>
        private IQueryable<Arbeitszeiten> GetArbeitszeitenQuery(QlDataContext db)
        {
            IQueryable<Arbeitszeiten> query;

            switch (ContentMode)
            {
                case ArbeitszeitenOwnerType.Mandant:
                    // Rows marked deleted are filtered out, which is why rules deleted by
                    // SaveDataAsync vanish on the next load.
                    query = from x in db.Arbeitszeiten where x.FirmaID == OwnerId && x.TechDaten.Geloescht == false select x;
                    break;
                case ArbeitszeitenOwnerType.Auftrag:
                    query = from x in db.Arbeitszeiten where x.AuftragID == OwnerId && x.TechDaten.Geloescht == false select x;
                    break;
                case ArbeitszeitenOwnerType.Teilnahmeverlauf:
                    query = from x in db.Arbeitszeiten where x.TeilnahmeverlaufID == OwnerId && x.TechDaten.Geloescht == false select x;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ContentMode), ContentMode, "Value of ContentMode was not part of enum ArbeitszeitenOwnerType");
            }

            // Sorted ascending here; the view applies its own descending order in
            // PopulateArbeitszeiten.
            return query.OrderBy(x => x.Gültigkeitszeitraum.Von).ThenBy(x => x.Gültigkeitszeitraum.Bis);
        }

        private void DeleteArbeitszeitenTage(Arbeitszeiten ArbeitszeitenModel, IEnumerable<ArbeitszeitenTage> Tage, bool hatRegelarbeitszeit)
        {
            // With false the call does nothing. With true each given stored row is removed from
            // the rule's Tage collection.
            if (hatRegelarbeitszeit)
            {
                foreach (var entity in Tage)
                {
                    ArbeitszeitenModel.Tage.Remove(entity);
                }
            }
        }

        /// <summary>
        ///     Übernimmt eine Langearbeitszeit zur Langearbeitszeitregelung
        /// </summary>
        /// <param name="item"></param>
        private void StartAzÜbernahme(ArbeitszeitViewModel item)
        {
            // The flag is flipped in both directions and saved at once, without confirmation or
            // validation. A rule marked HatRegelarbeitszeit becomes editable again, and a normal
            // rule loses Edit and Delete.
            item.HatRegelarbeitszeit = !item.HatRegelarbeitszeit;
            EnsureOwnerId(item);
            SaveData();
        }

        /// <summary>
        ///     Bearbeitet oder nur zur Ansicht öffnen die Arbeitszeitregelung
        /// </summary>
        private void ReadEntryByDialog(ArbeitszeitViewModel entry, string title)
        {
            var dialog = GetService<IDialogService>("ArbeitszeitEditDialog");

            // The entry is shown read-only in the same dialog that EditEntryByDialog uses.
            entry.IsReadOnly = true;
            UICommand uiCommand = dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, title, entry);

            // OK saves nothing here; the user only gets a notice.
            if (uiCommand == OkDialogCommand)
            {
                Msg.Show("Arbeitszeit bearbeiten", "Änderungen werden nicht gespeichert",
                    "Der Dialog wurde im Lesemodus gestartet. Deshalb werden keine Änderungen gespeichert.",
                    MsgButtons.OK, MsgIcons.Error);
            }

            // Original values are restored after any button, so nothing changed in this dialog
            // stays on the entry.
            entry.RestoreOriginalValues();
        }

        /// <summary> 
        ///     Bearbeitet die Arbeitszeitregelung 
        /// </summary>
        internal void EditEntryByDialog(ArbeitszeitViewModel entry, string title, Func<ArbeitszeitViewModel, bool> onSuccessfulEdit)
        {
            var dialog = GetService<IDialogService>("ArbeitszeitEditDialog");

            entry.IsReadOnly = false;
            // The dialog is shown again with the same entry until onSuccessfulEdit accepts it,
            // Cancel is chosen, or another result arrives.
            while (true)
            {
                UICommand uiCommand = dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, title, entry);

                // A null result leaves the loop without calling RestoreOriginalValues.
                if (uiCommand == null)
                    break;

                switch ((MessageResult)uiCommand.Id)
                {
                    case MessageResult.OK:
                        // When validation fails, the user has already seen an error, and the loop
                        // reopens the dialog with the entered values still in place.
                        if (onSuccessfulEdit(entry))
                        {
                            return;
                        }
                        break;

                    case MessageResult.Cancel:
                        entry.RestoreOriginalValues();
                        return;

                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// The new rule is appended only after validation. Because its Id is 0, SaveDataAsync
        /// inserts it.
        /// </summary>
        internal bool AddArbeitszeit(ArbeitszeitViewModel Entry)
        {
            if (!CheckFinalizationPrerequisites(Entry))
                return false;

            Arbeitszeiten.Add(Entry);
            SaveData();
            return true;
        }

        /// <summary>
        /// The entry is already in the list, so only the sort is reapplied before saving.
        /// </summary>
        internal bool EditArbeitszeit(ArbeitszeitViewModel Entry)
        {
            if (!CheckFinalizationPrerequisites(Entry))
                return false;

            Arbeitszeiten.ApplySort();
            SaveData();
            return true;
        }

        /// <summary>
        ///     Prüft ob alle Anforderungen für die Fertigstellung der Arbeitszeitregelung erreicht wurde
        /// </summary>
        private bool CheckFinalizationPrerequisites(ArbeitszeitViewModel Entry)
        {
            // Example: eight weekday entries are rejected when IsAGH is true and accepted when it
            // is false.
            if (IsAGH && Entry.Tage.Count > 7)
            {
                Msg.Show("Arbeitszeit bearbeiten", "Arbeitszeit nicht gültig",
                    $"Bei diesem Maßnahmetypen dürfen maximal 7 Tage für die Arbeitszeit vorhanden sein. " +
                    $"Aktuell sind {Entry.Tage.Count} eingetragen. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
                    MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                return false;
            }

            // The expected day count is the numeric value of Zeitverteilung plus one. For example,
            // a Zeitverteilung whose value is 4 expects 5 days with times.
            int? konfigurierteTageZahl = Entry.Zeitverteilung.HasValue ? (int)Entry.Zeitverteilung.Value + 1 : null;

            if (Entry.Zeitverteilung.HasValue)
            {
                // Counts weekdays with at least one time entry, whether or not that entry is
                // filled in.
                var vorhandeneTageMitZeiten = Entry.Tage.Count(t => t.Zeiten.Any());

                if (vorhandeneTageMitZeiten != konfigurierteTageZahl)
                {
                    // The rule is rejected when the message returns Action2, which is also passed
                    // as the default result. Any other result continues with the time checks.
                    if (Msg.Show("Arbeitszeit bearbeiten", "Anzahl der Arbeitszeiten stimmt nicht mit der Arbeitszeitform überein",
                                "Die Anzahl der Tage mit Arbeitszeiten stimmt nicht mit der Anzahl Wochentage aus der Arbeitszeitform überein.",
                                new MsgCustomButtons
                                {
                                    MsgButtons = MsgButtons.Action1Action2,
                                    Button1Content = "Korrigieren",
                                    Button2Content = "Ignorieren"
                                },
                                MsgIcons.Error, MsgResult.Action2) == MsgResult.Action2)
                    {
                        return false;
                    }
                }
            }

            // The && short-circuits, so the exception days are checked only when the weekday times
            // pass, and the user sees one error at a time.
            return ValidateArbeitszeiten(Entry.Tage) && CheckAusnahmeDatenComplete(Entry.Ausnahmetage);
        }

        /// <summary>
        ///     Prüft ob alle Arbeitszeiten richtig konfiguriert wurden.
        /// </summary>
        private bool ValidateArbeitszeiten(ObservableCollection<AzWochenTagViewModel> wochenTage)
        {
            // Prüft ob die Reihenfolge der Zeitangaben richtig ist, dass der Von-Wert vor den Bis-Wert liegt.
            foreach (var azWochentag in wochenTage)
            {
                // Keeps only entries with at least one bound; entries with neither bound are not
                // checked for completeness or overlap.
                var azTageMitZeit = azWochentag.Zeiten.Where(z => z.Zeitraum.Von.HasValue || z.Zeitraum.Bis.HasValue).ToList();

                // Entfernt alle leeren Zeiteintragungen
                foreach (var zeit in azTageMitZeit.Where(z => !z.Zeitraum.Von.HasValue && !z.Zeitraum.Bis.HasValue).ToArray())
                {
                    var entity = zeit.OriginalItem.TechDaten;
                    entity.Geloescht = true;
                    entity.GeloeschtDatum = DateTime.Now;
                    entity.GeloeschtUser = "SYS";

                    azWochentag.Zeiten.Remove(zeit);
                    azTageMitZeit.Remove(zeit);
                }

                // Danach wird geprüft ob Von- und Bis-Wert für jede Zeit vorhanden sind.
                if (azTageMitZeit.Any(x => !x.Zeitraum.Von.HasValue || !x.Zeitraum.Bis.HasValue))
                {
                    Msg.Show("Arbeitszeit bearbeiten", "Arbeitszeit nicht gültig",
                        "Beim Wochentag '" + azWochentag.TagDisplay +
                        "' fehlt eine Zeitangabe. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
                        MsgButtons.OK, MsgIcons.Error, MsgResult.OK);

                    return false;
                }

                foreach (var Zeit in azTageMitZeit)
                {
                    // Each complete entry is tested against every other complete entry of the same
                    // weekday. Because both orders of a pair are tested, IsTimespanOverlap also
                    // catches a span lying wholly inside another.
                    if (azWochentag.Zeiten.Any(at => at != Zeit && // Zeiteintragung auslassen die verglichen werden soll
                                                    at.Zeitraum.Von.HasValue && at.Zeitraum.Bis.HasValue &&
                                                    IsTimespanOverlap(Zeit.Zeitraum, at.Zeitraum)))
                    {
                        Msg.Show("Arbeitszeit bearbeiten", "Arbeitszeit nicht gültig",
                            "Beim Wochentag '" + azWochentag.TagDisplay +
                            "' überschneiden sich die Zeiträume. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
                            MsgButtons.OK, MsgIcons.Error, MsgResult.OK);

                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        ///     Prüft ob alle Ausnahmen richtig konfiguriert wurden.
        /// </summary>
        private bool CheckAusnahmeDatenComplete(ObservableCollection<AzAusnahmeTagViewModel> ausnahemeTage)
        {
            foreach (var Ausnahme in ausnahemeTage)
            {
                // The date is checked first, because the next message formats it with .Value.
                if (!Ausnahme.Ausnahmedatum.HasValue)
                {
                    Msg.Show("Arbeitszeit bearbeiten", "Arbeitszeit nicht gültig",
                             "Bei einer Ausnahme fehlt die Datumsangabe. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
                             MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                    return false;
                }

                if (!Ausnahme.AusnahmeZeit.Von.HasValue || !Ausnahme.AusnahmeZeit.Bis.HasValue)
                {
                    Msg.Show("Arbeitszeit bearbeiten", "Arbeitszeit nicht gültig",
                             "Bei der Ausnahme vom " + Ausnahme.Ausnahmedatum.Value.ToShortDateString() + " fehlt eine Zeitangabe. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
                             MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                    return false;
                }

                // Only exceptions on the same date are compared. As with the weekdays, each
                // exception is tested as Target against all the others.
                if (ausnahemeTage.Any(at => at != Ausnahme && at.AusnahmeZeit.Von.HasValue && at.AusnahmeZeit.Bis.HasValue && // Zeit nicht selbst prüfen
                                    at.Ausnahmedatum.Value == Ausnahme.Ausnahmedatum.Value && // Prüfung ist nur bei einer Zeitüberschneidung am selben Tag angebracht
                                    IsTimespanOverlap(Ausnahme.AusnahmeZeit, at.AusnahmeZeit)))
                {
                    Msg.Show("Arbeitszeit bearbeiten", "Arbeitszeit nicht gültig",
                        "Bei mindestens einer Ausnahme überschneiden sich die Zeiträume. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
                        MsgButtons.OK, MsgIcons.Error, MsgResult.OK);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Callers must pass spans with both bounds set; otherwise an ArgumentException is thrown.
        /// </summary>
        public bool IsTimespanOverlap(ZeitraumTypeViewModel Target, ZeitraumTypeViewModel Source)
        {
            if (new[] { Target.Von.HasValue, Target.Bis.HasValue, Source.Von.HasValue, Source.Bis.HasValue }.Any(x => !x))
                throw new ArgumentException("Einer der Zeitraumwerte ist leer.");

            // Only the time of day is kept, placed on one fixed day, so dates and fractions of a
            // second do not affect the comparison.
            var ta = new DateTime(2000, 1, 1, Target.Von.Value.Hour, Target.Von.Value.Minute, Target.Von.Value.Second);
            var tb = new DateTime(2000, 1, 1, Target.Bis.Value.Hour, Target.Bis.Value.Minute, Target.Bis.Value.Second);
            var sa = new DateTime(2000, 1, 1, Source.Von.Value.Hour, Source.Von.Value.Minute, Source.Von.Value.Second);
            var sb = new DateTime(2000, 1, 1, Source.Bis.Value.Hour, Source.Bis.Value.Minute, Source.Bis.Value.Second);

            // True when Target's start or end lies within Source, bounds included. Example: Target
            // 08:00–12:00 and Source 12:00–16:00 overlap, because tb equals sa.
            return ta >= sa && ta <= sb || tb >= sa && tb <= sb;
        }

        /// <summary>
        /// Walks the collection in its descending Von order and returns the first rule covering
        /// today. Unlike PopulateArbeitszeiten, this still returns a rule when several cover today.
        /// </summary>
        public ArbeitszeitViewModel GetGültigeRegelung() => Arbeitszeiten.FirstOrDefault(a => DateIsInZeitraum(DateTime.Now.Date, a.Gültigkeitszeitraum));

        /// <summary>
        /// The order matters: PrepareZeiträume sets the flags, AreTimespansValid reads them and
        /// raises notifications, and CheckTimespanForGap skips bounds that are already flagged.
        /// </summary>
        public void Validate()
        {
            PrepareZeiträume();
            var notGapValidationResult = AreTimespansValid();
            var hasGap = CheckTimespanForGap();

            // The marker is shown on an overlap or a gap. When both occur, the gap text wins.
            GültigkeitenErrorVisibility = (!notGapValidationResult | hasGap) ? Visibility.Visible : Visibility.Collapsed;
            GültigkeitenErrorText = hasGap ?
                "Es existiert mindestens eine Lücke in den Gültigkeitszeiträumen der Arbeitszeitregelungen." :
                "Die Gültigkeitszeiträume der Arbeitszeitregelung überschneiden sich.";
        }

        private void PrepareZeiträume()
        {
            // The flags are reset first so that marks from a previous run do not linger.
            foreach (var arbeitszeit in Arbeitszeiten)
            {
                arbeitszeit.IsVonValid = true;
                arbeitszeit.IsBisValid = true;
            }

            // Alle Kombinationspaare der Arbeitszeiten vergleichen
            var overlaps = Arbeitszeiten.SelectMany(
                                            Zeit1 => Arbeitszeiten,
                                            (Zeit1, Zeit2) => new { Zeit1, Zeit2 })
                                        .Where(a => a.Zeit1 != a.Zeit2) // Die eigene Arbeitszeit wird ohne Überschneidung bewertet
                                        .Select(a => new { a.Zeit1, a.Zeit2 })
                                        .ToArray();

            // Each pair appears in both orders, and flags only ever go from true to false. Bounds
            // count as inside when they are equal. Example: A ends on day X and B starts on day X,
            // so A.IsBisValid and B.IsVonValid both become false. If B starts on X+1, no flag is
            // changed.
            foreach (var overlap in overlaps)
            {
                overlap.Zeit1.IsVonValid = overlap.Zeit1.IsVonValid && !DateIsInZeitraum(overlap.Zeit1.Gültigkeitszeitraum.Von, overlap.Zeit2.Gültigkeitszeitraum);
                overlap.Zeit1.IsBisValid = overlap.Zeit1.IsBisValid && !DateIsInZeitraum(overlap.Zeit1.Gültigkeitszeitraum.Bis, overlap.Zeit2.Gültigkeitszeitraum);
                overlap.Zeit2.IsVonValid = overlap.Zeit2.IsVonValid && !DateIsInZeitraum(overlap.Zeit2.Gültigkeitszeitraum.Von, overlap.Zeit1.Gültigkeitszeitraum);
                overlap.Zeit2.IsBisValid = overlap.Zeit2.IsBisValid && !DateIsInZeitraum(overlap.Zeit2.Gültigkeitszeitraum.Bis, overlap.Zeit1.Gültigkeitszeitraum);
            }
        }

        private bool AreTimespansValid()
        {
            var notOverlapping = true;

            foreach (var a in Arbeitszeiten)
            {
                // Notifications are raised for every rule, not only for changed flags, so the view
                // refreshes all markers.
                a.Changed("IsVonValid");
                a.Changed("IsBisValid");

                notOverlapping = notOverlapping && a.IsVonValid && a.IsBisValid;
            }

            return notOverlapping;
        }

        private bool CheckTimespanForGap()
        {
            var hasGap = false;
            // Sorted ascending by Von, then Bis, independent of the collection's descending order.
            // Rules with a null Von sort first.
            ArbeitszeitViewModel[] list = Arbeitszeiten.OrderBy(y => y.Gültigkeitszeitraum.Von).ThenBy(y => y.Gültigkeitszeitraum.Bis).ToArray();
            ArbeitszeitViewModel first = list.FirstOrDefault();

            if (first is not null)
            {
                foreach (var item in list.Skip(1))
                {
                    // There is a gap when the next start lies more than one day after the previous
                    // end. An end on day D with the next start on D+1 is fine; a start on D+2 is a
                    // gap. Pairs with a missing or flagged bound are skipped, but first still
                    // moves on to the current item.
                    if (item.IsVonValid && first.IsBisValid &&
                        item.Gültigkeitszeitraum.Von.HasValue && first.Gültigkeitszeitraum.Bis.HasValue &&
                        item.Gültigkeitszeitraum.Von.Value.Date > first.Gültigkeitszeitraum.Bis.Value.Date.AddDays(1))
                    {
                        hasGap = true;
                        break;
                    }

                    first = item;
                }
            }

            return hasGap;
        }

        /// <summary>
        /// A null date is never inside. A missing Von or Bis leaves that side open, and both bounds
        /// are inclusive and compared with the time of day. Example: a date equal to Bis counts as
        /// inside.
        /// </summary>
        public bool DateIsInZeitraum(DateTime? Datum, ZeitraumTypeViewModel Zeitraum)
        {
            if (!Datum.HasValue)
                return false;

            if (Zeitraum.Von.HasValue && !(Datum >= Zeitraum.Von))
                return false;

            return Zeitraum.Bis is not null ? Datum <= Zeitraum.Bis : true;
        }
    }
}
