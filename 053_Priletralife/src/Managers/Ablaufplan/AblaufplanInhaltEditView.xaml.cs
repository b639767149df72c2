/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Priletra.life.Managers.Ablaufplan;

public partial class AblaufplanInhaltEditView : UserControl
{
    public AblaufplanInhaltEditView ()
    {
        InitializeComponent ();
    }
}
