/*
 * A user control that builds its markup in InitializeComponent, holds a settable
 * DefaultCustomizationControl reference and has an empty Loaded handler.
 */
using DevExpress.Xpf.Ribbon;
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Ribbon {
    public partial class SeltaniaRibbonCustomizationWindow: UserControl {
        public SeltaniaRibbonCustomizationWindow() {
            InitializeComponent();
        }
        public UserControl DefaultCustomizationControl { get; set; }
        void UserControl_Loaded(object sender, RoutedEventArgs e) {
        }
    }
}
