/*
 * Code-behind for the FormulareTableView user control. It only loads its XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Priletra.life.Formulare
{
    /// <summary>
    /// Example For ListPage.
    /// </summary>
    public partial class FormulareTableView : UserControl
    {
        public FormulareTableView()
        {
            this.InitializeComponent();
        }
    }
}
