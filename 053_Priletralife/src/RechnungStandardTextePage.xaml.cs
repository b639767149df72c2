using Raldero.Components;
using Raldero.Components.Controls;
using Raldero.Components.DataList;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Data;
using Raldero.Components.GridControl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using seltania.controlsWPF;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;

namespace Priletra.life
{
	/// <summary>
	/// RechnungStandardTextePage ist die Seite zur Pflege der Rechnungskonfigurationen.
	/// </summary>
	public partial class RechnungStandardTextePage : BasePage
    {
        #region Fields
        private readonly ObjectDataProvider SiteData;
        #endregion

        #region Commands

        /// <summary>
        /// Definition des Befehls "OK"
        /// </summary>
        public static RoutedCommand OkCommand = new RoutedCommand();
        /// <summary>
        /// Definition des Befehls "Abbruch"
        /// </summary>
        public static RoutedCommand CancelCommand = new RoutedCommand();
        /// <summary>
        /// Definition des Befehls "Hinzufügen"
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand();
        /// <summary>
        /// Definition des Befehls "Editieren"
        /// </summary>
        public static RoutedCommand EditCommand = new RoutedCommand();
		/// <summary>
		/// Definition des Befehls "Löschen"
		/// </summary>
		public static RoutedCommand DelCommand = new RoutedCommand();
        #endregion

        #region Constructor
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="RechnungStandardTextePage"/>-Klasse.
        /// </summary>
        public RechnungStandardTextePage()
		{
			InitializeComponent();

            // SiteDataProvider holen
            SiteData = (ObjectDataProvider)FindResource("SiteData");

            // Das SiteData Objekt wird mit einer Instanz erstellt
            SiteData.ObjectInstance = new SiteDataClass();

            // Das SiteData Objekt der Datenbindung zur Verfügung stellen
            ((SiteDataClass)SiteData.ObjectInstance)._KonfigArtCollection = Priletra.life.Enumerations.EnumFunctions.GetDict(typeof(RechnungKonfigArten));
        }
        #endregion

        #region Security
        /// <summary>
        /// Gibt die Zuständigkeit in Bezug auf die angegeben Page zurück.
        /// </summary>
        /// <param name="Pagename">Der Name des Pages (mit Namespace)</param>
        /// <param name="RightsGuard">muss true sein, ansonsten werden keine Rechte geändert</param>
        /// <returns>Die Zuständigkeit</returns>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            Debug.Assert(RightsGuard, "Sicherheitsverletzung");

            return PageRightZuständigkeitart.Keine;
        }

        /// <summary>
        /// Die Zuständigkeit der Seite.
        /// </summary>
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Keine;
        #endregion

