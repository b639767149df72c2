/*
 * Holds the state the position editor shares: the owning invoice, the loaded tax types, the edited
 * position with its mode and caption, and a flag for positions that carry a context. SetInvoice
 * activates a fiscal year for the invoice and then loads its positions into the list. SetProduct
 * fills the edited position from a product row read from the database.
 */
using Microsoft.EntityFrameworkCore;
namespace Priletra.life.Content.Faktura {
    public partial class PositionsViewModel : Raldero.Infrastructure.BaseClasses.ListDataItemsViewModel<PositionViewModel> {

        public InvoiceViewModel Invoice { get => GetValue<InvoiceViewModel>(); set => SetValue(value); }
        public bool HasContextPositions { get => GetValue<bool>(); set => SetValue(value); }

        public void UpdateHasContextPositions() {
            // True as soon as one position has a KontextArt; it is refreshed after loading and
            // after confirming a position.
            HasContextPositions = Items.Any(x => x.KontextArt.HasValue);
        }

        public Raldero.Components.Commands.RelayCommand<string> OperationCommand { get; private set; }

        internal void SetInvoice(InvoiceViewModel Invoice) {
            this.Invoice = Invoice;
            // Ggf. Fiscal Year aktivieren
            {
                // The fiscal year follows the invoice date, else the start of the service period,
                // else its end, else today.
                DateTime ActiveDate = (Invoice.DatumRe ?? Invoice.Leistungszeitraum?.Von ?? Invoice.Leistungszeitraum?.Bis) ?? DateTime.Now.Date;
                Content.Finanzen.BookingManager.GetInstance().ActivateFiscalYear(ActiveDate);
            }
            // The list is rebuilt from Invoice.Positions and holds the same objects rather than
            // copies.
            ClearPositions();

            foreach (var Position in Invoice.Positions) {
                AddPosition(Position);
            }
        }

        /// <summary>
        /// Being async void, exceptions raised after the await, such as the one SingleAsync throws
        /// when no product has this ID, are not returned to the caller.
        /// </summary>
        internal async void SetProduct(int ProductId) {
            if (EditedPosition == null)
                throw new ArgumentNullException(nameof(EditedPosition));

            await using var db = ConnectionManager.NewDataContext("PositionsViewModel::SetProduct");
            var Product = await db.Produkte.AsNoTracking().Where(p => p.ID == ProductId).SingleAsync();
            // Text, price and unit are filled only while still empty, so user input is kept;
            // account, booking key and cost center are overwritten by any product value, except on
            // a Gutschrift where they stay as they are.
            if (string.IsNullOrEmpty(EditedPosition.Bezeichnung))
                EditedPosition.Bezeichnung = Product.Bezeichnung;
            if (string.IsNullOrEmpty(EditedPosition.Positionstext))
                EditedPosition.Positionstext = Product.Beschreibung;
            if (Invoice.Art != Raldero.Types.Enums.RechnungArten.Gutschrift) {
                    if (Product.Erlöskonto.HasValue)
                        EditedPosition.Konto = Product.Erlöskonto;
                    if (Product.Buchungsschlüssel.HasValue)
                        EditedPosition.Buchungsschlüssel = Product.Buchungsschlüssel;
                    if (!string.IsNullOrEmpty(Product.Kostenstelle))
                        EditedPosition.Kostenstelle = Product.Kostenstelle;
            }
            if (!EditedPosition.Einzelpreis.HasValue) {
                if (Product.Preis.HasValue)
                    EditedPosition.Einzelpreis = Product.Preis;
            }
            if (string.IsNullOrEmpty(EditedPosition.Einheit))
                if (!string.IsNullOrEmpty(Product.Einheit))
                    EditedPosition.Einheit = Product.Einheit;

            EditedPosition.RaiseProductChanged();
        }

        public bool HasEditFocus { get => GetValue<bool>(); set => SetValue(value); }

        public System.Collections.ObjectModel.ObservableCollection<data.EntityClasses.Steuerarten> Steuerarten {
            get => GetValue<System.Collections.ObjectModel.ObservableCollection<data.EntityClasses.Steuerarten>>();
            set => SetValue(value);
        }

        public PositionEditViewModel EditedPosition { get => GetValue<PositionEditViewModel>(); set => SetValue(value); }
        public EditModes EditMode {
            get => GetValue<EditModes>();
            set => SetValue(value, EditModeChanged);
        }

        public string EditedPositionCaption { get => GetValue<string>(); set => SetValue(value); }
        public string PositionsCaption { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Only Add and Edit set a caption; any other mode keeps the previous one.
        /// </summary>
        private void EditModeChanged() {
            switch (EditMode) {
                case EditModes.Add:
                    EditedPositionCaption = "Neue Position";
                    break;
                case EditModes.Edit:
                    EditedPositionCaption = "Position bearbeiten";
                    break;
            }
        }

    }
}
