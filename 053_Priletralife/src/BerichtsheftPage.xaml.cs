/*
 * Lets the user keep the report books (Berichtshefte) of the open participant: create a book or
 * change its settings in EditWindow, add, edit and soft-delete dated entries and their texts in
 * the selected tab's edit area, page through entries and print a chosen period. Loading happens in
 * two forms. With no argument, LoadDataAsyncBegin resets the view model and LoadDataAsync queries
 * all books, reporting each one to LoadDataAsyncPartial. With the argument [book ID, book list],
 * only that book's entries and texts are queried into the shared context db, and
 * LoadDataAsyncComplete then settles the selection and paging. Every edit changes tracked entities
 * in db directly: SaveData persists them under dbLock, while the cancel and close handlers undo
 * them with RejectChanges or remove entities still in the Added state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using seltania.controlsWPF;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Infrastructure;
using Priletra.life.Components;
using Priletra.life.Resources;
using Priletra.Navigator;
using Raldero.Types.Enums;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Priletra.life.Printing;
using Priletra.note.common;
using Priletra.note.common.Models;

namespace Priletra.life
{
#pragma warning disable 1591 // Warnung erkannt, dass ein öffentlicher XML-Kommentar fehlt
    /// <summary>
    /// Interaktionslogik für BerichtsheftPage.xaml
    /// </summary>
    public partial class BerichtsheftPage :
		BasePage
    {
        /// <summary>
        /// ViewModel für die BerichtsheftPage
        /// </summary>
        private readonly BerichtshefteViewModel SiteData;

        /// <summary>
        /// geroutetes Kommando zum Speichern der Seite
        /// </summary>
        public static RoutedCommand OkCommand = new RoutedCommand();
        /// <summary>
        /// geroutetes Kommando zum verwefen der Änderungen der Seite
        /// </summary>
        public static RoutedCommand CancelCommand = new RoutedCommand();
		/// <summary>
		/// Add Command OK
		/// </summary>
		public static RoutedCommand AddCommand = new RoutedCommand(@"ADDCOMMAND|Berichtsheft erstellen|"
                                                                                  + @"Ermöglicht es, ein neues Berichtsheft zum Tn hinzuzufügen.",
            typeof(BerichtsheftPage));
		/// <summary>
		/// Edit Command OK
		/// </summary>
		public static RoutedCommand EditCommand = new RoutedCommand(@"EditCOMMAND|Berichtsheft bearbeiten|"
                                                                                  + @"Ermöglicht es, die Einstellungen eines Berichtshefts zu ändern.",
	        typeof(BerichtsheftPage));
		/// <summary>
		/// AddEntry Command OK
		/// </summary>
		public static RoutedCommand AddEntryCommand = new RoutedCommand(@"AddEntryCommand|Eintrag im Berichtsheft erstellen|"
                                                                                  + @"Ermöglicht es, einen Eintrag zum Berichtsheft zum Tn hinzuzufügen.",
	        typeof(BerichtsheftPage));
		/// <summary>
		/// EditEntry Command OK
		/// </summary>
		public static RoutedCommand EditEntryCommand = new RoutedCommand(@"EditEntryCommand|Eintrag im Berichtsheft bearbeiten|"
                                                                                  + @"Ermöglicht es, einen Eintrag des Berichtshefts zu bearbeiten.",
	        typeof(BerichtsheftPage));
		/// <summary>
		/// DeleteEntry Command OK
		/// </summary>
		public static RoutedCommand DeleteEntryCommand = new RoutedCommand(@"DeleteEntryCommand|Eintrag im Berichtsheft löschen|"
                                                                                  + @"Ermöglicht es, einen Eintrag im Berichtsheft zum Tn zu löschen.",
	        typeof(BerichtsheftPage));
		/// <summary>
		/// AddTextEntry Command OK
		/// </summary>
		public static RoutedCommand AddTextEntryCommand = new RoutedCommand(@"AddTextEntryCommand|Texteintrag im Berichtsheft erstellen|"
                                                                                  + @"Ermöglicht es, einen Texteintrag zum Berichtsheft zum Tn hinzuzufügen.",
	        typeof(BerichtsheftPage));
		/// <summary>
		/// DeleteTextEntry Command OK
		/// </summary>
		public static RoutedCommand DeleteTextEntryCommand = new RoutedCommand(@"DeleteTextEntryCommand|Texteintrag im Berichtsheft löschen|"
                                                                                  + @"Ermöglicht es, einen Texteintrag vom Berichtsheft des Tn zu löschen.",
	        typeof(BerichtsheftPage));
		/// <summary>
		/// geroutetes Kommando zum Hochschalten auf die nächste Seite
		/// </summary>
		public static RoutedCommand NextCommand = new RoutedCommand();
		/// <summary>
		/// geroutetes Kommando zum Runterschalten auf die vorherige Seite
		/// </summary>
		public static RoutedCommand BackCommand = new RoutedCommand();
		
		/// <summary>
		/// Zuständigkeitsart der Seite
		/// </summary>
		/// <param name="Pagename">Name der Seite - falls PageRightGuard mit IsPageRightGuard gesetzt wurde</param>
		/// <param name="RightsGuard">wenn diese Eigenschaft auf true gesetzt wurde, wird der Pagename als Parameter ausgewertet</param>
		/// <returns>the Pageright für die Seite</returns>
		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.UserdataTnAdd;
		/// <summary>
		/// Zuständigkeitsart der Seite.
		/// </summary>
		/// <param name="ChangeRights"> wenn diese Eigenschaft auf true gesetzt wurde, wird der Pagename als Parameter ausgewertet.</param>
		/// <returns>Das Seitenrecht</returns>		
		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.UserdataTnAdd;
		/// <summary>
		/// Liefert den Titel der Seite.
		/// </summary>
		/// <param name="Params">Die Parameter für den daten des Titles</param>
		/// <returns>Der Titel der Seite</returns>
        public static string GetTitle(params object[] Params)
        {
            // The title is fixed; Params is not read.
            return "Berichtsheft(e)";
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public BerichtsheftPage(): base()
        {
            // FindResource can resolve the XAML-declared SiteData resource only after
            // InitializeComponent has run. The cast throws if that resource is of another type.
            InitializeComponent();
            SiteData = (BerichtshefteViewModel)FindResource("SiteData");
            // The handlers are subscribed once. The same EditWindow serves both adding and editing
            // a book, and the handlers branch on its EditMode.
            EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;
            EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;
            // OK in the print dialog leads to PrintWindow_OkButtonClicked, which calls
            // PrintExecute with the dialog's parameters.
            PrintEditWindow.OkButtonClicked += PrintWindow_OkButtonClicked;
        }

        /// <summary>
        /// Baut das Aktionsmenü der Seite auf
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, @"Schließen", BasePageCore.Icons.White_32x32_Close);
            AddMenuItem(AddCommand, @"Neues Berichtsheft erstellen", BasePageCore.Icons.White_32x32_Create, true,
                BasePageCore.IconColors.Blue, BasePageCore.IconColors.TextBlack);
            AddMenuItem(AddEntryCommand, @"Einen Eintrag hinzufügen", BasePageCore.Icons.White_32x32_Create, true,
                BasePageCore.IconColors.Green, BasePageCore.IconColors.TextBlack);
            AddMenuItem(EditEntryCommand, @"Gewählten Eintrag bearbeiten", BasePageCore.Icons.White_32x32_Edit, false,
                BasePageCore.IconColors.Green, BasePageCore.IconColors.TextBlack);
            AddMenuItem(DeleteEntryCommand, @"Gewählten Eintrag löschen", BasePageCore.Icons.White_32x32_Delete, false,
                BasePageCore.IconColors.Red, BasePageCore.IconColors.TextBlack);

            AddMenuItem(EditCommand, @"Einstellungen des Berichtshefts ändern", BasePageCore.Icons.White_32x32_Edit, true,
                BasePageCore.IconColors.Blue, BasePageCore.IconColors.TextBlack);
        }

        /// <summary>
        /// Each failed check below shows a warning and returns before anything changes. Edit mode
        /// stays active, so the user can correct the date or cancel.
        /// </summary>
        private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
	        // Entry is the view model that AddEntryCommandExecuted or EditEntryCommandExecuted
	        // placed in the edit content, so it is the same instance as SiteData.
	        // OkCommandCanExecute keeps this from running while that context is null.
	        var Entry = (BerichtshefteViewModel)((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext;
			// A missing entry, a missing period or an empty Von all count as "no date".
			if (Entry?.AktEintrag?.Zeitraum?.Von == null)
			{
				// Datum nicht angegeben

				Msg.Show("Eintrag bearbeiten", "Eintrag unzulässig", @"Kein Datum angegeben. Tragen Sie das Datum ein oder brechen Sie den Vorgang ab.",
					MsgButtons.OK, MsgIcons.Warning, MsgResult.Yes);
				return;
			}
			// mehrere Einträge mit gleichem Datum nicht zulässig

			if (SiteData.AktBerichtsheft.Einträge.Where(x => x.ID != Entry.AktEintrag.ID
			                                                 && x.Zeitraum.Von == Entry.AktEintrag.Zeitraum.Von
			                                                 && x.TechDaten.Geloescht == false).Any())
			{
				// Reached when another entry of the book that is not deleted and has a different
				// ID starts on the same Von. Values are compared exactly, so the same day with a
				// different time of day is not a duplicate.
				Msg.Show("Eintrag bearbeiten", "Eintrag unzulässig", @"Ein Eintrag mit dem Datum " + Entry.AktEintrag.Zeitraum.Von.Value.ToShortDateString() + " ist bereits vorhanden. Korrigieren Sie das Datum oder brechen Sie den Vorgang ab.",
					MsgButtons.OK, MsgIcons.Warning, MsgResult.Yes);
				return;
			}
			// Datum muss im Berichtszeitraum liegen

			if (!(SiteData.AktBerichtsheft.Zeitraum.Von <= Entry.AktEintrag.Zeitraum.Von
			      && SiteData.AktBerichtsheft.Zeitraum.Bis >= Entry.AktEintrag.Zeitraum.Von))
			{
				// Both ends of the book's period are inclusive. If the book's Von or Bis is null,
				// the lifted comparison yields false, so every entry is rejected as out of range.
				Msg.Show("Eintrag bearbeiten", "Eintrag unzulässig", @"Ein Eintrag mit dem Datum " + Entry.AktEintrag.Zeitraum.Von.Value.ToShortDateString() + " liegt außerhalb des Berichtszeitraums. Korrigieren Sie das Datum oder brechen Sie den Vorgang ab.",
					MsgButtons.OK, MsgIcons.Warning, MsgResult.Yes);
				return;
			}
			// Zeitraum einstellen

			switch (Entry.AktBerichtsheft.Intervall)
			{
				// The book's Intervall fixes the entry's end date from its start date. Values
				// outside 1 to 5 leave Bis unchanged.
				case 1:
				case 2:
				case 3:
					{
						// For these values the entry covers only its start day.
						Entry.AktEintrag.Zeitraum.Bis = Entry.AktEintrag.Zeitraum.Von;
						break;
					}
				case 4:
					{
						// Von plus 6 days gives a seven-day span counting both ends: a Von on day
						// 3 gives Bis on day 9.
						Entry.AktEintrag.Zeitraum.Bis = Entry.AktEintrag.Zeitraum.Von.Value.AddDays(6);
						break;
					}
				case 5:
					{
						// One month later minus one day: a Von on day 15 gives Bis on day 14 of
						// the next month. For day 31 followed by a shorter month, AddMonths clamps
						// to that month's last day before the day is subtracted.
						Entry.AktEintrag.Zeitraum.Bis = Entry.AktEintrag.Zeitraum.Von.Value.AddMonths(1).AddDays(-1);
						break;
					}
			}
			// wenn es ein neuer Eintrag ist, diesen noch dem Berichtsheft hinzufügen
			
			if (((ContentTabItem)MainTab.SelectedItem).EditMode == EditModeEventArgs.Modes.AddMode)
			{
                // Only a new entry is appended here. In update mode the entry is already in
                // Einträge. It is appended only after validation passes, so a rejected new entry
                // never joins the book.
                SiteData.AktBerichtsheft.Einträge.Add(Entry.AktEintrag);
				// If SavePage below reports failure, the entry stays in Einträge and the editor
				// stays open. Cancel then takes it out again.
				SiteData.EntrysChanged();
			}
			
			// speichern
			if (SavePage(false, false, null, 0, true))
	        {
		        // wenn ok, editmode zurücksetzen
				((ContentTabItem) MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.Nothing;
				((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext = null;
	        }
        }

        /// <summary>
        /// The editor's data context is set by AddEntryCommandExecuted and EditEntryCommandExecuted
        /// and cleared again by OK and Cancel. Its presence therefore means an entry edit is in
        /// progress.
        /// </summary>
        private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = MainTab.SelectedItem != null && ((ContentTabItem)MainTab.SelectedItem).EditContent != null && ((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext != null;
        }

		private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Update mode reverts the tracked entities. Add mode discards the new entry instead.
			var Entry = (BerichtshefteViewModel)((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext;
			// falls es ein Update ist, Änderungen zurückrollen
			if (((ContentTabItem)MainTab.SelectedItem).EditMode == EditModeEventArgs.Modes.UpdateMode)
			{
				// bei Texten müssen auch gelöschte neue Einträge rückgerollt werden (Delete nur auf gleiche Id wirksam)
				foreach (var t in Entry.AktEintrag.Texte.ToList())
				{
					// A text with ID 0 is treated as unsaved, so there is nothing to revert. It is
					// detached from the entry and removed from the set. All other texts are
					// reverted through RejectChanges. The loop runs over a ToList copy because it
					// removes from Texte.
					if (t.ID == 0)
					{
						Entry.AktEintrag.Texte.Remove(t);
						db.BerichtshefteEinträgeTexte.Remove(t); 
					}
					else
						db.RejectChanges(t);
				}
				// jetzt den Eintrag zurückrollen
				db.RejectChanges(Entry.AktEintrag);
			}
			else
			{
				// a new entry that was already added to the book is taken out again
				if (Entry.AktEintrag != null && SiteData.AktBerichtsheft.Einträge.Remove(Entry.AktEintrag))
				{
					// Remove returns false when OK never appended the entry, for example because
					// validation failed. Then only AktEintrag is cleared. Only entities still in
					// the Added state are removed from the context, so anything already saved is
					// not touched here.
					foreach (var t in Entry.AktEintrag.Texte.ToList())
						if (db.Entry(t).State == EntityState.Added)
							db.BerichtshefteEinträgeTexte.Remove(t);
					if (db.Entry(Entry.AktEintrag).State == EntityState.Added)
						db.BerichtshefteEinträge.Remove(Entry.AktEintrag);
					SiteData.EntrysChanged();
				}
				// Clearing AktEintrag disables the edit, delete and add-text commands, whose
				// CanExecute requires it.
				Entry.AktEintrag = null;
			}
			((ContentTabItem)MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.Nothing;
			((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext = null;
		}

        /// <summary>
        /// Same condition as OkCommandCanExecute: cancelling needs an active entry edit.
        /// </summary>
        private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
	        e.CanExecute = MainTab.SelectedItem != null && ((ContentTabItem)MainTab.SelectedItem).EditContent != null && ((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext != null;
		}

		private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// LoadAusbildungen runs first, so the dialog's list and the defaults taken from its
			// first item reflect the current data.
			LoadAusbildungen();
			// Berichtsheft initialisieren
			var NewEntry = new Priletra.life.data.EntityClasses.Berichtshefte
			{
                TeilnahmeverlaufID = TnData.ActiveRegistration.ID,
				Bezeichnung = "Berichtsheft",
                AusbildungID = SiteData.Ausbildungen.FirstOrDefault()?.ID,
				IstAktiv = true,
				Intervall = 1,
			};	 
			// With no Ausbildung loaded, AusbildungID stays null and Zeitraum keeps whatever the
			// entity's constructor set.
			if (SiteData.Ausbildungen?.FirstOrDefault() != null)
	            NewEntry.Zeitraum = new ZeitraumType(SiteData.Ausbildungen.FirstOrDefault().Zeitraum.Von,
		            SiteData.Ausbildungen.FirstOrDefault().Zeitraum.Bis);
			NewEntry.IstEinträgeÄnderungErlaubt = true;
			NewEntry.IstKennwortänderungErlaubt = true;
			NewEntry.IstNachrichtErlaubt = true;
			NewEntry.IstEMailÄnderungErlaubt = true;
			// With no current user, MitarbeiterID is null. EditWindow_OkButtonClicked then rejects
			// the book unless a LehrplanID is chosen.
			NewEntry.MitarbeiterID = MainModule.ActUser?.UserId;
			// The new book is not added to db here. That happens only when OK passes validation,
			// so closing the dialog before then leaves the context untouched.
			EditWindow.DataContext = NewEntry;
			EditWindow.Show(EditDialogWindow.EditModes.AddMode);
		}

		private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
	        // A book can be created at any time.
	        e.CanExecute = true;
		}

		private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			LoadAusbildungen();
			// The dialog edits the tracked current book directly. Its changes stay on the entity
			// until a save, or until the close handler reverts them with RejectChanges.
			EditWindow.DataContext = SiteData.AktBerichtsheft;
			EditWindow.Show(EditDialogWindow.EditModes.EditMode);
		}

		private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Book settings are locked while the selected tab has an entry edit open. The null
			// checks run first because && stops at the first false operand.
			e.CanExecute = SiteData.AktBerichtsheft != null && MainTab != null && MainTab.SelectedItem != null && !((ContentTabItem)MainTab.SelectedItem).IsInEditMode;
        }

		private void AddEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The new entry is linked only by BerichtsheftID. OkCommandExecuted adds it to
			// Einträge after validation.
			var NewEntry = new BerichtshefteEinträge
			{
				BerichtsheftID = SiteData.AktBerichtsheft.ID
			};
			// Setting AktEintrag makes the edit area show the new entry. AddMode tells OK to
			// append it and tells Cancel to discard it.
			SiteData.AktEintrag = NewEntry;
			((ContentTabItem) MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.AddMode;
			((ContentTabItem) MainTab.SelectedItem).EditContent.DataContext = SiteData;
		}

		private void AddEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Adding an entry needs a selected book to supply BerichtsheftID.
			e.CanExecute = SiteData.AktBerichtsheft != null;
		}

		private void EditEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			((ContentTabItem)MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.UpdateMode;
			((ContentTabItem)MainTab.SelectedItem).EditContent.DataContext = SiteData;
		}

		private void EditEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Editing needs both a selected book and a selected entry.
			e.CanExecute = SiteData.AktBerichtsheft != null && SiteData.AktEintrag != null;
		}

		private void DeleteEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The entry is not removed. Its TechDaten are flagged as deleted with user and time,
			// and then saved. The duplicate check in OkCommandExecuted and the queries in
			// LoadDataAsync skip flagged rows.
			if (Msg.Show("Eintrag löschen", "Eintrag löschen", "Wollen Sie den ausgewählten Eintrag wirklich löschen?", MsgButtons.OKCancel, MsgIcons.Warning,
				    MsgResult.OK) == MsgResult.OK)
			{
				var TechDaten = SiteData.AktEintrag.TechDaten;
				TechDaten.Geloescht = true;
				TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
				TechDaten.GeloeschtDatum = DateTime.Now;
				// EntrysChanged is raised only when SaveData reports success.
				if (SaveData(false))
					SiteData.EntrysChanged();
			}
		}

		private void DeleteEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Same precondition as editing: a selected book and a selected entry.
			e.CanExecute = SiteData.AktBerichtsheft != null && SiteData.AktEintrag != null;
		}

		private void AddTextEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The new text is added and selected but not saved. It is persisted with the entry's
			// next save. Cancel in update mode removes it again because its ID is still 0.
			var NewTextEntry = new BerichtshefteEinträgeTexte();
			SiteData.AktEintrag.Texte.Add(NewTextEntry);
			SiteData.AktEintragText = NewTextEntry;
			// Items.Refresh makes the list box read Texte again so it shows the new item.
			EintragTexteListBox.Items.Refresh();
		}

		private void AddTextEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = SiteData.AktBerichtsheft != null && SiteData.AktEintrag != null;
		}

		private void DeleteTextEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// This delete saves at once, independently of any pending entry edit. The result of
			// SaveData is not checked, and the selection is cleared either way.
			if (Msg.Show("Eintrag löschen", "Eintrag löschen", "Wollen Sie den ausgewählten Eintrag wirklich löschen?", MsgButtons.OKCancel, MsgIcons.Warning,
				    MsgResult.No) == MsgResult.OK)
			{
				var TechDaten = SiteData.AktEintragText.TechDaten;
				TechDaten.Geloescht = true;
				TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
				TechDaten.GeloeschtDatum = DateTime.Now;

				SaveData(false);
				SiteData.AktEintragText = null;
			}
			// The list is refreshed whether or not the user confirmed.
			EintragTexteListBox.Items.Refresh();
		}

		private void DeleteTextEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = SiteData.AktBerichtsheft != null && SiteData.AktEintragText != null;
		}

		private void NextCommandExecuted(object sender, ExecutedRoutedEventArgs e)
	    {
		    // Paging is held entirely by the view model.
		    SiteData.NextPage();
		}

		private void NextCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
	    {
		    // The SiteData null check comes first, so HasNextPage is called only on an existing
		    // view model.
		    e.CanExecute = SiteData != null && SiteData.HasNextPage();
		}

		/// <summary>
		/// Kommando zum Schalten auf die vorherige Seite
		/// </summary>
		private void BackCommandExecuted(object sender, ExecutedRoutedEventArgs e)
	    {
		    // Moves the view model's paging back one page.
		    SiteData.PreviousPage();
		}

		/// <summary>
		/// Kommando CanExecute zum Schalten auf die vorherige Seite.
		/// </summary>
		private void BackCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
	    {
		    // Mirrors NextCommandCanExecute for the previous page.
		    e.CanExecute = SiteData != null && SiteData.HasPreviousPage();
	    }
	    
		private void LoadAusbildungen()
		{
			// Only non-deleted Ausbildungen of the open participant are read. Current ones come
			// first, because true sorts after false and the sort is descending, then they are
			// ordered by Ausbildungsberuf. AddCommandExecuted takes the first one as its default.
			var Data = db.BerufsdatenAusbildungen.Where(x => x.BerufsdatenTeilnehmerID == TnData.ID && x.TechDaten.Geloescht == false)
				.OrderByDescending(x => x.IstAktuell)
				.ThenBy(x => x.Ausbildungsberuf)
				.ToArray();
			// The existing collection is cleared and refilled rather than replaced, so the same
			// collection object is kept.
			SiteData.Ausbildungen.Clear();
			foreach (var V in Data)
				SiteData.Ausbildungen.Add(V);
		}
		// Seitenmethoden 
		
		/// <summary>
		/// Steuert alles für das Laden der Daten
		/// </summary>
		/// <param name="Argument">Zu benutztende Argument für das Laden</param>
		/// <returns>Gibt true wenn das Busy-Element sichtbar sein soll.</returns>
		protected override bool LoadDataAsyncBegin(object Argument)
		{
			// This runs before the background load. Returning true keeps the busy indicator
			// visible until LoadDataAsyncComplete hides it.
			BusyIndicator.BusyContent = "Berichtsheft wird abgerufen...";
			BusyIndicator.IsBusy = true;

			// Only a full load (null argument) resets the view model. The argument form keeps the
			// book list and loads entries into it.
			if (Argument == null)
				SiteData?.Reset();
			SiteData.ActiveRegistrationIDs = ActiveRegistrationIDs;

			return true;
		}

		/// <summary>
		/// Lädt die Daten für die Seite.
		/// </summary>
		/// <returns></returns>
		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			// AktBerichtsheftID stays null on a full load, so the block at the end loads entries
			// only in the argument form.
			int? AktBerichtsheftID = null;
			IEnumerable<Berichtshefte> Data;
			if (Argument == null)
			{
				// The context is renewed only for a full load. The argument form reuses the
				// context that already tracks the books passed in.
				RenewContext(worker);
				_ = ActiveRegistration.ID;
				if (worker.CancellationPending == true)
					return null;
				// Books of all active registrations, active ones first, then by Bezeichnung.
				Data = db.Berichtshefte
					.Where(x => ActiveRegistrationIDs.Contains(x.TeilnahmeverlaufID) & x.TechDaten.Geloescht == false)
					.OrderByDescending(x => x.IstAktiv).ThenBy(x => x.Bezeichnung)
					.ToArray();
				foreach (var B in Data)
				{
					if (worker.CancellationPending == true)
						return null;
					// Each book is handed to LoadDataAsyncPartial through ReportProgress with
					// percentage 0 instead of being added here. The cancellation check before each
					// report stops the loop early.
					worker.ReportProgress(0, B);
				}
			}
			else
			{
				// The argument is the two-element array [book ID, book list] built by NavigatedTo
				// and BerichtshefteViewModel_AktBerichtsheftChanged.
				AktBerichtsheftID = (int?)((object[])Argument)[0];
				Data =  (IEnumerable<Berichtshefte>)((object[])Argument)[1];
			}
			if (AktBerichtsheftID != null)
			{
				// dbLock is also taken by SaveData, so this load and a save cannot use db at the
				// same time.
				using (dbLock.EnterScope())
				{
					if (worker.CancellationPending == true)
						return null;
					// Non-deleted entries of the book, newest Von first. Only their IDs are used
					// further on; the entries themselves stay in the context.
					var NewEntrys = db.BerichtshefteEinträge
						.Where(x => x.BerichtsheftID == AktBerichtsheftID.Value & x.TechDaten.Geloescht == false)
						.OrderByDescending(x => x.Zeitraum.Von)
						.ToArray();
					var NewEntryIDs = NewEntrys.Select(x => x.ID).ToList();
					if (worker.CancellationPending == true)
						return null;
					// The book must be in the passed list. If it is not, the method returns before
					// the texts are loaded.
					var Berichtsheft = Data.Where(x => x.ID == AktBerichtsheftID).SingleOrDefault();
					if (Berichtsheft == null)
						return null;
					// The navigation path included with the texts depends on
					// IstIndividuellerLehrplan.
					var Path = Berichtsheft.IstIndividuellerLehrplan
						? "IndividufenveRixbschnitt"
						: "Lehrplanabschnitt";
					if (worker.CancellationPending == true)
						return null;
					// Loads the non-deleted texts of the entries just read, ordered by ID,
					// together with the chosen navigation.
					var NewEntrysText = db.BerichtshefteEinträgeTexte
						.Include(Path)
						.Where(x => NewEntryIDs.Contains(x.EintragID) & x.TechDaten.Geloescht == false)
						.OrderBy(x => x.ID)
						.ToArray();
					if (worker.CancellationPending == true)
						return null;
					// DetectChanges runs while the lock is still held, after all queries.
					db.DetectChanges();
				}
			}
			// Every path returns null. LoadDataAsyncComplete does not take its results from
			// LoadedData.
			return null;
		}

		/// <summary>
		/// Bei einer Navigation auf die Seite wird die Seite zur Refresh aufgefordert
		/// </summary>
		/// <param name="Params">Parameter</param>
		public override void NavigatedTo(object[] Params)
		{
			// When a book is already selected, the incoming Params are replaced with [book ID,
			// book list], the same form LoadDataAsync accepts as its argument.
			if (SiteData != null && SiteData.AktBerichtsheft != null)
				Params = new object[] { SiteData.AktBerichtsheft.ID, SiteData.Berichtshefte };
			base.NavigatedTo(Params);
		}
		/// <summary>
		/// Die Daten müssen neu von der Datenbank/Eingabe geholt werden
		/// </summary>
		/// <param name="Argument">Argument für die Refreshdaten (z.b. Filteränderung, wenn übergeben)</param>
		/// <param name="ForceRefresh">Gibt an ob die Datenbasis neu geholt werden soll</param>
		public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
		{
			// Adds nothing to the base behaviour.
			return base.RefreshData(Argument, ForceRefresh);
		}

		/// <summary>
		/// der TN wird geöffnet - noch keine Daten vorhanden
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">PersonSelectChangedArgs</param>
		internal override void TNBeginOpening(object sender, PersonOperations.BeginOpeningEventArgs e)
		{
			// Adds nothing to the base behaviour.
			base.TNBeginOpening(sender, e);
		}

		/// <summary>
		/// Partial-Load
		/// </summary>
		/// <param name="worker">Auf dieses Hintergrundarbeiterobjekt zugreifen, um asynchrone Vorgänge(z.B. <see cref="System.ComponentModel.BackgroundWorker.CancelAsync"/> usw.) zu verwalten </param>
		/// <param name="PartialLoadedData">Partial-Daten</param>
		/// <param name="PercentageLoaded">Prozent</param>
		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
			// Only percentage 0 carries a book, as sent by LoadDataAsync. Other progress reports
			// are ignored.
			if (PercentageLoaded == 0)
				this.SiteData.Berichtshefte.Add((Berichtshefte)PartialLoadedData);
		}

		/// <summary>
		/// Wird aufgerufen sobald die Daten für die Seite vollständig geladen ist.
		/// </summary>
		/// <param name="worker">Backgroundworker</param>
		/// <param name="Argument">übergebenes Argument</param>
		/// <param name="LoadedData">geladene Daten</param>
		/// <param name="Exception">auftetende Exeption</param>
		/// <param name="Canceled">Vorgang wurde beendet ja/nein</param>
		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			// An error shows a message. Retry returns false; the existing comment covers the other
			// choices.
			if (Exception != null)
			{
				// Retry returns false so that the base class loads again. Every other choice
				// hides the busy indicator.
				switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden,
					Priletra.life.Resources.Strings.TextFehlerLaden,
					MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Cancel, Exception))
				{
					default:
						BusyIndicator.IsBusy = false;
						break;
					case MsgResult.Retry:
						return false;
				}
			}
			else
			{
				if (Canceled == false)
				{
					// erster Aufruf ohne Argument: aktives Berichtsheft auswählen
					if (Argument == null)
					{
						// Descending on IstAktiv picks the first active book, or the first book if
						// none is active. Akt is null only when the list is empty.
						var Akt = SiteData.Berichtshefte.OrderByDescending(x => x.IstAktiv).FirstOrDefault();
						// && binds tighter than ||. The selection is replaced when nothing is
						// selected, or when a candidate exists and the selected book's ID is no
						// longer in the list. Example: the selected ID is 7 and the reloaded list
						// lacks 7, so Akt is chosen. Otherwise, an empty list clears the
						// selection, and a selection still in the list is kept.
						if (SiteData.AktBerichtsheft == null || Akt != null &&
						                                     !SiteData.Berichtshefte.Where(x => x.ID == SiteData.AktBerichtsheft.ID).Any())
							SiteData.AktBerichtsheft = Akt;
						else if (Akt == null)
							SiteData.AktBerichtsheft = null;
					}
					else
					{
						// After an entry reload, listeners of the paged entries and the paging
						// date are told to read them again.
						SiteData.Changed("PagedEntrys");
						SiteData.Changed("PagingDate");
						Argument = null;
					}
					// UpdatePagingDate runs in both load forms.
					SiteData.UpdatePagingDate();
					
					// The converter's shared instance receives a copy of the current sections,
					// which it uses for conversion.
					LehrplanabschnittIDtoStringConverter.Instance.Lehrplanabschnitte = SiteData.Lehrplanabschnitte .ToList();
					SiteData.Changed(nameof(SiteData.Lehrplanabschnitte));
					
					// On cancellation the busy indicator is left as it is.
					BusyIndicator.IsBusy = false;
				}
			}
			// Every outcome except Retry reports completion to the base class.
			return true;
		}

		/// <summary>
		/// Speichern der Daten
		/// </summary>
		/// <param name="Cancel">wenn <seealso cref="Cancel"/> auf true gesetzt ist, dann werden die Daten nur invalidiert - sonst gespeichert</param>
		/// <param name="Closing">Gibt an ob die Seite gerade geschlossen wird.</param>
		/// <returns></returns>
		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			// The loop repeats until a save succeeds or the user picks Ignore or Cancel. Any other
			// answer, such as Retry, tries again. With Cancel set, SaveChanges is skipped and true
			// is returned.
			while (true)
			{
				BusyIndicator.BusyContent = Priletra.life.Resources.Strings.BusySaveData;
				BusyIndicator.IsBusy = true;
				try
				{
					if (!Cancel)
					{
						// The same lock as in LoadDataAsync keeps the save from overlapping a
						// background load.
						using (dbLock.EnterScope())
						{
							db.SaveChanges();
						}
					}
					BusyIndicator.IsBusy = false;
					return true;
				}
				catch (Exception Error)
				{
					BusyIndicator.IsBusy = false;
					switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle,
						Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, Error))
					{
						// Ignore returns true although nothing was saved, so callers carry on as
						// after a successful save.
						case MsgResult.Ignore:
							return true;
						case MsgResult.Cancel:
							return false;
					}
				}
			}
		}
		/// <summary>
		/// Es wurde auf OK geklickt.
		/// </summary>
		/// <param name="sender">Auslöser.</param>
		/// <param name="e">Aktueller Editmodus.</param>
		private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e)
		{
			// Only add mode validates. Edit mode saves the changes already made to the tracked
			// book.
			var Entry = (Priletra.life.data.EntityClasses.Berichtshefte)EditWindow.DataContext;
			if (EditWindow.EditMode == EditDialogWindow.EditModes.AddMode)
			{
				// LehrplanID setzen oder nicht
				if (Entry.LehrplanID != null)
				{
					// A LehrplanID of 0 is stored as null. In that case the contact person check
					// in the else branch does not run, because the outer if was taken.
					if (Entry.LehrplanID == 0)
						Entry.LehrplanID = null;
					else if (!db.Lehrpläne.Where(x => x.ID == Entry.LehrplanID.Value && x.TechDaten.Geloescht == false)
						.Any())
					{
						Msg.Show("Berichtsheft erstellen", "Lehrplan überprüfen", 
							@"Der ausgewählte Lehrplan kann nicht gefunden werden. Möglicherweise wurde dieser inzwischen gelöscht.",
							MsgButtons.OK, MsgIcons.Error, MsgResult.None);
						return;
					}
				}
				else
				{
					// Without a Lehrplan, a contact person must be set and must exist in
					// Mitarbeiter.
					if (!Entry.MitarbeiterID.HasValue || !db.Mitarbeiter.Where(x => x.ID == Entry.MitarbeiterID.Value).Any())
					{
						Msg.Show("Berichtsheft erstellen", "Fehlende Angabe",
							@"Es wurde kein Ansprechpartner ausgewählt. Wählen Sie einen Ansprechpartner aus oder brechen Sie den Vorgang ab.",
							MsgButtons.OK, MsgIcons.Warning, MsgResult.None);
						return;
					}
				}
				
				// The book joins the context before saving. If the save fails, it stays in the
				// Added state with the dialog open, and the close handler removes it.
				db.Berichtshefte.Add(Entry);
				if (SavePage(false, false))
				{
					// The book list and selection are updated only after a successful save.
					SiteData.Berichtshefte.Add(Entry);
					SiteData.AktBerichtsheft = Entry;
					EditWindow.DataContext = null;
					EditWindow.Close();
				}
			}
			else
				if (SavePage(false, false))
				{
					EditWindow.DataContext = null;
					EditWindow.Close();
				}
			// This runs in both modes, whether or not the save above succeeded. If the book is
			// active, every other active book in the list is switched off and saved. Example: A is
			// active and B is saved as active, so A becomes inactive and a second save follows.
			if (Entry.IstAktiv)
			{
				// evtl. vorhandenes aktives Berichtsheft ausschalten
				var NeedSave = false;
				foreach (var Existing in SiteData.Berichtshefte.Where(x => x != Entry && x.IstAktiv).ToList())
				{
					Existing.IstAktiv = false;
					NeedSave = true;
				}
				if (NeedSave)
					SavePage(false, false);
			}

		}
        /// <summary>
        /// Es wurde auf Schließen geklickt.
        /// </summary>
        /// <param name="sender">Auslöser.</param>
        /// <param name="e">Aktueller Editmodus.</param>
        private void EditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
		{
			// In add mode, the book is removed from the context only if it was added there, which
			// happens after validation on OK.
			var Entry = (Priletra.life.data.EntityClasses.Berichtshefte)EditWindow.DataContext;
			if (EditWindow.EditMode == EditDialogWindow.EditModes.AddMode)
			{
				if (Entry != null && db.Entry(Entry).State == EntityState.Added)
					db.Berichtshefte.Remove(Entry);
				EditWindow.DataContext = null;
				EditWindow.Close();
			}
			else
			{
				// Edit mode works on the tracked book, so closing must undo its unsaved changes.
				// In add mode a book still added to the context is removed from it.
				db.RejectChanges(Entry);
				EditWindow.DataContext = null;
				EditWindow.Close();
			}
		}
		#region "Datenverarbeitung"
        /// <summary>
        /// Bei doppelltem Klick das Widget 'Berichtsheft bearbeiten' aktivieren.
        /// </summary>
        /// <param name="sender">Auslöser</param>
        /// <param name="e">aktueller Edit-Modus</param>
        private void XamComboEditor_EditSource(object sender, EventArgs e)
		{
			// The editor event opens the book settings dialog through the same command as the
			// menu.
			EditCommand.Execute(null, this);
		}
		/// <summary>
		/// Aktuelles Berichtsheft wurde geändert
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BerichtshefteViewModel_AktBerichtsheftChanged(object sender, EventArgs e)
		{
			// With a selected book, entries are reloaded in the argument form, with ForceRefresh
			// set. Without one, the argument is null and a full load runs.
			RefreshData(SiteData != null && SiteData.AktBerichtsheft != null ? new object[] { SiteData.AktBerichtsheft.ID, SiteData.Berichtshefte } : null, true);
		}
		private void ItemDoubleClick(object sender, EventArgs e)
		{
			// Double-clicking an item opens it for editing through the edit command.
			EditEntryCommand.Execute(null, this);
		}
		
		#region Print 

		/// <summary>
		/// Drucken
		/// </summary>
		/// <param name="Preview">Vorschau?</param>
		/// <param name="Design">Design ändern?</param>
		public override void Print(bool Preview, bool Design)
		{
			// The print dialog's DataContext must be a BerichtsheftPrintParameter. Preview and
			// design flags are stored on it for PrintExecute.
			var PrintData = (BerichtsheftPrintParameter)PrintEditWindow.DataContext;
			PrintData.IsPreview = Preview;
			PrintData.IsDesign = Design;

			// Zeitraumauswahl aufbauen
			PrintData.Zeitraumauswahl.Clear();
			// Intervall values 1 to 4 offer the periods from NeueWochen, value 5 those from
			// NeueMonate. Any other value leaves the list empty and printing stops below.
			switch (SiteData.AktBerichtsheft.Intervall)
			{
				case 1:
				case 2:
				case 3:
				case 4:
				{
					foreach (var W in SiteData.NeueWochen.ToList())
					{
						PrintData.Zeitraumauswahl.Add(new BerichtsheftZeitraumauswahlModel { Zeitraum = W.Item1, Text = W.Item2 });
					}

					break;
				}
				case 5:
				{
					foreach (var W in SiteData.NeueMonate.ToList())
					{
						PrintData.Zeitraumauswahl.Add(new BerichtsheftZeitraumauswahlModel { Zeitraum = W.Item1, Text = W.Item2 });
					}
					break;
				}
			}
			// An empty list means no period can be printed.
			if (!PrintData.Zeitraumauswahl.Any())
			{
				Msg.Show("Drucken", "Druck des Berichtshefts",
					"Es ist keine Zeitraumauswahl möglich. Überprüfen Sie den Zeitraum in den Berichtshefteinstellungen. Der Druck wird abgebrochen.",
					MsgButtons.OK, MsgIcons.Warning, MsgResult.None);
				return;
			}

			foreach (var P in PrintData.Zeitraumauswahl)
			{
				// The period containing PagingDate, both ends inclusive, is preselected.
				if (P.Zeitraum.Von <= SiteData.PagingDate && P.Zeitraum.Bis >= SiteData.PagingDate)
				{
					PrintData.SelectedZeitraum = P.Zeitraum;
					break;
				}
			}
			// SelectedZeitraum is not cleared first. If no period matches, a selection left from
			// an earlier print is kept, and only a null selection falls back to the last period.
			if (PrintData.SelectedZeitraum == null)
				PrintData.SelectedZeitraum = PrintData.Zeitraumauswahl.Last().Zeitraum;


			// Box für Zeitraumauswahl aufbauen und starten
			PrintEditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.AddMode);
		}
		
		/// <summary>
		/// Dokument erstellen 
		/// </summary>
		/// <param name="PrintData">Druckparamter</param>
		private void PrintExecute(BerichtsheftPrintParameter PrintData)
		{
			// Lazy Loading-Fetch
			if (SiteData.AktBerichtsheft.Ausbildung == null)
			{
				// Related data is loaded explicitly and only when missing. Ausbildung needs its
				// ID, and Ausbildungsbetrieb is loaded only when the loaded Ausbildung has one.
				if (SiteData.AktBerichtsheft.AusbildungID.HasValue)
				{
					db.LoadProperty(SiteData.AktBerichtsheft, nameof(SiteData.AktBerichtsheft.Ausbildung));
					if (SiteData.AktBerichtsheft.Ausbildung != null)
					{
						if (SiteData.AktBerichtsheft.Ausbildung.AusbildungsbetriebID.HasValue)
							db.LoadProperty(SiteData.AktBerichtsheft.Ausbildung, nameof(SiteData.AktBerichtsheft.Ausbildung.Ausbildungsbetrieb));
					}
				}
			}
			// Mitarbeiter is loaded whenever it is not yet present, and its Mandant only when that
			// load found a Mitarbeiter.
			if (SiteData.AktBerichtsheft.Mitarbeiter == null)
			{
				db.LoadProperty(SiteData.AktBerichtsheft, nameof(SiteData.AktBerichtsheft.Mitarbeiter));
				if (SiteData.AktBerichtsheft.Mitarbeiter != null)
					db.LoadProperty(SiteData.AktBerichtsheft.Mitarbeiter, nameof(SiteData.AktBerichtsheft.Mitarbeiter.Mandant));
			}
			// The print model is built from the current book and the chosen period.
			var Model = Priletra.note.common.Functions.GetPrintModel(SiteData.AktBerichtsheft, PrintData.SelectedZeitraum);
			// hier muss auch ein Person-Objekt vorhanden sein
			Model.Person = TnData.Data.Name;
			var UserParameter = new Dictionary<string, object>
			{
				{"Person.Nachname", TnData.Data.Name.Nachname},
				{"Person.Vorname", TnData.Data.Name.Vorname},
				{"Person.Anrede", TnData.Data.Name.Anrede},
				{"Berichtszeitraum.Von", Model.Abschnitte.Min(x => x.Abschnittszeitraum.Von).Value.Date},
				{"Berichtszeitraum.Bis", Model.Abschnitte.Max(x => x.Abschnittszeitraum.Bis).Value.Date},
			};
			// Navigation paths handed to the data provider together with the model.
			var Includes = new EntityDataProvider.NavigationProperties(@"Bericht");
			Includes.Add(@"Abschnitte").Add(@"Einträge");

			base.Print(PrintDocument.Berichtsheft, Model, Includes, UserParameter, PrintData.IsPreview, PrintData.IsDesign);
		}
		
		private void PrintWindow_OkButtonClicked(object sender, EditDialogWindow e)
		{
			var Entry = (BerichtsheftPrintParameter)PrintEditWindow.DataContext;
			// nach dem Print das Eingabefenster zumachen
			PrintEditWindow.Close();
			PrintExecute(Entry);
		}
		#endregion
		#endregion
	}


}
