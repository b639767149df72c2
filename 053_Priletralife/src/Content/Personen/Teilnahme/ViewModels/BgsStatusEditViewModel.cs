/*
 * Collects the status, date and reason for a Bgs status change. It starts from the NeuerStatus of
 * the item's current change, the current time and no reason. Once the dialog closes with OK,
 * BgsItemViewModel passes these three values to ChangeStatus.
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
    public class BgsStatusEditViewModel : ViewModelBase
    {
        public BgsStatusEditViewModel(BgsItemViewModel baseItem)
        {
            this.Status = baseItem.Status.NeuerStatus;
            this.Datum = DateTime.Now;
            // A null start value fails the Required rule; with AllowEmptyStrings set to false,
            // that rule also rejects an empty string.
            this.Grund = null;
        }

		[CA.Required]
		public Auftrag.BgsItem.ItemState Status
        {
            get => GetValue<Auftrag.BgsItem.ItemState>(); 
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
