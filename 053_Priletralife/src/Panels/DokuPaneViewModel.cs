/*
 * Keeps a docking panel's list of documentation entries for one person (Tn), split into selectable
 * entry-type modes, and lets the user add new entries of the current mode. Setting Tn calls
 * RefreshData, which sets each mode's read and write flags from the rights manager, picks a
 * readable mode and calls LoadData. LoadData runs only while the panel is visible and activated;
 * otherwise it sets LoadDataOnActivate, and the IsActive setter later runs the load. The query
 * runs in LoadDataAsync, and LoadDataEnded merges the results into Entries by ID and re-sorts
 * them. StartAddEntry opens an edit dialog, saves the entry and any linked Leistung, then calls
 * RefreshData again.
 */
using DevExpress.Xpf.Docking.Base;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Data;
using Raldero.Types.Enums;
using Priletra.life.Types.Enums.EmawEnums;
using Priletra.Navigator;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Raldero.Components.Commands;
using Raldero.Components.UI;

namespace Priletra.life.Panels;

public partial class DokuPaneViewModel : ViewModelBase
{
    /// <summary>
    /// Builds both commands and five modes; Psychbetreuung, Therapie and JuBe get no mode, so they
    /// are never offered. The panel starts in the no-person state.
    /// </summary>
    public DokuPaneViewModel()
    {
        SelectCommand = new RelayCommand(param =>
        {
            Mode = (DokuPaneMode)param;
        }, param =>
        {
            // Rejects null, the mode already selected (compared by reference) and modes without
            // read permission. The null test comes before the cast, so a null parameter never
            // reaches it.
            return param != Mode && param != null && ((DokuPaneMode)param).IsReadAllowed;
        });

        ActionCommand = new RelayCommand<string>("DokuPaneActionCommand", ActionCommandExecuted, ActionCommandCanExecute);

        // The order added here is the display order. It also decides the fallback in RefreshData,
        // which takes the first readable mode. RefreshData looks up each of these five types with
        // Single, so each must appear exactly once.
        _Modes.Add(new DokuPaneMode(this, "Allgemeine Notizen", Eintragstypen.Notizen));
        _Modes.Add(new DokuPaneMode(this, "Verlaufs-/Erfolgskontrolle", Eintragstypen.Verlauf));
        _Modes.Add(new DokuPaneMode(this, "Sozialpädagogische Betreuung", Eintragstypen.Betreuung));
        _Modes.Add(new DokuPaneMode(this, "Gespräche", Eintragstypen.Gespräche));
        _Modes.Add(new DokuPaneMode(this, "Ausbildungsdokumentation", Eintragstypen.Ausbildungsdoku));

        NoTnVisibility = Visibility.Visible;
        EntriesVisibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Registration ID of the last accepted person, or null if that person had no active
    /// registration. The Tn setter uses it to detect an unchanged assignment.
    /// </summary>
    private int? _lastTvID = null;

    private AutoLoadPerson _Tn;
    public AutoLoadPerson Tn
    {
        get
        {
            return _Tn;
        }
        set
        {
            // A new value is ignored only when it has the same ID and the same registration state.
            // For example, with stored ID 5 and registration 7, a value with ID 5 and registration
            // 7 does nothing. ID 5 with registration 8, or with no registration, reloads.
            if (value == null)
            {
                _Tn = null;
                Entries.Clear();
                NoTnVisibility = Visibility.Visible;
            }
            else if (_Tn != null && _Tn.ID == value.ID &&
                (!_lastTvID.HasValue && value.ActiveRegistration == null || _lastTvID.HasValue && value.ActiveRegistration != null && _lastTvID.Value == value.ActiveRegistration.ID)
                )
            {
                // Again the same as last time -> do nothing.
            }
            else
            {
                // Records the new registration before RefreshData runs, so the next assignment can
                // be compared against it. The old person's entries are cleared first so they never
                // show for the new person.
                _Tn = value;
                if (value != null && value.ActiveRegistration != null) _lastTvID = value.ActiveRegistration.ID; else _lastTvID = null;
                Entries.Clear();
                Changed("Tn");
                RefreshData();
            }
        }
    }


    private bool _IsActive = false;
    /// <summary>
    /// Gets a value indicating whether the UI is active, i.e. the parent pane exists, is not collapsed into an autohide panel and, as tabbed page, is selected.
    /// </summary>
    public bool IsActiveInUI
    {
        get
        {
            bool Active = false;
            // Evaluated through the dispatcher so the getter also works off the UI thread. The
            // pane must exist, must not be collapsed into auto-hide, and if it is a tab it must be
            // the selected one.
            Active = Application.Current.Dispatcher.Invoke(() => Parent?.Pane != null && (!Parent.Pane.AutoHidden || Parent.Pane.AutoHideExpandState != AutoHideExpandState.Hidden) && (!Parent.Pane.IsTabPage || Parent.Pane.IsSelectedItem));
            return Active;
        }
    }
    /// <summary>
    /// Gets a value indicating if this DokuPaneContent is active. In addition to the typical <see cref="IsActiveInUI"/>, this also requires the content to be activated.
    /// </summary>
    public bool IsActive
    {
        get
        {
            // Both conditions are needed: the pane must be visible in the UI and the content must
            // have been activated through the setter.
            return IsActiveInUI && _IsActive;
        }
        set
        {
            _IsActive = value;
            Changed("IsActive");
            // Runs a load that LoadData deferred earlier, but only if the pane is actually visible
            // when activated.
            if (value && IsActiveInUI && LoadDataOnActivate)
                LoadData();
        }
    }

    private bool _LoadDataOnActivate = false;
    public bool LoadDataOnActivate
    {
        get
        {
            return _LoadDataOnActivate;
        }
        set
        {
            _LoadDataOnActivate = value;
            Changed("LoadDataOnActivate");
        }
    }

    private void LoadData()
    {
        // Without a person, a mode and an active registration there is nothing to query, so
        // nothing changes.
        if (Tn == null || Mode == null) return;
        if (Tn.ActiveRegistration == null) return;

        // An inactive panel does not query; it sets the flag that the IsActive setter checks.
        if (IsActive)
        {
            LoadDataOnActivate = false;
            IsBusy = true;
            NoDataVisibility = Visibility.Collapsed;
            // Passes LoadDataAsync as the work and LoadDataEnded as the completion, with the IDs
            // of all active registrations as an int array. LoadDataAsync casts the parameter back
            // to int[].
            Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher(LoadDataAsync, LoadDataEnded, Tn.GetActiveRegistrationIDs().ToArray());
        }
        else
            LoadDataOnActivate = true;
    }
    /// <summary>
    /// Loads the entries of the current mode's type for the given registrations (not deleted),
    /// newest first; a mode without its own entry kind loads none.
    /// </summary>
    private async System.Threading.Tasks.Task<object> LoadDataAsync(object Parameter)
    {
        var tnvIds = (int[])Parameter;
        await using var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync));
        // Mode is read when the query runs, not when LoadData was called. An unknown or null mode
        // gives a query that matches nothing.
        System.Linq.IQueryable<EintraegeBase> query = Mode?.Mode switch
        {
            Eintragstypen.Notizen => db.EintraegeBase.OfType<EintraegeNotizen>(),
            Eintragstypen.Verlauf => db.EintraegeBase.OfType<EintraegeVerlaufsErfolgskontrolle>(),
            Eintragstypen.Betreuung => db.EintraegeBase.OfType<EintraegeSozpaedBetreuung>(),
            Eintragstypen.Gespräche => db.EintraegeBase.OfType<EintraegeGespraechsnotizen>(),
            Eintragstypen.Ausbildungsdoku => db.EintraegeBase.OfType<EintraegeAusbildungsdoku>(),
            Eintragstypen.Psychbetreuung => db.EintraegeBase.OfType<MedDatPBetreuung>(),
            _ => db.EintraegeBase.Where(x => false),
        };
        // Keeps entries of the given registrations that are not flagged deleted, newest Datum
        // first. AsNoTracking is used because the results are only displayed. The array is built
        // before the context is disposed.
        return await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.ToArrayAsync(
            Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.AsNoTracking(query)
                .Where(x => tnvIds.Contains(x.TeilnahmeverlaufID) && !x.TechDaten.Geloescht)
                .OrderByDescending(x => x.Datum));
    }

    private void LoadDataEnded(object Result)
    {
        IsBusy = false;

        // On failure Tn is set to null, which clears the list and shows the no-person hint. While
        // that hint is visible, the NoDataVisibility getter returns Collapsed anyway.
        if (Result is Exception)
        {
            Tn = null;
            NoDataVisibility = Visibility.Visible;
        }
        else
        {
            var Einträge = (EintraegeBase[])Result;

            // Merges by ID. A known ID is replaced at its old index and an unknown ID is inserted
            // at the front. Example: list [A1,B2] and result [C3,B2'] give [C3,A1,B2], then
            // [C3,A1,B2']. The removal loop then drops A1, leaving [C3,B2'].
            foreach (var Eintrag in Einträge)
            {
                if (Entries.Any(x => x.ID == Eintrag.ID))
                {
                    // Single relies on IDs being unique within Entries, which this merge keeps.
                    var EintragFromList = Entries.Single(x => x.ID == Eintrag.ID);
                    var Index = Entries.IndexOf(EintragFromList);
                    Entries.Remove(EintragFromList);
                    Entries.Insert(Index, Eintrag);
                }
                else
                    Entries.Insert(0, Eintrag);
            }

            // Removes entries that are no longer in the result, for example ones deleted
            // elsewhere. ToList takes a copy, so the collection can be changed while looping.
            foreach (var Eintrag in Entries.Where(x => !Einträge.Select(y => y.ID).Contains(x.ID)).ToList())
            {
                Entries.Remove(Eintrag);
            }
        }

        // Sorts by creation date (ErstelltDatum), not Datum. This also fixes the reversed order of
        // entries inserted at the front.
        ReorderEntries();
        if (!Entries.Any()) NoDataVisibility = Visibility.Visible;
    }


    private DokuPaneMode _Mode;
    public DokuPaneMode Mode
    {
        get
        {
            return _Mode;
        }
        set
        {
            // Any non-null assignment triggers a load, even if the mode did not change.
            _Mode = value;
            Changed("Mode");
            if (value != null)
            {
                LoadData();
            }
        }
    }

    private readonly ObservableCollection<DokuPaneMode> _Modes = new ObservableCollection<DokuPaneMode>();
    public ObservableCollection<DokuPaneMode> Modes
    {
        get
        {
            return _Modes;
        }
    }
    public RelayCommand SelectCommand { get; set; }
    public RelayCommand<string> ActionCommand { get; set; }
    /// <summary>
    /// Each sort option is enabled only with at least two entries, and only for the direction not
    /// already in use. Add needs an active registration and a mode.
    /// </summary>
    private bool ActionCommandCanExecute(string Arg)
    {
        switch (Arg)
        {
            case "SortUp":
                return Entries.Count > 1 && OrderIsDescending;
            case "SortDown":
                return Entries.Count > 1 && !OrderIsDescending;
            case "Add":
                return Tn != null && Tn.ActiveRegistration != null && Mode != null;
            case "Update":
                return Tn != null;
            default:
                return false;
        }
    }
    private void ActionCommandExecuted(string Arg)
    {
        switch (Arg)
        {
            case "SortUp":
                OrderIsDescending = false;
                ReorderEntries();
                break;
            case "SortDown":
                OrderIsDescending = true;
                ReorderEntries();
                break;
            case "Add":
                // Adds an entry of the type of the current mode.
                if (Mode != null) StartAddEntry(Mode.Mode);
                break;
            case "Update":
                RefreshData();
                break;
        }
    }

	/// <summary>
	/// Shared dialog buttons. Only the OK Id leads to saving.
	/// </summary>
	private static readonly DevExpress.Mvvm.UICommand OkDialogCommand = new DevExpress.Mvvm.UICommand() { Id = DevExpress.Mvvm.MessageResult.OK, Caption = Resources.Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
	private static readonly DevExpress.Mvvm.UICommand CancelDialogCommand = new DevExpress.Mvvm.UICommand() { Id = DevExpress.Mvvm.MessageResult.Cancel, Caption = Resources.Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };
	/// <summary>
	/// Entry point for adding an entry: it prepares a view model for the new entity, checks the
	/// write right, shows the dialog and saves on OK. One data context is used throughout and is
	/// disposed in the finally block.
	/// </summary>
	private async void StartAddEntry(Eintragstypen mode)
	{
		if (Tn?.ActiveRegistration == null) return;
		MainModule.ActivateSplashScreen("Eintrag wird vorbereitet...", null, true, true);
		var Kategorien = new ObservableCollection<object>();

		var Dialog = GetDialogService("EintragEditDialog");

		// A new entry needs an active registration.
		var TnvID = Tn.ActiveRegistration.ID;

		// The transfer view model comes from the parent's resources and is reused for each dialog.
		// Its DataContext is set to this method's context.
		var UebernahmeVM = (EintragÜbernahmeViewModel)Parent.FindResource("ÜbernahmeViewModel");
		var ds = ConnectionManager.NewDataContext();
		try
		{
			UebernahmeVM.DataContext = ds;

			// The UE factor is computed once and copied into whichever entry view model the switch
			// builds.
			var UE = MerkmaleManager.GetUeFaktorTnv(TnvID);

			// All markings are collected, but each entry view model is given only the
			// EntryCategories items among them.
			foreach (var Kategorie in MainModule.Queries.QueryMarkierungenForPraktikaPage(ds, Identity.IdentityManager.ClientId).ToArray())
				Kategorien.Add(Kategorie);

			string WindowTitle = "Neuer Eintrag";
			Raldero.Types.Enums.LeistungserfassungQuellen LQuelle;
			// Provide a new and probably uninitialized EintragViewModel in the selected mode.
			#region
			switch (mode)
			{
				// Every case creates the matching entity with the registration and the current
				// time, and wraps it the same way. The cases differ only in entity type, service
				// source and title; Gespräche also sets the default Kommunikationsart.
				case Eintragstypen.Verlauf:
					{
						LQuelle = Raldero.Types.Enums.LeistungserfassungQuellen.VerlaufsErfolgskontrolle;
						WindowTitle = "Eintrag in die Verlaufs-/Erfolgskontrolle";
						UebernahmeVM.SelectedEntry = new EintragViewModel(new EintraegeVerlaufsErfolgskontrolle { TeilnahmeverlaufID = TnvID, Datum = DateTime.Now }, Kategorien.OfType<EntryCategories>())
						{
							ÜbernahmeArbeitszeiten = new ArbeitszeitenContainer(TnvID),
							ÜbernahmeUE = UE,
						};

						break;
					}
				case Eintragstypen.Ausbildungsdoku:
					{
						LQuelle = Raldero.Types.Enums.LeistungserfassungQuellen.Ausbildungsdokumentation;
						WindowTitle = "Eintrag in die Ausbildungsdokumentation";
						UebernahmeVM.SelectedEntry = new EintragViewModel(new EintraegeAusbildungsdoku { TeilnahmeverlaufID = TnvID, Datum = DateTime.Now }, Kategorien.OfType<EntryCategories>())
						{
							ÜbernahmeArbeitszeiten = new ArbeitszeitenContainer(TnvID),
							ÜbernahmeUE = UE,
						};

						break;
					}
				case Eintragstypen.Gespräche:
					{
						LQuelle = Raldero.Types.Enums.LeistungserfassungQuellen.Gesprächsnotiz;
						WindowTitle = "Neue Gesprächsnotiz";
						UebernahmeVM.SelectedEntry = new EintragViewModel(new EintraegeGespraechsnotizen { TeilnahmeverlaufID = TnvID, Datum = DateTime.Now, Kommunikationsart = App.Settings.DefaultKommunikationsart }, Kategorien.OfType<EntryCategories>())
						{
							ÜbernahmeArbeitszeiten = new ArbeitszeitenContainer(TnvID),
							ÜbernahmeUE = UE,
						};
						break;
					}
				case Eintragstypen.Notizen:
					{
						LQuelle = Raldero.Types.Enums.LeistungserfassungQuellen.AllgemeineAufzeichnungen;
						WindowTitle = "Neue Notiz";
						UebernahmeVM.SelectedEntry = new EintragViewModel(new EintraegeNotizen { TeilnahmeverlaufID = TnvID, Datum = DateTime.Now }, Kategorien.OfType<EntryCategories>())
						{
							ÜbernahmeArbeitszeiten = new ArbeitszeitenContainer(TnvID),
							ÜbernahmeUE = UE,
						};

						break;
					}
				case Eintragstypen.Psychbetreuung:
					{
						LQuelle = Raldero.Types.Enums.LeistungserfassungQuellen.Psychbetreuung;
						WindowTitle = "Eintrag in die psych. Betreuung";
						UebernahmeVM.SelectedEntry = new EintragViewModel(new MedDatPBetreuung { TeilnahmeverlaufID = TnvID, Datum = DateTime.Now }, Kategorien.OfType<EntryCategories>())
						{
							ÜbernahmeArbeitszeiten = new ArbeitszeitenContainer(TnvID),
							ÜbernahmeUE = UE,
						};

						break;
					}
				case Eintragstypen.Betreuung:
				case Eintragstypen.JuBe:
					{
						LQuelle = Raldero.Types.Enums.LeistungserfassungQuellen.Betreuung;
						WindowTitle = "Neuer sozialpädagogischer Eintrag";
						UebernahmeVM.SelectedEntry = new EintragViewModel(new EintraegeSozpaedBetreuung { TeilnahmeverlaufID = TnvID, Datum = DateTime.Now }, Kategorien.OfType<EntryCategories>())
						{
							ÜbernahmeArbeitszeiten = new ArbeitszeitenContainer(TnvID),
							ÜbernahmeUE = UE,
						};
						break;
					}
				case Eintragstypen.Therapie:
					{
						LQuelle = Raldero.Types.Enums.LeistungserfassungQuellen.Therapie;
						WindowTitle = "Eintrag in die therap. Betreuung";
						UebernahmeVM.SelectedEntry = new EintragViewModel(new MedDatTBetreuung { TeilnahmeverlaufID = TnvID, Datum = DateTime.Now }, Kategorien.OfType<EntryCategories>())
						{
							ÜbernahmeArbeitszeiten = new ArbeitszeitenContainer(TnvID),
							ÜbernahmeUE = UE,
						};
						break;
					}
				// Any other entry type ends here with an exception and no dialog.
				default: throw new NotImplementedException("Eintragstyp nicht implementiert!");
			}
			#endregion

			MainModule.DeactivateSplashScreen();

			// The write right is checked against the new entry's kind. If it is denied, the user
			// gets a message, SelectedEntry is cleared and nothing is saved.
			if (!MainModule.GetRightsManager().AllowSavePage(typeof(EintraegePage), new object[] { UebernahmeVM.SelectedEntry.Eintragsart }))
			{
				Raldero.Components.Dialogs.Msg.Show("Berechtigungen", "Keine Berechtigung", $"Sie besitzen keine ausreichenden Berechtigungen, um einen Eintrag in \"{UebernahmeVM.SelectedEntry.EintragsartString}\" zu erstellen. Sie benötigen mindestens Schreibberechtigung im Programmbereich {UebernahmeVM.SelectedEntry.EintragsartString}.");
				UebernahmeVM.SelectedEntry = null;
			}
			else
			{
				// ShowDialog returns the clicked command, so Id is null when the dialog closes
				// without one; only OK continues.
				var res = DevExpress.Mvvm.DialogServiceExtensions.ShowDialog(Dialog, new[] { OkDialogCommand, CancelDialogCommand }, WindowTitle, (object)UebernahmeVM)?.Id;

				if (res is DevExpress.Mvvm.MessageResult && (DevExpress.Mvvm.MessageResult)res == DevExpress.Mvvm.MessageResult.OK)
				{
					MainModule.ActivateSplashScreen("Eintrag wird gespeichert...", null, true, true);
					var Eintrag = UebernahmeVM.SelectedEntry.DbEntry;
					var Leistung = UebernahmeVM.SelectedEntry.LinkedLeistung?.OriginalItem;

					// Conversation partners and categories are written into the entity before it
					// is added, so they are stored in the same save.
					UebernahmeVM.SelectedEntry.ApplyGesprächspartnerValues(ds);
					UebernahmeVM.SelectedEntry.WriteCategories(Eintrag.Categories);

					Eintrag.TechDaten.GeaendertDatum = DateTime.Now;
					Eintrag.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;

					// Checked before saving, because everything below depends on whether a
					// Leistung came with the entry.
					var carriedLeistung = Leistung != null;

					ds.EintraegeBase.Add(Eintrag);
					// This first save gives Eintrag its ID. The link update and Leistung.QuelleID
					// both need that ID.
					await ds.SaveChangesAsync();

					await App.Host.Services.GetService<Priletra.life.Content.Doku.Zielzuordnung.Controllers.EntryLinksController>().UpdateItemAsync(UebernahmeVM.SelectedEntry);

					if (carriedLeistung)
					{
						UebernahmeVM.SelectedEntry.LinkedLeistung.WriteAdditionalProperties(Leistung);
						UebernahmeVM.SelectedEntry.LinkedLeistung.CheckAutomaticGroupSelection(ds);

						Leistung.Quelle = (int)LQuelle;
						Leistung.QuelleID = (int)Eintrag.ID;

						ds.Leistungen.Add(Leistung);
						// Saving the Leistung gives it an ID, and the third save writes that ID
						// back into the entry. The three saves must stay in this order.
						await ds.SaveChangesAsync();

						Eintrag.LeistungID = Leistung.ID;
						await ds.SaveChangesAsync();
					}

					// Attendance values from the dialog are applied after the entry is stored.
					UebernahmeVM.AnwesenheitAbgleichVm.ApplyValues();

					Log.Info($"{WindowTitle} über das Doku-Panel hinzugefügt. Id: {Eintrag.ID}");

					// Reloads the list so the new entry appears.
					RefreshData();
					MainModule.DeactivateSplashScreen();
				}
			}
		}
		finally
		{
			// Runs on every path, including denied rights and a cancelled dialog.
			if (ds != null) await ds.DisposeAsync();
		}
	}

    private Visibility _NoTnVisibility;
    public Visibility NoTnVisibility
    {
        get { return _NoTnVisibility; }
        set
        {
            _NoTnVisibility = value;
            Changed("NoTnVisibility");
        }
    }

    private Visibility _EntriesVisibility;
    public Visibility EntriesVisibility
    {
        get { return _EntriesVisibility; }
        set
        {
            _EntriesVisibility = value;
            Changed("EntriesVisibility");
            // NoDataVisibility is notified too, because the no-data hint belongs to the same
            // display.
            Changed("NoDataVisibility");
        }
    }

    private Visibility _NoDataVisibility;
    public Visibility NoDataVisibility
    {
        get
        {
            // The no-person hint takes priority, so both hints are never shown at once.
            if (NoTnVisibility == Visibility.Visible) return Visibility.Collapsed; else return _NoDataVisibility;
        }
        set
        {
            _NoDataVisibility = value;
            Changed("NoDataVisibility");
        }
    }

    private readonly int MaxItemsCount = 20;

    private readonly ObservableCollection<EintraegeBase> _Entries = new ObservableCollection<EintraegeBase>();
    public ObservableCollection<EintraegeBase> Entries
    {
        get
        {
            return _Entries;
        }
    }

    /// <summary>
    /// True means newest first. ReorderEntries, SortText and the sort commands all read it.
    /// </summary>
    internal bool OrderIsDescending = true;


    public string SortText
    {
        get
        {
            // The text names the action the button performs, which is the opposite of the current
            // order.
            if (OrderIsDescending)
                return "Aufsteigend sortieren";
            else
                return "Absteigend sortieren";
        }
    }

    internal void ReorderEntries()
    {
        System.Collections.Generic.List<EintraegeBase> OrderedEntries;

        if (OrderIsDescending)
            OrderedEntries = Entries.OrderByDescending(x => x.TechDaten.ErstelltDatum).ToList();
        else
            OrderedEntries = Entries.OrderBy(x => x.TechDaten.ErstelltDatum).ToList();

        // Moves each entry to its target index in order, so earlier positions are already settled.
        // Example: dates [A=1,B=3,C=2] sorted descending give [B,C,A]. Moving B to 0 gives
        // [B,A,C], moving C to 1 gives [B,C,A], and A stays at 2.
        foreach (var Entry in OrderedEntries)
            Entries.Move(Entries.IndexOf(Entry), OrderedEntries.IndexOf(Entry));

        // The sort direction may have changed, so the button text is refreshed.
        Changed("SortText");
    }


    public DokuPaneContent Parent { get; set; }

    /// <summary>
    /// Skipped while a load is running.
    /// </summary>
    public void RefreshData()
    {
        if (!IsBusy)
        {
            var RAC = (Priletra.life.Managers.Permissions.RightsGuard)PageFrame.Manager.RightManager;

            if (RAC != null)
            {
                // Read access comes from the view right for each type; write access is set for all
                // five modes.
                _Modes.Single(x => x.Mode == Eintragstypen.Notizen).SetReadAllowed(RAC.AllowViewPage(typeof(EintraegePage), new object[] { Eintragstypen.Notizen }, null));
                _Modes.Single(x => x.Mode == Eintragstypen.Verlauf).SetReadAllowed(RAC.AllowViewPage(typeof(EintraegePage), new object[] { Eintragstypen.Verlauf }, null));
                _Modes.Single(x => x.Mode == Eintragstypen.Betreuung).SetReadAllowed(RAC.AllowViewPage(typeof(EintraegePage), new object[] { Eintragstypen.Betreuung }, null));
                _Modes.Single(x => x.Mode == Eintragstypen.Gespräche).SetReadAllowed(RAC.AllowViewPage(typeof(EintraegePage), new object[] { Eintragstypen.Gespräche }, null));
                _Modes.Single(x => x.Mode == Eintragstypen.Ausbildungsdoku).SetReadAllowed(RAC.AllowViewPage(typeof(EintraegePage), new object[] { Eintragstypen.Ausbildungsdoku }, null));

                _Modes.Single(x => x.Mode == Eintragstypen.Notizen).SetWriteAllowed(true);
                _Modes.Single(x => x.Mode == Eintragstypen.Verlauf).SetWriteAllowed(true);
                _Modes.Single(x => x.Mode == Eintragstypen.Betreuung).SetWriteAllowed(true);
                _Modes.Single(x => x.Mode == Eintragstypen.Gespräche).SetWriteAllowed(true);
                _Modes.Single(x => x.Mode == Eintragstypen.Ausbildungsdoku).SetWriteAllowed(true);

                // Only replaces a missing or unreadable mode, picking the first readable one or
                // null. Assigning the mode also starts a load.
                if (Mode == null || !Mode.IsReadAllowed)
                    Mode = Modes.FirstOrDefault(x => x.IsReadAllowed);
            }
            else
            {
                // Without a rights manager every mode is locked, but the current Mode is kept.
                foreach (var Mode in _Modes)
                {
                    Mode.SetReadAllowed(false);
                    Mode.SetWriteAllowed(false);
                }
            }

            // If no mode could be chosen, the list is emptied instead of loaded.
            if (Mode != null) LoadData();
            else Entries?.Clear();
        }
    }

    protected override bool ChangeTrackingEnabled
    {
        get { return false; }
    }
}
