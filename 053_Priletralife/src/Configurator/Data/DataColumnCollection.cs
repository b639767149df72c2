/*
 * Observable list of table columns that can be looked up by column name or by the tool bound to a
 * column.
 */
using Priletra.life.Configurator.Tools;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Raldero.Infrastructure;

namespace Priletra.life.Configurator.Data
{
    public class DataColumnCollection : ObservableCollection<DataColumn>
    {
        public DataColumn this[string ColumnName] => this.Single(x => x.ColumnName == ColumnName);
        /// <summary>
        /// Single throws when no column, or more than one column, has the tool.
        /// </summary>
        public DataColumn this[ToolBase Tool] => this.Single(x => x.Tool == Tool);
        /// <summary>
        /// The interface is cast with as, so an implementation that is not a ToolBase looks up the
        /// column whose Tool is null.
        /// </summary>
        public DataColumn this[ISupportsCustomPageReference Tool] => this[Tool as ToolBase];

        public void Add(string ColumnName, Type DataType)
        {
            base.Add(new DataColumn(ColumnName, DataType));
        }

        public int IndexOf(string columnName)
        {
            // SingleOrDefault yields null when nothing matches, so the base IndexOf then searches
            // for a null entry.
            return base.IndexOf(this.SingleOrDefault(x => x.ColumnName == columnName));
        }

        public int IndexOf(ToolBase Tool)
        {
            return base.IndexOf(this.SingleOrDefault(x => x.Tool == Tool));
        }
    }
}
