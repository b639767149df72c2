namespace Priletra.life;

/// <summary>
/// Interaction logic for ArbeitszeitEditWindowControl.xaml
/// </summary>
public partial class ArbeitszeitEditWindowControl : seltania.controlsWPF.EditDialogWindow
{
    public ArbeitszeitEditWindowControl()
    {
        // This builds the dialog from its XAML before any member is used.
        this.InitializeComponent();
    }
}
