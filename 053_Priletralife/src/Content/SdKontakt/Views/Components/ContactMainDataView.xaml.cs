/*
 * Code-behind that only builds the ContactMainDataView content defined in markup.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.SdKontakt.Views.Components
{
    /// <summary>
    /// Interaktionslogik für ContactMainDataView.xaml
    /// </summary>
    public partial class ContactMainDataView : UserControl
    {
        public ContactMainDataView()
        {
            InitializeComponent();
        }
    }
}
