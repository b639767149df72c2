/*
 * WPF user control code-behind whose constructor only calls InitializeComponent to build the
 * layout declared in its XAML.
 */
using Priletra.life.Content.Doku.Bausteine.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Bausteine.Views;

public partial class AbschnittEditView : UserControl
{
    public AbschnittEditView()
    {
        InitializeComponent();
    }
}
