/*
 * Code-behind for a WPF user control; InitializeComponent loads its XAML, which holds all visuals
 * and bindings.
 */
using DevExpress.Xpf.Grid;
using Priletra.connect.core;
using Ql.Core.Calendar;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life;

public partial class KursbucheintragEditView : UserControl
{
    public KursbucheintragEditView() => InitializeComponent();
}
