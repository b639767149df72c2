/*
 * Observable list of rows that describes its columns to bound lists through ITypedList, taking the
 * property descriptors from its first row.
 */
using Priletra.life.Configurator.Editors;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Priletra.life.Configurator.Data
{
    public class DataRowCollection : ObservableCollection<DataRow>, ITypedList
    {
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            // Without a row there is nothing to take the descriptors from, so null is returned.
            if (!this.Any()) return null;
            return this.First().GetProperties();
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return null;
        }
    }
}
