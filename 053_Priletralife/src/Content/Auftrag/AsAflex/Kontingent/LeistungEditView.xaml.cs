/*
 * Code-behind whose only logic is a spin handler that moves a date editor's time in five-minute
 * steps.
 */
using DevExpress.Xpf.Editors;
using Raldero.Components.Editors;
using System;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

/// <summary>
/// Interaction logic for LeistungEditView.xaml
/// </summary>
public partial class LeistungEditView : UserControl
{
    public LeistungEditView()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Spinning up always adds five minutes and may pass midnight. Spinning down subtracts only
    /// while the time of day exceeds five minutes, so 00:10 becomes 00:05 while 00:05 stays.
    /// Handled stops the editor's own spin.
    /// </summary>
    private void DateEdit_Spin(object sender, SpinEventArgs e)
    {
        Raldero.Components.Editors.DateEdit editor = (Raldero.Components.Editors.DateEdit)sender;
        TimeSpan step = TimeSpan.FromMinutes(5);

        if (e.IsSpinUp)
        {
            editor.DateTime += step;
        }
        else if (editor.DateTime.TimeOfDay > step)
        {
            editor.DateTime -= step;
        }

        e.Handled = true;
    }
}
