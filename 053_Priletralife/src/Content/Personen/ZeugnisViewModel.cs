/*
 * Loads one Zeugnis record with its non-deleted entries and the sorted subject list, and exposes
 * it through Data for the page. LoadData and LoadDataAsync fill Data. SaveData writes Data back
 * through a fresh context and, for Update saves, starts a reload. The UI drives everything through
 * ActionCommand, whose string parameter selects an action and a permission check. The entry
 * dialogs and Zeugnis deletion each save straight away. The template methods build or sync a
 * ZeugnisseVorlagen from the subjects of the current entries. Most methods dereference Data, so
 * they need a load to have finished first.
 */
using UICommand = DevExpress.Mvvm.UICommand;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

using DevExpress.Data.Linq.Helpers;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;

using seltania.controlsWPF;

using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Messages;

using Priletra.ai.Services;
using Priletra.Resources;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using Priletra.Navigator;

using Strings = Priletra.life.Resources.Strings;

namespace Priletra.life.Content.Personen
{
    /// <summary>
    /// Stores a ZeugnisData-Object in a way it can be used by the ZeugnisPage object
    /// </summary>
    public class ZeugnisViewModel : NavigationAwareDataViewModelBase, ISupportsTagsList
    {
        /// <summary>
        /// Key that LoadDataAsync uses to pick the record; SaveData looks the record up by Data.ID
        /// instead.
        /// </summary>
        public long ZeugnisId { get; }

        public string Zeugnisname
        {
            // Before Data is loaded this returns the name passed to the constructor. Afterwards it
            // returns Data.Zeugnisname, or, if that is null, the issue date formatted as MM/yyyy.
            // A missing date becomes DateTime.MinValue and shows as "01/0001". The setter only
            // writes the backing field, so once Data exists, setting the name has no visible
            // effect.
            get => Data != null ? Data.Zeugnisname ?? Data.Ausstellungsdatum.GetValueOrDefault().ToString("MM/yyyy") : zeugnisname;
            set => zeugnisname = value;
        }

        /// <summary>
        /// Kept separately from Data.Ausstellungsdatum; only the constructor and
        /// AusstellungsdatumChanged set it.
        /// </summary>
        public DateTime? Ausstellungsdatum { get; set; }

        /// <summary>
        /// Null until LoadDataAsync completes; it is replaced by a new instance on every reload.
        /// </summary>
        public ZeugnisDataViewModel Data
        {
            get => GetValue<ZeugnisDataViewModel>();
            private set => SetValue(value);
        }

        public ZeugnisPageViewModel Parent { get; }
        public RelayCommand<string> ActionCommand { get; }
        string zeugnisname;

        public ZeugnisEintragViewModel SelectedEintrag
        {
            get => GetValue<ZeugnisEintragViewModel>();
            set => SetValue(value);
        }

        /// <summary>
        /// Subject list shared with every entry view model opened in a dialog; it is also used to
        /// resolve each entry's Fach after loading.
        /// </summary>
        List<ZeugnisseFaecher> Fächer;

        /// <summary>
        /// Returned by LoadDataRequested; LoadData clears it after the first successful load, so
        /// later load requests are declined unless it is set back to true.
        /// </summary>
        public bool RequestLoadData = true;

        public ZeugnisViewModel(long ZeugnisId, string Zeugnisname, DateTime? Ausstellungsdatum, ZeugnisPageViewModel Parent)
        {
            this.ZeugnisId = ZeugnisId;
            this.Zeugnisname = Zeugnisname;
            this.Ausstellungsdatum = Ausstellungsdatum;
            this.Parent = Parent;

            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        }

        private void ActionCommandExecuted(string parameter)
        {
            // The strings here must match those in ActionCommandCanExecute; an unknown parameter
            // does nothing.
            switch (parameter)
            {
                case "DELETE":
                    DeleteZeugnis();
                    break;

                case "ÜBERNAHME":
                    UebernahmeZeugnis();
                    break;

                case "AddEintrag":
                    AddEintrag();
                    break;

                case "EditEintrag":
                    EditEintrag();
                    break;

                case "DeleteEintrag":
                    DeleteEintrag();
                    break;
            }
        }

