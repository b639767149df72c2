/*
 * Hosts a log viewer view model, optionally preselected with a database name and LogApName passed
 * to the constructor or through navigation. Loading marks the view model busy, stores the last
 * selected sessions and prepares databases before the background step, which only renews the
 * context; saving and printing do no work.
 */
using System;
using System.ComponentModel;
using Priletra.Navigator;
using Raldero.Types.Enums;
using Raldero.Components.Dialogs;
using Priletra.life.Resources;
using System.Windows;

namespace Priletra.life {
	public partial class LogviewerPage :
		BasePage {
	
		internal LogviewerPageViewModel ViewModel;

		public LogviewerPage() : base() {
			// The view model is assigned before InitializeComponent so bindings created there find
			// it as DataContext.
			DataContext = ViewModel = new LogviewerPageViewModel();
			InitializeComponent();
		}

		public LogviewerPage(string DatabaseName, string LogApName) : this() {
			ViewModel.Initialize(new PreselectedLogviewerData(DatabaseName, LogApName));
		}

		public override void NavigatedTo(object[] Params) {
			// Only exactly two parameters trigger initialization; any other count is ignored.
			if(Params.Length == 2) {
				ViewModel.Initialize(new PreselectedLogviewerData(Params[0].ToString(), Params[1].ToString()));
			}
		}

		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) {
			return PageRightZuständigkeitart.Keine;
		}

		/// <summary>
		/// Both overloads return Keine regardless of their arguments.
		/// </summary>
		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) {
			return PageRightZuständigkeitart.Keine;
		}

		protected override void ActivateActionMenu() {

			AddMenuItem(CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.ShieldCancel);

		}

		protected override bool LoadDataAsyncBegin(object Argument) {
			ViewModel.SetBusy("Daten werden vom Server abgerufen...");
			ViewModel.StoreLastSelectedSessions();
			ViewModel.InitializeDatabases();
			return true;
		}

		/// <summary>
		/// Returns null, so LoadDataAsyncComplete receives no loaded data; the only work done here
		/// is RenewContext.
		/// </summary>
		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close) {
			RenewContext(worker);
			return null;
		}

		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) {
		}

		/// <summary>
		/// A Retry result returns false; any other dialog result, and a load without exception,
		/// returns true.
		/// </summary>
		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled) {
			if(Exception != null) {
				switch(Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.SaveIgnoreCancel, MsgIcons.Critical, MsgResult.Cancel, Exception)) {
					case MsgResult.Cancel:
					break;
					case MsgResult.Retry:
					return false;
				}
			}
			return true;
		}
		
		protected override bool SaveData(bool Cancel, bool Closing = false) {
			// The try body returns true at once, so the loop ends on its first pass; in the catch,
			// Ignore returns true, Cancel returns false, and any other result repeats the loop.
			while(true) {
				try {
					return true;
				} catch(Exception ex) {
					switch(Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Critical, MsgResult.Cancel, ex)) {
						case MsgResult.Ignore:
						return true;
						case MsgResult.Cancel:
						return false;
					}
				}
			}
		}

		public override void Print(bool Preview, bool Design) {
		}


	}
}
