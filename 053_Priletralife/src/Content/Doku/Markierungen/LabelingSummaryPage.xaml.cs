using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using DevExpress.Xpf.Editors;

using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;

using Priletra.life.Options;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Priletra.Navigator;

namespace Priletra.life.Content.Doku.Markierungen {
	/// <summary>
	/// Interaction logic for LabelingSummaryPage.xaml
	/// </summary>
	public partial class LabelingSummaryPage : BasePage {
		public LabelingSummaryPage() {
			// The DataContext is set before InitializeComponent so that bindings created from the
			// XAML resolve against this view model from the start.
			DataContext = new LabelingSummaryPageViewModel();
			InitializeComponent();
		}

		public static string GetTitel(params object[] parameter) => "Markierte Einträge";

		internal LabelingSummaryPageViewModel ViewModel => (LabelingSummaryPageViewModel) DataContext;

		/// <summary>
		/// Static variant, looked up by page name. Like the instance override, it always reports
		/// Ausgeschlossen whatever the arguments.
		/// </summary>
		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Ausgeschlossen;

		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Ausgeschlossen;

		protected override void ActivateActionMenu() {
			AddMenuItem(CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.Stop, isRightAligned: false, BasePageCore.IconColors.Black, BasePageCore.IconColors.Default);
			AddMenuItem(GotoMarkierungen, "Markierungen bearbeiten...", BasePageCore.Icons.Edit, isRightAligned: false, BasePageCore.IconColors.Yellow);
		}

		/// <summary>
		/// Opens the generic predefined-data page on the Markierungen view, where the categories
		/// shown here are edited.
		/// </summary>
		private void GotoMarkierungen(object sender, EventArgs e) => MainModule.NavigateTo(typeof(PredefinedDataPage), [typeof(MarkierungenView)], "Markierungen");

		/// <summary>
		/// Loading starts on the view model here. Returning true lets the base class go on with the
		/// background part.
		/// </summary>
		protected override bool LoadDataAsyncBegin(object Argument) {
			ViewModel.LoadData(new LoadEventMessage(this, LoadReasons.DataLoad));
			return true;
		}

		/// <summary>
		/// Only the context is renewed in the background. There is no result, so LoadedData arrives
		/// as null.
		/// </summary>
		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close) {
			RenewContext(worker);
			return null;
		}

		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) {
		}

		/// <summary>
		/// On an error the user is asked. OK clears the busy state, and returning false asks the
		/// base class to load again. Returning true ends loading. A canceled load keeps the busy
		/// state.
		/// </summary>
		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled) {
			if (Exception is not null) {
				switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.OKCancel, MsgIcons.Error, MsgResult.OK, Exception)) {
				case MsgResult.OK:
					ViewModel.ClearBusy();
					break;
				case MsgResult.Retry:
					return false;
				}
			} else if (!Canceled) ViewModel.ClearBusy();
			return true;
		}

		/// <summary>
		/// The loop repeats the attempt for any dialog answer that does not return. Cancel counts
		/// as success and OK as failure.
		/// </summary>
		protected override bool SaveData(bool Cancel, bool Closing = false) {
			while (true) {
				ViewModel.SetBusy(Strings.BusySaveData);
				try {
					ViewModel.ClearBusy();
					return true;
				}
				catch (Exception ex) {
					ViewModel.ClearBusy();
					switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryCancel, MsgIcons.Error, MsgResult.OK, ex)) {
					case MsgResult.Cancel:
						return true;
					case MsgResult.OK:
						return false;
					}
				}
			}
		}

		public override void Print(bool Preview, bool Design) {
			// The navigation relations let the report walk from categories to entries and back
			// again under the "Daten" root.
			var relations = new EntityDataProvider.NavigationProperties("Daten");
			relations.Add("Markierungen").Add("Einträge");
			relations.Add("Einträge").Add("Markierungen");
			// Only rows that pass the grid's current filter are printed.
			var Documents = DataListGrid.GetFilteredRows<LabelingEntryViewModel>();
			var Categories = ViewModel.Items.Select(x => new LabelPrintModel(x)).ToArray();
			// Each entry receives the full category array so the report can resolve its
			// categories.
			var Eintraege = Documents.Select(x => new LabelledEntryPrintModel(x, Categories)).ToArray();
			var Params = new System.Collections.Generic.Dictionary<string, object>();
			Params.Add("Titel", ViewModel.LabelDisplayText);
			Print(PrintDocument.Markierung, new { Categories, Eintraege }, relations, Params, Preview, Design, false, false, false);
		}

		/// <summary>
		/// Opens the drop-down on any mouse press, not only on the arrow button.
		/// </summary>
		private void LabelfilterPreviewMouseDown(object sender, MouseButtonEventArgs e) => ((ComboBoxEdit) sender).ShowPopup();
	}
}
