/*
 * Code-behind for a dialog window derived from EditDialogWindow; its constructor only loads the
 * layout defined in XAML.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using seltania.controlsWPF.MVVM;
using Priletra.life.Resources;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Resources;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for CleverReachEditDialogWindow.xaml
    /// </summary>
    public partial class CleverReachEditDialogWindow : EditDialogWindow
    {
        public CleverReachEditDialogWindow()
        {
            // Builds the controls declared in the matching XAML; nothing else in this class
            // touches them.
            InitializeComponent();
        }
    }
}