        private bool ActionCommandCanExecute(string parameter)
        {
            // All three entry actions share the EditZeugnisCommand permission, and editing or
            // deleting an entry also needs a selected entry. Any other parameter is disabled.
            return parameter switch
            {
                "DELETE" => PermissionManager.AllowCommand<ZeugnisPage>(ZeugnisPage.DelZeugnisCommand),
                "ÜBERNAHME" => PermissionManager.AllowCommand<ZeugnisPage>(ZeugnisPage.UebernahmeCommand),
                "AddEintrag" => PermissionManager.AllowCommand<ZeugnisPage>(ZeugnisPage.EditZeugnisCommand),
                "EditEintrag" => SelectedEintrag != null && PermissionManager.AllowCommand<ZeugnisPage>(ZeugnisPage.EditZeugnisCommand),
                "DeleteEintrag" => SelectedEintrag != null && PermissionManager.AllowCommand<ZeugnisPage>(ZeugnisPage.EditZeugnisCommand),
                _ => false
            };
        }

        /// <summary>
        /// Because this is async void, callers cannot await it and cannot catch its exceptions.
        /// They return while the load is still running.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Zeugnis wird geladen...");
            await LoadDataAsync();
            RequestLoadData = false;
            // The Zeugnisname getter reads from the freshly set Data, so bindings must re-read it.
            Changed(nameof(Zeugnisname));
            ClearBusy();
        }

        public async Task LoadDataAsync()
        {
            QlDataContext db = null;

            try
            {
                db = ConnectionManager.NewDataContext();

                // The filtered Include loads only entries not flagged as deleted. SingleAsync
                // throws if no record, or more than one, has ZeugnisId.
                Zeugnisse dbItem = await db.Zeugnisse
                    .AsNoTracking()
                    .Include(x => x.Categories).Include(x => x.Institut)
                    .Include(x => x.Eintraege.Where(c => c.TechDaten.Geloescht == false)).ThenInclude(x => x.Categories)
                    .Where(x => x.ID == ZeugnisId)
                    .SingleAsync();

                // Only non-deleted subjects are loaded, ordered by Gruppierung and then
                // Bezeichnung, both compared in lower case.
                Fächer = (await db.ZeugnisseFaecher
                    .AsNoTracking()
                    .WhereNotDeleted()
                    .OrderBy(o => o.Gruppierung.ToLower()).ThenBy(o => o.Bezeichnung.ToLower())
                    .ToArrayAsync()).ToList();

                // Fach is not included in the query, so each entry gets its subject from the
                // in-memory list by FachID. If the subject is deleted or missing, no match is
                // found and Fach stays null.
                foreach (ZeugnisseEintraege item in dbItem.Eintraege)
                    item.Fach = Fächer.FirstOrDefault(x => x.ID == item.FachID);

                Data = new ZeugnisDataViewModel(this, dbItem);

                // AvailableTags reads through Data, so its binding must refresh after Data is
                // replaced.
                Changed(nameof(AvailableTags));
            }
            finally
            {
              // The context is disposed whether or not the queries succeed.
              if(db!= null)  await db.DisposeAsync();
            }
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return RequestLoadData;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            // Nothing is loaded yet, so there is nothing to save. If Data itself is unchanged, a
            // save is still requested when any single entry has changes.
            if (Data == null || Data.Eintraege == null)
                return false;

            if (!Data.HasChanges)
                return Data.Eintraege.Any(x => x.HasChanges);

            return true;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            // Without edit permission nothing is written, and the method returns false.
            if (!PermissionManager.AllowCommand<ZeugnisPage>(ZeugnisPage.EditZeugnisCommand))
                return false;

            using (QlDataContext db = ConnectionManager.NewDataContext())
            {
                // A tracking query is used here, unlike the load, so that the changes WriteValues
                // makes are picked up. The entries array is not read again. Loading it makes the
                // entries, with their categories and subjects, tracked by this same context.
                Zeugnisse DbItem = db.Zeugnisse.Include(nameof(Zeugnisse.Categories)).Single(x => x.ID == Data.ID);
                ZeugnisseEintraege[] EintraegeDb = db.ZeugnisseEintraege.Where(x => x.ZeugnisID == DbItem.ID).Include(nameof(ZeugnisseEintraege.Categories)).Include(nameof(ZeugnisseEintraege.Fach)).ToArray();

                // The change stamp is set on the view model before its values are copied onto the
                // tracked entity.
                Data.TechDaten.ChangedNow();
                Data.WriteValues(DbItem);

                try
                {

                    db.DetectChanges();
                    db.SaveChanges();

                    // Only Update saves trigger a reload, and a null message skips it. The reload
                    // is async void, so true is returned before Data is replaced.
                    if(data != null && data.PublishReason == SaveReasons.Update)
                        LoadData(new LoadEventMessage(this, LoadReasons.LoadAsync));

                    return true;
                }
                catch (RetryLimitExceededException ex)
                {
                    // Retry exhaustion is unwrapped so that callers see the underlying database
                    // error.
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw;
                }
                catch
                {
                    throw;
                }
            }
        }

