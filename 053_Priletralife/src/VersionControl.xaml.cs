/*
 * Passes the control's DataContext to a view model held in its resources. On each change the
 * context is cast to VersionType, so another type throws, and null clears the version.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life;

public partial class VersionControl : UserControl
{
    private readonly VersionControlViewmodel View;

    public VersionControl()
    {
        InitializeComponent();
        View = (VersionControlViewmodel)FindResource("View");
    }

    private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (DataContext != null)
            View.Version = (data.ValueTypeClasses.VersionType)DataContext;
        else
            View.Version = null;
    }
}
