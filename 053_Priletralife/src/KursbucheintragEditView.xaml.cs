using DevExpress.Xpf.Grid;
using Priletra.connect.core;
using Ql.Core.Calendar;
using Ql.Core.Grid;
using Ql.Data.Model.Bausteine;
using Ql.Data.Persistence;
using Ql.Extensions.Schuljahr;
using Priletra.emaw.Core.Services.Wrapper;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life;

public partial class KursbucheintragEditView : UserControl
{
    /// <summary>
    /// InitializeComponent creates the controls declared in the XAML; code touching named elements
    /// or their bindings must run only after this call returns.
    /// </summary>
    public KursbucheintragEditView() => InitializeComponent();
}
