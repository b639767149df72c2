/*
 * Code-behind for a user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace Raldero.ai.Desktop.Views.FineTuning;

public partial class MessagesEditView : UserControl
{
    public MessagesEditView()
    {
        InitializeComponent();
    }
}