        private async Task<ZeugnisseVorlagenEintraege[]> LoadVorlagenEinträgeAsync(ZeugnisseVorlagen vorlage)
        {
            await using QlDataContext db = ConnectionManager.NewDataContext();
            {
                // Returns the template's entries, with their subjects, skipping entries whose
                // subject is flagged as deleted.
                return await db.ZeugnisseVorlagenEintraege
                    .Where(x => x.ZeugnisvorlageID == vorlage.ID && x.Fach.TechDaten.Geloescht == false)
                    .Include(x => x.Fach)
                    .Select(x => x)
                    .ToArrayAsync();
            }
        }

        #region Datenverwaltung

        /// <summary>
        /// Shared by all dialogs here; callers compare the returned command's Id with
        /// MessageResult.OK or Cancel.
        /// </summary>
        private static readonly UICommand OkDialogCommand =
        new UICommand()
        {
            Id = MessageResult.OK,
            Caption = Strings.ButtonTextSaveAndClose,
            IsCancel = false,
            IsDefault = true
        };

        private static readonly UICommand CancelDialogCommand =
        new UICommand()
        {
            Id = MessageResult.Cancel,
            Caption = Strings.ButtonTextCancelAndDiscard,
            IsCancel = true,
            IsDefault = false
        };

        public void DeleteZeugnis()
        {
            // Nothing changes unless the user answers Yes.
            var ret = Msg.Show("Zeugnis",
                     "\"" + Zeugnisname + "\" löschen",
                     "Sind sie sicher, dass \"" + Zeugnisname + "\" gelöscht werden soll?",
                     MsgButtons.YesNo, MsgIcons.Question);

            if (ret == MsgResult.Yes)
            {
                // Soft delete: the record stays in the database, flagged with the time and the
                // current user's acronym.
                Data.TechDaten.GeloeschtDatum = DateTime.Now;
                Data.TechDaten.GeloeschtUser = IdentityManager.User.Acronym;
                Data.TechDaten.Geloescht = true;

                // This loops over a copy because RemoveEintrag changes Data.Eintraege during the
                // loop.
                foreach (var section in Data.Eintraege.ToArray())
                    Data.RemoveEintrag(section);

                // The Update reason also starts an asynchronous reload of this view model.
                SaveData(new SaveEventMessage(this, SaveReasons.Update));

                // Finds the menu item whose navigation parameter is this view model. Afterwards
                // the first remaining NavigationItem is selected, or null if there is none.
                IHamburgerMenuItem item = Parent.HamburgerMenuItems.FirstOrDefault(x => x is NavigationItem one && one.NavigationTargetParameter.Equals(this));
                Parent.RemoveZeugnis(item);
                Parent.HamburgerMenuSelectedItem = Parent.HamburgerMenuItems.FirstOrDefault(x => x is NavigationItem);
            }
        }

