using System;
using System.ComponentModel;
using Priletra.Navigator;

namespace Priletra.life.Managers.Permissions {
    public partial class RightsGuard : IPageRightsManager, INotifyPropertyChanged {
        /// <summary>
        /// Handler signature for the event raised when the substitution user list changes; sender
        /// is the guard.
        /// </summary>
    }
}
