/*
 * Wraps an AvgsItem for binding and lets the user change its status through a dialog.
 * ChangeStatusCommand runs StartChangeStatusByDialog, which opens an AvgsStatusEditViewModel
 * prefilled from the current status. Only an OK result writes status, reason and date to the item
 * through ChangeStatus and refreshes the dependent properties. Setting Status directly also calls
 * ChangeStatus, but without a reason or date.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Xpf;

using Microsoft.OData.Client;

using Raldero.Components.Commands;
using Raldero.Components.UI;

using Priletra.connect.dienste.services;
using Priletra.life.Api;
using Priletra.life.data.EnhancedProperties;

using System.ComponentModel.DataAnnotations;
using CA = System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;



namespace Priletra.life.Content.Personen.Teilnahme.ViewModels
{
    using Auftrag = Priletra.life.data.EnhancedProperties.TnEnhancedProperties;
    public class AvgsItemViewModel : SettlementItemViewModel
    {
        /// <summary>
        /// Builds a new array of four fixed goal texts on every read, so changes to a returned
        /// array never reach later callers.
        /// </summary>
        public static string[] AvgsZiele
        {
            get
            {
                return new string[]
                {
                "Heranführung an den Ausbildungs- und Arbeitsmarkt, sowie Feststellung, Verringerung oder Beseitigung von Vermittlungshemmnissen",
                "Vermittlung in eine versicherungspflichtige Beschäftigung",
                "Heranführung an selbstständige Tätigkeit",
                "Stabilisierung einer Beschäftigungsaufnahme"
                };
            }
        }
		public override string SettlementTypeName
		{
			get
			{
				return "AV-Gutschein";
			}
		}

        public AvgsItemViewModel() : this(new Auftrag.AvgsItem())
        {

        }

        public AvgsItemViewModel(Auftrag.AvgsItem item) : base(item)
        {
            this.ChangeStatusCommand = new RelayCommand(ChangeStatusCommandExecuted, ChangeStatusCommandCanExecute);
        }

		public Auftrag.AvgsItem BaseItem
		{
			// Both constructors pass an AvgsItem to the base constructor, and this cast depends on
			// that.
			get => (Auftrag.AvgsItem)this.baseItem;
		}

		public RelayCommand ChangeStatusCommand { get; }

		private bool ChangeStatusCommandCanExecute(object? arg)
		{
			return true;
		}

		private void ChangeStatusCommandExecuted(object? arg)
		{
			this.StartChangeStatusByDialog();
		}

		private void StartChangeStatusByDialog()
		{
			// A dialog service registered under StatusEditDialog must be reachable from this view
			// model; otherwise an ArgumentNullException is thrown.
			var dlg = this.GetDialogService("StatusEditDialog");

			if (dlg == null)
			{
				throw new ArgumentNullException(nameof(dlg));
			}

            var vm = new AvgsStatusEditViewModel(this);


			var dialogResult = dlg.ShowDialog(MessageBoxButton.OKCancel, "Statusänderung", vm);

			// Cancelling or closing the dialog leaves the item unchanged.
			if (dialogResult != MessageBoxResult.OK)
			{
				return;
			}

			this.BaseItem.ChangeStatus(vm.Status, vm.Grund, vm.Datum);

			this.RaisePropertiesChanged(nameof(this.Status),
				nameof(this.Statusänderungen),
				nameof(this.HasStatusänderungen));
		}

		public string Ziel
        {
            get => BaseItem.Ziel;

            set
            {
                if(BaseItem.Ziel == value)
                {
                    return;
                }

                BaseItem.Ziel = value;

                this.RaisePropertyChanged(nameof(this.Ziel));
            }
        }

        public Auftrag.AvgsItem.ItemStateChange[] Statusänderungen
        {
			// Returns every change except the last one; for example, three entries yield the first
			// two. The list must hold at least one entry, because ..^1 is out of range on an empty
			// array and the slice throws.
			get => BaseItem.StatusÄnderungen.ToArray()[..^1];
        }

        public bool HasStatusänderungen
        {
			// True only when the item holds at least two changes, since the last one is cut off
			// above.
			get => this.Statusänderungen.Any();
        }


        public Auftrag.AvgsItem.ItemStateChange Status
        {
            get => BaseItem.Status;

            set
            {
                // Equal values return early, so ChangeStatus is not called and no notifications
                // are raised.
                if(BaseItem.Status == value)
                {
                    return;
                }

                BaseItem.ChangeStatus(value);

				this.RaisePropertiesChanged(nameof(this.Status),
					nameof(this.Statusänderungen));
			}
        }
    }
}
