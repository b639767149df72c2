/*
 * Loads, shows and saves the participant profile record tied to the active registration. LoadData
 * reads the navigation parameter into a field and fetches the Teilnehmerprofil row for that
 * registration. When no row exists, it uses BewerberprofilPageViewModel.EnsureTnProfil instead,
 * and wraps the result in Profil. SaveData reuses the stored parameters, so LoadData must run
 * before it, and each method opens its own short-lived data context.
 */
using System.Linq;

using Priletra.emaw.Core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.FilteredLists.Filters;
using Priletra.life.FilteredLists.Filters.Base;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;

using Raldero.Components;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;

using Priletra.life.Content.Bewerberprofil.ViewModels.Items;
using System.Security;

namespace Priletra.life.Content.Bewerberprofil
{
    public class EveViewModel : NavigationAwareDataViewModelBase
    {
		/// <summary>
		/// Set only in LoadData; SaveData reads ActiveRegistrationId from it.
		/// </summary>
		private CommonViewParameters parameters;
		public TeilnehmerprofilViewModel Profil
        {
            get { return GetValue<TeilnehmerprofilViewModel>(); }
            set { SetValue(value); }
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
			return true;
        }

        public override void LoadData(LoadEventMessage data)
        {
			SetBusy("Einverständniserklärung wird abgerufen...");           

			parameters = (CommonViewParameters)this.NavigationParameter;

			using (var db = ConnectionManager.NewDataContext(nameof(LoadData)))
			{
				// SingleOrDefault yields null when no row matches and throws if several rows share
				// the registration ID.
				Teilnehmerprofil teilnehmerprofil = (from x in db.Teilnehmerprofil
													 where x.TeilnahmeverlaufID == parameters.ActiveRegistrationId
													 select x).SingleOrDefault();

				if (teilnehmerprofil == null)
				{
					// SaveChanges follows at once, so any change this call made to the context is
					// stored before editing starts.
					teilnehmerprofil = BewerberprofilPageViewModel.EnsureTnProfil(db, parameters.ActiveRegistrationId);

					try
					{
						db.SaveChanges();
					}
					catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
					{
						// When the retry strategy gives up, the underlying database error is
						// thrown in place of the retry wrapper; without an inner exception the
						// original is rethrown.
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

				Profil = new TeilnehmerprofilViewModel(teilnehmerprofil);

				ClearBusy();
			}
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            // A save is requested only when the wrapped profile reports edits.
            return Profil.HasChanges;
        }

        public override bool SaveData(SaveEventMessage data)
        {
			using (var db = ConnectionManager.NewDataContext(nameof(SaveData)))
			{
				Teilnehmerprofil profil = (from x in db.Teilnehmerprofil
										   where x.TeilnahmeverlaufID == parameters.ActiveRegistrationId
										   select x).SingleOrDefault();

				// Updated before WriteValues copies the view model onto the freshly loaded entity.
				Profil.TechDaten.ChangedNow();
				Profil.WriteValues(profil);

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

				return true;
			}
		}
    }
}
