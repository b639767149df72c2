/*
 * Code-behind for the archive page view. It only loads its XAML-defined components.
 */
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Priletra.clip.Views;

/// <summary>
///     Interaction logic for ArchivePageView.xaml
/// </summary>
public partial class ArchivePageView : UserControl
{
    public ArchivePageView()
    {
        InitializeComponent();
    }
}
