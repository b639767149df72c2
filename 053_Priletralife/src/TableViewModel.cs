/*
 * Wraps a DataTable for binding. The constructor copies its rows and columns once into observable
 * collections and keeps the table and its name. Rows or columns added to or removed from the table
 * later do not show up in Rows or Columns.
 */
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using System.Collections.ObjectModel;
using System.Data;
using Priletra.life.Extensions;

namespace Priletra.life
{
    public class TableViewModel : ViewModelBase
    {
        public ObservableCollection<DataRow> Rows { get; private set; } = new ObservableCollection<DataRow>();
        public ObservableCollection<DataColumn> Columns { get; private set; } = new ObservableCollection<DataColumn>();
        public TableViewModel(DataTable TableItem)
        {
            foreach (DataRow row in TableItem.Rows) {
                Rows.Add(row);
            }
            foreach(DataColumn column in TableItem.Columns) {
                Columns.Add(column);
            }
            this.TableName = TableItem.TableName;
            this.Table = TableItem; 
        }
        public DataTable Table { get; set; }
        public string TableName { get; set; }
        /// <summary>
        /// The constructor does not set DbName; it stays null until a caller assigns it.
        /// </summary>
        public string DbName { get; set; }
        protected override bool ChangeTrackingEnabled { get { return false; } }
    }
}
