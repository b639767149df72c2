/*
 * Code-behind for the exception details user control; it only loads its XAML layout.
 */
using System.Runtime.CompilerServices;

using System.Windows.Controls;
using System.Windows;

namespace Raldero.Components.Dialogs.Messagebox
{
    /// <summary>
    /// Interaction-Logik für ExceptionDetailsView.xaml
    /// </summary>
    public partial class ExceptionDetailsView : UserControl
    {
        public ExceptionDetailsView()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
