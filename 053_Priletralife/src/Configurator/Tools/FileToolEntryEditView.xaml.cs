/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Priletra.life.Configurator.Tools;

public partial class FileToolEntryEditView : UserControl
{
    public FileToolEntryEditView()
    {
        this.InitializeComponent();
    }
}
