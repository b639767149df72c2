/*
 * Backs the settings page of one analysis profile. LoadData takes the profile either directly from
 * the load message or from the profiles page's current selection, then resets change tracking on
 * the profile and each of its points. Saving is offered only when the page is not read-only and
 * the profile reports something to save. After saving, Profile is replaced by a view model built
 * from the stored entity.
 */
using DevExpress.Mvvm.Native;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Permissions;
using System;

namespace Priletra.life.Content.Doku.Profiling.ViewModels
{
    public class ProfileSettingsViewModel : NavigationAwareDataViewModelBase
    {
        internal const String ViewPermissionId = "4457EE07-1AF3-452B-94D1-70A12A5C7EB3";
        public ProfileViewModel Profile
        {
            get { return GetValue<ProfileViewModel>(nameof(Profile)); }
            set { SetValue(value, nameof(Profile)); }
        }

        public ProfileFormViewModel SelectedForm
        {
            get { return GetValue<ProfileFormViewModel>(nameof(SelectedForm)); }
            set { SetValue(value, nameof(SelectedForm)); }
        }

        /// <summary>
        /// Counts as read-only when no profile is loaded.
        /// </summary>
        public bool IsReadOnly => Profile?.IsReadOnly ?? true;

        public ProfileSettingsViewModel() : base() { }

        public override void LoadData(LoadEventMessage data)
        {
            // Dispatches on the runtime type of the parameters. Any other type, including null,
            // falls through to the ArgumentException.
            switch (data.Parameters)
            {
                case ProfileViewModel profile:
                    Profile = profile;
                    break;
                case ProfilingProfilesPageViewModel pageVM:
                    // SelectedProfile may be null, in which case the reset below is skipped.
                    Profile = pageVM.SelectedProfile;
                    break;
                default:
                    throw new ArgumentException("Parameter not supported", nameof(LoadEventMessage.Parameters));
            }
            // Resetting here means only edits made after loading count as changes.
            Profile?.ResetChangeTracker();
            Profile?.Punkte.ForEach((p) => p.ResetChangeTracker());
        }

        public override bool LoadDataRequested(LoadEventMessage data) => true;

        /// <summary>
        /// The &amp;&amp; short-circuits, so Profile.SaveDataRequested is not read when Profile is
        /// null, because IsReadOnly is then true.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data) => !IsReadOnly && Profile.SaveDataRequested;

        public override bool SaveData(SaveEventMessage data)
        {
            return Profile.Save(AfterSaveCallback);
        }

        private void AfterSaveCallback(ProfilingVorlagen obj)
        {
            // Builds a new view model from the saved entity instead of keeping the edited
            // instance.
            Profile = new ProfileViewModel(obj);
        }
    }
}
