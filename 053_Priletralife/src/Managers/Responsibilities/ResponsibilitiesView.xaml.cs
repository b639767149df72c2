/*
 * Code-behind that creates its own ResponsibilitiesViewModel and sets it as the DataContext before
 * the XAML is initialized.
 */
namespace Priletra.life.Managers.Responsibilities;

/// <summary>
///     Interaktionslogik für ResponsibilitiesView.xaml
/// </summary>
public partial class ResponsibilitiesView
{
    private readonly ResponsibilitiesViewModel ViewModel;

    public ResponsibilitiesView()
    {
        ViewModel = new ResponsibilitiesViewModel();

        DataContext = ViewModel;
        InitializeComponent();
    }
}
