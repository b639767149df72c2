/*
 * Code-behind for a DocumentView whose constructor only loads the view's XAML.
 */
using Raldero.Infrastructure.BaseClasses;

namespace Raldero.Infrastructure.Views
{
    public partial class SettingsView:DocumentView
    {
        public SettingsView()
        {
            InitializeComponent();
        }
    }
}
