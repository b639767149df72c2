/*
 * Code-behind for a WPF user control; the constructor only builds the layout declared in its XAML.
 */
using DevExpress.Xpf.Grid;
using Ql.Core.Calendar;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life;

public partial class KursbucheintragAwEditView : UserControl
{
    public KursbucheintragAwEditView() => InitializeComponent();
}
