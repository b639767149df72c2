/*
 * Code-behind for a settings dialog window derived from EditDialogWindow, whose constructor does
 * nothing beyond loading its XAML-defined layout.
 */
using Priletra.life.Resources;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using seltania.controlsWPF;
using seltania.controlsWPF.MVVM;
using System.Windows.Resources;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for CleverReachSettingsEditDialogWindow.xaml
    /// </summary>
    public partial class CleverReachSettingsEditDialogWindow : EditDialogWindow
    {
        public CleverReachSettingsEditDialogWindow()
        {
            // Creates the controls and bindings declared in XAML; they exist only after this call
            // returns.
            InitializeComponent();
        }
    }
}
