/*
 * Wraps a BgsItem for binding and changes its status either directly through the Status setter or
 * through a dialog. ChangeStatusCommand opens a BgsStatusEditViewModel prefilled from the current
 * status. Only an OK result passes status, reason and date to ChangeStatus and raises
 * notifications for Status and the history properties.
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
    public class BgsItemViewModel : SettlementItemViewModel
    {
		public override string SettlementTypeName
		{
			get
			{
				return "Bildungsgutschein";
			}
		}

        public BgsItemViewModel() : this(new Auftrag.BgsItem())
        {

        }

        public BgsItemViewModel (Auftrag.BgsItem item) : base(item)
        {
			this.ChangeStatusCommand = new RelayCommand(ChangeStatusCommandExecuted, ChangeStatusCommandCanExecute);
		}

		public Auftrag.BgsItem BaseItem
        {
            // The cast holds because both constructors hand a BgsItem to the base constructor.
            get => (Auftrag.BgsItem)this.baseItem;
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
			// Throws ArgumentNullException when no dialog service named StatusEditDialog can be
			// found.
			var dlg = this.GetDialogService("StatusEditDialog");

			if (dlg == null)
			{
				throw new ArgumentNullException(nameof(dlg));
			}

            var vm = new BgsStatusEditViewModel(this);


			var dialogResult = dlg.ShowDialog(MessageBoxButton.OKCancel, "Statusänderung", vm);

			if (dialogResult != MessageBoxResult.OK)
			{
				return;
			}

			this.BaseItem.ChangeStatus(vm.Status, vm.Grund, vm.Datum);

			this.RaisePropertiesChanged(nameof(this.Status),
				nameof(this.Statusänderungen),
				nameof(this.HasStatusänderungen));
		}

		public Auftrag.BgsItem.ItemStateChange[] Statusänderungen
        {
			// Slices off the last change; with four entries, three are returned. An empty list
			// makes ..^1 out of range, so the slice throws.
			get => BaseItem.StatusÄnderungen.ToArray()[..^1];
        }

        public bool HasStatusänderungen
        {
			// True only when at least two changes exist, because the last one is excluded above.
			get => this.Statusänderungen.Any();
        }


        public Auftrag.BgsItem.ItemStateChange Status
        {
            get => BaseItem.Status;

            set
            {
                if(BaseItem.Status == value)
                {
                    return;
                }

                // Called with the status only, without the reason and date that the dialog path
                // supplies.
                BaseItem.ChangeStatus(value);

				this.RaisePropertiesChanged(nameof(this.Status),
					nameof(this.Statusänderungen));
			}
        }
    }
}
