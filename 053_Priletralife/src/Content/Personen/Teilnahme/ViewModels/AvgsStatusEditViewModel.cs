/*
 * Holds the input of the Avgs status-change dialog. It starts with the NeuerStatus of the item's
 * current status change, the current time and no reason. After the dialog returns OK,
 * AvgsItemViewModel reads Status, Grund and Datum and passes them to ChangeStatus.
 */
using Raldero.Components.UI;

using Priletra.connect.dienste.services;
using Priletra.life.Api;
using Priletra.life.data.EnhancedProperties;

using CA = System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;



namespace Priletra.life.Content.Personen.Teilnahme.ViewModels
{
    using Auftrag = Priletra.life.data.EnhancedProperties.TnEnhancedProperties;
    public class AvgsStatusEditViewModel : ViewModelBase
    {
        public AvgsStatusEditViewModel(AvgsItemViewModel baseItem)
        {
            this.Status = baseItem.Status.NeuerStatus;
            this.Datum = DateTime.Now;
            // Grund starts as null, which fails the Required annotation until the user enters a
            // reason.
            this.Grund = null;
        }

		[CA.Required]
		public Auftrag.AvgsItem.ItemState Status
        {
            get => GetValue<Auftrag.AvgsItem.ItemState>(); 
            set => SetValue(value, StatusChanged);
        }
        private void StatusChanged()
        {
        }
		[Required]
		public DateTime Datum
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }

        [CA.MinLength(1)]
        [CA.Required(AllowEmptyStrings = false, ErrorMessage = "Geben Sie einen Grund für die Statusänderung ein.")]
        public string? Grund
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

		protected override bool ChangeTrackingEnabled => true;
	}
}
