/*
 * Lists deadline ("Frist") items for one of four page modes and lets the user add, copy and edit
 * them in a dialog. A load runs as a chain of callbacks: LoadData clears the list and sets the
 * busy text, then LoadDataAsync fetches the entities through FristenManager using the mode, the
 * current user, the participant registration, the current project and the chosen filter period.
 * LoadDataCompleted wraps them in FristViewModel items. LoadReferencesAsync then turns their
 * reference keys into display texts with one batched query per entity kind, and
 * LoadReferencesCompleted writes those texts back and clears the busy state. The preset end-date
 * periods are rebuilt once the day has changed, and picking a period starts a new load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Content.Orga.Fristen.ViewModels;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Fristen;
using Priletra.life.Managers.Responsibilities;
using DevExpress.Mvvm;

namespace Priletra.life.Fristen;

internal class FristenPageViewModel : Raldero.Infrastructure.BaseClasses.ListDataItemsViewModel<FristViewModel>
{
	/// <summary>
	/// Chosen once in the constructor; it decides which commands are enabled, which responsibility
	/// kinds a new item may get, how a new item is referenced, which grid layout key is used and
	/// what the manager query returns.
	/// </summary>
	internal FristenPageModes PageMode;

	public FristenPageViewModel(FristenPageModes mode)
	{
		this.PageMode = mode;
		this.ActionCommand = new Raldero.Components.Commands.RelayCommand<string>(this.ActionCommandExecuted, this.ActionCommandCanExecute);
		// UpdatePeriods is scheduled with its first run at the end of the current day and then
		// every 24 hours, so the period presets can be rebuilt for the new date.
		Raldero.Infrastructure.Threading.TaskManager.AddScheduled(new System.Action(this.UpdatePeriods), () => true, Raldero.Infrastructure.DateTimeHelper.EndOfDay(System.DateTime.Now), System.TimeSpan.FromHours(24.0));
	}

	~FristenPageViewModel()
	{
		// A new delegate over the same instance method compares equal to the one scheduled in the
		// constructor, so the scheduled entry can be matched by value.
		Raldero.Infrastructure.Threading.TaskManager.RemoveScheduled(new System.Action(this.UpdatePeriods));
	}

	private void UpdatePeriods()
	{
		// Raising the change for CustomPeriods makes bindings read the getter again, which
		// rebuilds the presets once the stored first preset no longer starts today.
		base.Changed("CustomPeriods");
	}

	private bool ActionCommandCanExecute(string arg)
	{
		// AddNew is allowed only on participant and project pages, because only those two modes
		// give a new item a reference. Copy, edit and delete need a selected row, and any other
		// argument is disabled.
		switch (arg)
		{
		case "AddNew":
			return this.PageMode == FristenPageModes.Tn || this.PageMode == FristenPageModes.Project;
		case "AddCopy":
		case "Edit":
		case "Del":
			return base.SelectedItem != null;
		default:
			return false;
		}
	}

	private async void ActionCommandExecuted(string param)
	{
		switch (param)
		{
		case "AddNew":
			// In Tn mode the new item is tied to the active registration of the loaded person. In
			// Project mode the registration is passed in but not used.
			await this.StartAddByDialog(this.CreateDefaultFrist(this.TnData?.ActiveRegistration));
			break;
		case "AddCopy":
		{
			FristViewModel fristViewModel = new FristViewModel();
			// Every public instance property except ID is copied, so the copy keeps ID 0 and
			// StartEditDialog treats it as a new item that is appended after a successful save.
			base.SelectedItem.CopyProperties(fristViewModel, (System.Reflection.PropertyInfo p) => p.Name != "ID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
			await this.StartAddByDialog(fristViewModel);
			break;
		}
		case "Edit":
			// Edits are made on the selected instance itself, and a cancelled dialog restores its
			// original values.
			await this.StartEditByDialog(base.SelectedItem);
			break;
		}
	}

	/// <summary>
	/// These four flags are computed from PageMode for bindings and raise no change notification of
	/// their own.
	/// </summary>
	public bool IsPageModeTn => this.PageMode == FristenPageModes.Tn;

	public bool IsPageModeProject => this.PageMode == FristenPageModes.Project;

	public bool IsPageModeUser => this.PageMode == FristenPageModes.User;

	public bool IsPageModeOverall => this.PageMode == FristenPageModes.Overall;

	/// <summary>
	/// Set from the parameters of each load message; it is null when the message carries no
	/// AutoLoadPerson.
	/// </summary>
	public AutoLoadPerson TnData
	{
		get
		{
			return base.GetValue<AutoLoadPerson>("TnData");
		}
		set
		{
			// The setter runs OnTnDataChanged, because TnBegin and TnEnd are derived from this
			// value and have no setters that could raise their own notifications.
			base.SetValue(value, OnTnDataChanged, "TnData");
		}
	}

	private void OnTnDataChanged()
	{
		base.Changed("TnBegin");
		base.Changed("TnEnd");
	}

	/// <summary>
	/// Both bounds are null when no person is loaded or the person has no active registration.
	/// </summary>
	public System.DateTime? TnBegin => TnData?.ActiveRegistration?.Zeitraum.Von;

	public System.DateTime? TnEnd => TnData?.ActiveRegistration?.Zeitraum.Bis;

	/// <summary>
	/// Cache for CustomPeriods, rebuilt by CreatePeriodItems when the date changes; its first
	/// element's StartDate records the day it was built for.
	/// </summary>
	private System.Collections.Generic.List<Raldero.Components.Editors.CustomPeriodItem> periodItems;

	public Raldero.Components.Editors.CustomPeriodItem FilterPeriod
	{
		get
		{
			return base.GetValue<Raldero.Components.Editors.CustomPeriodItem>("FilterPeriod");
		}
		set
		{
			base.SetValue(value, OnFilterPeriodChanged, "FilterPeriod");
		}
	}

	private void OnFilterPeriodChanged()
	{
		// Any change of the period, including the one CreatePeriodItems makes when it rebuilds the
		// presets, reloads the list with the current TnData as parameter.
		this.LoadData(new Raldero.Infrastructure.Messages.LoadEventMessage(this, Raldero.Infrastructure.Messages.LoadReasons.Controls, this.TnData));
	}

	/// <summary>
	/// Read again on each access, so the presets built after midnight use the new date.
	/// </summary>
	public System.DateTime FilterToday => System.DateTime.Now.Date;

	/// <summary>
	/// Reading this property can reload the list, because CreatePeriodItems may set FilterPeriod.
	/// </summary>
	public System.Collections.Generic.List<Raldero.Components.Editors.CustomPeriodItem> CustomPeriods => this.CreatePeriodItems();

	private System.Collections.Generic.List<Raldero.Components.Editors.CustomPeriodItem> CreatePeriodItems()
	{
		// Rebuilding happens on first use or when the cached first preset no longer starts today.
		// Every preset starts today, so one date check on the first element is enough.
		if (this.periodItems == null || this.periodItems.First().StartDate != System.DateTime.Now.Date)
		{
			System.Collections.Generic.List<Raldero.Components.Editors.CustomPeriodItem> list = new System.Collections.Generic.List<Raldero.Components.Editors.CustomPeriodItem>
			{
				new Raldero.Components.Editors.CustomPeriodItem
				{
					// Each preset runs from today to a later end date. For example, "bis in 3
					// Tagen endend" built on the 10th of a month covers the 10th to the 13th, and
					// "Heute endend" covers only the 10th.
					Name = "Heute endend",
					GroupName = "Fristenende",
					StartDate = this.FilterToday,
					EndDate = this.FilterToday
				},
				new Raldero.Components.Editors.CustomPeriodItem
				{
					Name = "bis morgen endend",
					GroupName = "Fristenende",
					StartDate = this.FilterToday,
					EndDate = this.FilterToday.AddDays(1.0)
				},
				new Raldero.Components.Editors.CustomPeriodItem
				{
					Name = "in dieser Woche endend",
					GroupName = "Fristenende",
					StartDate = this.FilterToday,
					EndDate = Raldero.Infrastructure.DateTimeHelper.GetSundayDate(this.FilterToday)
				},
				new Raldero.Components.Editors.CustomPeriodItem
				{
					Name = "in diesem Monat endend",
					GroupName = "Fristenende",
					StartDate = this.FilterToday,
					EndDate = Raldero.Infrastructure.DateTimeHelper.LastDayInMonth(this.FilterToday)
				},
				new Raldero.Components.Editors.CustomPeriodItem
				{
					Name = "in diesem Jahr endend",
					GroupName = "Fristenende",
					StartDate = this.FilterToday,
					EndDate = new System.DateTime(System.DateTime.Now.Year, 12, 31)
				},
				new Raldero.Components.Editors.CustomPeriodItem
				{
					Name = "bis in 3 Tagen endend",
					GroupName = "Fristenende",
					StartDate = this.FilterToday,
					EndDate = this.FilterToday.AddDays(3.0)
				},
				new Raldero.Components.Editors.CustomPeriodItem
				{
					Name = "bis in 7 Tagen endend",
					GroupName = "Fristenende",
					StartDate = this.FilterToday,
					EndDate = this.FilterToday.AddDays(7.0)
				},
				new Raldero.Components.Editors.CustomPeriodItem
				{
					Name = "bis in 14 Tagen endend",
					GroupName = "Fristenende",
					StartDate = this.FilterToday,
					EndDate = this.FilterToday.AddDays(14.0)
				},
				new Raldero.Components.Editors.CustomPeriodItem
				{
					Name = "bis in 30 Tagen endend",
					GroupName = "Fristenende",
					StartDate = this.FilterToday,
					EndDate = this.FilterToday.AddDays(30.0)
				}
			};
			this.periodItems = list;
			// Choosing the first preset ("Heute endend") as the filter goes through the
			// FilterPeriod setter and so starts a reload through OnFilterPeriodChanged.
			this.FilterPeriod = this.periodItems.First();
		}
		return this.periodItems;
	}

	/// <summary>
	/// Builds the default item shown in the add dialog; it is not stored until the dialog is
	/// confirmed.
	/// </summary>
	internal FristViewModel CreateDefaultFrist(data.EntityClasses.Teilnahmeverlauf tn)
	{
		FristViewModel fristViewModel = new FristViewModel
		{
			Anlageart = Raldero.Types.Enums.FristAnlagearten.Benutzer,
			ArtID = Enumerations.Listings.Fristenarten.FirstOrDefault()?.ID ?? 0,
			Dokumentart = Raldero.Types.Enums.FristDokumentarten.Nein,
			MandantID = IdentityManager.ClientId
		};
		// Every mode other than Project gets the participant reference type, but only Tn and
		// Project modes get a key and a name below.
		fristViewModel.ReferenceEntityType=this.PageMode switch
				{
					FristenPageModes.Tn => Raldero.Types.Enums.FristenReferenceEntity.Tn, 
					FristenPageModes.Project => Raldero.Types.Enums.FristenReferenceEntity.Project, 
					_ => Raldero.Types.Enums.FristenReferenceEntity.Tn, 
				};
		fristViewModel.ReferenceEntityKey=this.PageMode switch
				{
					FristenPageModes.Tn => tn.ID.ToString(), 
					FristenPageModes.Project => AufträgeManager.CurrentId.ToString(), 
					_ => null, 
				};
		fristViewModel.ReferenceEntityName=this.PageMode switch
				{
					FristenPageModes.Tn => tn.ToName(data.ValueTypeClasses.NameType.NameFormat.NachnameVorname), 
					FristenPageModes.Project => AufträgeManager.CurrentId.ToString(), 
					_ => null, 
				};
		fristViewModel.SubReferenceEntityType = null;
		fristViewModel.SubReferenceEntityKey = null;
		fristViewModel.Status = Raldero.Types.Enums.FristStatus.Offen;
		fristViewModel.StatusDetails = "angelegt";
		// The due date defaults to 14 days after today, for example the 15th for an item created
		// on the 1st, with no time of day.
		fristViewModel.FristendeDatum = DateOnly.FromDateTime(System.DateTime.Now.Date.AddDays(14.0));
		fristViewModel.FristendeZeit = null;
		fristViewModel.FristDatum = DateOnly.FromDateTime(System.DateTime.Now.Date);
		// Exactly one default responsibility is attached, and the current user is entered as both
		// the assigning and the executing person.
		fristViewModel.ZustReferenzen = new System.Collections.Generic.List<FristZustReferenzenViewModel> { this.CreateDefaultZustReference() };
		fristViewModel.AusführendePersonId = IdentityManager.User.UserId;
		fristViewModel.ZuweisendePersonId = IdentityManager.User.UserId;
		fristViewModel.ZuweisungDatum = System.DateTime.Now;
		return fristViewModel;
	}

	private FristZustReferenzenViewModel CreateDefaultZustReference()
	{
		return new FristZustReferenzenViewModel
		{
			ZustArt = Enumerations.Listings.Zuständigkeitsarten.Single((data.EntityClasses.Zustaendigkeiten x) => x.MandantID == IdentityManager.ClientId && x.InternArt == (int)(this.PageMode switch
			{
				FristenPageModes.Tn => Raldero.Types.Enums.Zuständigkeitsarten.Teilnehmer, 
				FristenPageModes.Project => Raldero.Types.Enums.Zuständigkeitsarten.Projekt, 
				FristenPageModes.User => Raldero.Types.Enums.Zuständigkeitsarten.Teilnehmer, 
				FristenPageModes.Overall => throw new System.ArgumentOutOfRangeException(), 
				_ => throw new System.ArgumentOutOfRangeException(), 
			}))
		};
	}

	public Raldero.Components.Commands.RelayCommand<string> ActionCommand { get; }

	public bool SeltaniaMode => IdentityManager.User.IsSeltaniaSupport;

	/// <summary>
	/// A separate grid layout key per mode; a value outside the four modes throws when the binding
	/// reads it.
	/// </summary>
	public string GridSettingsName => this.PageMode switch
	{
		FristenPageModes.Overall => "FristenTableAll", 
		FristenPageModes.User => "FristenTableUser", 
		FristenPageModes.Tn => "FristenTableTn", 
		FristenPageModes.Project => "FristenTableProject", 
		_ => throw new System.ArgumentOutOfRangeException(), 
	};

	public override void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
	{
		// On a participant page without a person nothing is loaded, and the list keeps its
		// previous items.
		this.TnData = data.Parameters as AutoLoadPerson;
		if (this.PageMode != FristenPageModes.Tn || this.TnData != null)
		{
			base.SetBusy("Fristen werden abgerufen...");
			// The list is cleared before the fetch starts. If a load is already running, that load
			// fetches again and fills the cleared list.
			base.Items.Clear();
			this.LoadDataAsync(this.LoadDataCompleted);
		}
	}

	// Set while a load runs (a request that comes meanwhile makes that load fetch again).
	private bool IsLoading;

	/// <summary>
	/// Set by a call that finds a load running; the running load checks it after each fetch and
	/// repeats the fetch while it is set.
	/// </summary>
	private bool reloadRequested;

	private async void LoadDataAsync(System.Action<System.Exception, data.EntityClasses.Frist[]> CompletedAction)
	{
		// A load requested while another is running is noted, and the running load fetches again
		// with the current filter before it hands over its results.
		if (!this.IsLoading)
		{
			this.IsLoading = true;
			try
			{
				data.EntityClasses.Frist[] value;
				do
				{
					this.reloadRequested = false;
					// Each pass reads the filter, person and project at the moment it runs, so a
					// repeated fetch uses the values that caused the new request.
					value = await FristenManager.GetFristen(this.PageMode, IdentityManager.User.UserId, this.TnData?.ActiveRegistration?.ID.ToString(), AufträgeManager.CurrentId.ToString(), this.FilterPeriod.StartDate, this.FilterPeriod.EndDate);
				}
				while (this.reloadRequested);
				// Only the last fetch's result is handed on; earlier results from the loop are
				// dropped.
				CompletedAction?.Invoke(null, value);
			}
			catch (System.Exception value2)
			{
				// A failed fetch is written to the console and then passed to the callback, and
				// the finally block clears the flag in both cases.
				System.Console.WriteLine(value2);
				CompletedAction?.Invoke(value2, null);
			}
			finally
			{
				this.IsLoading = false;
			}
		}
		else
		{
			this.reloadRequested = true;
		}
	}

	private void LoadDataCompleted(System.Exception ex, data.EntityClasses.Frist[] data)
	{
		if (ex != null)
		{
			// Rethrowing leaves the busy state set by LoadData in place, because ClearBusy is only
			// reached at the end of LoadReferencesCompleted.
			throw ex;
		}
		foreach (Priletra.life.data.EntityClasses.Frist frist in data)
		{
			base.Items.Add(new FristViewModel(frist));
		}
		// Names are resolved only after all items are in the list, since LoadReferencesAsync reads
		// base.Items to collect its keys.
		this.LoadReferencesAsync(this.LoadReferencesCompleted);
	}

	private async void LoadReferencesAsync(System.Action<System.Exception, (FristViewModel item, string referenceEntityName, string subReferenceEntityName)[]> CompletedAction)
	{
		// One data context serves all lookup queries and is disposed when the method ends; every
		// query is read-only through AsNoTracking.
		await using data.QlDataContext context = ConnectionManager.NewDataContext("LoadReferencesAsync", null);
		// Keys are stored as strings and parsed here. Reference keys are parsed as int and
		// sub-reference keys as long, so a key that is not a number throws.
		List<int> clientIds = base.Items.Where((FristViewModel x) => x.ReferenceEntityType == Raldero.Types.Enums.FristenReferenceEntity.Client).Select((FristViewModel x) => int.Parse(x.ReferenceEntityKey)).ToList();
		List<int> tnIds = base.Items.Where((FristViewModel x) => x.ReferenceEntityType == Raldero.Types.Enums.FristenReferenceEntity.Tn).Select((FristViewModel x) => int.Parse(x.ReferenceEntityKey)).ToList();
		List<int> mgIds = base.Items.Where((FristViewModel x) => x.ReferenceEntityType == Raldero.Types.Enums.FristenReferenceEntity.Mg).Select((FristViewModel x) => int.Parse(x.ReferenceEntityKey)).ToList();
		List<int> personIds = base.Items.Where((FristViewModel x) => x.ReferenceEntityType == Raldero.Types.Enums.FristenReferenceEntity.Pt).Select((FristViewModel x) => int.Parse(x.ReferenceEntityKey)).ToList();
		List<int> ktIds = base.Items.Where((FristViewModel x) => x.ReferenceEntityType == Raldero.Types.Enums.FristenReferenceEntity.Kt).Select((FristViewModel x) => int.Parse(x.ReferenceEntityKey)).ToList();
		List<int> projectIds = base.Items.Where((FristViewModel x) => x.ReferenceEntityType == Raldero.Types.Enums.FristenReferenceEntity.Project).Select((FristViewModel x) => int.Parse(x.ReferenceEntityKey)).ToList();
		List<long> einträgeIds = base.Items.Where((FristViewModel x) => x.SubReferenceEntityType == Raldero.Types.Enums.FristenSubReferenceEntity.Einträge).Select((FristViewModel x) => long.Parse(x.SubReferenceEntityKey)).ToList();
		List<long> feinzieleIds = base.Items.Where((FristViewModel x) => x.SubReferenceEntityType == Raldero.Types.Enums.FristenSubReferenceEntity.Feinziele).Select((FristViewModel x) => long.Parse(x.SubReferenceEntityKey)).ToList();
		List<long> planungIds = base.Items.Where((FristViewModel x) => x.SubReferenceEntityType == Raldero.Types.Enums.FristenSubReferenceEntity.Planung).Select((FristViewModel x) => long.Parse(x.SubReferenceEntityKey)).ToList();
		List<long> bausteineIds = base.Items.Where((FristViewModel x) => x.SubReferenceEntityType == Raldero.Types.Enums.FristenSubReferenceEntity.Bausteine).Select((FristViewModel x) => long.Parse(x.SubReferenceEntityKey)).ToList();
		List<long> tätigIds = base.Items.Where((FristViewModel x) => x.SubReferenceEntityType == Raldero.Types.Enums.FristenSubReferenceEntity.Taetigkeiten).Select((FristViewModel x) => long.Parse(x.SubReferenceEntityKey)).ToList();
		List<long> berichteIds = base.Items.Where((FristViewModel x) => x.SubReferenceEntityType == Raldero.Types.Enums.FristenSubReferenceEntity.Berichte).Select((FristViewModel x) => long.Parse(x.SubReferenceEntityKey)).ToList();
		List<long> zieleIds = base.Items.Where((FristViewModel x) => x.SubReferenceEntityType == Raldero.Types.Enums.FristenSubReferenceEntity.Ziele).Select((FristViewModel x) => long.Parse(x.SubReferenceEntityKey)).ToList();
		// Every dictionary starts empty, so a kind with no keys skips its query and simply has
		// nothing to look up.
		Dictionary<int, data.ValueTypeClasses.NameType> allPersons = new Dictionary<int, data.ValueTypeClasses.NameType>();
		Dictionary<int, (int TnId, string Text)> allTns = new Dictionary<int, (int, string)>();
		Dictionary<int, string> allFirmen = new Dictionary<int, string>();
		Dictionary<int, string> allKontakte = new Dictionary<int, string>();
		Dictionary<int, string> allProjects = new Dictionary<int, string>();
		Dictionary<long, string> alleinträge = new Dictionary<long, string>();
		Dictionary<long, string> allFeinziele = new Dictionary<long, string>();
		Dictionary<long, string> allPlanungen = new Dictionary<long, string>();
		Dictionary<int, string> allBausteine = new Dictionary<int, string>();
		Dictionary<long, string> allTätigkeiten = new Dictionary<long, string>();
		Dictionary<int, string> allBerichte = new Dictionary<int, string>();
		Dictionary<int, data.ValueTypeClasses.ZeitraumType> allZiele = new Dictionary<int, data.ValueTypeClasses.ZeitraumType>();
		Dictionary<int, (int? PersonId, int? FirmaId)> allMgs = new Dictionary<int, (int?, int?)>();
		if (clientIds.Any())
		{
			allFirmen = await context.FirmenBase.AsNoTracking().Where((data.EntityClasses.FirmenBase x) => clientIds.Contains(x.ID)).ToDictionaryAsync((data.EntityClasses.FirmenBase x) => x.ID, (data.EntityClasses.FirmenBase x) => x.Anzeigename);
		}
		if (tnIds.Any())
		{
			// Only the registration id, participant id, period and the order's display name are
			// selected, which keeps the query from loading the whole entities.
			var teilnahmen = await context.Teilnahmeverlauf.AsNoTracking().Include((data.EntityClasses.Teilnahmeverlauf x) => x.Auftrag).Where((data.EntityClasses.Teilnahmeverlauf x) => tnIds.Contains(x.ID)).Select((data.EntityClasses.Teilnahmeverlauf x) => new
			{
				ID = x.ID,
				TeilnehmerID = x.TeilnehmerID,
				Zeitraum = x.Zeitraum,
				Anzeigename = x.Auftrag.Anzeigename
			})
				.ToArrayAsync();
			// Participant person ids are added to personIds before the person query runs further
			// down, so the participant names come from that same batch.
			personIds.AddRange(teilnahmen.Select(x => x.TeilnehmerID.GetValueOrDefault()));
			// A missing participant id becomes 0, and the text joins the order's display name and
			// the period, for example "Course A" followed by the period's text form.
			allTns = teilnahmen.ToDictionary(x => x.ID, x => (x.TeilnehmerID.GetValueOrDefault(), $"{x.Anzeigename} {x.Zeitraum}"));
		}
		if (mgIds.Any())
		{
			var mitgliedschaften = await context.Mitgliedschaften.AsNoTracking().Where((data.EntityClasses.Mitgliedschaften x) => mgIds.Contains(x.ID)).Select((data.EntityClasses.Mitgliedschaften x) => new
			{
				ID = x.ID,
				MitgliedPersonID = x.MitgliedPersonID,
				MitgliedFirmaID = x.MitgliedFirmaID
			}).ToArrayAsync();
			// Membership ids are resolved to a person or a company here, and those ids are added
			// to the person and contact lists. This is why these queries run before the person and
			// contact queries.
			personIds.AddRange(mitgliedschaften.Where(x => x.MitgliedPersonID.HasValue).Select(x => x.MitgliedPersonID.Value));
			ktIds.AddRange(mitgliedschaften.Where(x => x.MitgliedFirmaID.HasValue).Select(x => x.MitgliedFirmaID.Value));
			allMgs = mitgliedschaften.ToDictionary(x => x.ID, x => (x.MitgliedPersonID, x.MitgliedFirmaID));
		}
		if (personIds.Any())
		{
			// Serves direct person references, participants and membership persons in one query.
			Dictionary<int, data.ValueTypeClasses.NameType> dictionary = await context.PersonenBase.AsNoTracking().Where((data.EntityClasses.PersonenBase x) => personIds.Contains(x.ID)).ToDictionaryAsync((data.EntityClasses.PersonenBase x) => x.ID, (data.EntityClasses.PersonenBase x) => x.Name);
			allPersons = dictionary;
		}
		if (ktIds.Any())
		{
			// Contact texts come from the same company table as client texts, in a separate
			// dictionary that also covers the companies of memberships.
			allKontakte = await context.FirmenBase.AsNoTracking().Where((data.EntityClasses.FirmenBase x) => ktIds.Contains(x.ID)).ToDictionaryAsync((data.EntityClasses.FirmenBase x) => x.ID, (data.EntityClasses.FirmenBase x) => x.Anzeigename);
		}
		if (projectIds.Any())
		{
			allProjects = await context.Auftraege.AsNoTracking().Where((data.EntityClasses.Auftraege x) => projectIds.Contains(x.ID)).ToDictionaryAsync((data.EntityClasses.Auftraege x) => x.ID, (data.EntityClasses.Auftraege x) => x.Anzeigename);
		}
		if (einträgeIds.Any())
		{
			alleinträge = await context.EintraegeBase.OfType<data.EntityClasses.EintraegeBase>().AsNoTracking()
				.Where((data.EntityClasses.EintraegeBase x) => einträgeIds.Contains(x.ID))
				.ToDictionaryAsync((data.EntityClasses.EintraegeBase x) => x.ID, (data.EntityClasses.EintraegeBase x) => x.Eintrag);
		}
		if (feinzieleIds.Any())
		{
			allFeinziele = await context.Feinziele.AsNoTracking().Where((data.EntityClasses.Feinziele x) => feinzieleIds.Contains(x.ID)).ToDictionaryAsync((data.EntityClasses.Feinziele x) => x.ID, (data.EntityClasses.Feinziele x) => x.Ziel);
		}
		if (planungIds.Any())
		{
			allPlanungen = await context.MassnahmeplanungTnSchritte.AsNoTracking().Where((data.EntityClasses.MassnahmeplanungTnSchritte x) => planungIds.Contains(x.ID)).ToDictionaryAsync((data.EntityClasses.MassnahmeplanungTnSchritte x) => x.ID, (data.EntityClasses.MassnahmeplanungTnSchritte x) => x.Name);
		}
		if (bausteineIds.Any())
		{
			// The Bausteine ids are int in the database, so they are widened to long for the
			// comparison, and the result stays keyed by int.
			allBausteine = await context.BausteineTn.AsNoTracking().Where((data.EntityClasses.BausteineTn x) => bausteineIds.Contains((long)x.ID)).ToDictionaryAsync((data.EntityClasses.BausteineTn x) => x.ID, (data.EntityClasses.BausteineTn x) => x.Bezeichnung);
		}
		if (tätigIds.Any())
		{
			allTätigkeiten = await context.Praktika.AsNoTracking().Where((data.EntityClasses.Praktika x) => tätigIds.Contains(x.ID)).ToDictionaryAsync((data.EntityClasses.Praktika x) => x.ID, (data.EntityClasses.Praktika x) => x.Bezeichnung);
		}
		if (berichteIds.Any())
		{
			allBerichte = await context.Berichte.AsNoTracking().Where((data.EntityClasses.Berichte x) => berichteIds.Contains(x.ID)).ToDictionaryAsync((data.EntityClasses.Berichte x) => x.ID, (data.EntityClasses.Berichte x) => x.Bezeichnung);
		}
		if (zieleIds.Any())
		{
			allZiele = await context.Zielvereinbarungen.AsNoTracking().Where((data.EntityClasses.Zielvereinbarungen x) => zieleIds.Contains(x.ID)).ToDictionaryAsync((data.EntityClasses.Zielvereinbarungen x) => x.ID, (data.EntityClasses.Zielvereinbarungen x) => x.Zeitraum);
		}
		// Every item is then overwritten in the loop, so an item without a key ends up with null
		// text rather than the empty string.
		Dictionary<FristViewModel, (string ReferenceText, string SubReferenceText)> refTexts = base.Items.ToDictionary((FristViewModel x) => x, (FristViewModel x) => (string.Empty, string.Empty));
		foreach (FristViewModel frist in base.Items)
		{
			string referenceText = null;
			string subReferenceText = null;
			if (frist.ReferenceEntityKey != null)
			{
				int referenceKey = int.Parse(frist.ReferenceEntityKey);
				switch (frist.ReferenceEntityType)
				{
				case Raldero.Types.Enums.FristenReferenceEntity.Client:
					// Each lookup throws KeyNotFoundException when its query did not return that
					// id.
					referenceText = allFirmen[referenceKey];
					break;
				case Raldero.Types.Enums.FristenReferenceEntity.Project:
					referenceText = allProjects[referenceKey];
					break;
				case Raldero.Types.Enums.FristenReferenceEntity.Tn:
					// For example, a person named "Doe, Jane" whose registration text is "Course A
					// 2 weeks" shows as "Doe, Jane (Course A 2 weeks)". The person name is reached
					// through the registration's participant id.
					referenceText = $"{allPersons[allTns[referenceKey].TnId]} ({allTns[referenceKey].Text})";
					break;
				case Raldero.Types.Enums.FristenReferenceEntity.Mg:
					// An Mg key is a membership id; the member person's name is used when set,
					// otherwise the member company's contact name.
					referenceText = (allMgs[referenceKey].PersonId.HasValue ? allPersons[allMgs[referenceKey].PersonId.Value].ToString() : allKontakte[allMgs[referenceKey].FirmaId.GetValueOrDefault()]);
					break;
				case Raldero.Types.Enums.FristenReferenceEntity.Pt:
					referenceText = allPersons[referenceKey].ToString();
					break;
				case Raldero.Types.Enums.FristenReferenceEntity.Kt:
					referenceText = allKontakte[referenceKey];
					break;
				default:
					// An unknown reference type with a key stops the whole resolution, and the
					// callback is never called.
					throw new System.ArgumentOutOfRangeException();
				}
			}
			if (frist.SubReferenceEntityKey != null)
			{
				long subReferenceKey = long.Parse(frist.SubReferenceEntityKey);
				// The int dictionaries need an int key, so a key strictly inside the int range is
				// parsed again as int, and anything else becomes 0. For example, "42" gives 42 for
				// both keys, while a key equal to int.MaxValue gives 0.
				int subReferenceIntKey = ((subReferenceKey < int.MaxValue && subReferenceKey > int.MinValue) ? int.Parse(frist.SubReferenceEntityKey) : 0);
				if (!frist.SubReferenceEntityType.HasValue)
				{
					// A sub-reference key without a type is treated as invalid data.
					throw new System.ArgumentOutOfRangeException();
				}
				subReferenceText = frist.SubReferenceEntityType.GetValueOrDefault() switch
				{
					Raldero.Types.Enums.FristenSubReferenceEntity.Einträge => alleinträge[subReferenceKey], 
					Raldero.Types.Enums.FristenSubReferenceEntity.Feinziele => allFeinziele[subReferenceKey], 
					Raldero.Types.Enums.FristenSubReferenceEntity.Planung => allPlanungen[subReferenceKey], 
					Raldero.Types.Enums.FristenSubReferenceEntity.Taetigkeiten => allTätigkeiten[subReferenceKey], 
					Raldero.Types.Enums.FristenSubReferenceEntity.Bausteine => allBausteine[subReferenceIntKey], 
					Raldero.Types.Enums.FristenSubReferenceEntity.Berichte => allBerichte[subReferenceIntKey], 
					Raldero.Types.Enums.FristenSubReferenceEntity.Ziele => allZiele[subReferenceIntKey].ToString("ohne Zeitraumangabe"), 
					_ => throw new System.ArgumentOutOfRangeException(), 
				};
			}
			refTexts[frist] = (referenceText, subReferenceText);
		}
		// One tuple per list item, in the order of the dictionary built from base.Items.
		CompletedAction?.Invoke(null, refTexts.Select(x => (x.Key, x.Value.ReferenceText, x.Value.SubReferenceText)).ToArray());
	}

	private void LoadReferencesCompleted(System.Exception ex, (FristViewModel item, string referenceEntityName, string subReferenceEntityName)[] data)
	{
		if (ex != null)
		{
			throw ex;
		}
		(FristViewModel item, string referenceEntityName, string subReferenceEntityName)[] array = data;
		for (int i = 0; i < array.Length; i++)
		{
			var (fristViewModel, referenceEntityName, subReferenceEntityName) = array[i];
			// Both texts are written even when they are null, replacing any earlier name such as
			// the project id set by CreateDefaultFrist.
			fristViewModel.ReferenceEntityName = referenceEntityName;
			fristViewModel.SubReferenceEntityName = subReferenceEntityName;
			// The tracker is reset only after both names are assigned, so resolving names does not
			// leave items looking edited.
			fristViewModel.ResetChangeTracker();
		}
		// Clears the busy state that LoadData set, which ends the whole load chain.
		base.ClearBusy();
	}

	public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data)
	{
		// Every load and save request is accepted.
		return true;
	}

	public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data)
	{
		return true;
	}

	public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data)
	{
		// Nothing is persisted here; items are saved one at a time by the dialog through
		// FristenManager.Update, and this only reports whether any item still has changes.
		return base.Items.Any((FristViewModel x) => x.HasChanges);
	}

	internal async Task<bool> StartEditByDialog(FristViewModel Item)
	{
		return await this.StartEditDialog("Frist bearbeiten", Item);
	}

	internal async Task<bool> StartAddByDialog(FristViewModel Item, DevExpress.Mvvm.IDialogService dlg = null)
	{
		// A caller may pass its own dialog service instead of the one registered as
		// "EntryEditDialog".
		return await this.StartEditDialog("Frist hinzufügen", Item, dlg);
	}

	private async Task<bool> StartEditDialog(string DialogTitle, FristViewModel Item, DevExpress.Mvvm.IDialogService dlg = null)
	{
		// The loop reopens the dialog with the same item after failed validation or a failed save.
		// The user's input stays on the item, so it is shown again.
		while (true)
		{
			// Checked before saving, because a successful Update may give the item an ID; 0 marks
			// an item that is not yet stored.
			bool isAdding = Item.ID == 0;
			DevExpress.Mvvm.IDialogService dialogService = dlg ?? (base.GetDialogService("EntryEditDialog") ?? throw new System.NotSupportedException("'EntryEditDialog' dialog service not found"));
			FristViewModel fristViewModel = Item;
			// On the overall page the allowed responsibility kinds depend on the item's reference
			// type; the user page uses the participant kinds.
			Managers.Responsibilities.ResponsibilityTypeViewModel[] allowedZustInNewItem = this.PageMode switch
			{
				FristenPageModes.Overall => this.GetAllowedZust(Item.ReferenceEntityType), 
				FristenPageModes.User => ZuständigkeitenManager.GetTnAllowed(), 
				FristenPageModes.Tn => ZuständigkeitenManager.GetTnAllowed(), 
				FristenPageModes.Project => ZuständigkeitenManager.GetProjektAllowed(), 
				_ => throw new System.ArgumentOutOfRangeException(), 
			};
			FristEditViewModel vm = new FristEditViewModel(fristViewModel, allowedZustInNewItem);
			switch (dialogService.ShowDialog([OkDialogCommand, CancelDialogCommand], DialogTitle, vm).Id)
			{
			case DevExpress.Mvvm.MessageResult.Cancel:
				if (Item.OriginalItem != null)
				{
					// Only items with an original snapshot are restored, so a new or copied item
					// that is cancelled is simply dropped.
					Item.RestoreOriginalValues();
				}
				return false;
			case DevExpress.Mvvm.MessageResult.OK:
				if (await this.RequiermentsFulfilled(DialogTitle, vm))
				{
					// The responsibilities chosen in the dialog are applied to the item only after
					// validation, just before it is saved.
					vm.ApplySelectedZust();
					if (await Managers.Fristen.FristenManager.Update(Item))
					{
						if (isAdding)
						{
							// New items are appended only after a successful save; edited items
							// are already in the list.
							base.Items.Add(Item);
						}
						return true;
					}
				}
				break;
			default:
				// Closing the dialog without either button counts as cancel, but the item's values
				// are not restored.
				return false;
			}
		}
	}

	private Managers.Responsibilities.ResponsibilityTypeViewModel[] GetAllowedZust(Raldero.Types.Enums.FristenReferenceEntity refType)
	{
		// Only participant and project references have a restricted set of responsibility kinds;
		// the other types return null.
		return refType switch
		{
			Raldero.Types.Enums.FristenReferenceEntity.Client => null,
			Raldero.Types.Enums.FristenReferenceEntity.Tn => ZuständigkeitenManager.GetTnAllowed(), 
			Raldero.Types.Enums.FristenReferenceEntity.Project => ZuständigkeitenManager.GetProjektAllowed(), 
			Raldero.Types.Enums.FristenReferenceEntity.Mg => null, 
			Raldero.Types.Enums.FristenReferenceEntity.Pt => null, 
			Raldero.Types.Enums.FristenReferenceEntity.Kt => null, 
			_ => throw new System.ArgumentOutOfRangeException(), 
		};
	}

	private async Task<bool> RequiermentsFulfilled(string ActionName, FristEditViewModel EditItem)
	{
		// The name ("Bezeichnung") is the only required field. The message text uses HTML line
		// breaks, and the dialog stays open for correction.
		if (string.IsNullOrEmpty(EditItem.Origin.Bezeichnung))
		{
			Raldero.Components.Dialogs.Msg.Show(ActionName, "Fehlende Angaben", "Die Bezeichnung für die Frist wurde nicht angegeben. Hierbei handelt es sich um eine Pflichtangabe.<br/><br/>Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.");
			return false;
		}
		// Awaiting a completed task keeps the method asynchronous.
		await Task.CompletedTask;
		return true;
	}

	/// <summary>
	/// Its Id is the MessageResult that StartEditDialog switches on; IsDefault makes it the button
	/// triggered by Enter.
	/// </summary>
	private static readonly DevExpress.Mvvm.UICommand OkDialogCommand = new DevExpress.Mvvm.UICommand
	{
		Id = DevExpress.Mvvm.MessageResult.OK,
		Caption = Resources.Strings.ButtonTextSaveAndClose,
		IsCancel = false,
		IsDefault = true
	};

	/// <summary>
	/// IsCancel binds it to Escape, which leads to the Cancel branch that restores the original
	/// values.
	/// </summary>
	private static readonly DevExpress.Mvvm.UICommand CancelDialogCommand = new DevExpress.Mvvm.UICommand
	{
		Id = DevExpress.Mvvm.MessageResult.Cancel,
		Caption = Resources.Strings.ButtonTextCancelAndDiscard,
		IsCancel = true,
		IsDefault = false
	};
}
