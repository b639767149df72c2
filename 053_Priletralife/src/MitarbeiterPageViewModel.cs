/*
 * Loads the employee list for a page and exposes it with selection, filter-field columns and
 * display flags for binding. LoadData marks the view model busy and awaits LoadDataAsync. That
 * method queries employees, drops excluded IDs and overlays mandant state, certificate flags,
 * mandant access and filter-field values. It then sorts the result by ID and assigns it to
 * Mitarbeiter on the dispatcher. Each helper opens and disposes its own data context. A ribbon
 * action in the same file moves a named ribbon page into a named category, creating the category
 * when none is found.
 */
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Pages.Mandant.Models;
using System;
using static Priletra.life.MitarbeiterPage;
using System.Collections.Generic;
using Raldero.Types.Enums;
using System.Collections.ObjectModel;
using Raldero.Components.UI;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Raldero.Components;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
	public class MitarbeiterPageViewModel : ViewModelBase
	{
		/// <summary>
		/// Backing field for SelectedItems, which does not go through GetValue/SetValue, so its
		/// setter has to raise Changed() itself.
		/// </summary>
		private ObservableCollection<SimpleMitarbeiter> _SelectedItems = [];
		public ObservableCollection<SimpleMitarbeiter> Mitarbeiter
		{
			get 
			{
				return GetValue<ObservableCollection<SimpleMitarbeiter>>(); 
			}
			set
			{
				SetValue(value);
			}
		}
		public SimpleMitarbeiter SelectedItem
		{
			get 
			{
				return GetValue<SimpleMitarbeiter>(); 
			}
			set
			{
				SetValue(value);
			}
		}
		public ObservableCollection<SimpleMitarbeiter> SelectedItems
		{
			get
			{
				return _SelectedItems;
			}
			set
			{
				_SelectedItems = value;
				Changed();
			}
		}
		public ObservableCollection<FilterFeldColumn> Merkmale
		{
			get
			{
				return GetValue<ObservableCollection<FilterFeldColumn>>();
			}
			set
			{
				SetValue(value);
			}
		}

		public bool ShowMandant
		{
			get
			{
				return GetValue<bool>(); 
			}
			set
			{
				SetValue(value);
			}
		}

		public bool ShowCert
		{
			get
			{
				return GetValue<bool>(); 
			}
			set
			{
				SetValue(value);
			}
		}

		/// <summary>
		/// The two lock reasons treated as inactive; when certificates or users are shown,
		/// employees with these reasons are left out of the mandant overlay.
		/// </summary>
		private readonly List<LockReason> inaktivLockReasons = new(2)
		{
			LockReason.Protokolliert,
			LockReason.UserLock
		};
		/// <summary>
		/// async void so it can be called from UI code without awaiting; an exception from the load
		/// is not observed by the caller, and ClearBusy still runs.
		/// </summary>
		public async void LoadData(bool ShowUserWithCertificate, IEnumerable<int> ExcludedEmployeeIds, bool LoadUsers)
		{
			SetBusy("Daten werden abgerufen");
			try
			{
				// Mitarbeiter is null before the first load, hence the null-conditional; the
				// cleared list is replaced as a whole at the end of LoadDataAsync.
				Mitarbeiter?.Clear();
				await LoadDataAsync(ShowUserWithCertificate, ExcludedEmployeeIds, LoadUsers);
				// ActMandant starts true for every row, and only AppendMandantDataAsync can set it
				// false. So with both flags false, the mandant column shows only if some
				// employee's active mandant differs from the current one.
				ShowMandant = Mitarbeiter?.Any(m => !m.ActMandant) == true || ShowUserWithCertificate || LoadUsers;
				ShowCert = ShowUserWithCertificate;
			}
			finally
			{
				ClearBusy();
			}
		}

		private async Task LoadDataAsync(bool ShowUserWithCertificate, IEnumerable<int> ExcludedEmployeeIds, bool LoadUsers)
		{
			// This context stays open for the whole method; it later receives the session-context
			// call and runs the per-employee MandantOK queries.
			await using var db = ConnectionManager.NewDataContext();

			IQueryable<Mitarbeiter> queryRaw = GetMitarbeiterQuery(db, LoadUsers);
			// Filters out the same two reasons as inaktivLockReasons, but in SQL, so locked users
			// are never loaded when LoadUsers is set.
			if (LoadUsers)
				queryRaw = queryRaw.Where(m => m.User.LockReason != (int)LockReason.Protokolliert && m.User.LockReason != (int)LockReason.UserLock);

			// ActMandant defaults to true here and may be overwritten by AppendMandantDataAsync.
			SimpleMitarbeiter[] query = await queryRaw
					.Select(m => new SimpleMitarbeiter
							{
								ID = m.ID,
								Name = m.Name,
								Geburtsdatum = m.Geburtsdatum,
								Geburtsname = m.Geburtsname,
								TechDaten = m.TechDaten,
								Referenznummern = m.Referenznummern,
								LockReason = (LockReason) m.User.LockReason,
								ActMandant = true
					})
					.ToArrayAsync();

			// Exclusion happens in memory after loading; e.g. loaded IDs 1..5 with excluded {3,5}
			// leave 1, 2 and 4.
			if (ExcludedEmployeeIds?.Any() == true)
				query = [.. query.Where(m => !ExcludedEmployeeIds.Any(e => e == m.ID))];

			// With ShowUserWithCertificate or LoadUsers, rows with an inactive lock reason skip
			// the overlay and keep their queried lock reason and ActMandant true.
			if (Tools.QlUserMandantController.UsesMandant && query.Length is > 0)
				if (ShowUserWithCertificate || LoadUsers)
					await AppendMandantDataAsync([.. query.Where(x => !inaktivLockReasons.Contains(x.LockReason))]);
				else
					await AppendMandantDataAsync(query);

			if (query.Length is > 0)
			{
				// Keyed by employee ID; a repeated ID overwrites the earlier entry.
				var queryAsDict = new Dictionary<int, SimpleMitarbeiter>(query.Length);

				foreach (var item in query)
				{
					queryAsDict[item.ID] = item;
				}

				var mitarbeiterIds = query
						.Select(x => x.ID)
						.ToArray();

				if (Tools.QlCertController.UseCertCreate)
				{
					CertificateModel[] certificates = await GetValidCertificatesAsync(mitarbeiterIds);
					foreach (var user in query)
					{
						// True when at least one returned certificate belongs to this employee's
						// ID.
						user.HasValidCertificate = certificates.Any(c => c.UserId == user.ID);
					}
				}

				if (Tools.QlControlController.NumberRegistered || Tools.QlNPControlController.CheckIfNumberRegistered || Tools.QlConnectController.AllowConnect)
				{
					// When neither number-registration flag is set, this branch was entered only
					// through AllowConnect. In that case the membership lookup is limited to users
					// with access to the current mandant.
					bool useExternalUser = Tools.QlNPControlController.CheckIfNumberRegistered || Tools.QlControlController.NumberRegistered;
					KeyValuePair<int, SimpleMitarbeiter>[]? entryAsArray = null;
					int[]? userIdsWithMandantAccess = null;
					if (!useExternalUser)
					{
						// The cast throws if no current mandant is set.
						int mandantId = (int) Tools.QlUserMandantController.CurrentMandantId!;
						userIdsWithMandantAccess = await GetUserIdsWithMandantAccessAsync(mandantId);
						entryAsArray = [.. queryAsDict
								.Where(kvp => userIdsWithMandantAccess.Contains(kvp.Key))];
						// Only the IDs used for the membership lookup are narrowed; query itself
						// keeps every employee.
						mitarbeiterIds = [.. entryAsArray
								.Select(x => x.Key)];
					}

					bool enableMitglieder = Tools.QlConnectController.AllowConnect;
					// Filled inside the Task.Run lambda and read only after Task.WhenAll has
					// completed.
					Dictionary<int, IEnumerable<FilterfelderTn>> memberships = [];
					await Task.WhenAll(
						enableMitglieder
							? Task.Run(async () =>
							{
								memberships = await ModelOperations.GetFilterfelderZuordnungenByEmployeeAsync(mitarbeiterIds);
							})
							: Task.CompletedTask,
						(useExternalUser, Tools.QlUserMandantController.CurrentMandantId.HasValue) switch
						{
							(true, true) => db.Database.ExecuteSqlAsync($"exec sp_set_session_context @Key=N'app.UsingExternalUser', @Value=1"),
							(true, false) => Task.CompletedTask,
							(false, true) => db.Database.ExecuteSqlAsync($"exec sp_set_session_context @Key=N'app.MandantId', @Value={Tools.QlUserMandantController.CurrentMandantId}"),
							(false, false) => throw new Exception("Mandant nicht festgelegt.")
						}
					);

					foreach (var user in query)
					{
						// Runs one synchronous Any query per employee on this context. Without a
						// mandant, MandantOK keeps whatever AppendMandantDataAsync set.
						if (Tools.QlUserMandantController.UsesMandant && Tools.QlUserMandantController.CurrentMandantId.HasValue)
							user.MandantOK = useExternalUser
								? db.ExternalUserWithAccess
									.Where(m => m.PersonId == user.ID && m.MandantId == Tools.QlUserMandantController.CurrentMandantId && m.MandantActive)
									.Any()
								: db.Mitarbeiter
									.Where(m => m.ID == user.ID)
									.Join(
										db.UserWithAccess.Where(m => m.MandantId == Tools.QlUserMandantController.CurrentMandantId && (Tools.QlControlController.NumberRegistered || Tools.QlConnectController.AllowConnect || m.ActiveMandant == m.MandantId)), 
										a => a.ID, 
										b => b.UserId, 
										(a, b) => a)
									.Any();
					}

					if (enableMitglieder && memberships.Count != 0)
					{
						// Groups all membership entries from all employees by field, so each field
						// appears once as a column.
						var lookup = memberships
								.SelectMany(x => x.Value)
								.ToLookup(x => x.FilterfeldID);

						// Columns are ordered by the Feldsortierung of each group's first entry; a
						// null FilterfeldID yields column ID 0.
						List<FilterFeldColumn> columns = [
								.. lookup
								.OrderBy(x => x.First().Filterfeld.Feldsortierung)
								.Select(x =>
								{
									var filter = x.First();
									return new FilterFeldColumn { Header = filter.Filterfeld.Bezeichnung, ID = x.Key.GetValueOrDefault() };
								})
								];
						await App.Dispatcher.InvokeAsync(() =>
						{
							// A trailing column headed "_" is always added after the sorted field
							// columns.
							Merkmale = new ObservableCollection<FilterFeldColumn>(columns)
							{
								new FilterFeldColumn { Header = "_" }
							};
						});

						foreach (var employee in query)
						{
							if (memberships.TryGetValue(employee.ID, out var memberFields))
							{
								foreach (var field in memberFields)
								{
									// A null FilterfeldID is stored under key 0, and a later entry
									// for the same field overwrites an earlier one.
									employee.Merkmale[field.FilterfeldID.GetValueOrDefault()] = field.Eintrag;
								}
							}
						}
					}
				}
			}

			// Sorting happens after all overlays, so the bound list is ordered by ID whichever
			// branches ran.
			query = [.. query.OrderBy(m => m.ID)];
			await App.Dispatcher.InvokeAsync(() =>
				{
					Mitarbeiter = [.. query];
				});
		}

		/// <summary>
		/// Fetches all users with access to the current mandant in one call, then matches them by
		/// ID in memory. Employees without a match keep ActMandant true and their queried lock
		/// reason. The cast throws if no mandant is set.
		/// </summary>
		private async Task AppendMandantDataAsync(SimpleMitarbeiter[] mitarbeiter)
		{
			await using var db = ConnectionManager.NewDataContext();

			int mandantId = (int) Tools.QlUserMandantController.CurrentMandantId!;
			var users = await db.ExternalUserWithAccessAsync(mandantId);
			foreach (var ma in mitarbeiter)
			{
				if (users.FirstOrDefault(m => m.UserId == ma.ID) is var user && user != null)
				{
					ma.ActMandant = user.ActiveMandant == user.MandantId;
					ma.MandantOK = user.MandantActive;
					ma.LockReason = (LockReason)user.LockReasonNumber;
				}
			}
		}

		/// <summary>
		/// Uses the first address entry flagged IstHA and the first communication entry flagged
		/// IstKA per person; with no match the property is set to null.
		/// </summary>
		private async Task AppendAnschriftAndKommunikationAsync(SimpleMitarbeiter[] mitarbeiter)
		{
			int[] ma = [.. mitarbeiter.Select(m => m.ID)];
			AnschriftKommunikationModel[] anschriftKommunikationModels = await GetAnschriftenUndKommunikationenAsync(ma);
			foreach (var user in mitarbeiter)
			{
				AdressenType? anschrift = anschriftKommunikationModels.FirstOrDefault(a => a.PersonId == user.ID && a.IstHA)?.Anschrift;
				user.Anschrift = anschrift;

				KommunikationType? kommunikation = anschriftKommunikationModels.FirstOrDefault(k => k.PersonId == user.ID && k.IstKA)?.Kommunikation;
				user.Kommunikation = kommunikation;
			}
		}

		private async Task<AnschriftKommunikationModel[]> GetAnschriftenUndKommunikationenAsync(int[] MitarbeiterIds)
		{
			await using var db = ConnectionManager.NewDataContext();

			return await db.AnschriftKommunikation(MitarbeiterIds);
		}

		private async Task<CertificateModel[]> GetValidCertificatesAsync(int[] MitarbeiterIds)
		{
			await using var db = ConnectionManager.NewDataContext();

			// The IDs are boxed into an object array for the certificate call.
			return await db.CertificatesAsync([.. MitarbeiterIds.Cast<object>()]);
		}

		/// <summary>
		/// Locked users are excluded unless includeLocked is passed as true.
		/// </summary>
		private async Task<int[]> GetUserIdsWithMandantAccessAsync(int mandantId, bool includeLocked = false)
		{
			await using var db = ConnectionManager.NewDataContext();

			return await db.UserWithAccessAsync(mandantId, includeLocked);
		}

		protected override bool ChangeTrackingEnabled
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// With onlyUser, the inner join keeps only employees that have a User row with the same
		/// ID.
		/// </summary>
		private IQueryable<Mitarbeiter> GetMitarbeiterQuery(QlDataContext db, bool onlyUser)
		{
			var query = db.Mitarbeiter
						.AsNoTracking();

			if(onlyUser)
				query = query.Join(
						db.User, 
						ma => ma.ID, 
						u => u.ID, 
						(ma, u) => ma);

			return query;
		}
	}

	public class MoveRibbonPageAction : DevExpress.Xpf.Bars.BarManagerControllerActionBase
	{
		public static readonly DependencyProperty PageNameProperty = DependencyProperty.Register(
					"PageName", typeof(string),
					typeof(MoveRibbonPageAction));

		public string PageName
		{
			get { return (string)GetValue(PageNameProperty); }
			set { SetValue(PageNameProperty, value); }
		}

		public static readonly DependencyProperty TargetPageCategoryNameProperty = DependencyProperty.Register(
			"TargetPageCategoryName", typeof(string),
			typeof(MoveRibbonPageAction));

		public string TargetPageCategoryName
		{
			get { return (string)GetValue(TargetPageCategoryNameProperty); }
			set { SetValue(TargetPageCategoryNameProperty, value); }
		}

		/// <summary>
		/// Looks up the page and the target category by name in both ancestors and descendants of
		/// the context.
		/// </summary>
		protected override void ExecuteCore(DependencyObject context)
		{
			DevExpress.Xpf.Ribbon.RibbonPage page = DevExpress.Xpf.Bars.CollectionActionHelper.Instance.FindElementByName(context, PageName, Container,
																									DevExpress.Xpf.Bars.Native.ScopeSearchSettings.Ancestors | DevExpress.Xpf.Bars.Native.ScopeSearchSettings.Descendants) as DevExpress.Xpf.Ribbon.RibbonPage;
			if (page == null)
			{
				// A missing page aborts with an exception; a missing category is created instead.
				throw new ArgumentNullException("PageName", "Page with name '" + PageName + "' not found.");
			}

			DevExpress.Xpf.Ribbon.RibbonPageCategoryBase targetPageCategoryName = DevExpress.Xpf.Bars.CollectionActionHelper.Instance.FindElementByName(context, TargetPageCategoryName, Container,
																									DevExpress.Xpf.Bars.Native.ScopeSearchSettings.Ancestors | DevExpress.Xpf.Bars.Native.ScopeSearchSettings.Descendants) as DevExpress.Xpf.Ribbon.RibbonPageCategoryBase;
			if (targetPageCategoryName == null)
			{
				// A new category uses TargetPageCategoryName as both name and caption and is added
				// to the ribbon that owns the page's current category.
				targetPageCategoryName = new DevExpress.Xpf.Ribbon.RibbonPageCategory()
				{
					Name = TargetPageCategoryName,
					Caption = TargetPageCategoryName,
					Color = Colors.Yellow
				};
				// This reads page.PageCategory while the page is still in its old category, so it
				// must run before the Remove below.
				page.PageCategory.Ribbon.Categories.Add(targetPageCategoryName);
			}
			else
				targetPageCategoryName.IsVisible = true;
			page.PageCategory.Pages.Remove(page);
			targetPageCategoryName.Pages.Add(page);
		}

		public override object GetObjectCore()
		{
			// Returns null; this action creates no object of its own.
			return default!;
		}
	}
}
