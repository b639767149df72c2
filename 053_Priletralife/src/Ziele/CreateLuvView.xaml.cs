/*
 * Code-behind for a WPF user control; its constructor only loads the layout defined in the
 * matching XAML via InitializeComponent.
 */
using Priletra.life.Pages;
using System.Windows.Controls;

namespace Priletra.life.Ziele
{
    /// <summary>
    /// Interaction logic for CreateLuvView.xaml
    /// </summary>
    public partial class CreateLuvView : UserControl
    {
        #region Initialization

        public CreateLuvView()
        {
            InitializeComponent();
        }


        #endregion

    }
}
