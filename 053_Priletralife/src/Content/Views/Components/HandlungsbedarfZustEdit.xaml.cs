using Raldero.Components.Editors;

namespace Priletra.life.Content.Views.Components;

/// <summary>
/// Interaktionslogik für HandlungsbedarfZustEdit.xaml
/// </summary>
public partial class HandlungsbedarfZustEdit : ComboBoxEdit
{
    //Konstrukt
    public HandlungsbedarfZustEdit()
    {
        // All items and behaviour come from the XAML and the ComboBoxEdit base.
        InitializeComponent();
    }
}
