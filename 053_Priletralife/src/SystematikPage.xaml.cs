/*
 * Code-behind of a page that lets the user pick a leaf entry from the classification tree. The
 * filter values Bildungsart and Kurstyp arrive through the constructor or NavigatedTo. The
 * background load passes them to the view model's XML reader, and the completion handler puts the
 * result into the view model's Systematiken. GetReturnValue then hands the selected leaf back to
 * the caller as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Raldero.Types.Enums;
using Priletra.life.Resources;

namespace Priletra.life
{
	public partial class SystematikPage : BasePage
	{
		/// <summary>
		/// Repräsentiert die aktuelle Instanz des ViewModels
		/// </summary>
		private readonly SystematikPageViewModel ViewModel;

        private Priletra.openQcat.Enumerations.Bildungsart Bildungsart;
        private Raldero.Enums.KursnetKurstypen Kurstyp;
		
		/// <summary>
		/// Zuständigkeitsart der Seite: SystematikPage.
		/// </summary>
		/// <param name="Pagename">Name der Seite, die aufgerufen wird.</param>
		/// <param name="RightsGuard">Überprüft, ob vor dem Aufruf der Seite bereits eine bestimmte Zuständigkeit überprüft wurde.</param>
		/// <returns>PageRightZuständigkeitart Enum</returns>
		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return PageRightZuständigkeitart.None;
		}

		/// <inheritdoc/>
		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return PageRightZuständigkeitart.None;
		}


		public SystematikPage()
        {
			InitializeComponent();
			// The view model is the resource keyed ViewModel in the page's XAML, so it can only be
			// looked up after InitializeComponent has created the resources.
			ViewModel = (SystematikPageViewModel)FindResource("ViewModel");
		}

        public SystematikPage (Priletra.openQcat.Enumerations.Bildungsart Bildungsart, Raldero.Enums.KursnetKurstypen Kurstyp)
            : this() {
            this.Bildungsart = Bildungsart;
            this.Kurstyp = Kurstyp;
        }

        public override void NavigatedTo(params object[] Params)
        {
            // Any other parameter count leaves the filters and data untouched; the casts throw if
            // the two values are not of the expected enum types.
            if (Params.Length == 2) {
                Bildungsart = (Priletra.openQcat.Enumerations.Bildungsart)Params[0];
                Kurstyp = (Raldero.Enums.KursnetKurstypen)Params[1];

                RefreshData(null, true);
            }
        }

        public override object GetReturnValue()
        {
            object ReturnValue = null;

            // Node entries are not valid results. A leaf with SystematikNr X and Bezeichnung Y
            // returns "X | Y", and anything else returns null.
            if (ViewModel.SelectedItem != null && !ViewModel.SelectedItem.IsNode)
                return ViewModel.SelectedItem.SystematikNr + " | " + ViewModel.SelectedItem.Bezeichnung;

            return ReturnValue;
        }
		
		protected override void ActivateActionMenu()
		{
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", 
                Priletra.Navigator.BasePageCore.Icons.DeleteDataSource);
        }

		protected override bool LoadDataAsyncBegin(object Argument)
		{
			ViewModel.SetBusy("Systematiken werden geladen...");
			return true;
		}

		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			RenewContext(worker);
            // The loaded sequence is returned rather than assigned here; LoadDataAsyncComplete
            // wraps it into the bound collection.
            return ViewModel.GetXmlViewData(Bildungsart, Kurstyp);
		}

		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
		}

		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			if (Exception != null)
			{
				// Abbrechen clears the busy state and reports true, and OKAll returns false. Any
				// other result falls through to true with the busy state still set.
				switch (Raldero.Components.Dialogs.Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden,
					Raldero.Components.Dialogs.MsgButtons.OK | Raldero.Components.Dialogs.MsgButtons.Abbrechen, Raldero.Components.Dialogs.MsgIcons.Error,
					Raldero.Components.Dialogs.MsgResult.Abbrechen, Exception))
				{
					case Raldero.Components.Dialogs.MsgResult.Abbrechen:
						ViewModel.ClearBusy();
						break;
					case Raldero.Components.Dialogs.MsgResult.OKAll:
						return false;
				}
			}
			else if (Canceled)
				ViewModel.ClearBusy();
			else
			{
				// A null result keeps the previous Systematiken. Otherwise the sequence is copied
				// into a new ObservableCollection, which replaces the whole list and raises one
				// change for Systematiken.
				if (LoadedData != null) {
                    ViewModel.Systematiken = new System.Collections.ObjectModel.ObservableCollection<SystematikViewModel>((IEnumerable<SystematikViewModel>)LoadedData);
                }
				ViewModel.ClearBusy();
			}
			return true;
		}

		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			return true;
		}
		
		public override void Print(bool Preview, bool Design)
		{
		}

        private void SearchTextEditor_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Enter) {
                // Marking Enter as handled in the preview event stops it before the search editor
                // and its parents see the key.
                e.Handled = true;
            }
        }
	}
}
