/*
 * Lists the reports of one or more registrations and lets the user add, edit, assess and
 * soft-delete them through dialogs. LoadData clears Items and refills it from LoadDataAsync. In
 * admin mode LoadDataAsync uses the registration IDs from the message; otherwise it uses the
 * current active registration. StartAdd, StartEdit and OpenBeurteilung all go through
 * EditByDialog, which reopens its dialog until UpdateItemAsync succeeds or the user leaves. The OK
 * and Cancel commands are created once in the constructor and shared by every dialog this page
 * opens.
 */
using System.Linq.Expressions;
using System.Windows.Controls;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Berichte
{
    public class BerichtePageViewModel : ListDataItemsViewModel<BerichtEntryViewModel>
    {
        /// <summary>
        /// After ShowDialog, the Id of the chosen command is cast back to MessageResult to tell
        /// which button the user pressed.
        /// </summary>
        private readonly UICommand OkDialogCommand;
        private readonly UICommand CancelDialogCommand;

        public BerichtePageViewModel()
        {
            OkDialogCommand = new UICommand()
            {
                Id = MessageResult.OK,
                Caption = Strings.ButtonTextSaveAndClose,
                IsCancel = false,
                IsDefault = true,
            };

            CancelDialogCommand = new UICommand()
            {
                Id = MessageResult.Cancel,
                Caption = Strings.ButtonTextCancelAndDiscard,
                IsCancel = true,
                IsDefault = false,
            };
        }

        /// <summary>
        /// Builds an unsaved entry for the given report type and the person's active registration,
        /// then opens the edit dialog for it. UpdateItemAsync treats Id 0 as the marker for a new
        /// entry.
        /// </summary>
        public void StartAdd(Berichtsarten Type, AutoLoadPerson Tn)
        {
            // Only the cooperation and cost-subsidy types get a document type. For example,
            // ZuschussKosten stores the name of
            // KooperationBetriebDokumentTyp.ZuschussSozialkosten, and every other type stores
            // null. Types missing from the Bezeichnung switch start with no title. The fresh
            // OriginalItem is the very entity UpdateItemAsync later adds to the context.
            var entry = new BerichtEntryViewModel
            {
                Id = 0,
                Status = Berichtsstatus.inBearbeitung,
                Art = Type,
                Datum = DateTime.Now.Date,
                Gültigkeitszeitraum = new ZeitraumType
                {
                    Von = DateTime.Now,
                },
                TechDaten = new TechDatenType(),
                TnvId = Tn.ActiveRegistration.ID,
                Eigenschaften = new BerichteEnhancedProperties
                {
                    EmawArtDokumentKoopBetrieb = Type == Berichtsarten.KooptionsBetrieb ? KooperationBetriebDokumentTyp.Kooperationsvertrag.ToString() :
                                                 Type == Berichtsarten.ZuschussKosten ? KooperationBetriebDokumentTyp.ZuschussSozialkosten.ToString() :
                                                 null,
                },
                OriginalItem = new Priletra.life.data.EntityClasses.Berichte(),
                Bezeichnung = Type switch
                {
                    Berichtsarten.IndividuellerFörderplan => "Qualifizierungs-/Förderplan",
                    Berichtsarten.ZeugnisAzubi => "Leistungs- und Verhaltensbeurteilung",
                    Berichtsarten.ZeugnisTN => "Leistungs- und Verhaltensbeurteilung",
                    Berichtsarten.AusbildungsVertrag => "Ausbildungsvertrag",
                    Berichtsarten.KooptionsBetrieb => "Kooperationsvertrag mit Betrieb",
                    Berichtsarten.ZuschussKosten => "Bescheinigung der Ausbildungseignung",
                    Berichtsarten.Förderzielbereich => "Nachweis zum Förderzielbereich",
                    _ => null,
                }
            };

            EditByDialog("Eintrag hinzufügen", entry);
        }

        /// <summary>
        /// Opens the item in the assessment dialog. Cancelling there keeps the edits, because
        /// EditByDialog restores values only for BerichtEditDialog.
        /// </summary>
        public void OpenBeurteilung(BerichtEntryViewModel Item)
        { 
            EditByDialog("Beurteilung", Item, "BeurteilungEditDialog"); 
        }

        public void StartEdit(BerichtEntryViewModel Item)
        {
            EditByDialog("Eintrag bearbeiten", Item);
        }

        /// <summary>
        /// Shows the named dialog in a loop. OK triggers a save, and if the save does not succeed
        /// the same item is shown again so the user can correct it. Any other result ends the loop.
        /// Only Cancel in the default BerichtEditDialog rolls the item back to its original values.
        /// </summary>
        private async void EditByDialog(string Title, BerichtEntryViewModel Item, string DialogServiceName = "BerichtEditDialog")
        {
            IDialogService Dialog = GetDialogService(DialogServiceName);

            while (true)
            {
                MessageResult r = (MessageResult)Dialog.ShowDialog(dialogCommands: [OkDialogCommand, CancelDialogCommand], title: Title, viewModel: Item).Id;
                if (r == MessageResult.OK)
                {
                    // UpdateItemAsync returns false when the file could not be saved or the user
                    // declined a retry, so the dialog reopens.
                    if (await UpdateItemAsync(Item))
                        return;
                }
                else
                {
                    if (r == MessageResult.Cancel)
                    {
                        if (DialogServiceName == "BerichtEditDialog")
                        {
                            Item.RestoreOriginalValues();
                        }
                    }
                    // A result that is neither OK nor Cancel also ends here, without restoring
                    // values.
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the parameter dialog with an anonymous object that holds the settings and their
        /// ResultEntry. Returns true for OK and false for Cancel; any other result shows the dialog
        /// again.
        /// </summary>
        internal bool ShowReportSettingsDialog(ReportSettingsViewModel viewModel)
        {
            IDialogService Dialog = GetDialogService("ReportSettingsDialog");
            while (true)
            {
                var result = (MessageResult)Dialog.ShowDialog(dialogCommands: [OkDialogCommand, CancelDialogCommand], title: "Berichtsparameter", viewModel: new { Entry = viewModel.ResultEntry, Settings = viewModel }).Id;
                switch (result)
                {
                    case MessageResult.OK:
                        return true;
                    case MessageResult.Cancel:
                        return false;
                }
            }
        }

        /// <summary>
        /// Saves one entry. Returns true on success or when nothing changed. Returns false if
        /// SaveFile fails or the user cancels the error prompt. Each attempt opens a fresh data
        /// context, so a failed attempt leaves no tracked entities behind. A read-only page throws
        /// instead of saving.
        /// </summary>
        private async Task<bool> UpdateItemAsync(BerichtEntryViewModel Item)
        {
            if (IsReadOnly)
                throw new PermissionException(PermissionTypes.Undefined);

            bool Retry;
            do
            {
                try
                {
                    await using QlDataContext db = ConnectionManager.NewDataContext("UpdateItemAsync");

                    bool IsAdding = Item.Id == 0;
                    Priletra.life.data.EntityClasses.Berichte DbItem;

                    if (IsAdding)
                    {
                        // The entity is added before SaveFile runs. If SaveFile fails, the method
                        // returns before SaveChangesAsync, so nothing is written to the database.
                        DbItem = Item.OriginalItem;
                        db.Berichte.Add(DbItem);
                        if (!Item.SaveFile())
                            return false;
                    }
                    else
                    {
                        // SingleAsync throws if no row has this ID, and that exception leads to
                        // the retry prompt below.
                        DbItem = await db.Berichte.SingleAsync(b => b.ID == Item.Id);
                    }

                    Item.WriteValues(DbItem);

                    // Change stamps and the save happen only when HasChanges reports changes. An
                    // untouched edit therefore skips the database but still returns true.
                    if (db.HasChanges())
                    {
                        DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                        DbItem.TechDaten.GeaendertUser = IdentityManager.User.Acronym;

                        Item.SetBusy("Eintrag wird gespeichert...");
                        await db.SaveChangesAsync();

                        Log.Info($"BerichtePageViewModel::UpdateItemAsync - Bericht {(IsAdding ? "hinzugefügt" : "aktualisiert")}: Id {Item.Id}");

                        // Reading back from the saved entity and keeping it as OriginalItem keeps
                        // the view model in step with what was written.
                        Item.ReadValues(DbItem);
                        Item.OriginalItem = DbItem;

                        if (IsAdding)
                        {
                            // New entries go to the top, matching the newest-first order produced
                            // by LoadDataAsync.
                            if (Items.Any())
                                Items.Insert(0, Item);
                            else
                                Items.Add(Item);

                            SelectedItem = Item;
                        }

                        Item.ClearBusy();
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    // The busy state is cleared here because the exception may be thrown after
                    // SetBusy.
                    Item.ClearBusy();
                    Log.Info("BerichtePageViewModel::UpdateItemAsync - Exception: " + ex.Message);

                    // Retry repeats the whole attempt with a new context; Cancel leaves the loop
                    // and returns false.
                    Retry = Msg.Show("Berichte", "Fehler beim Speichern",
                        "Leider trat ein Fehler beim Speichern auf.<br />" +
                        "Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                        MsgButtons.RetryCancel, MsgIcons.Warning, MsgResult.Retry, ex) == MsgResult.Retry;
                }
            }
            while (Retry);
            return false;
        }

        public bool AdminMode { get; set; }

        public bool IsReadOnly
        {
            get => GetValue<bool>(nameof(IsReadOnly));
            set => SetValue(value, nameof(IsReadOnly));
        }

        /// <summary>
        /// Clears the list, loads the reports for the IDs in data.Parameters and wraps each one so
        /// it inherits the page's read-only state. Errors, including Parameters not being an int
        /// array, are only logged and leave the list partly or wholly empty. The busy indicator is
        /// cleared in every case.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Berichte werden abgerufen...");
            Items.Clear();

            var CTS = new CancellationTokenSource();

            try
            {
                foreach (var x in await LoadDataAsync((int[])data.Parameters, CTS.Token))
                {
                    Items.Add(new BerichtEntryViewModel(x)
                    {
                        IsReadOnly = IsReadOnly
                    });
                }
            }
            catch (Exception ex)
            {
                Log.Info("BerichtePageViewModel::LoadData - Exception: " + ex.Message);
            }
            finally
            {
                ClearBusy();
            }
        }

        async private Task<Priletra.life.data.EntityClasses.Berichte[]> LoadDataAsync(int[] ActiveRegistrationIDs, CancellationToken CancelToken)
        {
            Priletra.life.data.EntityClasses.Berichte[] TnBerichte;

            await using QlDataContext db = ConnectionManager.NewDataContext("BerichtePageViewModel::loadData");
            // Outside admin mode the passed IDs are ignored. Without an active registration the
            // query uses -1 instead of null.
            var TnvIDs = ((AdminMode) ? ActiveRegistrationIDs : new[] { MainModule.TeilnehmerOperations.GetActiveRegistration()?.ID ?? -1 });

            // Admin mode also includes reports flagged as deleted. Results are sorted newest date
            // first.
            TnBerichte = await db.Berichte.TagWith("BerichtePageViewModel::loadData")
                            .Where(x => TnvIDs.Contains(x.TeilnahmeverlaufID) && ((AdminMode) ? true : !x.TechDaten.Geloescht))
                            .OrderByDescending(x => x.Datum)
                            .ToArrayAsync(CancelToken);
            return TnBerichte;
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            // Load requests are always accepted.
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            // Both save hooks return false; this page saves entries only through its dialogs.
            return false;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return false;
        }

        /// <summary>
        /// Marks the report as deleted (TechDaten.Geloescht, as LoadDataAsync filters outside admin
        /// mode) and takes it off the list.
        /// </summary>
        public async void LöscheBericht(BerichtEntryViewModel Item)
        {
            await using QlDataContext db = ConnectionManager.NewDataContext("BerichtePageViewModel::LöscheBericht");
            if (await db.Berichte.SingleOrDefaultAsync(b => b.ID == Item.Id) is { } DbItem)
            {
                DbItem.TechDaten.Geloescht = true;
                DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                DbItem.TechDaten.GeaendertUser = IdentityManager.User.Acronym;
                await db.SaveChangesAsync();
            }
            // The item is removed from the list even when no database row matched its Id.
            Items.Remove(Item);
        }

        /// <summary>
        /// Returns true whatever UpdateItemAsync returned.
        /// </summary>
        public async Task<bool> Save(BerichtEntryViewModel Entry)
        {
            await UpdateItemAsync(Entry);
            return true;
        }
    }
}
