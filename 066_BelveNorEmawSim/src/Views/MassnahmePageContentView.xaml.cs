/*
 * Code-behind for the Massnahme page content control; the constructor only loads the XAML layout.
 */
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

namespace BelveNor.EmawSim.Views;

public partial class MassnahmePageContentView : UserControl
{
    public MassnahmePageContentView()
    {
        InitializeComponent();
    }
}
