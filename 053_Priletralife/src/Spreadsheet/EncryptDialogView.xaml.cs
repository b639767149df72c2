/*
 * Code-behind for the encryption dialog view; its constructor just loads the XAML-defined content.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace Priletra.life.Spreadsheet;

public partial class EncryptDialogView : UserControl
{
    public EncryptDialogView()
    {
        InitializeComponent();
    }
}
