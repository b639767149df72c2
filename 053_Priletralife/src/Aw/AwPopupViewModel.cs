/*
 * A view model that switches a popup between two element lists. Setting Modus raises change
 * notices for both Modus and Menu, so bindings re-read Menu. Menu returns RightMenu only in
 * RightMenu mode, so both LeftMenu and MiddleMenu show the left list.
 */
using System.Collections.Generic;
using System.Windows;
using Raldero.Components.UI;

namespace Priletra.life.Aw
{
    public class AwPopupViewModel : ViewModelBase
    {
        public enum PopupMode { LeftMenu, MiddleMenu, RightMenu }

        private readonly IEnumerable<FrameworkElement> LeftMenu;
        private readonly IEnumerable<FrameworkElement> RightMenu;

        private PopupMode _Modus;

        public PopupMode? Modus
        {
            get => _Modus;
            set
            {
                // A null assignment is ignored and no notice is raised. Since _Modus is not
                // nullable, the getter never returns null.
                if (value != null)
                {
                    _Modus = (PopupMode)value;
                    Changed("Modus");
                    Changed("Menu");
                }
            }
        }

        public IEnumerable<FrameworkElement> Menu => Modus switch
        {
            PopupMode.RightMenu => RightMenu,
            _ => LeftMenu,
        };

        #region Construction

        public AwPopupViewModel(IEnumerable<FrameworkElement> LeftMenu, IEnumerable<FrameworkElement> RightMenu, PopupMode StartMode)
        {
            this.LeftMenu = LeftMenu;
            this.RightMenu = RightMenu;
            // This goes through the setter, so the start mode also raises its change notices.
            Modus = StartMode;
        }

        protected override bool ChangeTrackingEnabled => false;

        #endregion
    }
}
