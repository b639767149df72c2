/*
 * User control for editing that only loads its markup; no data context is set here.
 */
using DevExpress.Xpf.RichEdit.UI;

using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.IxraLix.Views.Editing;

/// <summary>
/// Interaction logic for AwSchlüsselClientEditView.xaml
/// </summary>
public partial class AwSchlüsselClientEditView : UserControl
{
    public AwSchlüsselClientEditView()
    {
        InitializeComponent();
    }
}