        /// <summary>
        /// Builds a progress entry that summarises the grades, lets the user edit it in a dialog
        /// and, on OK, stores it. It may link it to a Leistung and then applies the attendance
        /// values.
        /// </summary>
        public async void UebernahmeZeugnis()
        {
            var Model = new EintragÜbernahmeViewModel();
            using QlDataContext db = ConnectionManager.NewDataContext();
            Model.DataContext = db;

            // The header adds the date and the issuing institute only when they are present. Each
            // entry then adds a line "Bezeichnung: Eintrag", so a subject Mathematik with entry
            // "2" gives "Mathematik: 2". A null Fach gives ": 2".
            string eintrag = "Tn hat im Zeugnis \"" + Data.Zeugnisname +
                    "\"" + (Data.Ausstellungsdatum.HasValue ? ", vom " + Data.Ausstellungsdatum.Value.Date : "") +
                    (Data.InstitutID.HasValue ? ", ausgestellt von " + Data.InstitutAnzeigename + ", " : "")
                    + " folgende Noten erhalten:" + Environment.NewLine;

            foreach (ZeugnisEintragViewModel one in Data.Eintraege)
                eintrag += one.Fach?.Bezeichnung + ": " + one.Eintrag + Environment.NewLine;

            EintraegeVerlaufsErfolgskontrolle item = new EintraegeVerlaufsErfolgskontrolle()
            {
                TeilnahmeverlaufID = Data.TeilnahmeverlaufID,
                Eintrag = eintrag,
                Thema = "Testergebnisse",
                Datum = DateTime.Now,
                Sichtbarkeit = 0,
            };

            Model.SelectedEntry = new EintragViewModel(item, Data.AvailableTags.Select(x => x.OriginalItem).ToArray());

            var Answer =
            this.GetDialogService("UebernahmeDialog").ShowDialog(
                dialogCommands: new[] { OkDialogCommand, CancelDialogCommand },
                                title: "Verlaufs- und Erfolgskontrolle",
                                viewModel: Model);

            // Closing the dialog (null) or choosing any command other than OK discards the draft.
            if (Answer == null || (MessageResult)Answer.Id != MessageResult.OK)
                return;

            SetBusy("Übernahme wird durchgeführt...");

            EintraegeBase dbItem = Model.SelectedEntry.DbEntry;
            Leistungen leistung = Model.SelectedEntry.LinkedLeistung?.OriginalItem;

            dbItem.TechDaten.GeaendertDatum = DateTime.Now;
            dbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;

            // The first SaveChanges gives dbItem its generated ID, which both the link controller
            // and QuelleID need.
            db.EintraegeBase.Add(dbItem);
            db.SaveChanges();

            await App.Host.Services.GetService<EntryLinksController>().UpdateItemAsync(Model.SelectedEntry);

            if (leistung != null)
            {
                leistung.Quelle = 0;
                // Links both ways: the Leistung records the entry's ID as its source, and the
                // entry stores the Leistung's ID. The second SaveChanges persists this.
                leistung.QuelleID = (int)dbItem.ID;
                dbItem.LeistungID = leistung.ID;
                db.SaveChanges();
            }

            Model.AnwesenheitAbgleichVm.ApplyValues();

            ClearBusy();

            Msg.Show("Übernahme in Verlaufs- und Erfolgskontrolle",
            "Übernahme erfolgreich",
            "Der neue Eintrag wurde erfolgreich in der Verlaufs- und Erfolgskontrolle dieses Teilnehmers gespeichert.",
            MsgButtons.OK, MsgIcons.Information, MsgResult.OK);

        }

