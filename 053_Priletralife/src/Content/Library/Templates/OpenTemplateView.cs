/*
 * Code-behind that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Library.Templates;
public partial class OpenTemplateView : UserControl
{
    public OpenTemplateView() => InitializeComponent();
}
