/*
 * Shows the deletion protocols: a new view model becomes the DataContext before
 * InitializeComponent, and its load starts with no load message once the controls exist.
 */
using Raldero.Components.BaseClasses;
using Raldero.Infrastructure.Messages;
using System.Windows.Controls;

namespace Priletra.life.Managers.Data
{
  public partial class DeletionProtocolsView : UserControl
  {
    public DeletionProtocolsView()
    {
      DataContext = new DeletionProtocolsViewModel();

      InitializeComponent();

      (DataContext as DeletionProtocolsViewModel).LoadData( null );
    }
  }
}
