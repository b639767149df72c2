/*
 * Code-behind for the Massnahmen panel control; the constructor only calls InitializeComponent,
 * and layout and behaviour live in the XAML.
 */
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using BelveNor.EmawSim.ViewModels;
using BelveNor.EmawSim.Wizards;

namespace BelveNor.EmawSim.Views;

public partial class MassnahmenPanelView : UserControl
{
    public MassnahmenPanelView()
    {
        InitializeComponent();
    }
}
