/*
 * Code-behind for the planning-step editor; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Ziele;

public partial class PlanungsschrittEditView : UserControl
{
    public PlanungsschrittEditView()
    {
        InitializeComponent();
    }
}
