/*
 * Code-behind for the section edit view; it only builds the XAML-defined content.
 */
using System.Windows.Controls;

namespace Priletra.life;

public partial class LehrplanInhaltEditView : UserControl
{
    public LehrplanInhaltEditView()
    {
        InitializeComponent();
    }
}
