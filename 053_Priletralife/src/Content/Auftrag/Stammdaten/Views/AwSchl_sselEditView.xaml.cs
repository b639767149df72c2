using Priletra.life.Content.Auftrag.Stammdaten.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.Resources.Resources;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Stammdaten.Views;

public partial class AwSchlüsselEditView : UserControl
{
    /// <summary>
    /// Has no own view model; the DataContext comes from the hosting control.
    /// </summary>
    public AwSchlüsselEditView()
    {
        InitializeComponent();
    }
}