        #region Commandhandling, Commandbinding
        /// <summary>
        /// Zustände für OK-Befehl setzen.
        /// </summary>
        /// <param name="sender">Sender des Ereignisses</param>
        /// <param name="e">Die CanExecuteRoutedEventArgs des Ereignisses</param>
        private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = (MainTab.SelectedItem != null && ((ContentTabItem)MainTab.SelectedItem).EditContent != null && ((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext != null);

        /// <summary>
        /// Der Befehl "Okay" wurde ausgeführt
        /// </summary>
        /// <param name="sender">Sender des Ereignisses</param>
        /// <param name="e">Die ExecutedRoutedEventArgs des Ereignisses.</param>
        private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The edit panel's DataContext is the entry being added or edited; the CanExecute
            // check guarantees it is set here.
            Rechnungskonfig entry = (Rechnungskonfig)((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext;

            // Überprüfen, ob der entsprechende KonfigArt-Nummernkreislauf zutrifft
            if (entry.KonfigArt == (int)RechnungKonfigArten.Nummernkreislauf)
            {
                // A number range value must parse as Int32, for example "1000"; "10a" or a value
                // beyond the Int32 range stops the save and keeps the panel open.
                int i;
                if (!Int32.TryParse(entry.Wert, out i))
                {
                    Msg.Show("Validierungsfehler", "Wert muss eine Ganzzahl sein",
                        "Bei einem Nummernkreislauf muss der Wert eine Ganzzahl sein. Bitte korrigieren Sie dies.",
                        MsgButtons.Ok, MsgIcons.Question, MsgResult.Ok, null);
                    return;
                }
            }

            // A new entry joins the context and the grid only on OK, so a cancelled add leaves
            // neither touched.
            if (((ContentTabItem)MainTab.SelectedItem).EditMode == EditModeEventArgs.Modes.Add)
            {
                db.Rechnungskonfig.Add(entry);
                ((SiteDataClass)SiteData.ObjectInstance).KonfigCollection.Add(entry);
            }

            // The panel closes only after a successful or ignored save; on cancel in the error
            // dialog the user keeps editing.
            if (SaveData(false))
            {
                ((ContentTabItem)MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.None;
                ((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext = null;
            }
            else if (((ContentTabItem)MainTab.SelectedItem).EditMode == EditModeEventArgs.Modes.Add)
            {
                db.Detach(entry);
                ((SiteDataClass)SiteData.ObjectInstance).KonfigCollection.Remove(entry);
            }
        }

        /// <summary>
        /// Zustände für Abbruch-Befehl setzen.
        /// </summary>
        /// <param name="sender">Sender des Ereignisses.</param>
        /// <param name="e">Die CanExecuteRoutedEventArgs des Ereignisses.</param>
        private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = (MainTab.SelectedItem != null && ((ContentTabItem)MainTab.SelectedItem).EditContent != null && ((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext != null);

        /// <summary>
        /// Der Befehl "Abbruch" wurde ausgeführt
        /// </summary>
        /// <param name="sender">Sender des Ereignisses</param>
        /// <param name="e">Die ExecutedRoutedEventArgs des Ereignisses.</param>
        private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Only edits are rolled back; a new entry was never added to the context, so dropping
            // the DataContext discards it.
            Rechnungskonfig curEntry = (Rechnungskonfig)((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext;

            if (((ContentTabItem)MainTab.SelectedItem).EditMode == EditModeEventArgs.Modes.Edit)
                db.RejectChanges(curEntry); 

            ((ContentTabItem)MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.None;
            ((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext = null;
        }

        /// <summary>
        /// Zustände für Hinzufügen-Befehl setzen.
        /// </summary>
        /// <param name="sender">Sender des Ereignisses.</param>
        /// <param name="e">Die CanExecuteRoutedEventArgs des Ereignisses.</param>
        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;

        /// <summary>
        /// Der Befehl "Hinzufügen" wurde ausgeführt
        /// </summary>
        /// <param name="sender">Sender des Ereignisses</param>
        /// <param name="e">Die ExecutedRoutedEventArgs des Ereignisses.</param>
        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // New entries start in the current tenant as a number range for an ordinary invoice,
            // matching the first values the editor shows.
            var newEntry = new Rechnungskonfig() { MandantID = Priletra.life.Identity.IdentityManager.ClientId, KonfigArt = (int)RechnungKonfigArten.Nummernkreislauf, Rechnungsart = (int)RechnungArten.Rechnung };

            // Pending changes, such as earlier deletions, are saved first; if that fails the add
            // panel is not opened.
            if (SaveData(false))
            {
                ((ContentTabItem)MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.Add;
                ((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext = newEntry;
            }
        }

        /// <summary>
        /// Zustände für Editieren-Befehl setzen.
        /// </summary>
        /// <param name="sender">Sender des Ereignisses.</param>
        /// <param name="e">Die CanExecuteRoutedEventArgs des Ereignisses.</param>
        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = (DataListGrid != null && DataListGrid.SelectedItem != null);

        /// <summary>
        /// Der Befehl "Editieren" wurde ausgeführt
        /// </summary>
        /// <param name="sender">Sender des Ereignisses</param>
        /// <param name="e">Die ExecutedRoutedEventArgs des Ereignisses.</param>
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ((ContentTabItem)MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.Edit;
            ((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext = (Rechnungskonfig)DataListGrid.SelectedItem;
        }

        /// <summary>
        /// Zustände für Löschen-Befehl setzen.
        /// </summary>
        /// <param name="sender">Sender des Ereignisses.</param>
        /// <param name="e">Die CanExecuteRoutedEventArgs des Ereignisses.</param>
        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = (DataListGrid != null && DataListGrid.SelectedItem != null);

        /// <summary>
        /// Der Befehl "Löschen" wurde ausgeführt
        /// </summary>
        /// <param name="sender">Sender des Ereignisses</param>
        /// <param name="e">Die ExecutedRoutedEventArgs des Ereignisses.</param>
		private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Deletion is soft: the row is flagged in its technical data and only leaves the grid;
			// it is written on the next save.
			Rechnungskonfig entryToDel = (Rechnungskonfig)DataListGrid.SelectedItem;

			if (Msg.Show("Konfig löschen", "Wirklich löschen?", "Wollen Sie diese Standard-Konfig wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No, null) == MsgResult.Yes)
			{
				// Löschen
				TechDatenType td = entryToDel.TechDaten;
				td.Geloescht = true;
				td.GeloeschtDatum = DateTime.Now;
                // The user's acronym and the local time record who deleted the entry and when.
                td.GeloeschtUser = MainModule.ActUser.Acronym;

                ((SiteDataClass)SiteData.ObjectInstance).KonfigCollection.Remove(entryToDel);
            }
        }
		#endregion

		#region Datenhandling
		/// <summary>
		/// Starten/Vorbereiten der Datenladeoperation.
		/// </summary>
		/// <param name="Argument">Ein evtl. übergebenes spezielles Argument.</param>
		/// <returns>false wenn die Operation nicht durchgeführt werden soll, ansonsten true.</returns>
		protected override bool LoadDataAsyncBegin(object Argument)
		{
			// The grid collection is emptied before each load, so a retry or reload does not
			// duplicate rows.
			BusyIndicator.BusyContent = "Standard-Vorgangsdaten werden geladen...";
			BusyIndicator.IsBusy = true;

			((SiteDataClass)SiteData.ObjectInstance).KonfigCollection.Clear();

            return true;
		}

        /// <summary>
        /// Laden der Daten - ist bei Pages immer eine AsyncOperation, also in einem Backgroundtask ausführen.
        /// </summary>
        /// <param name="worker">Das ausführende <see cref="BackgroundWorker"/>-Objekt für eventuelle Fortschrittsmeldungen.</param>
        /// <param name="Argument">Ein evtl. übergebenes spezielles Argument.</param>
        /// <param name="Close">Gibt im Fehlerfall an, ob die Seite geschlossen werden soll.</param>
        /// <returns>null wenn die Operation abgebrochen wird, ansonsten irgendein Objekt das als Ergebnis weitergereicht werden soll.</returns>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			// Remove all lazy-loaded objects
			RenewContext(worker);

			// Page size doubles before every query up to a cap: 100, 200, 400, 800, 1600, then
			// stays at 1600.
			int pageSize = 50;

			int entriesCnt = 0;
			int skip = 0;

            do
            {
				if (pageSize < 1000)
				{
					pageSize *= 2;
				}

                IEnumerable<Rechnungskonfig> konfigDatas;

                // lock db, Abweichung in der Zugriffsoperation von SQL Context und Thread
                lock (db)
				{
					// Cancel?
					if (worker.CancellationPending == true)
					{
						return null;
					}

					// Only non-deleted entries of the current tenant are loaded, sorted by invoice
					// type so Skip/Take pages stay stable.
					konfigDatas = db.Rechnungskonfig.OfType<Rechnungskonfig>().Where(r => r.MandantID == Priletra.life.Identity.IdentityManager.ClientId && r.TechDaten.Geloescht == false).OrderBy(r => r.Rechnungsart).Skip(skip).Take(pageSize).ToArraySafe();
                }

                foreach (Rechnungskonfig konfigData in konfigDatas)
                {
                    // Cancel?
                    if (worker.CancellationPending == true)
                    {
                        return null;
                    }

                    // Über UI-Thread direkt in die Datengrid-Collection schreiben
                    worker.ReportProgress(0, konfigData);
                }

                entriesCnt = konfigDatas.Count();
				skip += entriesCnt;

			} while (entriesCnt == pageSize);

			return null;
		}

		/// <summary>
		/// Wird bei Eintreten des <see cref="BackgroundWorker.ReportProgress(int, object)"/> eines LoadDataAsync-Ladeganges
		/// ausgeführt.
		/// </summary>
		/// <param name="worker">Das ausführende <see cref="BackgroundWorker"/>-Objekt für eventuelle Fortschrittsmeldungen.</param>
		/// <param name="PartialLoadedData">Die per ReportProgress rueckgemeldeten Daten.</param>
		/// <param name="PercentageLoaded">Der aktuelle Prozentsatz der bereits geladenen Daten von 0 bis 100.</param>
		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
			((SiteDataClass)SiteData.ObjectInstance).KonfigCollection.Add((Rechnungskonfig)PartialLoadedData);
		}

		/// <summary>
		/// Diese Code wird bei Erledigung/Abschluss einer LoadDataAsync-Ladeoperation ausgeführt.
		/// </summary>
		/// <param name="worker">Das ausführende <see cref="BackgroundWorker"/>-Objekt für eventuelle Fortschrittsmeldungen.</param>
		/// <param name="Argument">Ein evtl. übergebenes spezielles Argument, dass von dieser Methode auch überschrieben werden kann als Rückgabeparameter.</param>
		/// <param name="LoadedData">Ergebnisdatenmenge aus LoadDataAsync. Bei Exception null.</param>
		/// <param name="Exception">Evtl. aufgetretene Exceptions. Wenn != null dann ist angegebener LoadDataAsync-Ladegang fehlgeschlagen.</param>
		/// <param name="Canceled">Operation wurde vom Benutzer bzw. vom Programm vorzeitig abgebrochen.</param>
		/// <returns>Interpretation:
		/// <para>true: alles OK,</para>
		/// <para>false: Ausnahmebehandlung: nicht OK, wenn Retry, dann wird notwendigerweise von LoadDataAsyncBegin ausgehend der Ladegang wiederholt.</para></returns>
		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			// On a load error, Retry returns false so the base restarts from LoadDataAsyncBegin;
			// Cancel and Help just hide the busy indicator or leave it.
			if (Exception != null)
			{
				MsgResult answer = Msg.Show(Priletra.life.Resources.Strings.TopError,
					Priletra.life.Resources.Strings.TopFehlerLaden,
					Priletra.life.Resources.Strings.TextFehlerLaden,
					MsgButtons.RetryHelpCancel,
					MsgIcons.Error,
					MsgResult.Cancel,
					Exception);
				switch (answer)
				{
					case MsgResult.Cancel:		// Abbrechen
						{
							BusyIndicator.IsBusy = false;
							break;
						}
					case MsgResult.Retry:		// Nochmal probieren...
						{
							return false;
						}
				}
			}
			else
			{
				// After a cancelled load the busy indicator is left to whoever cancelled.
				if (!Canceled)
				{
					BusyIndicator.IsBusy = false;
				}
			}

			return true;
			
		}

		/// <summary>
		/// Diese Methode regelt den Speichervorgang.
		/// </summary>
		/// <param name="Cancel">Wenn true dann handelt es sich um einen Cancel, bei dem keine Änderungen an der Datenbasis vorgenommen werden.</param>
		/// <param name="Closing">Ist true bei Aufruf von TrySaveOnChanged, also wenn die Seite geschlossen werden soll.</param>
		/// <returns>True wenn der Speichervorgang komplett und fehlerfrei von statten gegangen ist oder der Fehler ignoriert wurde, ansonsten false.</returns>
		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			// The loop repeats the save for Retry; only success, Ignore or Cancel leave it.
			while (true)
			{
				BusyIndicator.BusyContent = Priletra.life.Resources.Strings.BusySaveData;
				BusyIndicator.IsBusy = true;
				try
				{
					// With Cancel set nothing is written, but the call still counts as successful.
					if (!Cancel)
					{
						// Speichern
						db.SaveData();
					}

					BusyIndicator.IsBusy = false;

					return true;
				}
				catch (Exception e)
				{
					BusyIndicator.IsBusy = false;

					MsgResult answer = Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte,
						Priletra.life.Resources.Strings.SaveErrorMessageTitle,
						Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry,
						MsgButtons.IgnoreCancelRetry,
						MsgIcons.Error,
						MsgResult.Cancel,
						e);

					// Ignore reports success although the changes were not saved, so callers
					// proceed as if they were.
					if (answer == MsgResult.Ignore)
					{
						return true;
					}
					else if (answer == MsgResult.Cancel)
					{
						return false;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Die Auswahl der Rechnungsart wurde geändert, die verfügbaren Konfigurationsarten werden gefiltert.
		/// </summary>
		/// <param name="sender">Sender des Ereignisses</param>
		/// <param name="e">Die RoutedPropertyChangedEventArgs des Ereignisses.</param>
		private void XamComboEditor_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			if (e.NewValue != null)
			{
				ContentTabItem tabItem = (ContentTabItem)MainTab.SelectedItem;
				// The editor's value is the chosen invoice type, which decides which configuration
				// kinds are still free.
				RechnungArten reArt = (RechnungArten)((ComboBoxEdit)sender).EditValue;

				// When editing, the entry's own kind stays selectable even though it is already
				// used for this invoice type.
				if (tabItem.EditMode == EditModeEventArgs.Modes.Edit)
				{
					((SiteDataClass)SiteData.ObjectInstance).FilterArten(reArt, ((Rechnungskonfig)tabItem.EditContent.DataContext).KonfigArt);
				}
				else
				{
					((SiteDataClass)SiteData.ObjectInstance).FilterArten(reArt);
				}

				// The first remaining kind is selected after filtering; in edit mode the entry
				// keeps its stored kind.
				if (tabItem.EditMode != EditModeEventArgs.Modes.Edit)
					KonfigArtComboEditor.SelectedIndex = 0;
			}
		}

		public class SiteDataClass : INotifyPropertyChanged
        {
            /// <summary>
            /// Rechnungskonfigs
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Rechnungskonfig> KonfigCollection { get; set; } = new System.Collections.ObjectModel.ObservableCollection<Rechnungskonfig>();

            /// <summary>
            /// Full set of configuration kinds, name to enum value, filled once by the page
            /// constructor.
            /// </summary>
            public System.Collections.Generic.IDictionary<string, object> _KonfigArtCollection;
            private List<KeyValuePair<string, object>> TempKonfigArtCollection;
            public List<KeyValuePair<string, object>> KonfigArtCollection
            {
                get
                {
                    return TempKonfigArtCollection;
                }
            }

            public void FilterArten(RechnungArten ReArt, int? KonfigExclusion = null)
            {
                // Starts from a fresh copy of all kinds on every call, so earlier filtering never
                // accumulates.
                TempKonfigArtCollection = _KonfigArtCollection.ToList();

                // Each kind may appear only once per invoice type; kinds already used by loaded
                // entries are removed.
                foreach (var k in KonfigCollection.Where(k => k.Rechnungsart == (int)ReArt).ToList())
                {
                    if (KonfigExclusion != null && KonfigExclusion == k.KonfigArt) continue;
                    // If no kind matches, the default pair is removed, which leaves the list
                    // unchanged.
                    var t = TempKonfigArtCollection.Where(tk => Convert.ToInt32(tk.Value) == k.KonfigArt).FirstOrDefault();
                    TempKonfigArtCollection.Remove(t);
                }

                // Property changed Signal!!
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(KonfigArtCollection)));
            }

            public event PropertyChangedEventHandler PropertyChanged;
        }

		#region Ribbon und Toolbar
		/// <summary>
		/// Ausdrucken bzw. Anzeigen oder Design
		/// </summary>
		/// <param name="Preview">true wenn nur Vorschau</param>
		/// <param name="Design">true wenn Vorschau im Designmodus</param>
		public override void Print(bool Preview, bool Design)
		{
		}
		#endregion
	}
}
