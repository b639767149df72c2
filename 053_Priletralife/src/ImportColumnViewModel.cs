/*
 * View-model for one import-table column, with its name and parent table; change tracking is off.
 */
namespace Priletra.life;

public class ImportColumnViewModel : Raldero.Components.UI.ViewModelBase
{
   public ImportTableViewModel ParentTable { get; set; }
   public string ColumnName { get; set; }
   protected override bool ChangeTrackingEnabled => false;
}
