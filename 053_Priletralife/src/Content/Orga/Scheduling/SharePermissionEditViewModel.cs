/*
 * Edits the calendar shares granted on the current user's scheduler resource. LoadData reads that
 * resource and its active AccessRights rows into Items. The ADD and DELETE actions of
 * ActionCommand change only the in-memory list. SaveData then writes everything back within one
 * data context. ActUserResourceUniqueId, set while loading, links loading and adding, so adding
 * relies on a load that found a resource. Deleted entries are only flagged and parked in
 * DeletedItems until the next save.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Scheduler;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Orga.Scheduling
{
    public class SharePermissionEditViewModel : ListDataItemsViewModel<SharePermissionEntryViewModel>
	{
        #region [ Memberfields ]
        /// <summary>
        /// Objectname of the current user's scheduler resource; LoadDataAsync sets it, or sets it
        /// to null when there is no resource, and AddAsync uses it to look up the resource object.
        /// </summary>
        private string ActUserResourceUniqueId;
        /// <summary>
        /// Entries removed from Items since the last save; SaveData writes them with their deletion
        /// flags and then empties the list.
        /// </summary>
        private List<SharePermissionEntryViewModel> DeletedItems = new List<SharePermissionEntryViewModel>();
		#endregion

		#region [ Ctor ]
		public SharePermissionEditViewModel()
		{
			ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
		}
        #endregion

        #region [ Commandhandling ]
        public Visibility HasNoItemsVisibility
        {
            get
            {
                // Both visibility properties depend only on Items, so they are raised together
                // after each load, add and delete.
                return Items.Any().ToVisibilityReverse();
            }
        }

        public Visibility HasItemsVisibility 
        { 
            get
            {
                return Items.Any().ToVisibility();
            } 
        }

        public RelayCommand<string> ActionCommand
        {
            get;
            set;
        }

        private void ActionCommandExecuted(string Parameter)
        {
            switch(Parameter)
            {
                case "ADD":
                {
                    StartAdd();
                    break;
                }
                case "DELETE":
                {
                    StartDelete();
                    break;
                }
                default:
                {
                    // Only "ADD" and "DELETE" are handled; any other parameter throws here, while
                    // ActionCommandCanExecute returns false for it.
                    throw new ArgumentException("SharePermissionEditViewModel::ActionCommandExecuted - Parameter is not implemented!");
                }
            }
        }

        private bool ActionCommandCanExecute(string Parameter)
        {
            switch(Parameter)
            {
                case "ADD":
                {
                    return true;
                }
                case "DELETE":
                {
                    // Delete needs a selection because StartDelete hands SelectedItem to the
                    // confirmation dialog.
                    return this.SelectedItem != null;
                }
                default:
                {
                    return false;
                }
            }
        }
        #endregion

        #region [ Startmethods ]
        private async void StartAdd() 
        { 
            IEnumerable<MitarbeiterPage.SimpleMitarbeiter> Users = ShowUserSelectionDialog();
            // A cancelled dialog or an empty selection gives null, so nothing is added and no
            // visibility change is raised.
            if (Users != null)
            {
                await AddAsync(Users.ToArray());
                RaisePropertiesChanged("HasNoItemsVisibility", "HasItemsVisibility");
            }
        }
        #endregion

        #region [ Helpers ]
        private IEnumerable<MitarbeiterPage.SimpleMitarbeiter> ShowUserSelectionDialog() 
        {
            // Ids of users already listed are passed to the dialog as excludes.
            IEnumerable<int> Excludes = Items.Select((SharePermissionEntryViewModel x) => x.MitarbeiterId.Value);

            var Result = Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), "Benutzer auswählen", Excludes, true);
            if (Result != null)
            {
                // The dialog may return one user or a collection, so a single user is wrapped in
                // an array; an empty collection and any other result type both end as null.
                if (Result is MitarbeiterPage.SimpleMitarbeiter)
                {
                    return new [] { (MitarbeiterPage.SimpleMitarbeiter)Result };
                }
                else if (Result is IEnumerable<MitarbeiterPage.SimpleMitarbeiter> && ((IEnumerable<MitarbeiterPage.SimpleMitarbeiter>)Result).Any())
                {
                    return (IEnumerable <MitarbeiterPage.SimpleMitarbeiter>)Result;
                }
            }

            return null;
        }

        private async Task AddAsync(params MitarbeiterPage.SimpleMitarbeiter[] Users)
        {
            using (var db = ConnectionManager.NewDataContext("AddAsync"))
            {
                // SingleAsync throws unless exactly one object of type 50 is named after the
                // resource's unique id, which is the same object the load query filters shares by.
                var Resource = await db.Objects.AsNoTracking().Where(x => x.Objecttype == 50 && x.Objectname == ActUserResourceUniqueId).SingleAsync();
                
                foreach(var User in Users)
                {
                    // A new share starts now with an open end and level 5, so it passes the load
                    // filters for an end that is missing or in the future and for a level below
                    // 10.
                    SharePermissionEntryViewModel Entry = new SharePermissionEntryViewModel(new AccessRights
                    {
                        Level = 5,
                        PersonID = User.ID,
                        Zeitraum = new Priletra.life.data.ValueTypeClasses.ZeitraumType(DateTime.Now, null),
                        ObjectID = Resource.ID
                    });

                    Entry.ApplyDisplayText(User.Name.ToString());
                    
                    Log.Info($"SharePermissionEditViewModel::AddAsync - User-Id: {Entry.MitarbeiterId}");
                    Items.Add(Entry);
                }

                SelectedItem = Items.LastOrDefault();
            }
        }

        private void StartDelete() 
        {
            DeleteByDialog(SelectedItem);
            RaisePropertiesChanged("HasNoItemsVisibility", "HasItemsVisibility");
        }

        private void DeleteByDialog(SharePermissionEntryViewModel Item)
        {
            // Only an Ok answer deletes; any other result leaves the item in the list.
            if (Msg.Show("Freigaben", "Freigabe löschen", $"Wollen Sie die Freigabe für den Kalender \"{Item.DisplayText}\" wirklich löschen?", MsgButtons.OKCancel, MsgIcons.Question, MsgResult.Cancel) == MsgResult.Ok)
            {
                Delete(Item);
                Log.Info($"SharePermissionEditViewModel::DeleteByDialog - AccessRight-Id: {Item.ID}");
            }
        }

        private void Delete(SharePermissionEntryViewModel Item)
        {
			// The share is soft-deleted: its TechDaten gets the flag, the time and the user's
			// acronym, and SaveData later writes these to the row.
			var TechDaten = Item.TechDaten;
			TechDaten.Geloescht = true;
			TechDaten.GeloeschtDatum = DateTime.Now;
			TechDaten.GeloeschtUser = IdentityManager.User.Acronym;

			Items.Remove(Item);
            // DeletedItems keeps the entry in the set SaveData walks, although the entry no longer
            // shows in the list.
            DeletedItems.Add(Item);
            // Selection moves to the first remaining entry, or to null once the list is empty.
            SelectedItem = Items.FirstOrDefault();
        }
        #endregion

        #region [ DataProvider ]
        public override async void LoadData(LoadEventMessage Data)
        {
            SetBusy("Freigaben werden abgerufen...");
            Items.Clear();
            await LoadDataAsync(Data);
            ClearBusy();
        }

        private async Task LoadDataAsync(LoadEventMessage Data)
        {
            using (var db = ConnectionManager.NewDataContext("LoadDataAsync"))
            {
                // Only users whose person is not deleted count; their ids restrict the shares, and
                // their names become each entry's display text.
                var Users = await db.User.Include("Person").AsNoTracking().Where(x => x.Person.TechDaten.Geloescht == false).ToArrayAsync();
                var UserIds = Users.Select(x => x.ID);

                var ActUserResourceId = SchedulerManager.GetUserResource(MainModule.GetRightsManager().User.UserId);
                // SingleOrDefaultAsync yields null when the user has no scheduler resource; then
                // no shares are loaded.
                var ActUserResource = await db.SchedulerResources.AsNoTracking().Where(x => x.TechDaten.Geloescht == false && x.ResourceID == ActUserResourceId).SingleOrDefaultAsync();
                if (ActUserResource == null)
                {
                    this.ActUserResourceUniqueId = null;
                    SelectedItem = null;
                    RaisePropertiesChanged("HasNoItemsVisibility", "HasItemsVisibility");
                    return;
                }
                this.ActUserResourceUniqueId = ActUserResource.UniqueID.ToString();

                // Active shares have a person among the loaded users, a level below 10, this
                // resource's type-50 object, no end date or an end in the future, and no deletion
                // flag.
                var AccessRights = await db.AccessRights
                    .AsNoTracking()
                    .Where(x => x.PersonID.HasValue && UserIds.Contains(x.PersonID.Value) && x.Level < 10 && x.Object.Objectname == ActUserResourceUniqueId && x.Object.Objecttype == 50 && (!x.Zeitraum.Bis.HasValue || x.Zeitraum.Bis.Value > DateTime.Now) && x.TechDaten.Geloescht == false)
                    .ToArrayAsync();

                foreach(var Item in AccessRights)
                {
                    SharePermissionEntryViewModel Entry = new SharePermissionEntryViewModel(Item);
                    // The Contains filter above keeps only shares whose person id occurs in Users,
                    // so Single never lacks a match.
                    string Name = Users.Single(x => x.ID == Item.PersonID.Value).Person.Name.ToString();
                    Entry.ApplyDisplayText(Name);

                    Items.Add(Entry);
                }

                SelectedItem = Items.FirstOrDefault();
                RaisePropertiesChanged("HasNoItemsVisibility", "HasItemsVisibility");
            }
        }

		public override bool LoadDataRequested(LoadEventMessage data)
		{
			return true;
		}
		
		/// <summary>
		/// Writes the shares: new entries are added, the listed ones written back, the deleted
		/// ones stored with their deletion data.
		/// </summary>
		public override bool SaveData(SaveEventMessage data)
		{
			using (var db = ConnectionManager.NewDataContext("SaveData"))
			{
				// Concat includes the soft-deleted entries so that their deletion flags reach the
				// database.
				foreach (var Entry in Items.Concat(DeletedItems))
				{
					// ID 0 marks an entry added in this session, so no lookup is made; a stored id
					// that finds no row also takes the insert path.
					var Item = Entry.ID == 0 ? null : db.AccessRights.SingleOrDefault(x => x.ID == Entry.ID);
					if (Item == null)
					{
						// A share added and deleted before any save is never written.
						if (Entry.TechDaten.Geloescht)
							continue;
						// A new share is its own row (level, calendar object and person as made in AddAsync).
						Item = Entry.OriginalItem;
						// Ensures the inserted entity has a TechDaten object before WriteValues
						// writes the entry's technical data into it.
						Item.TechDaten ??= new Priletra.life.data.ValueTypeClasses.TechDatenType();
						db.AccessRights.Add(Item);
					}
					// For a new share, Item is the entry's own OriginalItem; for an existing
					// share, it is the row just queried from this context.
					Entry.WriteValues(Item);
				}
				db.SaveChanges();
			}
			// Reached only after SaveChanges succeeds; if SaveChanges throws, the deleted entries
			// stay queued for the next save.
			DeletedItems.Clear();
			return true;
		}

		public override bool SaveDataRequested(SaveEventMessage data)
		{
			return true;
		}
		#endregion
	}
}
