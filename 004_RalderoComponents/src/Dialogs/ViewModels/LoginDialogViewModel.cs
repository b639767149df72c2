/*
 * Holds the state of a login dialog: a list of clients with the chosen one, plus username and
 * password. Three flags decide whether the client selector, the username field and the password
 * field are offered. Each flag has a Visibility counterpart derived through ToVisibility for
 * binding.
 */
using Raldero.Infrastructure.Extensions;
using System.Collections.Generic;

using DevExpress.Mvvm;
using Raldero.Components.Dialogs.Controls;
using Raldero.Components.Dialogs.Views;

using Raldero.Components.BaseClasses;
using Raldero.Components.Converters;
using Raldero.Components.Extensions;

namespace Raldero.Components.Dialogs.ViewModels
{
    public class LoginDialogViewModel : DialogViewModelBase
    {
        public LoginDialogViewModel() : base()
        {

        }

        #region Mandanten

        /// <summary>
        /// Only code in this assembly can replace the list. After a new list is stored, the
        /// callback raises a change for SelectedClient, so bindings re-read the selection against
        /// the new list.
        /// </summary>
        public IEnumerable<LoginDataModel> Clients { get => GetProperty(() => Clients); internal set => SetValue(value, () => RaisePropertiesChanged(nameof(SelectedClient))); }
        public LoginDataModel SelectedClient { get => GetProperty(() => SelectedClient); set => SetProperty(() => SelectedClient, value); }

        #endregion

        #region Visibilities

        public bool SupportsClientSelection { get => GetProperty(() => SupportsClientSelection); set => SetProperty(() => SupportsClientSelection, value); }

        public bool SupportsUsernameField { get => GetProperty(() => SupportsUsernameField); set => SetProperty(() => SupportsUsernameField, value); }

        public bool SupportsPasswordField { get => GetProperty(() => SupportsPasswordField); set => SetProperty(() => SupportsPasswordField, value); }

        /// <summary>
        /// Computed from the flag on each read; these Visibility properties raise no change
        /// notification of their own.
        /// </summary>
        public System.Windows.Visibility SupportsClientSelectionVisibility => SupportsClientSelection.ToVisibility();

        public System.Windows.Visibility SupportsUsernameFieldVisibility => SupportsUsernameField.ToVisibility();

        public System.Windows.Visibility SupportsPasswordFieldVisibility => SupportsPasswordField.ToVisibility();

        #endregion

        #region Properties


        public string Username { get => GetProperty(() => Username); set => SetProperty(() => Username, value); }
        public string Password { get => GetProperty(() => Password); set => SetProperty(() => Password, value); }


        #endregion

        #region Commands


        #endregion
    }
}
