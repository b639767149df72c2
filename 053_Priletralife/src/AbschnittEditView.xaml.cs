/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Priletra.life
{
  public partial class AbschnittEditView : UserControl
  {
    #region Konstruktor
    public AbschnittEditView() => InitializeComponent();
    #endregion
  }
}
