/*
 * Code-behind for the print sub id picker: the constructor only loads the XAML, and
 * SelectableSubIds holds a list of sub ids set once at initialization.
 */
using Raldero.Components.ActionMenu;
using Raldero.Components.BaseClasses;
using Raldero.life.Administration.Components;
using Raldero.life.Administration.Roles;
using Raldero.life.Infrastructure.Components.BackgroundTasks;
using Raldero.life.Migration.SchemaRedesign.Migrators;
using Priletra.life.Managers.Data.Exceptions;
using Priletra.life.Types.Daten;
using System.Collections.Generic;
using System.Windows;

namespace Priletra.life.Managers.Data.Views
{
  public partial class PrintContextSelectorView
  {
    public PrintContextSelectorView()
    {
      InitializeComponent();
    }

    public List<PrintSubIds> SelectableSubIds { get; init; }
  }
}
