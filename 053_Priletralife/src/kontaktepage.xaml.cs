/*
 * Shows the address books (Kategorien) in a list and the contacts, addresses or contact persons of
 * the selected book in a navigation frame, where the user can add, edit, delete, assign, export
 * and print them, either as a normal page or as a modal picker. Loading runs in LoadDataAsync with
 * a BackgroundWorker: it reads filter-field columns and address books under dbLock and reports
 * each item to LoadDataAsyncPartial, which adds it to the view model, and LoadDataAsyncComplete
 * then chooses the book and any pending contact. Each navigation of the frame makes
 * NavFrame_Navigated rebind the selection delegates (GetSelectedItem, GetSelectedKontaktIDs,
 * SelectByID, ...) to the view model now shown, and every command reads the selection only through
 * them. Changes go into the shared db context under dbLock and are committed through SavePage,
 * which ends in SaveData.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.WindowsUI.Navigation;
using Raldero.Components;
using Raldero.Components.ActionMenu;
using Raldero.Components.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.GridControl;
using Raldero.Components.Layout;
using Raldero.Components.Miscellaneous;
using Raldero.Types.Enums;
using Priletra.Navigator;
using Priletra.life.Content.SdKontakt;
using Priletra.life.Content.Stammdaten;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Priletra.life
{
	/// <summary>
	/// Interaktionslogik für KontaktePage.xaml
	/// </summary>
	public partial class KontaktePage : BasePage
	{
		/// <summary>
		/// Exports the grid currently shown in the frame via AdressenGrid; its CanExecute handler
		/// enables it only while that grid has at least one filtered row.
		/// </summary>
		public static RoutedCommand ExportCommand = new RoutedCommand("TnList_Export|Excel-Export|Gestattet das Exportieren in eine Excel-Tabelle", typeof(TeilnehmerListen));
        /// <summary>
        /// Kind of item a modal picker is asked for; the constructors and NavigatedTo store it in
        /// ViewModel.Modus, and CopyCommand opens this page with Kontakt to pick contacts.
        /// </summary>
        public enum ModalModus
        {
            None=0,
            Kontakt=1,
            Adresse=2,
            Ansprechpartner=3,
            KontaktOderAdresse=4,
            Standort=5
        }
		/// <summary>
		/// Created in the constructor before InitializeComponent so the XAML bindings find it as
		/// DataContext; every handler reads it and Clear disposes it.
		/// </summary>
		internal KontaktePageViewModel ViewModel;
		/// <summary>
		/// Address book to preselect. Set by a constructor or NavigatedTo, matched against each
		/// book as it arrives in LoadDataAsyncPartial, and used by RefreshData as the default
		/// reload argument.
		/// </summary>
		private int? ConstructKategorieID = null;
		/// <summary>
		/// Contact whose selection waits for loading to finish: SelectKontaktID stores the ID here
		/// while the page is loading and LoadDataAsyncComplete applies it.
		/// </summary>
		private int? ActiveID = null;
		/// <summary>
		/// Contact created by the wizard while the page is modal; GetReturnValue selects it once
		/// and resets it to null.
		/// </summary>
		private object ModalReturn = null;
		/// <summary>
		/// Contacts waiting to be written by SaveData, which takes the whole list with
		/// Interlocked.Exchange and leaves an empty one in its place.
		/// </summary>
		private List<KontaktDataModel> GelöschteKontakte = new List<KontaktDataModel>();
        /// <summary>
        /// Search box, picked up in Suche_Loaded from the sender rather than by name, and rewired
        /// there if a different instance loads.
        /// </summary>
        public TextEdit Suche;
		/// <summary>
		/// Grid of the page currently shown in NavFrame, read from that page's GridElement property
		/// in NavFrame_Navigated; it stays null until such a page has been shown.
		/// </summary>
		public GridControl AdressenGrid;

		/// <summary>
		/// DataContext is assigned before InitializeComponent so bindings resolve on the first
		/// load. Loaded and both GotKeyboardFocus hooks go to EverFocusGrid, which moves keyboard
		/// focus on to the grid or the search box whenever it lands on the page itself or on the
		/// address-book list.
		/// </summary>
		public KontaktePage(KontaktePage.ModalModus Modus, bool Multiselect = false)
		{
			this.DataContext = ViewModel = new KontaktePageViewModel();
			InitializeComponent();

            Loaded += EverFocusGrid;
            GotKeyboardFocus += EverFocusGrid;
            KontakteList.GotKeyboardFocus += EverFocusGrid;

			// Set after InitializeComponent; Page gives the view model a way back to this page,
			// for instance for focus and menu calls.
			ViewModel.Multiselect = Multiselect;
			ViewModel.Page = this;
            ViewModel.Modus = Modus;
		}

		public KontaktePage(bool Multiselect = false)
			: this(ModalModus.None, Multiselect)
		{
		}

		/// <summary>
		/// A null KontaktID leaves ActiveID null, so no contact is preselected. Example: (5, 12,
		/// Kontakt, false) preselects book 5 and, once loading is done, contact 12.
		/// </summary>
		public KontaktePage(int InitialKategorie, int? KontaktID, KontaktePage.ModalModus Modus, bool Multiselect)
			: this(Modus, Multiselect)
		{
			ConstructKategorieID = InitialKategorie;
			if (KontaktID != null)
			{
				ActiveID = KontaktID;
			}
		}

		public KontaktePage(int InitialKategorie, int? KontaktID, bool Multiselect)
			:this(InitialKategorie, KontaktID, ModalModus.None, Multiselect)
		{
		}

		/// <summary>
		/// Returns Stammdaten whatever page name or flag is passed; the instance override below
		/// only forwards to it.
		/// </summary>
		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
            return PageRightZuständigkeitart.Stammdaten;
		}

		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
            return get_Zuständigkeitart(nameof(KontaktePage), ChangeRights);
		}

		/// <summary>
		/// Params layout by length: 1 = [Multiselect]; 2 = [Modus, Multiselect]; 3 = [KategorieID?,
		/// KontaktID?, Multiselect]; 4 or more = [KategorieID?, KontaktID?, Modus, Multiselect]. A
		/// single parameter that is not a bool changes nothing, and the other casts throw if the
		/// elements have other types.
		/// </summary>
		public override void NavigatedTo(object[] Params)
		{
            if(Params.Length == 1)
            {
                if (Params[0] is bool Multiselect)
                {
                    ViewModel.Multiselect = Multiselect;
                    ViewModel.Modus = ModalModus.None;
                }
            }
            else if(Params.Length == 2)
            {
                ViewModel.Multiselect = (bool)Params[1];
                ViewModel.Modus = (ModalModus)Params[0];
            }
            else if(Params.Length == 3)
            {
                ViewModel.Multiselect = (bool)Params[2];
                ViewModel.Modus = ModalModus.None;
				// The outer test skips the case where both are null, the inner one a repeat of the
				// stored ID. Example: stored 3 and Params[0] = 3 leaves everything as is;
				// Params[0] = 7 stores 7 and selects book 7 if it is loaded; Params[0] = null
				// clears the stored ID but keeps the current selection.
				if (ConstructKategorieID.HasValue || Params[0] != null)
				{
					if (!ConstructKategorieID.HasValue || Params[0] == null || ConstructKategorieID.Value != (int) Params[0])
					{
						ConstructKategorieID = (int?)Params[0];
						// While books are still loading, book 7 may not be in Kategorien yet;
						// LoadDataAsyncPartial then selects it on arrival because
						// ConstructKategorieID already holds 7.
						if (ConstructKategorieID != null && ViewModel.Kategorien.Where(kat => kat.ID == ConstructKategorieID.Value).FirstOrDefault() is AdressbuchViewModel KAT)
						{
							ViewModel.SelectedKategorie = KAT;
						}
					}
				}
                if (Params[1] != null)
                {
					// SelectKontaktID defers the selection to LoadDataAsyncComplete when the page
					// has not finished loading.
					SelectKontaktID((int)Params[1]);
                }
            }
            else if (Params.Length > 3)
            {
                ViewModel.Multiselect = (bool)Params[3];
                ViewModel.Modus = (ModalModus)Params[2];
				if (ConstructKategorieID.HasValue || Params[0] != null)
				{
					if (!ConstructKategorieID.HasValue || Params[0] == null || ConstructKategorieID.Value != (int) Params[0])
					{
						ConstructKategorieID = (int?)Params[0];
						if (ConstructKategorieID != null && ViewModel.Kategorien.Where(kat => kat.ID == ConstructKategorieID.Value).FirstOrDefault() is AdressbuchViewModel KAT)
						{
							ViewModel.SelectedKategorie = KAT;
						}
					}
				}
                if (Params[1] != null)
                {
					SelectKontaktID((int)Params[1]);
                }
            }

			// Keeps the selection pointing at a book that is in the current list, falling back to
			// the first; with no books loaded it becomes null.
			if(ViewModel.SelectedKategorie == null || !ViewModel.Kategorien.Contains(ViewModel.SelectedKategorie))
			{
				ViewModel.SelectedKategorie = ViewModel.Kategorien.FirstOrDefault();
			}
        }

        /// <summary>
        /// Modal pickers get only close, the new-contact wizard (ForceLoadInModal), an empty
        /// settings header and the search toggle; the full page adds the contact, contact person,
        /// evaluation, settings and reorganise groups. The shared Add, Edit and Del commands are
        /// told apart by their parameter string, "WIZ" for the wizard and "AP" for contact persons.
        /// </summary>
        protected override void ActivateActionMenu()
        {
			AddMenuItem(CloseAndSaveActionMenu, Strings.MenuActionClose);

			if(!IsModal)
			{
				ActionMenu.Add(new ActionHeaderItem("Kontakt"));
				AddMenuItem(AddCommand, "WIZ", "Neuer Kontakt...", BasePageCore.Icons.New);
				AddMenuItem(EditCommand, "Kontakt bearbeiten");
				AddMenuItem(DelCommand, "Kontakte löschen...", BasePageCore.Icons.Delete, true);

				ActionMenu.Add(new ActionHeaderItem("Ansprechpartner"));
				AddMenuItem(AddCommand, "AP", "Neuer Ansprechpartner...", BasePageCore.Icons.New);
				AddMenuItem(EditCommand, "AP", "Ansprechpartner bearbeiten");
				AddMenuItem(DelCommand, "AP", "Ansprechpartner löschen...", BasePageCore.Icons.Delete, true);

				ActionMenu.Add(new ActionHeaderItem("Auswertung"));
                ActionMenu.Add(new ActionItem("Markierte Gesprächsnotizen", "categories", new DevExpress.Mvvm.DelegateCommand(OpenGesprächsnotizen)));
                ActionMenu.Add(new ActionHeaderItem("Einstellungen"));
                AddMenuItem(ShowCommand, "ADRESSBUCHKONFIG", "Adressbücher konfigurieren", "address-book-business-gear-small");
            } 
			else
			{
				AddMenuItem(AddCommand, "WIZ", "Neuer Kontakt...", BasePageCore.Icons.New, ForceLoadInModal: true);
                ActionMenu.Add(new ActionHeaderItem("Einstellungen"));
			}

            AddMenuItem(ShowCommand, "SUCHE", "Suche ein-/ausblenden", "find-small");
			
			if(!IsModal)
			{
				ActionMenu.Add(new ActionHeaderItem(Strings.ActionReorganisieren));
				// With false the user picks contacts to add to the current book; with true the
				// selected contacts are added to a book the user picks.
				AddMenuItem(CopyCommand, false, "Kontakte dem Adressbuch hinzufügen", BasePageCore.Icons.Duplicate, true);
				AddMenuItem(CopyCommand, true, "Kontakte weiteren Adressbüchern zuweisen", BasePageCore.Icons.Duplicate);
			}

            // The address correction is offered only to users whose IsSeltaniaSupport flag is set.
            if(IdentityManager.User.IsSeltaniaSupport)
            {
                AddMenuItem(new RoutedEventHandler(CorrectAdresses), "Adressen korrigeren (HA und KA)...", BasePageCore.Icons.New);
            }
		}

		/// <summary>
		/// Does nothing while no grid is bound.
		/// </summary>
		private void ExportCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			AdressenGrid?.ExportGrid();
		}

		private void ExportCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			// The first call only guards against a missing grid or a null row list; Any then needs
			// at least one row.
			e.CanExecute = AdressenGrid?.GetFilteredRows() != null && AdressenGrid.GetFilteredRows().Any();
		}

		/// <summary>
		/// A read-only page or a read-only selected book blocks every variant before the parameter
		/// is looked at.
		/// </summary>
		private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if(IsReadOnly || (ViewModel?.SelectedKategorie != null && ViewModel.SelectedKategorie.IsReadOnly()))
			{
                _ = Msg.Show("Adressbuch", "Vorgang nicht möglich", "Sie können keinen Eintrag hinzufügen, da die ausgewählte Kategorie schreibgeschützt ist.");
				return;
			}

			if(e.Parameter is string A && A == "AP")
			{
				AddApToContact();
			}
			else if (e.Parameter is string C && C == "ADR")
			{
				// The new address copies the data of the selected contact or address. Its
				// KontaktID is the ID of the contact that owns the selected item.
				AdresseDataModel newAdresse = GetSelectedItem() is KontaktDataModel TempKontakt 
					? new AdresseDataModel
					{
						Adressbuch = TempKontakt.Adressbuch,
						Anzeigename = TempKontakt.Anzeigename,
						Ausbildungsberufe = TempKontakt.Ausbildungsberufe,
						Berufsfeld1 = TempKontakt.Berufsfeld1,
						Berufsfeld2 = TempKontakt.Berufsfeld2,
						BrancheID = TempKontakt.BrancheID,
						_DebitorNr = TempKontakt.DebitorNr,
						FirmennameName1 = TempKontakt.FirmennameName1,
						FirmennameName2 = TempKontakt.FirmennameName2,
						_GkvBetriebsnummer = TempKontakt.GkvBetriebsnummer,
						IstAusbildungsbetrieb = TempKontakt.IstAusbildungsbetrieb,
						IstBetrieb = TempKontakt.IstBetrieb,
						IstPraktikumsbetrieb = TempKontakt.IstPraktikumsbetrieb,
						KontaktID = TempKontakt.ID,
						MitarbeiterID = TempKontakt.MitarbeiterID,
						MitarbeiterName = TempKontakt.MitarbeiterNameParts,
						NameString = TempKontakt.NameString,
						Rating = TempKontakt.Rating,
						Sperre = TempKontakt.Sperre,
						Tätigkeiten = TempKontakt.Tätigkeiten,
						Wkz2008Code = TempKontakt.Wkz2008Code,
						Filterfelder = new()
					}
					: GetSelectedItem() is AdresseDataModel TempAdr
					? new AdresseDataModel
					{
						Adressbuch = TempAdr.Adressbuch,
						Anzeigename = TempAdr.Anzeigename,
						Ausbildungsberufe = TempAdr.Ausbildungsberufe,
						Berufsfeld1 = TempAdr.Berufsfeld1,
						Berufsfeld2 = TempAdr.Berufsfeld2,
						BrancheID = TempAdr.BrancheID,
						_DebitorNr = TempAdr.DebitorNr,
						FirmennameName1 = TempAdr.FirmennameName1,
						FirmennameName2 = TempAdr.FirmennameName2,
						_GkvBetriebsnummer = TempAdr.GkvBetriebsnummer,
						IstAusbildungsbetrieb = TempAdr.IstAusbildungsbetrieb,
						IstBetrieb = TempAdr.IstBetrieb,
						IstPraktikumsbetrieb = TempAdr.IstPraktikumsbetrieb,
						KontaktID = TempAdr.KontaktID,
						MitarbeiterID = TempAdr.MitarbeiterID,
						MitarbeiterName = TempAdr.MitarbeiterNameParts,
						NameString = TempAdr.NameString,
						Rating = TempAdr.Rating,
						Sperre = TempAdr.Sperre,
						Tätigkeiten = TempAdr.Tätigkeiten,
						Wkz2008Code = TempAdr.Wkz2008Code,
						Filterfelder = new()
					}
					: null;

				// An address is created only while the frame shows the address view; with nothing
				// selected newAdresse is null and nothing happens.
				if(newAdresse != null
					&& NavFrame.Content is FrameworkElement FE
					&& FE.DataContext is AdressenViewViewModel AdressenVM)
				{
					AdressenVM.AddByDialog(newAdresse);
				}
			}
			else if (e.Parameter is string B && B == "WIZ")
			{
				// Without a selected book the wizard has no book to start from, so the command
				// ends here.
				if(ViewModel.SelectedKategorie == null)
				{
					return;
				}

				// The wizard starts in the selected book but reports its own choice in KatID, and
				// the new contact goes into that book.
				NeuerKontaktWizardWindow Tempwindow = new NeuerKontaktWizardWindow(ViewModel.SelectedKategorie.ID);
				if(Tempwindow.ShowDialog() != true)
				{
					return;
				}

				// A contact created without any address gets one default address marked as both
				// main and correspondence address.
				if(!Tempwindow.NewKontakt.Adressen.Any())
				{
					Tempwindow.NewKontakt.Adressen.Add(new FirmenAdressen
					{
						IstKorrespondenzanschrift = true,
						Anzeigename = "Hauptanschrift",
						IstHauptanschrift = true
					});
				}

				// Null when KatID matches no loaded book or AddNewKontakt returns nothing; either
				// way the command ends without selecting anything.
				KontaktDataModel NewModel = ViewModel.Kategorien.FirstOrDefault(x => x.ID == Tempwindow.KatID)?.AddNewKontakt(Tempwindow.NewKontakt);

				if(NewModel == null)
				{
					return;
				}

				// Modal: the new contact becomes the picker's result, wrapped in an array for
				// multiselect pickers, and GetReturnValue later selects it. Otherwise it is
				// selected in the view now shown.
				if(IsModal)
				{
					ModalReturn = NewModel;
					ModalReturnValue = ViewModel.Multiselect ? new object[] { this.ModalReturn } : ModalReturn;
				}
				else
				{
					SelectKontaktID(NewModel.ID);
				}
			}
		}

		/// <summary>
		/// The owning contact comes from the selected contact itself or from the selected contact
		/// person's KontaktID; any other selection, an address or nothing, ends here.
		/// </summary>
		private void AddApToContact()
		{
			int KontaktID;

			if(GetSelectedItem() is KontaktDataModel A)
			{
				KontaktID = ((KontaktDataModel)GetSelectedItem()).ID;
			} 
			else if(GetSelectedItem() is AnsprechpartnerDataModel B)
			{
				KontaktID = ((AnsprechpartnerDataModel)GetSelectedItem()).KontaktID;
			} 
			else
			{
				return;
			}


			int? PreselectAdresseID = null;
			using(var C = ConnectionManager.NewDataContext())
			{
				// Take(2) is enough to tell one address from several. Example: IDs [41] preselects
				// 41; [41, 57] or [] preselects none.
				int[] AdressenIDs = C.FirmenAdressen
					.Where(x => x.FirmaId == KontaktID && x.TechDaten.Geloescht == false)
					.Select(x => x.ID)
					.Take(2).ToArray();

				if(AdressenIDs.Length == 1)
				{
					PreselectAdresseID = AdressenIDs.Single();
				}

				// The dialog runs while the separate context C is open, and the new person is
				// saved through C at once, not through the page's shared db and SavePage.
				NeuerKontakteAnsprechpartnerWizardWindow Tempwindow = new NeuerKontakteAnsprechpartnerWizardWindow(KontaktID, PreselectAdresseID);
				if(Tempwindow.ShowDialog() != true)
				{
					return;
				}

				C.PersonenBase.Add(Tempwindow.NewAnsprechpartner);
				C.SaveChanges();

				// The new person is added to the view model through the same kind of selection
				// that supplied KontaktID.
				if(GetSelectedItem() is KontaktDataModel D)
				{
					ViewModel.SelectedKategorie.AddAnsprechpartner(D, Tempwindow.NewAnsprechpartner);
				}
				else if(GetSelectedItem() is AnsprechpartnerDataModel E)
				{
					ViewModel.SelectedKategorie.AddAnsprechpartner(E, Tempwindow.NewAnsprechpartner);
				}
			}
		}

		public static RoutedCommand AddCommand = new RoutedCommand("Kontakt_ADD|Kontakt hinzufügen|fügt einer Kategorie einen neuen Kontakt hinzu", typeof(KontaktePage));
		/// <summary>
		/// The wizard is allowed always, also in modal pickers; "AP" needs a normal page and a
		/// selection; any other parameter needs a normal page.
		/// </summary>
		private void AddCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = e.Parameter is string S && S == "WIZ" ? true
				: e.Parameter is string S2 && S2 == "AP" ? !IsModal && GetSelectedItem() != null
				: !IsModal;
		}

		public static RoutedCommand EditCommand = new RoutedCommand();
		/// <summary>
		/// In a modal picker, editing means picking: the current selection becomes the return
		/// value. Otherwise the target depends on the item and the parameter: a contact opens
		/// SdKontaktPage; an address with "ADR" opens the address dialog, else its owning contact;
		/// a contact person with "AP" opens SdPersonPage, else its owning contact.
		/// </summary>
		private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if(IsModal)
			{
				ModalReturnValue = GetReturnValue();
				return;
			}

			if(ViewModel?.SelectedKategorie != null && ViewModel.SelectedKategorie.IsReadOnly())
			{
                _ = Msg.Show("Adressbuch", "Vorgang nicht möglich", "Sie können keinen Eintrag bearbeiten, da die ausgewählte Kategorie schreibgeschützt ist.");
				return;
			}

            if (GetSelectedItem() is KontaktDataModel K)
			{
				// The first value tells SdKontaktPage whether the book's KategorieArt is 1, the
				// second is the contact to open.
				MainModule.NavigateTo(typeof(SdKontaktPage), new object[] { ViewModel.SelectedKategorie.KategorieArt == 1, K.ID }, $"{K.Anzeigename} bearbeiten");
			}
			else if(GetSelectedItem() is AdresseDataModel   M)
			{
				if(e.Parameter is string P && P == "ADR")
				{
					if(NavFrame.Content is FrameworkElement FE && FE.DataContext is AdressenViewViewModel Vm)
					{
						Vm.EditByDialog();
					}
				}
				else
				{
					MainModule.NavigateTo(typeof(SdKontaktPage), new object[] { ViewModel.SelectedKategorie.KategorieArt == 1, M.KontaktID }, $"{M.Anzeigename} bearbeiten");
				}

			}
			else if(GetSelectedItem() is AnsprechpartnerDataModel N)
			{
				if(e.Parameter is string A && A == "AP")
				{
					MainModule.NavigateTo(typeof(SdPersonPage), new object[] { N.ID }, SdPersonPage.GetTitel(N.Nachname + ", " + N.Vorname));
				}
				else
				{
					MainModule.NavigateTo(typeof(SdKontaktPage), new object[] { ViewModel.SelectedKategorie.KategorieArt == 1, N.KontaktID }, $"{N.Anzeigename} bearbeiten");
				}
			}
		}

		/// <summary>
		/// The parameter "AP" needs the contact-person view and "Adr" the address view to be
		/// active; any other parameter passes, and all need a selected item and a selected book.
		/// </summary>
		private void EditCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
            e.CanExecute = e.Parameter is string A && A == "AP" ? ActiveViewModel is AnsprechpartnerViewViewModel
                 : e.Parameter is string B && B == "Adr" ? ActiveViewModel is AdressenViewViewModel
                 : true;
			e.CanExecute &= GetSelectedItem() != null && ViewModel?.SelectedKategorie != null;
		}

		public static RoutedCommand MoveKontaktListCommand = new RoutedCommand();
		/// <summary>
		/// Moves the address-book selection one step, backward for "Left" and forward for anything
		/// else, clamped at both ends. Example: index 0 with "Left" stays 0; with no selection
		/// (-1), either direction selects index 0.
		/// </summary>
		private void MoveKontaktListCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if(e.Parameter?.ToString() == "Left")
			{
				KontakteList.SelectedIndex = Math.Max(0, KontakteList.SelectedIndex - 1);
			}
			else
			{
				KontakteList.SelectedIndex = Math.Min(ViewModel.Kategorien.Count - 1, KontakteList.SelectedIndex + 1);
			}

			if(KontakteList.SelectedItem != null)
			{
				KontakteList.ScrollIntoView(KontakteList.SelectedItem);
			}
		}

		private void MoveKontaktListCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			// Disabled while the search box is visible and while no books are loaded.
			e.CanExecute = ViewModel != null && ViewModel.Kategorien.Any() && !ViewModel.SearchVisible;
		}

		public static RoutedCommand ShowCommand = new RoutedCommand();
		/// <summary>
		/// "ADRESSBUCHKONFIG" opens the address-book configuration, "SUCHE" toggles the search box;
		/// other parameters do nothing.
		/// </summary>
		private void ShowCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			switch(e.Parameter?.ToString())
			{
				case "ADRESSBUCHKONFIG":
					GotoAdressbuchConfig();
					break;
				case "SUCHE":
					ViewModel.SearchVisible = !ViewModel.SearchVisible;
					break;
			}
		}

		private void ShowCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			// Enabled only while the hamburger menu has a selected item.
			e.CanExecute = ViewModel.HamburgerMenuSelectedItem != null;
		}

		public static RoutedCommand CopyCommand = new RoutedCommand("Kontakt_COPY|Kontakte - Adressbücher zuweisen|ermöglicht das hinzufügen eines Kontaktes zu mehreren Adressbüchern, bzw. das hinzufügen mehrerer Kontakte zu einem Adressbuch auf einmal", typeof(KontaktePage));
		/// <summary>
		/// The parameter must be a bool, or the cast throws. true lets the user pick a target among
		/// the loaded books and calls AddSelectedToKategorie; false opens this page as a modal
		/// multiselect contact picker and passes the picked contacts to AddKontakteToKategorie.
		/// </summary>
		private void CopyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if(ViewModel?.SelectedKategorie != null && ViewModel.SelectedKategorie.IsReadOnly())
			{
                _ = Msg.Show("Adressbuch", "Vorgang nicht möglich", "Sie können keinen Eintrag kopieren, da die ausgewählte Kategorie schreibgeschützt ist.");
				return;
			}

			if((bool)e.Parameter)
			{
				Dialog.ShowSelectDialog<int>(typeof(ChooseListPage), "Kategorie auswählen", AddSelectedToKategorie, ViewModel.Kategorien.Select(k => new KeyValuePair<int, string>(k.ID, k.Bezeichnung)).ToArray());
			}
			else
			{
				Dialog.ShowSelectDialog<IEnumerable<KontaktDataModel>>(typeof(KontaktePage), "Kontakte auswählen", AddKontakteToKategorie, KontaktePage.ModalModus.Kontakt, true);
			}
		}

		private void CopyCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			// Both variants need a selected book; true also needs at least one selected contact
			// ID.
			e.CanExecute = ViewModel != null && ViewModel.SelectedKategorie != null && ((!(bool)e.Parameter) || GetSelectedKontaktIDs().Any());
		}

		/// <summary>
		/// Fits EverFocusGrid to the EventHandler signature used for Suche.LostKeyboardFocus.
		/// </summary>
		internal void EverFocusGridWrapper(object sender, EventArgs e)
		{
			EverFocusGrid();
		}

		/// <summary>
		/// Acts only when focus is inside the page but not inside the grid. With the search box
		/// visible and focused, focus stays; with it visible but not focused, it goes to the search
		/// box unless Tab is held, so Tab lets focus leave the search box for the grid; with search
		/// hidden it goes to the grid.
		/// </summary>
		internal void EverFocusGrid()
		{
			if (IsKeyboardFocusWithin && AdressenGrid != null && !AdressenGrid.IsKeyboardFocusWithin)
			{
				if(Suche.IsKeyboardFocusWithin && ViewModel.SearchVisible)
				{
                    //Do Nothing
				}
				else if (ViewModel.SearchVisible && !Keyboard.IsKeyDown(Key.Tab))
				{
					FocusSearch();
				}
				else
				{
					FocusGrid();
				}
			}
		}

		public static RoutedCommand DelCommand = new RoutedCommand("Kontakt_DEL|Kontakt löschen|Ermöglicht das Löschen eines Kontakts.", typeof(KontaktePage));
		/// <summary>
		/// GetSelectedKontaktIDs also yields IDs for address and contact-person selections, mapped
		/// to their owning contacts by FillSelectionFunctions.
		/// </summary>
		void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = !IsModal && GetSelectedKontaktIDs().Any() && ViewModel.SelectedKategorie != null;
		}

		/// <summary>
		/// Marks the selected contacts deleted, or with "AP" the selected contact person, after a
		/// confirmation, and takes them out of the address book shown once the save succeeded.
		/// </summary>
		void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if(e.Parameter is string A && A == "AP")
			{
				if(GetSelectedItem() is not AnsprechpartnerDataModel N
					|| Msg.Show("Ansprechpartner löschen", "Ansprechpartner löschen", $"Wollen Sie {N.Anzeigename} wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) != MsgResult.Yes)
					return;
				// Only marks the rows under dbLock; the view model is updated only if SavePage
				// reports success, so after a failed save the person stays in the list.
				using(dbLock.EnterScope())
				{
					foreach(var P in db.PersonenBase.Where(p => p.ID == N.ID))
						MarkDeleted(P.TechDaten);
				}
				if(SavePage(false))
					ViewModel.SelectedKategorie.RemoveAnsprechpartner(N);
				return;
			}

			// These are owning-contact IDs, so in the address view the contacts behind the
			// selected addresses are deleted. IDs can repeat when two selected addresses share a
			// contact, but Contains in the query still marks that contact once.
			int[] IDs = GetSelectedKontaktIDs().ToArray();
			if(Msg.Show("Kontakte löschen", "Kontakte löschen", $"Wollen Sie {IDs.Length} Kontakt(e) wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) != MsgResult.Yes)
				return;
			using(dbLock.EnterScope())
			{
				foreach(var K in db.Kontakte.Where(k => IDs.Contains(k.ID)))
					MarkDeleted(K.TechDaten);
			}
			if(SavePage(false))
			{
				foreach(int ID in IDs)
					ViewModel.SelectedKategorie.RemoveKontakt(ID);
			}
		}

		/// <summary>
		/// Soft delete: the row stays and is only flagged with time and the current user's acronym;
		/// queries elsewhere in this page skip rows with Geloescht set.
		/// </summary>
		private static void MarkDeleted(Priletra.life.data.ValueTypeClasses.TechDatenType T)
		{
			T.Geloescht = true;
			T.GeloeschtDatum = DateTime.Now;
			T.GeloeschtUser = MainModule.ActUser.Acronym;
		}

		private void GotoAdressbuchConfig()
		{
			ViewModel.GotoAdressbuchKonfig();
		}

		private void OpenGesprächsnotizen()
		{
			// Opens the page through the page manager without parameters.
			MainWindow.PageManager.OpenPage(typeof(MarkierteGesprächsnotizen), null, "Markierte Gesprächsnotizen");
		}

		/// <summary>
		/// Gives every person and company whose addresses (not deleted) carry no main or no
		/// correspondence mark one: the first address becomes the main address, the main address
		/// the correspondence address.
		/// </summary>
		private void CorrectAdresses(object sender, RoutedEventArgs e)
		{
			// Counts each mark set, so one owner can add 2. Example: a person with addresses 3 and
			// 9 and no marks: 3 becomes main address (1), then 3 as first main address also
			// becomes correspondence address (2).
			int Count = 0;
			using (var C = ConnectionManager.NewDataContext())
			{
				// Grouping runs in memory after AsEnumerable, ordered by ID so the first address
				// is the lowest ID; person and company groups are joined as AdressenBase arrays
				// and saved through the separate context C, not the page's db.
				var Groups = C.PersonenAdressen.Where(a => !a.TechDaten.Geloescht).AsEnumerable().GroupBy(a => a.PersonID).Select(g => g.OrderBy(a => a.ID).ToArray<AdressenBase>())
					.Concat(C.FirmenAdressen.Where(a => !a.TechDaten.Geloescht).AsEnumerable().GroupBy(a => a.FirmaId).Select(g => g.OrderBy(a => a.ID).ToArray<AdressenBase>()));
				foreach (AdressenBase[] Adressen in Groups)
				{
					if (!Adressen.Any(a => a.IstHauptanschrift)) { Adressen[0].IstHauptanschrift = true; Count++; }
					// The line above guarantees a main address in every group, and GroupBy never
					// yields an empty group, so First finds one.
					if (!Adressen.Any(a => a.IstKorrespondenzanschrift)) { Adressen.First(a => a.IstHauptanschrift).IstKorrespondenzanschrift = true; Count++; }
				}
				C.SaveChanges();
			}
			Msg.Show("Kontakte", "Adressen korrigiert", $"{Count} Anschriften wurden als Haupt- oder Korrespondenzanschrift markiert.", MsgIcons.Information);
		}

		/// <summary>
		/// Calls ClearForReload on the view model before the worker reports new items and returns
		/// true.
		/// </summary>
		protected override bool LoadDataAsyncBegin(object Argument)
		{
			ViewModel.ClearForReload();
			return true;
		}

		/// <summary>
		/// Filter-field columns of each kind are read only while their collection is empty, so a
		/// reload can keep them. The second argument of PartialdataLoaded is a tag, not a
		/// percentage: 0 contact, 1 address, 2 contact-person columns; books also use 0 and are
		/// told apart by type. Cancellation is checked before each query and item, and the method
		/// returns null in every case, passing all results only as partial reports.
		/// </summary>
		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			RenewContext(worker);
			
			if (!ViewModel.KontaktMerkmale.Any())
			{
				using (dbLock.EnterScope())
				{
                    if (worker.CancellationPending)
					{
						return null;
					}
                    // Columns visible in lists, marked as contact filters, not deleted and
                    // belonging to the current client, sorted by Feldname or else Bezeichnung. The
                    // projection keeps the query narrow; ToArray ends the database part. Header is
                    // Kurzname unless blank, e.g. Kurzname "  " and Bezeichnung "Region" give
                    // Header "Region"; all columns start hidden.
                    FilterFeldColumn[] KontaktMerkmale = db.Filterfelder.Where(m => m.InListenSichtbar && m.IstKontaktefilter && m.TechDaten.Geloescht == false && m.MandantID == IdentityManager.ClientId == true).OrderBy(m => m.Feldname ?? m.Bezeichnung)
						.Select(m => new { m.ID, m.Bezeichnung, m.Kurzname, m.Datentyp, m.DatentypIsLink, m.Standardwert })
						.ToArray()
						.Select(x => new FilterFeldColumn()
						{
							ID = x.ID,
							StandardWert = x.Standardwert,
							Header = string.IsNullOrWhiteSpace(x.Kurzname) ? x.Bezeichnung : x.Kurzname,
							HeaderToolTip = x.Bezeichnung,
							DatenType = x.Datentyp,
							DatenTypeIsLink = x.DatentypIsLink == true,
							Visible = false

						}).ToArray();
					foreach(FilterFeldColumn X in KontaktMerkmale)
					{
                        if (worker.CancellationPending)
						{
							return null;
						}
						PartialdataLoaded(X, 0);
					}
				}
			}

			if(!ViewModel.AdresseMerkmale.Any())
			{
				using(dbLock.EnterScope())
				{
                    if (worker.CancellationPending)
					{
						return null;
					}
					// Same query and mapping as for contacts, with the company address filter
					// flag; reported with tag 1.
					FilterFeldColumn[] AdressMerkmale = db.Filterfelder.Where(m => m.InListenSichtbar && m.IstFirmenAdressfilter && m.TechDaten.Geloescht == false && m.MandantID == IdentityManager.ClientId == true).OrderBy(m => m.Feldname ?? m.Bezeichnung)
						.Select(m => new { m.ID, m.Bezeichnung, m.Kurzname, m.Datentyp, m.DatentypIsLink, m.Standardwert })
						.ToArray()
						.Select(x => new FilterFeldColumn()
						{
							ID = x.ID,
							StandardWert = x.Standardwert,
							Header = string.IsNullOrWhiteSpace(x.Kurzname) ? x.Bezeichnung : x.Kurzname,
							HeaderToolTip = x.Bezeichnung,
							DatenType = x.Datentyp,
							DatenTypeIsLink = x.DatentypIsLink == true,
							Visible = false

						}).ToArray();
					foreach(FilterFeldColumn X in AdressMerkmale)
					{
                        if (worker.CancellationPending)
						{
							return null;
						}
						PartialdataLoaded(X, 1);
					}
				}
			}

			if(!ViewModel.AnsprechpartnerMerkmale.Any())
			{
				using(dbLock.EnterScope())
				{
                    if (worker.CancellationPending)
					{
						return null;
					}
					// Same query and mapping, with the contact-person filter flag; reported with
					// tag 2.
					FilterFeldColumn[] AnsprechpartnerMerkmale = db.Filterfelder.Where(m => m.InListenSichtbar && m.IstAnsprechpartnerfilter && m.TechDaten.Geloescht == false && m.MandantID == IdentityManager.ClientId == true).OrderBy(m => m.Feldname ?? m.Bezeichnung)
						.Select(m => new { m.ID, m.Bezeichnung, m.Kurzname, m.Datentyp, m.DatentypIsLink, m.Standardwert })
						.ToArray()
						.Select(x => new FilterFeldColumn()
						{
							ID = x.ID,
							StandardWert = x.Standardwert,
							Header = string.IsNullOrWhiteSpace(x.Kurzname) ? x.Bezeichnung : x.Kurzname,
							HeaderToolTip = x.Bezeichnung,
							DatenType = x.Datentyp,
							DatenTypeIsLink = x.DatentypIsLink == true,
							Visible = false
						}).ToArray();
					foreach(FilterFeldColumn X in AnsprechpartnerMerkmale)
					{
						if (worker.CancellationPending)
						{
							return null;
						}
						PartialdataLoaded(X, 2);
					}
				}
			}

			// Only the books the rights manager lists for the user are loaded; LoadSafe reads them
			// under dbLock, and each is reported after the lock is released.
			List<int> KategorieIDs = ((RightsGuard)MainWindow.PageManager.RightManager).GetKategorieIDs().ToList();
			IEnumerable<AdressbuchViewModel> Kategorien;
			using(dbLock.EnterScope())
			{
                if (worker.CancellationPending)
				{
					return null;
				}
				Kategorien = AdressbuchViewModel.LoadSafe(db, ViewModel, KategorieIDs);
			}
			foreach (AdressbuchViewModel D in Kategorien)
			{
                if (worker.CancellationPending)
				{
					return null;
				}
				PartialdataLoaded(D, 0);
			}

			return null;
		}

		/// <summary>
		/// PercentageLoaded carries the tag from LoadDataAsync (0, 1, 2), not progress. Books are
		/// appended in report order, and the one matching ConstructKategorieID is selected as soon
		/// as it arrives.
		/// </summary>
		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
			if(PartialLoadedData is AdressbuchViewModel NewVM)
			{
				ViewModel.Kategorien.Add(NewVM);
				if (ConstructKategorieID.HasValue && 
					ConstructKategorieID.Value == NewVM.ID)
				{
					ViewModel.SelectedKategorie = NewVM;
				}
			}
			else if(PartialLoadedData is FilterFeldColumn NewRegFilter)
			{
				if(PercentageLoaded == 0)
				{
					ViewModel.KontaktMerkmale.Add(NewRegFilter);
				}
				else if(PercentageLoaded == 1)
				{
					ViewModel.AdresseMerkmale.Add(NewRegFilter);
				}
				else
				{
					ViewModel.AnsprechpartnerMerkmale.Add(NewRegFilter);
				}
			}
		}

		/// <summary>
		/// On a load error the user chooses Retry, which returns false, or Cancel; a canceled load
		/// skips all selection work and returns true.
		/// </summary>
		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			if(Exception != null)
			{
                MsgResult Result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.Retry_Cancel, MsgIcons.ErrorSmall, MsgResult.Cancel, Exception);
				if(Result == MsgResult.Retry)
				{
					return false;
				}
			}
			else
			{
				if (!Canceled)
				{
					if (ViewModel.SelectedKategorie == null)
					{
						// Argument is the book ID from RefreshData; null or 0 means none. Example:
						// Argument 7 with book 7 loaded selects 7; Argument 7 without it selects
						// the first book.
						int? PreselectedId = null;
						if (Argument != null && (int)Argument != 0)
						{
							PreselectedId = (int)Argument;
						}

						if (PreselectedId == null || !ViewModel.Kategorien.Any(x => x.ID == PreselectedId.Value))
						{
							ViewModel.SelectedKategorie = ViewModel.Kategorien.FirstOrDefault();
						}
						else
						{
							ViewModel.SelectedKategorie = ViewModel.Kategorien.Single(x => x.ID == PreselectedId.Value);
						}
					}

					if (ViewModel.SelectedKategorie != null)
					{
						KontakteList.ScrollIntoView(ViewModel.SelectedKategorie);
					}

					if (ActiveID != null)
					{
                        // Passing true makes SelectKontaktID select now even if IsLoadedComplete
                        // is not yet set, instead of storing the ID again.
                        SelectKontaktID(ActiveID.Value, true);
					}

					// Delegates the choice of the first menu entry to the view model.
					ViewModel.SelectFirstMenuItem();
				}
			}


			return true;
		}

        /// <summary>
        /// Selects at once when loaded or forced; otherwise stores the ID for LoadDataAsyncComplete
        /// and sets Init. SelectByKontaktID goes through the delegate bound to the current view, so
        /// with no view bound nothing is selected.
        /// </summary>
        internal void SelectKontaktID(int ID, bool OverwriteLoadedComplete = false)
        {
            if (OverwriteLoadedComplete || IsLoadedComplete)
            { //Page Loaded
                SelectByKontaktID(ID);
            }
            else
            { //Page loading
                ActiveID = ID;
                Init = true;
            }
        }

		/// <summary>
		/// Disposes the view model, resets the selection delegates that capture the shown view
		/// model and unhooks the grid handler before the base class cleans up.
		/// </summary>
		protected override void Clear()
		{
            ViewModel?.Dispose();

			ClearSelectionFunctions();

            if(AdressenGrid != null)
            {
                AdressenGrid.LostKeyboardFocus -= EverFocusGrid_KeyboardWrapper;
                AdressenGrid = null;
            }

			base.Clear();
		}

		/// <summary>
		/// With Cancel set nothing is written and true is returned. Otherwise pending contacts,
		/// each book's changes and then one db.SaveChanges are written. On an exception the user's
		/// answer decides: Ignore returns true, Cancel returns false, anything else repeats the
		/// loop.
		/// </summary>
		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			while(true)
			{
				try
				{
					if (!Cancel)
					{
						// Hands the pending list to this pass and leaves an empty list in the
						// field.
						foreach (KontaktDataModel Model in Interlocked.Exchange(ref GelöschteKontakte, new List<KontaktDataModel>()))
						{
							Model.Save(db);
						}

						foreach (AdressbuchViewModel Kat in ViewModel.Kategorien)
						{
							Kat.SaveChanges(db);
						}

						db.SaveChanges();
					}

					return true;
				}
				catch(Exception E)
				{
                    MsgResult Result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.Retry_Cancel, MsgIcons.ErrorSmall, MsgResult.Cancel, E);
					if (Result == MsgResult.Ignore) return true;
					else if (Result == MsgResult.Cancel) return false;
				} 
			}
		}

		/// <summary>
		/// Default argument order: an explicit argument, then ConstructKategorieID, then the
		/// selected book's ID; it reaches LoadDataAsyncComplete as Argument for preselection.
		/// </summary>
		public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
		{
			if(Argument == null && ConstructKategorieID != null)
			{
				Argument = ConstructKategorieID;
			}
			else if (Argument == null && ViewModel.SelectedKategorie != null)
			{
				Argument = ViewModel.SelectedKategorie.ID;
			}
			
			return base.RefreshData(Argument, ForceRefresh);
		}

		public override void MandantClosed()
		{
			// Closes the page when the client is closed, then lets the base class react.
			ClosePage(false);
			base.MandantClosed();
		}

        /// <summary>
        /// Prints the selected items, or all filtered grid rows when nothing is selected. Each item
        /// becomes a record of the same shape whatever its type, so the report sees uniform fields;
        /// the navigation paths name the report's data sections, and Titel is the book name when
        /// there is one.
        /// </summary>
        public override void Print(bool Preview, bool Design)
		{
			Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties KontakteNavigation = new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties("Kontakte");
			KontakteNavigation.Add("Kontakt");
			KontakteNavigation.Add("Anschrift");
			KontakteNavigation.Add("Kommunikation");
			KontakteNavigation.Add("Zuordnungen").Add("Filterfeld");


			List<dynamic> Data = new List<dynamic>();
			using(dbLock.EnterScope())
			{
				IEnumerable<object> Kontakte = GetSelectedItems().OfType<object>().ToArray();
				if(!Kontakte.OfType<object>().Any())
				{
					// Used only when the selection is empty.
					Kontakte = AdressenGrid.GetFilteredRows();
				}
				// The KartenID column is the filter field whose Feldname in the global listing is
				// "KartenID"; Merkmal serves contacts, Merkmal2 addresses and contact persons.
				FilterFeldColumn Merkmal = ViewModel.KontaktMerkmale.FirstOrDefault(x => Priletra.life.Enumerations.Listings.Filterfelder.SingleOrDefault(y => y.ID == x.ID)?.Feldname == "KartenID");
				int? FilterID = Merkmal?.ID;
                FilterFeldColumn Merkmal2 = ViewModel.AnsprechpartnerMerkmale.FirstOrDefault(x => Priletra.life.Enumerations.Listings.Filterfelder.SingleOrDefault(y => y.ID == x.ID)?.Feldname == "KartenID");
				// Items of any other type are skipped.
				foreach(object Kontakt in Kontakte)
				{
					string Value = null;

					if(Kontakt is AdresseDataModel TempKontakt)
					{
						// Value is the item's own entry, else the column's default if not blank,
						// else null.
						if (Merkmal2 != null)
						{
							if (TempKontakt.Filterfelder.ContainsKey(Merkmal2.ID))
							{
								Value = TempKontakt.Filterfelder[Merkmal2.ID].Eintrag;
							}
							else if (!string.IsNullOrWhiteSpace(Merkmal2.StandardWert))
							{
								Value = Merkmal2.StandardWert;
							}
						}

						// Staff names are stored as four parts split by the character U+001E:
						// Anrede, Titel, Vorname, Nachname. Example: "p1", "", "p3", "p4" fills
						// Anrede p1, empty Titel, Vorname p3, Nachname p4; a null name or any
						// other part count gives an empty NameType.
						string[] MitarbeiterParts = TempKontakt.MitarbeiterNameParts?.Split('\u001E');

						// Lookup IDs become names from the global listings; a missing ID or one
						// not found in its listing gives null.
						Data.Add(new
						{
							Adresse = new AdressenType
							{
								Ort = TempKontakt.AnschriftOrt,
								Strasse = TempKontakt.Strasse_HausNr,
								Plz = TempKontakt.AnschriftPlz,
								Postfach = TempKontakt.AnschriftPostfach,
								Zustellzusatz = TempKontakt.AnschriftZustellzusatz
							},
							Anzeigename = TempKontakt.Anzeigename,
							Kontakt = new KommunikationType
							{
								Telefon1 = TempKontakt.Telefon1,
								Telefon2 = TempKontakt.Telefon2,
								Mobil1 = TempKontakt.Mobil1,
								Mobil2 = TempKontakt.Mobil2,
								EMail1 = TempKontakt.EMail1,
								EMail2 = TempKontakt.EMail2,
								Homepage = TempKontakt.Homepage,
								Telefax = TempKontakt.Telefax
							},
							Ausbildungsberufe = TempKontakt.Ausbildungsberufe,
                            Berufsfeld1 = !TempKontakt.Berufsfeld1.HasValue ? null : Priletra.life.Enumerations.Listings.Berufsfelder.FirstOrDefault(x => x.ID == TempKontakt.Berufsfeld1.Value)?.Bezeichnung,
                            Berufsfeld2 = !TempKontakt.Berufsfeld2.HasValue ? null : Priletra.life.Enumerations.Listings.Berufsfelder.FirstOrDefault(x => x.ID == TempKontakt.Berufsfeld2.Value)?.Bezeichnung,
                            Branche = !TempKontakt.BrancheID.HasValue ? null : Priletra.life.Enumerations.Listings.Branchen.FirstOrDefault(x => x.ID == TempKontakt.BrancheID.Value)?.Bezeichnung,
							Wkz = TempKontakt.Wkz2008Code,
                            Bundesland = !TempKontakt.BundeslandID.HasValue ? null : Priletra.life.Enumerations.Listings.Bundesländer.FirstOrDefault(x => x.ID == TempKontakt.BundeslandID.Value)?.Name,
                            Land = !TempKontakt.LandID.HasValue ? null : Priletra.life.Enumerations.Listings.Bundesländer.FirstOrDefault(x => x.ID == TempKontakt.LandID.Value)?.Name,
							IstAusbildungsBetrieb = TempKontakt.IstAusbildungsbetrieb,
							IstBetrieb = TempKontakt.IstBetrieb,
							IstPraktukumsBetrieb = TempKontakt.IstPraktikumsbetrieb,
							Mitarbeiter = MitarbeiterParts == null || MitarbeiterParts.Length != 4
                                ? new NameType()
                                : new NameType
                                {
                                    Anrede = MitarbeiterParts[0],
                                    Titel = MitarbeiterParts[1],
                                    Vorname = MitarbeiterParts[2],
                                    Nachname = MitarbeiterParts[3]
                                },
							Rating = TempKontakt.Rating,
							Sperre = TempKontakt.Sperre,
							Tätigkeiten = TempKontakt.Tätigkeiten,
							Firmenname = TempKontakt.AdresseName,
							Betriebsnummer = TempKontakt.GkvBetriebsnummer,
							AdresseKartenID = Value,
							AdresseStandort = TempKontakt.NameString,
							KontaktID = TempKontakt.KontaktID
						});
					}
					else if (Kontakt is AnsprechpartnerDataModel TempKontakt2)
					{
						// Contact persons use the same column as addresses (Merkmal2).
						if (Merkmal2 != null)
						{
							if (TempKontakt2.Filterfelder.ContainsKey(Merkmal2.ID))
							{
								Value = TempKontakt2.Filterfelder[Merkmal2.ID].Eintrag;
							}
							else if (!string.IsNullOrWhiteSpace(Merkmal2.StandardWert))
							{
								Value = Merkmal2.StandardWert;
							}
						}

						string[] MitarbeiterParts = TempKontakt2.MitarbeiterNameParts?.Split('\u001E');

						// Firmenname is built from the person's first and last name, and KontaktID
						// is that of the owning contact.
						Data.Add(new
						{
							Adresse = new AdressenType
							{
								Ort = TempKontakt2.AnschriftOrt,
								Strasse = TempKontakt2.Strasse_HausNr,
								Plz = TempKontakt2.AnschriftPlz,
								Postfach = TempKontakt2.AnschriftPostfach,
								Zustellzusatz = TempKontakt2.AnschriftZustellzusatz
							},
							Anzeigename = TempKontakt2.Anzeigename,
							Kontakt = new KommunikationType
							{
								Telefon1 = TempKontakt2.Telefon1,
								Telefon2 = TempKontakt2.Telefon2,
								Mobil1 = TempKontakt2.Mobil1,
								Mobil2 = TempKontakt2.Mobil2,
								EMail1 = TempKontakt2.EMail1,
								EMail2 = TempKontakt2.EMail2,
								Homepage = TempKontakt2.Homepage,
								Telefax = TempKontakt2.Telefax
							},
							Ausbildungsberufe = TempKontakt2.Ausbildungsberufe,
                            Berufsfeld1 = !TempKontakt2.Berufsfeld1.HasValue ? null : Priletra.life.Enumerations.Listings.Berufsfelder.FirstOrDefault(x => x.ID == TempKontakt2.Berufsfeld1.Value)?.Bezeichnung,
                            Berufsfeld2 = !TempKontakt2.Berufsfeld2.HasValue ? null : Priletra.life.Enumerations.Listings.Berufsfelder.FirstOrDefault(x => x.ID == TempKontakt2.Berufsfeld2.Value)?.Bezeichnung,
                            Branche = !TempKontakt2.BrancheID.HasValue ? null : Priletra.life.Enumerations.Listings.Branchen.FirstOrDefault(x => x.ID == TempKontakt2.BrancheID.Value)?.Bezeichnung,
							Wkz = TempKontakt2.Wkz2008Code,
                            Bundesland = !TempKontakt2.BundeslandID.HasValue ? null : Priletra.life.Enumerations.Listings.Bundesländer.FirstOrDefault(x => x.ID == TempKontakt2.BundeslandID.Value)?.Name,
                            Land = !TempKontakt2.LandID.HasValue ? null : Priletra.life.Enumerations.Listings.Bundesländer.FirstOrDefault(x => x.ID == TempKontakt2.LandID.Value)?.Name,
							IstAusbildungsBetrieb = TempKontakt2.IstAusbildungsbetrieb,
							IstBetrieb = TempKontakt2.IstBetrieb,
							IstPraktukumsBetrieb = TempKontakt2.IstPraktikumsbetrieb,
							Mitarbeiter = MitarbeiterParts == null || MitarbeiterParts.Length != 4
                                ? new NameType()
                                : new NameType
                                {
                                    Anrede = MitarbeiterParts[0],
                                    Titel = MitarbeiterParts[1],
                                    Vorname = MitarbeiterParts[2],
                                    Nachname = MitarbeiterParts[3]
                                },
							Rating = TempKontakt2.Rating,
							Sperre = TempKontakt2.Sperre,
							Tätigkeiten = TempKontakt2.Tätigkeiten,
							Firmenname = $"{TempKontakt2.Vorname} {TempKontakt2.Nachname}",
							Betriebsnummer = TempKontakt2.GkvBetriebsnummer,
							AdresseKartenID = Value,
							AdresseStandort = TempKontakt2.NameString,
							KontaktID = TempKontakt2.KontaktID
						});
					}
					else if (Kontakt is KontaktDataModel TempKontakt3)
					{
						// Contacts use their own KartenID column (Merkmal).
						if (Merkmal != null)
						{
							if (TempKontakt3.Filterfelder.ContainsKey(Merkmal.ID))
							{
								Value = TempKontakt3.Filterfelder[Merkmal.ID].Eintrag;
							}
							else if (!string.IsNullOrWhiteSpace(Merkmal.StandardWert))
							{
								Value = Merkmal.StandardWert;
							}
						}

						string[] MitarbeiterParts = TempKontakt3.MitarbeiterNameParts?.Split('\u001E');

						// KontaktID is the contact's own ID here.
						Data.Add(new
						{
							Adresse = new AdressenType
							{
								Ort = TempKontakt3.AnschriftOrt,
								Strasse = TempKontakt3.Strasse_HausNr,
								Plz = TempKontakt3.AnschriftPlz,
								Postfach = TempKontakt3.AnschriftPostfach,
								Zustellzusatz = TempKontakt3.AnschriftZustellzusatz
							},
							Anzeigename = TempKontakt3.Anzeigename,
							Kontakt = new KommunikationType
							{
								Telefon1 = TempKontakt3.Telefon1,
								Telefon2 = TempKontakt3.Telefon2,
								Mobil1 = TempKontakt3.Mobil1,
								Mobil2 = TempKontakt3.Mobil2,
								EMail1 = TempKontakt3.EMail1,
								EMail2 = TempKontakt3.EMail2,
								Homepage = TempKontakt3.Homepage,
								Telefax = TempKontakt3.Telefax
							},
							Ausbildungsberufe = TempKontakt3.Ausbildungsberufe,
                            Berufsfeld1 = !TempKontakt3.Berufsfeld1.HasValue ? null : Priletra.life.Enumerations.Listings.Berufsfelder.FirstOrDefault(x => x.ID == TempKontakt3.Berufsfeld1.Value)?.Bezeichnung,
                            Berufsfeld2 = !TempKontakt3.Berufsfeld2.HasValue ? null : Priletra.life.Enumerations.Listings.Berufsfelder.FirstOrDefault(x => x.ID == TempKontakt3.Berufsfeld2.Value)?.Bezeichnung,
                            Branche = !TempKontakt3.BrancheID.HasValue ? null : Priletra.life.Enumerations.Listings.Branchen.FirstOrDefault(x => x.ID == TempKontakt3.BrancheID.Value)?.Bezeichnung,
							Wkz = TempKontakt3.Wkz2008Code,
                            Bundesland = !TempKontakt3.BundeslandID.HasValue ? null : Priletra.life.Enumerations.Listings.Bundesländer.FirstOrDefault(x => x.ID == TempKontakt3.BundeslandID.Value)?.Name,
                            Land = !TempKontakt3.LandID.HasValue ? null : Priletra.life.Enumerations.Listings.Bundesländer.FirstOrDefault(x => x.ID == TempKontakt3.LandID.Value)?.Name,
							IstAusbildungsBetrieb = TempKontakt3.IstAusbildungsbetrieb,
							IstBetrieb = TempKontakt3.IstBetrieb,
							IstPraktukumsBetrieb = TempKontakt3.IstPraktikumsbetrieb,
							Mitarbeiter = MitarbeiterParts == null || MitarbeiterParts.Length != 4
                                ? new NameType()
                                : new NameType
                                {
                                    Anrede = MitarbeiterParts[0],
                                    Titel = MitarbeiterParts[1],
                                    Vorname = MitarbeiterParts[2],
                                    Nachname = MitarbeiterParts[3]
                                },
							Rating = TempKontakt3.Rating,
							Sperre = TempKontakt3.Sperre,
							Tätigkeiten = TempKontakt3.Tätigkeiten,
							Firmenname = TempKontakt3.AdresseName,
							Betriebsnummer = TempKontakt3.GkvBetriebsnummer,
							AdresseKartenID = Value,
							AdresseStandort = TempKontakt3.NameString,
							KontaktID = TempKontakt3.ID
						});
					}
				}
			}

            // The title parameter is added only when a named book is selected.
            Dictionary<string, object> Parameter = new Dictionary<string, object>();
            if(ViewModel != null && ViewModel.SelectedKategorie != null && ViewModel.SelectedKategorie.Bezeichnung != null)
            {
                Parameter.Add("Titel", ViewModel.SelectedKategorie.Bezeichnung);
            }

            Print(PrintDocument.AdressenListe, Data, KontakteNavigation, Parameter, Preview, Design);
		}

		/// <summary>
		/// A contact created in the modal wizard is selected first so the result includes it;
		/// ModalReturn is then cleared. SelectByID searches the shown view by item ID, so with no
		/// match the selection becomes empty. Multiselect pickers get the selected items, others
		/// the single selected item.
		/// </summary>
		public override object GetReturnValue()
        {
            object Result = ModalReturn;
            ModalReturn = null;
            if (Result is AdresseDataModel A)
            {
                SelectByID(A.ID);
            }
            else if(Result is KontaktDataModel B)
            {
                SelectByID(B.ID);
            }
            else if(Result is AnsprechpartnerDataModel C)
            {
                SelectByID(C.ID);
            }

            return ViewModel.Multiselect ? GetSelectedItems() : GetSelectedItem();
        }

        public Func<object> GetSelectedItem = EmptyFuncObject;
		static Func<object> EmptyFuncObject = () => { return null; };
		
		/// <summary>
		/// Both defaults share one lambda returning an empty int array; delegate covariance lets it
		/// serve as Func&lt;IEnumerable&gt; too.
		/// </summary>
		public Func<IEnumerable> GetSelectedItems = EmptyFuncIntEnumerable;
		public Func<IEnumerable<int>> GetSelectedKontaktIDs = EmptyFuncIntEnumerable;
		static Func<IEnumerable<int>> EmptyFuncIntEnumerable = () => { return new int[0]; };

		/// <summary>
		/// SelectByID matches the item's own ID, SelectByKontaktID the ID of the owning contact.
		/// </summary>
		public Action<int> SelectByID = EmptyActionInt;
		public Action<int> SelectByKontaktID = EmptyActionInt;
        static Action<int> EmptyActionInt = (int i) => { };

		/// <summary>
		/// Existing assignments are looked up and removed, and Except also drops repeats, so each
		/// pair is added once. Example: selected [4, 4, 5, 6] with 5 already in book 9 adds rows
		/// for 4 and 6. After a successful SavePage the loaded book, if any, gets the same
		/// contacts.
		/// </summary>
		private void AddSelectedToKategorie(int KategorieID)
		{
			IEnumerable<int> IDs = GetSelectedKontaktIDs().ToArray();
			if(IDs.Any())
			{
				using(dbLock.EnterScope())
				{
					int[] CurKontakte = db.KontaktefilterReg
						.Where(k => IDs.Contains(k.KontaktID) && k.KategorieID == KategorieID)
						.Select(k => k.KontaktID)
						.Distinct()
						.ToArray();

					IDs = IDs.Except(CurKontakte).ToArray();
				}

				if(IDs.Any())
				{
                    using(dbLock.EnterScope())
					{
						foreach(int ID in IDs)
						{
							db.KontaktefilterReg.Add(new KontaktefilterReg
							{
								KontaktID = ID,
								KategorieID = KategorieID
							});
						}
					}

					if(SavePage(false))
					{
						AdressbuchViewModel Kategorie = ViewModel.Kategorien.Where(x => x.ID == KategorieID).FirstOrDefault();

						if(Kategorie != null)
						{
							foreach(int ID in IDs)
							{
								Kategorie.AddKontakt(ID);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds the contacts picked in the dialog to the current address book. Duplicate picks are
		/// collapsed by Distinct, and existing assignments are skipped as in AddSelectedToKategorie.
		/// </summary>
		private void AddKontakteToKategorie(IEnumerable<KontaktDataModel> Kontakte)
		{
			// Always targets the book selected when the picker returns.
			int KategorieID = ViewModel.SelectedKategorie.ID;
			IEnumerable<int> IDS = null;

            using (dbLock.EnterScope())
			{
				IDS = Kontakte.Select(k1 => k1.ID).Distinct().ToArray();

				int[] CurKontakte = db.KontaktefilterReg
					.Where(k => IDS.Contains(k.KontaktID) && k.KategorieID == KategorieID)
					.Select(k => k.KontaktID)
					.Distinct()
					.ToArray();

				IDS = IDS.Except(CurKontakte).ToArray();
			}

			if(IDS.Any())
			{
                using(dbLock.EnterScope())
				{
					foreach(int ID in IDS)
					{
						db.KontaktefilterReg.Add(new KontaktefilterReg
						{
							KontaktID = ID,
							KategorieID = KategorieID
						});
					}
				}

				if(SavePage(false))
				{
					AdressbuchViewModel Kategorie = ViewModel.Kategorien.Where(x => x.ID == KategorieID).FirstOrDefault();

					if(Kategorie != null)
					{
						foreach(int ID in IDS)
						{
							Kategorie.AddKontakt(ID);
						}
					}
				}
			}
		}

		/// <summary>
		/// Turns a rating into export text: null, DBNull and 0 give "", a positive n gives "Grün
		/// n", a negative n gives "Orange" with its absolute value. Example: 3 gives "Grün 3", -2
		/// gives "Orange 2". Any non-null value that is not an int throws on the cast.
		/// </summary>
		public class RaitingExportTextConverter : IValueConverter
		{
			/// <summary>
			/// The private constructor leaves Instance as the way XAML reaches one shared
			/// converter, created on first access.
			/// </summary>
			private RaitingExportTextConverter() { }

			public static RaitingExportTextConverter _Instance;
			public static RaitingExportTextConverter Instance
			{
				get
				{
					if(_Instance == null)
					{
						_Instance = new RaitingExportTextConverter();
					}
					return _Instance;
				}
			}

			public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			{
				if (value == null || value == DBNull.Value)
				{
					return "";
				}

				int N = (int)value;
				return N == 0 ? ""
					: N > 0 ? "Grün " + N.ToString()
					: "Orange " + (-N).ToString();
			}

			/// <summary>
			/// Conversion back is not supported and always yields null, so the converter serves
			/// one-way bindings.
			/// </summary>
			public object ConvertBack(object value, System.Type targetTypes, object parameter, CultureInfo culture)
			{
				return null;
			}
		}

		/// <summary>
		/// Binds the selection delegates to the view model shown in the frame by item type:
		/// addresses use their ID and owning KontaktID, contacts their ID for both, contact persons
		/// their ID and KontaktID. Any other content clears them. ActiveViewModel is what
		/// EditCommandCanExecute checks.
		/// </summary>
		void NavFrame_Navigated(object sender, NavigationEventArgs e)
		{
            object Page = e.Content;

            if(Page is FrameworkElement FE && FE.DataContext is Raldero.Infrastructure.BaseClasses.NavigationAwareDataViewModelBase ViewVM)
            {
                if(ViewVM is KontakteViewViewModelBase<AdresseDataModel> AdressenVM)
                {
                    ActiveViewModel = AdressenVM;
                    FillSelectionFunctions<AdresseDataModel>(ViewVM, x => x.ID, x => x.KontaktID);
                }
                else if (ViewVM is KontakteViewViewModelBase<KontaktDataModel> KontaktVM)
                {
                    ActiveViewModel = KontaktVM;
                    FillSelectionFunctions<KontaktDataModel>(ViewVM, x => x.ID, x => x.ID);
                }
                else if (ViewVM is KontakteViewViewModelBase<AnsprechpartnerDataModel> AnsprechpartnerVM)
                {
                    ActiveViewModel = AnsprechpartnerVM;
                    FillSelectionFunctions<AnsprechpartnerDataModel>(ViewVM, x => x.ID, x => x.KontaktID);
                }
                else
                {
                    ClearSelectionFunctions();
                }
            }
            else
            {
                ClearSelectionFunctions();
            }

			// The grid is found by reflection on a property named GridElement; the focus handler
			// moves from the old grid to the new one so only one is hooked. Content without that
			// property leaves AdressenGrid as it was.
			PropertyInfo Element = Page?.GetType().GetProperty("GridElement");
			if(Element != null)
			{
				object Grid = Element.GetValue(Page);
				if(AdressenGrid != Grid)
				{
					if(AdressenGrid != null)
					{
						AdressenGrid.LostKeyboardFocus -= EverFocusGrid_KeyboardWrapper;
					}

					AdressenGrid = (GridControl)Grid;

					if(AdressenGrid != null)
					{
						AdressenGrid.LostKeyboardFocus += EverFocusGrid_KeyboardWrapper;
					}
				}
			}
		}

        private void EverFocusGrid_KeyboardWrapper(object sender, EventArgs e)
		{
			EverFocusGrid();
		}

		internal void OpenHamburgerMenu()
		{
			// Only writes the view state when it differs, avoiding a needless change event.
			if(Menu.ViewState != HamburgerMenuViewState.Overlay)
			{
				Menu.ViewState = HamburgerMenuViewState.Overlay;
			}
		}

		/// <summary>
		/// Last docked view state, never Overlay or Hidden; CloseHamburgerMenu returns to it.
		/// </summary>
		HamburgerMenuViewState NoneSearchView;
		/// <summary>
		/// When the menu settles in a docked state, a visible search with a blank search string, no
		/// grid or no matching rows is switched off; a visible search with results forces the menu
		/// back to Overlay.
		/// </summary>
		private void Menu_ViewStateChanged(object sender, HamburgerMenuViewStateChangedEventArgs e)
		{
			if(e.NewState != HamburgerMenuViewState.Overlay && e.NewState != HamburgerMenuViewState.Hidden)
			{
				NoneSearchView = e.NewState;

				if(ViewModel.SearchVisible && (string.IsNullOrWhiteSpace(ViewModel.SearchString) || AdressenGrid?.GetFilteredRows()?.Any() != true))
				{
					ViewModel.SearchVisible = false;
				}
				else if (ViewModel.SearchVisible)
				{
					OpenHamburgerMenu();
				}
			}
		}

		internal void CloseHamburgerMenu()
		{
			if(Menu.ViewState != NoneSearchView)
			{
				Menu.ViewState = NoneSearchView;
			}
		}

		private void EverFocusGrid(object sender, KeyboardFocusChangedEventArgs e)
		{
			EverFocusGrid();
		}

        private void EverFocusGrid(object sender, RoutedEventArgs e)
        {
            EverFocusGrid();
        }

        private void SelectListBoxItem(object sender, EventArgs e)
		{
			// Hit-tests the list at the mouse position; HitTestResult selects the first list item
			// found.
			VisualTreeHelper.HitTest(KontakteList, null, new HitTestResultCallback(HitTestResult), new PointHitTestParameters(Mouse.GetPosition(KontakteList)));
		}

		public HitTestResultBehavior HitTestResult(HitTestResult result)
		{
			// Stop ends the test at the first visual templated by a ListBoxItem; Continue goes on
			// to visuals underneath.
			if((result.VisualHit as FrameworkElement).TemplatedParent is ListBoxItem)
			{
				KontakteList.SelectedItem = ((result.VisualHit as FrameworkElement).TemplatedParent as ListBoxItem).Content;
				return HitTestResultBehavior.Stop;
			}
			return HitTestResultBehavior.Continue;
		}

		private void KategorieList_OnMouseUp(object sender, MouseButtonEventArgs e)
		{
			// Hit-test selection is used only while the list shows its horizontal scroll bar.
			if ((Visibility)KontakteList.GetValue(ScrollViewer.ComputedHorizontalScrollBarVisibilityProperty) == Visibility.Visible)
			{
				SelectListBoxItem(KontakteList, null);
			}
		}

		private void Suche_Loaded(object sender, EventArgs e)
		{
			// Runs again for every Loaded event; the handler moves only when a different search
			// box instance arrives, so none is hooked twice.
			if (sender != Suche)
			{
				if (Suche != null)
				{
					Suche.LostKeyboardFocus -= EverFocusGridWrapper;
				}
				Suche = (TextEdit)sender;
				if (Suche != null)
				{
					Suche.LostKeyboardFocus += EverFocusGridWrapper;
				}
			}
		}

		public void FocusSearchInDispatcher(DispatcherPriority Priority)
		{
			// Queues FocusSearch on the dispatcher, so it runs after already queued work of higher
			// priority.
			Dispatcher.BeginInvoke(Priority, (Action)delegate ()
			{
				FocusSearch();
			});
		}

		/// <summary>
		/// Moves focus to the search box and puts the caret after its text without selecting.
		/// Example: "Bau" puts the caret at 3; a null search string puts it at 0.
		/// </summary>
		public void FocusSearch()
		{
			if(Suche != null && !Suche.IsKeyboardFocusWithin)
			{
				Keyboard.Focus(Suche);
				Suche.Select(ViewModel.SearchString?.Length ?? 0, 0);
			}
		}

		public void FocusGrid()
		{
			if(AdressenGrid != null && !AdressenGrid.IsKeyboardFocusWithin)
			{
				Keyboard.Focus(AdressenGrid);
			}
		}

		/// <summary>
		/// View model shown in the frame, set in NavFrame_Navigated and checked by
		/// EditCommandCanExecute.
		/// </summary>
		private KontakteViewViewModelBase ActiveViewModel;
		private void ClearSelectionFunctions()
		{
			GetSelectedKontaktIDs = EmptyFuncIntEnumerable;
			GetSelectedItem = EmptyFuncObject;
			GetSelectedItems = EmptyFuncIntEnumerable;
			SelectByID = EmptyActionInt;
			SelectByKontaktID = EmptyActionInt;
		}

        /// <summary>
        /// ViewContext is cast on every call, so the delegates read the current selection of that
        /// view model. A null SelectedItems gives an empty result; SelectByID and SelectByKontaktID
        /// set SelectedItem to null when no item matches.
        /// </summary>
        private void FillSelectionFunctions<T>(object ViewContext, Func<T, int> GetID, Func<T, int> GetKontaktID)
		{
			GetSelectedKontaktIDs = () => ((KontakteViewViewModelBase<T>)ViewContext).SelectedItems?.Select(x => GetKontaktID(x)) ?? new int[0];
			GetSelectedItem = () => ((KontakteViewViewModelBase<T>)ViewContext).SelectedItem;
			GetSelectedItems = () => ((KontakteViewViewModelBase<T>)ViewContext).SelectedItems ?? (IEnumerable)new T[0];
			SelectByID = id => ((KontakteViewViewModelBase<T>)ViewContext).SelectedItem = ((KontakteViewViewModelBase<T>)ViewContext).Items.FirstOrDefault(x => GetID(x) == id);
			SelectByKontaktID = id => ((KontakteViewViewModelBase<T>)ViewContext).SelectedItem = ((KontakteViewViewModelBase<T>)ViewContext).Items.FirstOrDefault(x => GetKontaktID(x) == id);
		}
    }
}
