/*
 * Two invoice lists built on a shared list base. RelatedReceiptsViewModel loads, on request, the
 * receipts whose predecessor is a given base document, and takes its receipt type from the load
 * message. StornoViewModel always lists cancellation receipts and registers its messenger for that
 * type when constructed.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Raldero.Components.Extensions;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;

using System.Windows;

using Microsoft.EntityFrameworkCore;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Faktura
{

	/// <summary>
	/// the list of all related invoices of the current Base-DOCUMENT
	/// </summary>
	public class RelatedReceiptsViewModel : InvoiceListViewModelBase
	{
		/// <summary>
		/// Called on every PageVm access, so the page model is looked up each time rather than
		/// stored.
		/// </summary>
		private System.Func<InvoicesPageViewModel> PageVmFunction;
		Raldero.Types.Enums.RechnungArten _Type;

		public RelatedReceiptsViewModel(System.Func<InvoicesPageViewModel> PageVmFunction)
		{
			this.PageVmFunction = PageVmFunction;
		}

		public override string TypeNameProposition => "den Bezug";

		public override InvoicesPageViewModel PageVm  => PageVmFunction();

		public override Raldero.Types.Enums.RechnungArten Type => _Type;

		/// <summary>
		/// never show the Date Column
		/// </summary>
		public override Visibility TimeSpanVisibility => Visibility.Collapsed;

		/// <summary>
		/// never show the Group Column
		/// </summary>
		public override Visibility GroupVisibility => Visibility.Collapsed;

        /// <summary>
        /// Collapsed both when Items is null and when it is empty.
        /// </summary>
        public Visibility HasRelatedReceiptsVisibility =>
			Items != null ? this.Items.Any().ToVisibility() : Visibility.Collapsed;
		/// <summary>
		/// clear Content
		/// </summary>
		public void Clear()
		{
			if (Items != null)
			{
				Items.Clear();
            }
            // Raised even when Items is null, so the bound visibility is always re-evaluated.
            base.RaisePropertyChanged(nameof(HasRelatedReceiptsVisibility));
		}


		public override async void LoadData(LoadEventMessage Data)
		{
			// Any other parameter shape is ignored: no busy state, no load, no change to Type.
			if (Data?.Parameters is Tuple<int,RechnungArten> Parameters)
			{
				var VorlageId = Parameters.Item1;
                // Type is set before loading, so it already reflects the new document while the
                // query runs.
                _Type = Parameters.Item2;
                SetBusy("Belege werden abgerufen...");
				var RelatedReceipts = await LoadDataAsync(VorlageId);
				// Replaces the collection instead of filling the old one.
				Items = new ObservableCollection<InvoiceViewModel>(RelatedReceipts.Select(x => new InvoiceViewModel(x)));
				base.RaisePropertyChanged(nameof(HasRelatedReceiptsVisibility));
				ClearBusy();
			}
		}

		private async Task<Rechnungen[]> LoadDataAsync(int VorlageId)
		{
			await using (var db = ConnectionManager.NewDataContext("RelatedReceiptsViewModel::LoadDataAsync"))
			{
				// Read-only query that also loads each receipt's Zahlungsbedingung and skips
				// deleted rows. Results are newest ID first, e.g. IDs 5, 9, 7 come back as 9, 7,
				// 5.
				return await db.Rechnungen.AsNoTracking().OfType<Rechnungen>().Include("Zahlungsbedingung")
				.Where(r => r.VorgängerReID != null && r.VorgängerReID == VorlageId && r.TechDaten.Geloescht == false).OrderByDescending(r => r.ID).ToArrayAsync();
			}
		}
	}



	public class StornoViewModel : InvoiceListViewModelBase
	{
		public StornoViewModel():base()
		{
			// Type is the fixed cancellation type here.
			InitialzeMessenger(Type);
		}

		public override Raldero.Types.Enums.RechnungArten Type => RechnungArten.InvoiceCancellation;

		public override Visibility TimeSpanVisibility => Visibility.Visible;

		public override Visibility GroupVisibility => Visibility.Collapsed;

		public override string TypeNameProposition => "den Stornobeleg";
	}
}
