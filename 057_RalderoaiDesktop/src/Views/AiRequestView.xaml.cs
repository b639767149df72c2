using System.Windows;
using System.Windows.Controls;

namespace Raldero.ai.Desktop.Views
{
    /// <summary>
    /// View für eine AI-Anfrage.
    /// </summary>
    public partial class AiRequestView : UserControl
    {
        /// <summary>
        /// Erstellt eine neue AiRequestView-Instanz.
        /// </summary>
        public AiRequestView()
        {
            // This view only loads its XAML and sets no data context of its own.
            InitializeComponent();
        }
    }
}
