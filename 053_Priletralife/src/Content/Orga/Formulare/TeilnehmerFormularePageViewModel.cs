/*
 * Manages the list of filled-in forms for one person in a docked page. LoadData replaces Items
 * with that person's non-deleted forms, each wrapped in a TnFormularViewModel. GetFormular handles
 * new forms: it stores a generated PDF stream in the document library, adds a matching database
 * row and puts the entry at the top of the list. Editing and deleting both go through
 * UpdateItemAsync, which uses a fresh data context, copies the view model's values into the entity
 * and saves only when something changed. The two dialog commands are shared by the variables
 * dialog and the edit dialog, whose results decide what happens next.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Orga.Fristen.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Extensions;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Formulare;
using Priletra.life.Identity;
using Priletra.life.Reporting;
using Raldero.DataInterface;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Events;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Rechte;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.Docking;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using OrgaVM = Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Data = Priletra.life.data.EntityClasses;
using Raldero.Components.UI;

namespace Priletra.life.Content.Orga.Formulare
{
    /// <summary>
    /// Das Hauptelement für das Formularekomponent im Dock
    /// </summary>
    public partial class TeilnehmerFormularePageViewModel : ListDataItemsViewModel<TnFormularViewModel>
    {
        /// <summary>
        /// Both dialogs are shown with these two commands, so they share the same captions and
        /// results. OK is the default button and Cancel is the cancel button.
        /// </summary>
        private readonly UICommand OkDialogCommand;
        private readonly UICommand CancelDialogCommand;
        /// <summary>
        /// The document library that holds the generated PDF files. Open, Print and GetFormular all
        /// reach the files through it by document ID.
        /// </summary>
        private readonly OnlineDokumentenBibliothek library = new OnlineDokumentenBibliothek("TnFormularelib", MainModule.DbConnectionString, "[intern] Formulare_(Formulare)", InterneBibliotheksarten.Sammlung_TnFormulare);


        /// <summary>
        /// Konstruktor
        /// </summary>
        public TeilnehmerFormularePageViewModel()
        {
            this.OkDialogCommand = new UICommand()
            {
                Id = MessageResult.OK,
                Caption = "_Speichern & weiter",
                IsCancel = false,
                IsDefault = true
            };
            this.CancelDialogCommand = new UICommand()
            {
                Id = MessageResult.Cancel,
                Caption = "Abbre_chen und Formularerstellung abbrechen",
                IsCancel = true,
                IsDefault = false
            };
        }

        /// <summary>
        /// Ruft einmalig die Daten ab
        /// </summary>
        /// <param name="data"></param>
        public override async void LoadData(LoadEventMessage data)
        {
            // The page stays busy until every loaded form has been added. The list is cleared
            // first, so loading again replaces the entries and never appends duplicates.
            base.SetBusy("Formulare werden abgerufen...");
            this.Items.Clear();

            // The message parameters must be an AutoLoadPerson, otherwise the cast throws. Each
            // entity becomes its own view model before it is added.
            foreach (var item in (await this.LoadDataAsync((AutoLoadPerson)data.Parameters, new CancellationTokenSource().Token)).Select(x => new TnFormularViewModel(x)))
                this.Items.Add(item);

            base.ClearBusy();
        }

        /// <summary>
        /// The person's forms that are not deleted, each with its template.
        /// </summary>
        private async System.Threading.Tasks.Task<Priletra.life.data.EntityClasses.Formulare[]> LoadDataAsync(AutoLoadPerson Person, CancellationToken Token)
        {
            // A new context is used for each load and disposed when the method ends. AsNoTracking
            // fits because the rows are only read here, and changes are saved later through
            // UpdateItemAsync with its own context.
            await using var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync));
            return await db.Formulare.AsNoTracking()
                .Include(x => x.Formularvorlage)
                .Where(x => x.PersonID == Person.ID && x.TechDaten.Geloescht == false)
                .ToArrayAsync(Token);
        }

        /// <inheritdoc/>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            // The page accepts every load request.
            return true;
        }

        /// <inheritdoc/>
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            // Saving through the page's save event is declined. Forms are saved one at a time
            // through UpdateItemAsync instead.
            return false;
        }

        /// <inheritdoc/>
        public override bool SaveData(SaveEventMessage data)
        {
            return false;
        }

        /// <summary>
        /// Löscht das Formular per Dialog
        /// </summary>
        /// <param name="item"></param>
        public async void DeleteByDialog(TnFormularViewModel item)
        {
            // The default answer is No, so the form is deleted only after an explicit Yes.
            if (Msg.Show("Dokument löschen", "Dokument löschen",
                $"Das Dokument {item.BezeichnungVorlage} vom {item.Datum.ToShortDateString()} wird gelöscht." +
                $"<br/><br/>Wollen Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                // The entry is marked as deleted in its technical data rather than removed. Items
                // loses the row only when UpdateItemAsync reports success, so a failed or
                // cancelled save keeps it visible.
                item.TechDaten.DeletedNow();
                if (await this.UpdateItemAsync(item))
                    this.Items.Remove(item);
            }
        }

        /// <summary>
        /// Öffnet das Dokument zum Formular
        /// </summary>
        /// <param name="Formular"></param>
        public void OpenDocument(TnFormularViewModel Formular)
        {
            // Looks up the library file by the form's DokumentId and opens it.
            this.library.GetFileByID(Formular.DokumentId).Open();
        }

        /// <summary>
        /// Öffnet das Dokument zum Formular zur Sofortausgabe an einen Drucker
        /// </summary>
        /// <param name="Formular"></param>
        public void PrintDocument(TnFormularViewModel Formular)
        {
            // Same lookup as OpenDocument, but the file is sent straight to printing.
            this.library.GetFileByID(Formular.DokumentId).Print();
        }

        /// <summary>
        /// Erstellt das ausgefüllte Formular
        /// </summary>
        /// <param name="Vorlage"></param>
        /// <param name="PersonId"></param>
        /// <param name="tvid"></param>
        /// <param name="Stream"></param>
        internal void GetFormular(Formularvorlagen Vorlage, int? PersonId, int? tvid, Stream Stream)
        {
            // A null stream creates nothing. The busy flag and cursor are still reset at the end.
            if (Stream != null)
            {
                // The file name is the template's Bezeichnung, a space, the current date as
                // yyyyMMdd, and ".pdf".
                var entry = this.library.DirectoryRootTreeNode.CreateFile(Stream, Vorlage.Bezeichnung + " " + DateTime.Now.ToString("yyyyMMdd") + ".pdf");

                // A database row is written only when the library returns a file entry that has an
                // ID. Otherwise the file is left without a form record.
                if (entry is OnlineDirectoryEntryFile file)
                {
                    if (file.ID.HasValue)
                    {
                        var item = new Data.Formulare()
                        {
                            DokumentID = file.ID.Value,
                            FormularvorlageID = Vorlage.ID,
                            PersonID = PersonId,
                            Status = (int)Raldero.Types.Enums.FormularStatus.Erstellt
                        };
                        // The template mode decides what the form is linked to. Tv adds the
                        // Teilnahmeverlauf ID. Auftrag replaces the person with the active
                        // Auftrag. Any other mode keeps only the person link.
                        switch ((Priletra.life.Formulare.VorlagenModus)Vorlage.Modus)
                        {
                            case Priletra.life.Formulare.VorlagenModus.Tv:
                                item.TeilnahmeverlaufID = tvid;
                                break;
                            case Priletra.life.Formulare.VorlagenModus.Auftrag:
                                item.PersonID = null;
                                item.AuftragID = AuftragContainer.AktivAuftragID;
                                break;
                            default:
                                break;
                        }
                        using (var db = ConnectionManager.NewDataContext("GetFormular"))
                        {
                            db.Formulare.Add(item);
                            // The row is saved synchronously before the list is updated, so the
                            // new entry on screen has already been stored.
                            db.SaveChanges();

                            // Vorlage is set explicitly because the new entity carries only the
                            // template's ID, not the template object that the displayed name and
                            // version come from.
                            this.Items.Insert(0, new TnFormularViewModel(item) { Vorlage = Vorlage });
                            this.SelectedItem = this.Items.First();

                            Msg.Show("Formulare", "Formular erfolgreich erstellt",
                                "Das Formular wurde erfolgreich erstellt.\n\n" +
                                "Sie finden den Eintrag am Anfang der Liste. Per Doppelklick auf die Zeile, " +
                                "können Sie das Dokument öffnen und einsehen, sofern Sie die entsprechende Software dafür haben.", MsgButtons.OK, MsgIcons.Information);
                        }
                    }
                }
            }
            // Reached on every normal return, whether or not a form was created.
            this.IsCreating = false;
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Ruft die Information ab, ob ein neuer Bericht gerade erstellt wird
        /// </summary>
        public bool IsCreating
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Trägt weitere Werte per Dialog ein
        /// </summary>
        /// <param name="Variables"></param>
        /// <returns></returns>
        public bool FillVariablesByDialog(Priletra.life.Formulare.Variable[] Variables)
        {
            // Only OK returns true. Cancel, or closing the dialog any other way, returns false.
            // The variables array is passed to the dialog as its content.
            switch (GetDialogService("FillVariablesDialog").ShowDialog(new[] { this.OkDialogCommand, this.CancelDialogCommand }, "Weitere Werte erfassen", Variables).Id)
            {
                case MessageResult.OK:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Speichert das Entity
        /// </summary>
        /// <param name="Item"></param>
        /// <returns></returns>
        async Task<bool> UpdateItemAsync(TnFormularViewModel Item)
        {
            // Each pass opens a new context. The loop ends on success, or when the user declines
            // to retry after an error.
            while (true)
                try
                {
                    await using (var db = ConnectionManager.NewDataContext("UpdateItemAsync"))
                    {
                        // An Id of 0 means the entity has never been saved. That entity is
                        // attached as new. Any other Id is reloaded together with its template.
                        var isAdding = Item.Id == 0;
                        Data.Formulare dbItem;
                        if (isAdding)
                        {
                            dbItem = Item.OriginalItem;
                            db.Formulare.Add(dbItem);
                        }
                        else
                            dbItem = await db.Formulare.Include(x => x.Formularvorlage).SingleAsync(b => b.ID == Item.Id);

                        // WriteValues copies only the values that differ, so an unedited item
                        // leaves the entity unchanged.
                        Item.WriteValues(dbItem);

                        // The change stamp is set and the save runs only if the context sees
                        // changes. With no changes the method still returns true, without touching
                        // the database.
                        if (db.HasChanges(true))
                        {
                            dbItem.TechDaten.GeaendertDatum = DateTime.Now;
                            dbItem.TechDaten.GeaendertUser = IdentityManager.User.Acronym;

                            Item.SetBusy("Eintrag wird gespeichert...");
                            await db.SaveChangesAsync();
                            Log.Info($"TeilnehmerFormularePageViewModel::UpdateItemAsync - Formular {(isAdding ? "hinzugefügt" : "aktualisiert")}: Id {Item.Id}");

                            // Reading back after the save gives the view model the values the
                            // database assigned, such as the new ID. The saved entity then becomes
                            // the new original.
                            Item.ReadValues(dbItem);
                            Item.OriginalItem = dbItem;
                            if (isAdding)
                                this.Items.Add(Item);

                            Item.ClearBusy();
                        }

                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // The busy state is cleared before the message so the item is not stuck busy
                    // while the user decides.
                    Item.ClearBusy();
                    Log.Info("TeilnehmerFormularePageViewModel::UpdateItemAsync - Exception: " + ex.Message);
                    // Retry starts a new pass with a fresh context. Cancel ends the loop and the
                    // method returns false.
                    if (Msg.Show("Formulare", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf." +
                        $"<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an " +
                        $"Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                        MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry)
                        continue;
                    break;
                }
            return false;
        }

        /// <summary>
        /// Startet das Bearbeiten des Formulars per Dialog
        /// </summary>
        /// <param name="Entry"></param>
        public async void StartEditByDialog(TnFormularViewModel Entry)
        {
            // The dialog is shown again until it ends in Cancel, in a close, or in an OK whose
            // save succeeded.
            var Dialog = GetDialogService("EditEntryDialog");

            while (true)
                switch (Dialog.ShowDialog(new[] { this.OkDialogCommand, this.CancelDialogCommand }, "Eintrag bearbeiten", Entry).Id)
                {
                    // Cancel undoes the edits made in the dialog by restoring the original values.
                    case MessageResult.Cancel:
                        // Abgebrochen - ursprüngliche Werte wiederherstellen
                        Entry.RestoreOriginalValues();
                        return;
                    case MessageResult.OK:
                        // Speichern
                        if (await UpdateItemAsync(Entry))
                            return;
                        // The save failed and the retry prompt was declined. The dialog reopens
                        // and the edits are kept.
                        break;
                    // Closing the dialog without OK or Cancel leaves the edited values in place.
                    default:
                        // Geschlossen - nichts machen
                        return;
                }
        }
    }
}
