/*
 * Handles the hotkey editor's combo box so it accepts the key pressed directly. A key whose
 * numeric Key value is defined in HotkeyEnumeration becomes the combo box's EditValue and is
 * marked handled; any other key continues with normal combo box handling.
 */
using Raldero.Components.Editors;
using Priletra.text.common;
using System;
using System.Windows.Controls;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace Priletra.text.Views
{
    /// <summary>
    /// Interaktionslogik für HotkeyEditView.xaml
    /// </summary>
    public partial class HotkeyEditView : UserControl
    {
        public HotkeyEditView()
        {
            InitializeComponent();
        }

        private void ComboBoxEdit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            HotkeyEnumeration key = (HotkeyEnumeration)e.Key;
            if (!Enum.IsDefined(typeof(HotkeyEnumeration), key)) return;
            ComboBoxEdit ComboBoxEdit = (ComboBoxEdit)sender;
            ComboBoxEdit.EditValue = key;
            e.Handled = true;
        }
    }
}
