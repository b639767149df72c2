/*
 * Code-behind for the medication edit control. It only loads its XAML and sets no DataContext
 * itself.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Personen.Medikation.Views
{
    /// <summary>
    /// Interaktionslogik für MedikationEditView.xaml
    /// </summary>
    public partial class MedikationEditView : UserControl
    {
        public MedikationEditView()
        {
            InitializeComponent();
        }
    }
}
