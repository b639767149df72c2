using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für DeuFövKursConfigView.xaml
    /// </summary>
    public partial class DeuFövKursConfigView : UserControl
    {
        /// <summary>
        /// Erzeugt ein neues <see cref="DeuFövKursConfigView"/>-Objekt.
        /// </summary>
        public DeuFövKursConfigView()
        {
            // Layout comes entirely from the XAML.
            this.InitializeComponent();
        }        
    }
}
