/*
 * Code-behind that gives the library page its own new FilesFromLibraryViewModel before loading the
 * XAML, so bindings find it immediately.
 */
using Priletra.life.Content.Finanzen.Faktura.Belegimport.ViewModels;
using Priletra.life.ViewModels.Design.Finanzen;
using Raldero.Components.Dialogs;
namespace Priletra.life.Content.Finanzen.Faktura.Belegimport.Views;

public partial class FilesFromLibraryView : System.Windows.Controls.UserControl
{
    public FilesFromLibraryView()
    {
        DataContext = new FilesFromLibraryViewModel();
        InitializeComponent();
    }
}
