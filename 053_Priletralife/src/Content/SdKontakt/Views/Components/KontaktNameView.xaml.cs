/*
 * Code-behind that only builds the KontaktNameView content defined in markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.SdKontakt.Views.Components
{
    /// <summary>
    /// Interaktionslogik für KontaktNameView.xaml
    /// </summary>
    public partial class KontaktNameView : UserControl
    {
        public KontaktNameView()
        {
            InitializeComponent();
        }
    }
}
