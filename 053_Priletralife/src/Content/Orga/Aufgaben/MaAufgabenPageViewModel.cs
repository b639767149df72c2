/*
 * Loads tasks in customer mode either for the current user or for all members of one of the user's
 * teams. `PrepareFilters` rebuilds the choice list before the base filters run, and
 * `SetDefaultView` then selects its first entry, which is the user. Changing the selection reloads
 * data unless a load is already running. `LoadAction` passes the chosen ids as one
 * semicolon-separated string.
 */
using Priletra.life.Identity;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Priletra.life.Content.Orga.Aufgaben
{
	public class MaAufgabenPageViewModel : AufgabenPageViewModel
	{
		public DataSourceItem SelectedDataSourceItem
		{
			get { return GetValue<DataSourceItem>(); }
			set { SetValue(value, DataSourceChanged); }
		}

		public override AufgabenPageModes Mode
		{
			get { return AufgabenPageModes.Customer; }
		}

		void DataSourceChanged()
		{
			// Skipping the reload during loading stops a selection set by the load itself from
			// starting a nested load.
			if (!IsLoading)
			{
				LoadData(new Raldero.Infrastructure.Messages.LoadEventMessage(this, Raldero.Infrastructure.Messages.LoadReasons.SelectedItemChanged, nameof(DataSourceChanged)));
			}
		}

		public ObservableCollection<DataSourceItem> DataSourceItems { get; private set; } = new ObservableCollection<DataSourceItem>();

		void GenerateDataSourceItems()
		{
			DataSourceItems.Clear();
			var teamManager = new Managers.TeamManager();
			var teams = teamManager.GetTeamForUser(MainModule.GetRightsManager().User.UserId);
			// The user is always added first, ahead of the alphabetically sorted teams, so
			// `First()` picks the user. `UserName` is shown when `FullName` is null.
			DataSourceItems.Add(new DataSourceItem
			{
				Id = MainModule.GetRightsManager().User.UserId,
				Type = DataSourceType.User,
				DisplayText = MainModule.GetRightsManager().User.FullName ?? MainModule.GetRightsManager().User.UserName
			});
			foreach (var team in teams.OrderBy(x => x.Bezeichnung))
			{
				DataSourceItems.Add(new DataSourceItem
				{
					Id = team.ID,
					Type = DataSourceType.Team,
					DisplayText = $"Team: {team.Bezeichnung}"
				});
			}
		}

		/// <summary>
		/// For a team whose members have ids 3 and 7 this returns "3;7". A null selection throws
		/// `NullReferenceException`.
		/// </summary>
		public string GetUserIds()
		{
			if (SelectedDataSourceItem.Type == DataSourceType.User)
			{
				return SelectedDataSourceItem.Id.ToString();
			}
			else
			{
				var teamManager = new Managers.TeamManager();
				return String.Join(";", teamManager.GetUserIdsFromTeam(SelectedDataSourceItem.Id));
			}
		}

		internal override void SetDefaultView()
		{
			base.SetDefaultView();
			// `First()` throws `InvalidOperationException` if `PrepareFilters` has not filled
			// `DataSourceItems` yet.
			SelectedDataSourceItem = DataSourceItems.First();
		}

		internal override void PrepareFilters()
		{
			GenerateDataSourceItems();
			base.PrepareFilters();
		}

		internal override data.StoredProcedureClasses.HandlungsbedarfModel[] LoadAction()
		{
			var userIds = GetUserIds();
			using (var db = ConnectionManager.NewDataContext("LoadAction"))
			{
				return db.GetHandlungsbedarfeResults(userIds, null, null, IdentityManager.ClientId);
			}
		}
	}
}
