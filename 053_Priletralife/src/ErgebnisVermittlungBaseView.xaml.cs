/*
 * Rebuilds the content control whenever an editor value changes, by clearing its Content and then
 * setting it back to the DataContext.
 */
using Raldero.Components.Editors;
using Priletra.life.data.EntityClasses;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life;

/// <summary>
/// Interaktionslogik für ErgebnisVermittlungBaseView.xaml
/// </summary>
public partial class ErgebnisVermittlungBaseView : UserControl
{
    public ErgebnisVermittlungBaseView()
    {
        InitializeComponent();
    }

    private void EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
    {
        // Setting null first makes the next assignment a real change, because assigning the same
        // object again would not be seen as one.
        PART_VermittlungContentControl.Content = null;
        PART_VermittlungContentControl.Content = DataContext;
    }
}
