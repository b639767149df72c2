/*
 * Code-behind for MassnahmePageView; its constructor only builds the layout defined in the XAML.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using BelveNor.Controls;
using BelveNor.EmawSim.ViewModels;

namespace BelveNor.EmawSim.Views;

/// <summary>
///     MassnahmePageView.xaml 的交互逻辑
/// </summary>
public partial class MassnahmePageView
{
    public MassnahmePageView()
    {
        InitializeComponent();
    }
}
