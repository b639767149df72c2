/*
 * Loads the client's tax types and writes the position list back to the database. LoadData fills
 * Steuerarten and then opens a new Produkt add; LoadDataRequested asks for this only while
 * Steuerarten is empty. SaveData updates or inserts each listed position, soft-deletes stored
 * positions no longer listed, and saves together with the invoice when something changed and the
 * user may edit receipts. It then rebuilds Invoice.Positions from the saved entities and
 * broadcasts a refresh message. Failures other than permission errors go through an
 * Abort/Retry/Ignore dialog, where Retry repeats the whole save.
 */
using Microsoft.EntityFrameworkCore;
namespace Priletra.life.Content.Faktura {
    public partial class PositionsViewModel : Raldero.Infrastructure.BaseClasses.ListDataItemsViewModel<PositionViewModel> {


        public override void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data) { LoadData(); }
        /// <summary>
        /// The override returns before this finishes; StartAddPosition runs only after the tax
        /// types are in place, which CreatePosition needs for its default tax. Only the client's
        /// non-deleted types are kept, newest validity first, then by code.
        /// </summary>
        private async void LoadData() {
            await using (var db = ConnectionManager.NewDataContext()) {
                data.EntityClasses.Steuerarten[] _Steuerarten =
                    await db.Steuerarten
                            .AsNoTracking()
                            .Where(s => s.MandantID == Identity.IdentityManager.ClientId && s.TechDaten.Geloescht == false)
                            .OrderByDescending(s => s.Gueltigkeit.Von)
                            .ThenBy(s => s.Kuerzel)
                            .ToArrayAsync();
                // The existing ObservableCollection is refilled rather than replaced, so anything
                // holding it sees the change through its notifications.
                Steuerarten.Clear();
                foreach (data.EntityClasses.Steuerarten item in _Steuerarten) {
                    Steuerarten.Add(item);
                }
            }
            StartAddPosition();
            UpdateHasContextPositions();
        }
        public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data) {
            return Steuerarten.Any() == false;
        }

        public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data) {
            return !Invoice.IsReadOnly && !Invoice.IsLocked;
        }
        public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data) {
            // Each pass opens a new data context; only the Retry choice below starts another pass.
            while (true) {
                try {
                    // A lock found here is thrown into the catch below, so it goes through the
                    // same error dialog.
                    if (Invoice.IsLocked)
                        throw new InvalidOperationException("Der Beleg kann nicht bearbeitet werden, da er blockiert ist.");

                    using (var db = ConnectionManager.NewDataContext("PositionsViewModel::SaveData")) {
                        // This local Invoice is the tracked entity with its positions, while
                        // this.Invoice is the view model.
                        data.EntityClasses.Rechnungen Invoice = db.Rechnungen.Include("Positionen").Where(x => x.ID == this.Invoice.ID).Single();
                        var ReferenceNumbers = db.Referenznummern.Include("Art").Where(x => x.RechnungID.HasValue && x.RechnungID.Value == this.Invoice.ID && !x.TechDaten.Geloescht).ToArray();

                        // Positionen Update/Insert
                        foreach (PositionViewModel Pos in Items) {
                            data.EntityClasses.Rechnungspositionen Booking;
                            // A positive ID means an existing row; anything else is inserted, and
                            // the new entity becomes OriginalItem so the sync after SaveChanges
                            // can match it by its generated ID.
                            if (Pos.ID > 0) { // Update
                                Booking = Invoice.Positionen.Single(x => x.ID == Pos.ID);
                            }
                            else { // Insert
                                Booking = new data.EntityClasses.Rechnungspositionen() { RechnungID = this.Invoice.ID };
                                db.Rechnungspositionen.Add(Booking);

                                // OriginalItem für CalculatePositions setzen
                                Pos.OriginalItem = Booking;
                            }

                            var BookingEntry = db.Entry(Booking);

                            Pos.WriteValues(Booking); // Werte der ViewModels in DataModels schreiben

                            // Change stamps go only on rows that already existed, not on rows
                            // added in this pass.
                            if (BookingEntry.State != Microsoft.EntityFrameworkCore.EntityState.Added) {
                                Booking.TechDaten.GeaendertDatum = DateTime.Now;
                                Booking.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                            }
                        }

                        // Positionen löschen
                        int[] PosIds = Items.Select(x => x.ID).ToArray();
                        // Stored positions missing from Items are flagged deleted rather than
                        // removed; rows already flagged are skipped, so their original deletion
                        // stamp stays.
                        var ToBeDeleted = Invoice.Positionen.Where(x => !PosIds.Contains(x.ID)).ToArray();
                        int[] DeletedPositionIds = ToBeDeleted.Select(x => x.ID).ToArray();
                        foreach (data.EntityClasses.Rechnungspositionen item in ToBeDeleted) {
                            if (item.TechDaten.Geloescht)
                                continue;
                            item.TechDaten.Geloescht = true;
                            item.TechDaten.GeloeschtDatum = DateTime.Now;
                            item.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                        }

                        this.Invoice.WriteValues(Invoice);
                        // The permission check runs only when the context has changes, so saving
                        // an unchanged invoice succeeds without edit rights.
                        if (db.HasChanges(true)) {
                            if (!Managers.InvoiceManager.Instance.CanWriteReceipts || Managers.Permissions.PermissionManager.AllowCommand<RechnungBearbeitenPage>(RechnungBearbeitenPage.EditReceiptCommand) == false) {
                                throw new Managers.Permissions.PermissionException("Sie besitzen nicht die erforderlichen Berechtigungen zum Bearbeiten eines Belegs.");
                            }
                            Invoice.TechDaten.GeaendertDatum = DateTime.Now;
                            Invoice.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                            db.SaveChanges();

                            // Beleg
                            Log.Info($"{nameof(PositionsViewModel)}::{nameof(SaveData)} for ID: {Invoice.ID}");

                            // Neue Positionen aufnehmen
                            var Positionen = this.Invoice.Positions;
                            foreach (PositionViewModel Pos in Items) {
                                // Items are matched to the invoice's positions by OriginalItem ID,
                                // and any that are not there yet are appended.
                                if (!Positionen.Any(x => x.OriginalItem.ID == Pos.OriginalItem.ID)) {
                                    Positionen.Add(Pos);
                                }
                            }

                            // Gelöschte Positionen entfernen
                            foreach (PositionViewModel Pos in Positionen.Where(x => x.TechDaten.Geloescht || DeletedPositionIds.Contains(x.ID)).ToArray()) {
                                Positionen.Remove(Pos);
                            }

                            // Positionen SortOrder sicherstellen
                            PositionViewModel[] SortedPositions = Positionen.OrderBy(x => x.Reihenfolge).Reverse().ToArray();
                            for (var i = 0; i < SortedPositions.Length; i++) {
                                PositionViewModel Pos = SortedPositions[i];
                                Positionen.Move(Positionen.IndexOf(Pos), 0);
                                Pos.OriginalItem = Invoice.Positionen.Single(x => x.ID == Pos.OriginalItem.ID);
                                Pos.RestoreOriginalValues();
                            }

                            // Update Beleg
                            this.Invoice.OriginalItem = Invoice;
                            this.Invoice.RestoreOriginalValues(); // OriginalItem -> ViewModel

                            // Update Pos. Liste
                            DevExpress.Mvvm.Messenger.Default.Send(new Raldero.Infrastructure.Messages.LoadEventMessage(this, Raldero.Infrastructure.Messages.LoadReasons.Service, $"Refresh:{this.Invoice.ID}"), null, this.Invoice.Art);
                        }
                    }

                    return true;
                }
                catch (Managers.Permissions.PermissionException) { throw; }
                catch (Exception ex) {
                    Log.Error("Exception on PositionsViewModel.SaveData(): " + ex.Message);
                    // Ignore reports success without anything saved, Abort (the default) reports
                    // failure, and Retry or any other result loops back for a full new attempt.
                    switch (Raldero.Components.Dialogs.Msg.Show(Resources.Strings.SaveErrorMessageDialogTilte, Resources.Strings.SaveErrorMessageTitle, Resources.Strings.SaveErrorMessageIgnoreCancelRetry, Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Abort, ex)) {
                        case Raldero.Components.Dialogs.MsgResult.Ignore:
                            return true;
                        case Raldero.Components.Dialogs.MsgResult.Abort:
                            return false;
                        case Raldero.Components.Dialogs.MsgResult.Retry:
                        default:
                            break;
                    }
                }
            }
        }

    }
}
