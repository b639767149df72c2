/*
 * Manages the list of skill entries (Kenntnisse) attached to the participant profile of the active
 * registration. LoadData reads the navigation parameter and fills Kenntnisse from the database.
 * The add command appends unsaved items with ID 0, while the delete command asks for confirmation
 * and removes stored rows at once in its own context. SaveData refuses to save while any item
 * lacks an Auspraegung, then inserts items with ID 0, updates the rest, commits once, and reloads
 * when anything was inserted. SaveData and the delete path depend on parameters set by LoadData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Priletra.emaw.Core;
using Priletra.enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.FilteredLists.Filters;
using Priletra.life.FilteredLists.Filters.Base;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;

using Raldero.Components;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.DataNavigation;
using Raldero.Components.Dialogs;
using Raldero.Components.OData;
using Raldero.Components.UI;

using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Personen.Bewerberprofil.ViewModels.Items;
using System.Security;

namespace Priletra.life.Content.Bewerberprofil
{
    public class HardskillsViewModel : NavigationAwareDataViewModelBase
    {
		/// <summary>
		/// Assigned in LoadData and read by LoadKenntnisse and SaveData.
		/// </summary>
		CommonViewParameters parameters;

		public HardskillsViewModel()
        {
			AddKenntnisCommand = new RelayCommand<object>(AddKenntnisCommandExecuted, AddKenntnisCommandCanExecute);
			DeleteKenntnisCommand = new RelayCommand<KenntnisViewModel>(DeleteKenntnisCommandExecuted, DeleteKenntnisCommandCanExecute);
		}

		public ObservableCollection<KenntnisViewModel> Kenntnisse
		{
			get { return GetValue<ObservableCollection<KenntnisViewModel>>(); }
			set { SetValue(value); }
		}

        public override bool LoadDataRequested(LoadEventMessage data)
        {
			return true;
        }

        public override void LoadData(LoadEventMessage data)
        {
			SetBusy("Kenntnisse/Fertigkeiten werden abgerufen...");

			parameters = (CommonViewParameters)this.NavigationParameter;

			using (var db = ConnectionManager.NewDataContext(nameof(LoadData)))
			{
				LoadKenntnisse(db);

				ClearBusy();
			}
		}

		/// <summary>
		/// Replaces the whole collection rather than updating it, so bindings to Kenntnisse receive
		/// a new instance.
		/// </summary>
		private void LoadKenntnisse(QlDataContext db)
		{
			var daten = (from x in db.TeilnehmerprofilKenntnisse
						 where x.TeilnehmerprofilTeilnahmeverlaufID == parameters.ActiveRegistrationId
						 select x).ToArray();

			Kenntnisse = new ObservableCollection<KenntnisViewModel>(daten.Select(x =>
			{
				return new KenntnisViewModel(x);
			}));
		}

		public override bool SaveDataRequested(SaveEventMessage data)
        {
            // True as soon as one item reports edits; an empty list yields false.
            return Kenntnisse.Any(x => x.HasChanges);
        }

        public override bool SaveData(SaveEventMessage data)
        {
			// Checked before SetBusy, so returning false leaves no busy state behind; one new item
			// with an empty Auspraegung blocks saving every other item too.
			if(Kenntnisse.Any(x => String.IsNullOrEmpty(x.Auspraegung)))
			{
				Msg.Show
				(
					"Hardskills",
					"Fehlende Angaben",
					"Für eine oder mehrere Kenntnisse wurden keine Ausprägungen ausgewählt. Bitte wählen Sie Ausprägungen aus oder löschen Sie die betreffenden Kenntnisse.",
					MsgButtons.OK,
					MsgIcons.Warning
				);

				return false;
			}

			SetBusy("Kenntnisse/Fertigkeiten werden gespeichert...");

			using (var db = ConnectionManager.NewDataContext(nameof(SaveData)))
			{
				// Called on the same context before the rows are written, so whatever it adds is
				// committed by the single SaveChanges below.
				BewerberprofilPageViewModel.EnsureTnProfil(db, parameters.ActiveRegistrationId);

				// Captured before the loop and the save, while unsaved items still have ID 0.
				bool isNewAny = Kenntnisse.Any(x => x.ID == 0);

				foreach (var kenntnis in Kenntnisse)
				{
					bool isNew = kenntnis.ID == 0;

					TeilnehmerprofilKenntnisse KenntnisDb;

					if (isNew)
					{
						KenntnisDb = new TeilnehmerprofilKenntnisse();
						KenntnisDb.TeilnehmerprofilTeilnahmeverlaufID = parameters.ActiveRegistrationId;
					}
					else
					{
						// Existing items are re-read by key so that WriteValues edits a tracked
						// entity.
						KenntnisDb = (from x in db.TeilnehmerprofilKenntnisse
									  where x.ID == kenntnis.ID
									  select x).SingleOrDefault();
					}

					kenntnis.WriteValues(KenntnisDb);

					if (isNew)
					{
						// Only new entities need adding; tracked ones are updated by SaveChanges.
						db.TeilnehmerprofilKenntnisse.Add(KenntnisDb);
					}
				}

				try
				{
					db.SaveChanges();

					if (isNewAny)
					{
						// Rebuilding the list from the stored rows gives new entries their
						// database IDs; an item still holding ID 0 would be inserted again on the
						// next save.
						LoadKenntnisse(db);
					}
				}
				catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
				{
					if (ex.InnerException != null)
					{
						throw ex.InnerException;
					}
					else
					{
						throw;
					}
				}
				catch
				{
					throw;
				}

				ClearBusy();

				return true;
			}
		}

		#region commands

		#region AddKenntnisCommand

		public RelayCommand<object> AddKenntnisCommand { get; private set; }

		private bool AddKenntnisCommandCanExecute(object o)
		{
			if (PermissionManager.AllowCommand<BewerberprofilPage>(BewerberprofilPage.AddKenntnisCommand))
			{
				// Caps additions at 20 items: with 19 the command is enabled, with 20 it is not.
				return Kenntnisse.Count < 20;
			}

			return false;
		}

		private void AddKenntnisCommandExecuted(object o)
		{
			var kenntnis = new KenntnisViewModel();

			Kenntnisse.Add(kenntnis);
		}

		#endregion

		#region DeleteKenntnisCommand

		public RelayCommand<KenntnisViewModel> DeleteKenntnisCommand { get; private set; }

		private bool DeleteKenntnisCommandCanExecute(KenntnisViewModel o)
		{
			return PermissionManager.AllowCommand<BewerberprofilPage>(BewerberprofilPage.DeleteKenntnisCommand);
		}

		private void DeleteKenntnisCommandExecuted(KenntnisViewModel item)
		{
			if (Msg.Show(
				"Kenntnis/Fertigkeit löschen",
				"Kenntnis/Fertigkeit löschen",
				"Möchten Sie die ausgewählte Kenntnis/Fertigkeit wirklich löschen?",
				MsgButtons.YesNo,
				MsgIcons.Question) != MsgResult.Yes)
			{
				return;
			}

			// Items with ID 0 were never saved, so they are only dropped from the list.
			if (item.ID != 0)
			{
				using (var db = ConnectionManager.NewDataContext(nameof(DeleteKenntnisCommandExecuted)))
				{
					TeilnehmerprofilKenntnisse row = (from x in db.TeilnehmerprofilKenntnisse
													  where item.ID == x.ID
													  select x).SingleOrDefault();

					db.TeilnehmerprofilKenntnisse.Remove(row);

					try
					{
						db.SaveChanges();
					}
					catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
					{
						if (ex.InnerException != null)
						{
							throw ex.InnerException;
						}
						else
						{
							throw;
						}
					}
					catch
					{
						throw;
					}
				}
			}

			// Reached only after a successful commit; if SaveChanges throws, the item stays in the
			// list.
			Kenntnisse.Remove(item);
		}
		#endregion

		#endregion
	}
}
