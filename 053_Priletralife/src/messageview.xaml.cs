/*
 * Code-behind for a Grid-based message view whose constructor only loads its XAML through
 * InitializeComponent.
 */
using Raldero.Components.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für MessageView.xaml
    /// </summary>
    public partial class MessageView : Grid
    {
        public MessageView()
        {
            InitializeComponent();
        }
    }
}