        private void AddEintrag()
        {
            IDialogService Dialog = GetDialogService("EditEintragDialog");


            // The new entry is bound to this Zeugnis by Data.ID and uses the page's categories and
            // the shared subject list.
            ZeugnisEintragViewModel Eintrag = new ZeugnisEintragViewModel(new ZeugnisseEintraege() { ZeugnisID = Data.ID }, Parent.Categories)
            {
                Fächer = Fächer
            };

            ZeugnisEintragEditViewModel Model = new ZeugnisEintragEditViewModel(Eintrag, this);

            UICommand Answer = Dialog.ShowDialog(
                dialogCommands: new[] { OkDialogCommand, CancelDialogCommand,
                    Eintrag.HandlungsbedarfDialogCommand, Eintrag.MarkierungenDialogCommand },
                                title: "Eintrag hinzufügen",
                                viewModel: Model);

            // Only Cancel or a null answer aborts, so OK and the two extra entry commands both
            // lead to adding and saving.
            if (Answer == null || (MessageResult)Answer.Id == MessageResult.Cancel)
                return;

            Data.Eintraege.Add(Eintrag);
            SaveData(new SaveEventMessage(this, SaveReasons.Update));

            // The selection is deferred to Background priority, so it runs after the work already
            // queued on this thread's dispatcher.
            Dispatcher.CurrentDispatcher.BeginInvoke((Action)(()
               => SelectedEintrag = Eintrag), DispatcherPriority.Background);
        }

        private void EditEintrag()
        {
            IDialogService Dialog = GetDialogService("EditEintragDialog");

            // The dialog edits the selected entry in place; ActionCommandCanExecute ensures one is
            // selected.
            ZeugnisEintragViewModel Eintrag = SelectedEintrag;
            Eintrag.Fächer = Fächer;

            ZeugnisEintragEditViewModel Model = new ZeugnisEintragEditViewModel(Eintrag, this);

            UICommand Answer = Dialog.ShowDialog(
                dialogCommands: new[] { OkDialogCommand, CancelDialogCommand,
                    Eintrag.HandlungsbedarfDialogCommand, Eintrag.MarkierungenDialogCommand },
                                title: "Eintrag bearbeiten",
                                viewModel: Model);

            // Any answer other than OK reloads from the database, which discards the in-place
            // edits.
            if ((MessageResult)Answer.Id == MessageResult.OK)
                SaveData(new SaveEventMessage(this, SaveReasons.Update));
            else
                LoadData(new LoadEventMessage(this, LoadReasons.LoadAsync));
        }

        private void DeleteEintrag()
        {
            // Only removal depends on the answer; the save below runs either way, and with the
            // Update reason it also reloads.
            var ret = Msg.Show("Zeugnis Eintrag",
                "Eintrag löschen",
                "Sind sie sicher, dass der Eintrag zum Fach \"" + SelectedEintrag.Fach?.Bezeichnung + "\" gelöscht werden soll?",
                MsgButtons.YesNo, MsgIcons.Question);

            if (ret == MsgResult.Yes)
            {
                Data.RemoveEintrag(SelectedEintrag);
            }
            SaveData(new SaveEventMessage(this, SaveReasons.Update));
        }

        #endregion

        #region Vorlageverwaltung

        public void SaveVorlage()
        {
            string name = GetVorlagenname();

            // A null name means the user cancelled. AddNewVorlage only returns true or throws, so
            // the message shows after a successful insert.
            if (!(name is null) && AddNewVorlage(name))
                Msg.Show("Vorlage hinzufügen", "Vorlage gespeichert", "Die Vorlage wurde erfolgreich unter dem Namen: \"" + name + "\" gespeichert.", MsgButtons.OK, MsgIcons.Information);
        }

        private string GetVorlagenname()
        {
            // The prompt starts with the current Zeugnisname as the suggested name.
            var Vorlagenname = Data.Zeugnisname;

            return ValidateVorlagenname(Vorlagenname);
        }

        private string ValidateVorlagenname(string Vorlagenname)
        {
            // The loop ends with null when the prompt is cancelled or the name is empty or
            // whitespace. A name already in use shows a warning; answering Cancel ends with null,
            // and any other answer prompts again. An unused name is returned.
            while (Input.Show("Vorlage hinzufügen", "Geben Sie einen kurzen, treffenden Namen für diese Zeugnisvorlage ein:", ref Vorlagenname)
                && !string.IsNullOrWhiteSpace(Vorlagenname))
            {
                if (IsVorlagennameUsed(Vorlagenname))
                {
                    MsgResult res = Msg.Show("Vorlage hinzufügen",
                        "Vorlage existiert bereits",
                        "Es existiert schon eine Vorlage mit der selben Bezeichnung. Bitte geben Sie eine andere Bezeichnung ein.");

                    if (res == MsgResult.Cancel)
                        return null;
                }
                else
                    return Vorlagenname;
            }
            return null;
        }

