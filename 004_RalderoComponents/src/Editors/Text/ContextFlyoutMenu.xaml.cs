/*
 * Code-behind for a user control whose layout lives in XAML; the constructor only loads that
 * markup.
 */
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraSpellChecker;
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Editors.Text
{
    /// <summary>
    /// Interaktionslogik für ContextFlyoutMenu.xaml
    /// </summary>
    public partial class ContextFlyoutMenu : UserControl
    {
        public ContextFlyoutMenu()
        {
            // Must run first, because the named elements from the XAML are not available before
            // it.
            InitializeComponent();
        }
    }
}
