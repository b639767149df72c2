/*
 * Loads its XAML and exposes the DataContext it was given as KontingentEntriesViewModelBase.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public partial class KontingentEntriesView : UserControl
{
    #region currently selected viewmodel
    /// <summary>
    /// Returns null when there is no DataContext and throws InvalidCastException for any other
    /// type.
    /// </summary>
    public KontingentEntriesViewModelBase ViewModel => (KontingentEntriesViewModelBase)DataContext;
    #endregion

    public KontingentEntriesView()
    {
        InitializeComponent();
    }
}