        private bool IsVorlagennameUsed(string vorlagenname)
        {
            using QlDataContext db = ConnectionManager.NewDataContext();
            {
                // Loads all non-deleted template names of the current client and compares them in
                // memory, ignoring case, so "Halbjahr" matches "HALBJAHR".
                return db.ZeugnisseVorlagen
                    .Where(x => x.MandantID == IdentityManager.ClientId && x.TechDaten.Geloescht == false)
                    .Select(x => x.Bezeichnung)
                    .ToArray()
                    .Any(x => x.ToLower().Equals(vorlagenname.ToLower()));
            }
        }

        /// <summary>
        /// Syncs the template's subjects with the current entries by FachID: matches are kept, new
        /// ones are added and leftovers are deleted. With template {A, B} and entries {B, C}, B is
        /// kept, C is added and A is removed. A FachID that appears twice in the entries finds no
        /// match the second time and is added again.
        /// </summary>
        private void UpdateVorlage(ZeugnisseVorlagen ExistingVorlage)
        {
            try
            {
                using (QlDataContext db = ConnectionManager.NewDataContext())
                {
                    ZeugnisseVorlagen v = db.ZeugnisseVorlagen.Include("Eintraege").FirstOrDefault(x => x.ID == ExistingVorlage.ID);

                    var ToRemove = v.Eintraege.ToList();

                    foreach (var Fach in Data.Eintraege)
                    {
                        ZeugnisseVorlagenEintraege Vorlageneintrag = ToRemove.FirstOrDefault(x => x.FachID == Fach.FachID);

                        if (Vorlageneintrag != null)
                            ToRemove.Remove(Vorlageneintrag);
                        else
                            v.Eintraege.Add(new ZeugnisseVorlagenEintraege() { FachID = Fach.FachID });
                    }

                    foreach (var one in ToRemove)
                        db.ZeugnisseVorlagenEintraege.Remove(one);

                    db.SaveChanges();
                }
            }
            catch (RetryLimitExceededException ex)
            {
                if (ex.InnerException != null)
                    throw ex.InnerException;
                throw;
            }
            catch
            {
                throw;
            }
        }

        private bool AddNewVorlage(string VorlageBezeichnung)
        {
            using (QlDataContext db = ConnectionManager.NewDataContext())
            {
                // The template is built entirely in memory and inserted with one SaveChanges.
                ZeugnisseVorlagen v = CreateNewVorlage(VorlageBezeichnung);

                db.ZeugnisseVorlagen.Add(v);

                try
                {
                    db.SaveChanges();
                    return true;
                }
                catch (RetryLimitExceededException ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw;
                }
                catch
                {
                    throw;
                }
            }
        }

        private ZeugnisseVorlagen CreateNewVorlage(string VorlageBezeichnung)
        {
            ZeugnisseVorlagen v = new ZeugnisseVorlagen()
            {
                Bezeichnung = VorlageBezeichnung,
                MandantID = IdentityManager.ClientId
            };

            // Every current entry contributes one template entry with its FachID, duplicates
            // included. MandantID ties the template to the current client, which is the scope
            // IsVorlagennameUsed checks.
            foreach (var Fach in Data.Eintraege) v.Eintraege.Add(new ZeugnisseVorlagenEintraege() { FachID = Fach.FachID });

            return v;
        }

        /// <summary>
        /// Forwards to Data; the getter returns null before loading, but the setter needs Data.
        /// </summary>
        public CategoryDisplayViewModel[] AvailableTags { get => Data?.AvailableTags; set => Data.AvailableTags = value; }

        #endregion

        public void AusstellungsdatumChanged(DateTime? newDate)
        {
            Ausstellungsdatum = newDate;
            // Parent is told about the change after the local date is updated, so it reads the new
            // value.
            Parent.ZeugnisDateChanged(this);
        }
    }
}
