/*
 * Code-behind of a user control without logic of its own; the constructor only calls
 * InitializeComponent, which builds the control from its XAML markup.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Layout.Core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Microsoft.Win32;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for ZustaendigkeitenTypBig.xaml
    /// </summary>
    public partial class ZustaendigkeitenTypBig : UserControl
    {
        public ZustaendigkeitenTypBig()
        {
            InitializeComponent();
        }
    }
}
