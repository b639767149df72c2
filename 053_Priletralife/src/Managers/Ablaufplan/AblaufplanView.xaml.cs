/*
 * Code-behind that creates its own AblaufplanViewModel and sets it as DataContext before
 * InitializeComponent, so XAML bindings resolve against it as the layout loads.
 */
using DevExpress.Xpf.Grid;
using Raldero.Components.CommandParameter;
using System.Windows.Controls;

namespace Priletra.life.Managers.Ablaufplan;

public partial class AblaufplanView : UserControl
{
    private readonly AblaufplanViewModel ViewModel;


    public AblaufplanView ()
    {
        ViewModel=new ();
        DataContext=ViewModel;

        InitializeComponent ();
    }
}
