/*
 * Builds the list of column names for a bulk operation from whatever source it holds. With no data
 * source it reflects over the entity CLR type. With a data source, the kind of
 * Context.SchemaProvider decides the way: DataTable columns, the first row's table, reader field
 * names, ExpandoObject keys, or reflection over a generic type argument or the first item's
 * runtime type. If a data source is set but SchemaProvider is null, no branch runs and the list
 * comes back empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using Z.BulkOperations.Internal;

namespace Z.BulkOperations
{
    /// <summary>A bulk operation.</summary>
    public partial class BulkOperation : IDisposable
    {
        /// <summary>
        /// Returns names in discovery order: properties before fields for reflected types.
        /// Duplicates are not removed, and no branch checks names against any database schema.
        /// </summary>
        private List<String> GetColumnNames()
        {
            var listProperties = new List<string>();

            // With no data source value, the entity CLR type is the only source of member names.
            if (this.DataSourceValue == null)
            {
                foreach (var item in EntityClrType.GetProperties())
                {
                    // Indexers have index parameters and no single column value, so only
                    // parameterless properties become columns.
                    if (item.GetIndexParameters().Length == 0)
                    {
                        listProperties.Add(item.Name);
                    }
                }
                // Public fields are added after all properties, so a type with properties A, B and
                // field C yields A, B, C.
                foreach (var item in EntityClrType.GetFields())
                {
                    listProperties.Add(item.Name);
                }
            }
            else if (this.Context.SchemaProvider != null)
            {
                if (this.Context.SchemaProvider is DataTableCursor dataTableCursor)
                {
                    // Column names are taken in column ordinal order from the cursor's table.
                    System.Data.DataTable table = dataTableCursor.Table;
                    for (var i = 0; i < table.Columns.Count; i++)
                    {
                        listProperties.Add(table.Columns[i].ColumnName);
                    }
                }
                else if (this.Context.SchemaProvider is RowListCursor rowListCursor)
                {
                    // The column set is read from the first row's owning DataTable; an empty row
                    // list adds no names.
                    var row = rowListCursor.Rows.FirstOrDefault();
                    if ((row != null))
                    {
                        DataTable table = row.Table;

                        for (var i = 0; i < table.Columns.Count; i++)
                        {
                            listProperties.Add(table.Columns[i].ColumnName);
                        }
                    }
                }
                else if (this.Context.SchemaProvider is ReaderCursor readerCursor)
                {
                    // Reader field names are taken by ordinal from 0 to FieldCount - 1.
                    System.Data.IDataReader reader = readerCursor.Reader;
                    for (var i = 0; i < reader.FieldCount; i++)
                    {
                        listProperties.Add(reader.GetName(i));
                    }
                }
                else if (this.DataSourceValue is IList<System.Dynamic.ExpandoObject>)
                {
                    // Only the first ExpandoObject's keys are used, so later items with extra
                    // members add no columns; an empty list adds none.
                    var item = ((IList<System.Dynamic.ExpandoObject>)this.Context.SchemaProvider.mzo).FirstOrDefault();
                    if ((item != null))
                    {
                        var dictionary = (IDictionary<string, object>)item;
                        listProperties.AddRange(dictionary.Keys);
                    }
                }
                else if (this.DataSourceValue is IEnumerable<System.Dynamic.ExpandoObject>)
                {
                    // Same as the list case, but the first element is reached through
                    // IEnumerable<object> and cast to ExpandoObject.
                    var item = (System.Dynamic.ExpandoObject)((IEnumerable<object>)this.Context.SchemaProvider.mzo).FirstOrDefault();
                    if ((item != null))
                    {
                        var dictionary = (IDictionary<string, object>)item;
                        listProperties.AddRange(dictionary.Keys);
                    }
                }
                else if (CoreExtensions.IsGenericTypeCore(this.DataSourceValue.GetType()))
                {
                    // For a generic source type such as a list of some entity type, the first
                    // generic argument is taken as the element type.
                    Type type = this.DataSourceValue.GetType().GetGenericArguments()[0];
                    // For a type whose name starts with "<SelectManyIterator>" and which has two
                    // or more generic arguments, the second argument is used instead of the first.
                    if (this.DataSourceValue.GetType().Name.StartsWith("<SelectManyIterator>") && this.DataSourceValue.GetType().GetGenericArguments().Length > 1)
                    {
                        type = this.DataSourceValue.GetType().GetGenericArguments()[1];
                    }
                    // Reflection over the element type is skipped for object, ExpandoObject, names
                    // starting "<>", types in the System namespace, and sources whose string
                    // contains "__AnonymousType". Those cases fall through to inspecting the first
                    // element.
                    if (type != typeof(object) && type != typeof(System.Dynamic.ExpandoObject)
                                               && !CoreExtensions.StartsWith_InvariantCulture_Core(type.Name, "<>")
                                               && !CoreExtensions.StartsWith_InvariantCulture_Core(type.FullName, "System.")
                                               && !this.DataSourceValue.ToString().Contains("__AnonymousType"))
                    {
                        foreach (var item in type.GetProperties())
                        {
                            if (item.GetIndexParameters().Length == 0)
                            {
                                listProperties.Add(item.Name);
                            }
                        }
                        foreach (var item in type.GetFields())
                        {
                            listProperties.Add(item.Name);
                        }
                    }
                    else if (this.DataSourceValue is IEnumerable<object>)
                    {
                        // The column set comes from the first element alone; an empty or
                        // null-first sequence adds nothing.
                        var item = ((IEnumerable<object>)this.Context.SchemaProvider.mzo).FirstOrDefault();
                        if ((item != null))
                        {
                            if ((item is System.Dynamic.ExpandoObject))
                            {
                                var dictionary = (IDictionary<string, object>)item;
                                listProperties.AddRange(dictionary.Keys);
                            }
                            else
                            {
                                // The first element's runtime type is reflected, so members of a
                                // derived type appear even when the sequence is typed more
                                // broadly.
                                dynamic entity = item.GetType();
                                System.Reflection.PropertyInfo[] properties = entity.GetProperties();
                                System.Reflection.FieldInfo[] fields = entity.GetFields();
                                for (var index = 0; index < properties.Length; index++)
                                {
                                    var property = properties[index];
                                    if (property.GetIndexParameters().Length == 0) listProperties.Add(property.Name);
                                }
                                foreach (var field in fields) listProperties.Add(field.Name);
                            }
                        }
                    }
                }
                else
                {
                    // A non-generic source is handled the same way as the generic fallback, but
                    // only when it is an IEnumerable<object>; any other source yields no names.
                    if (this.DataSourceValue is IEnumerable<object>)
                    {
                        var item = ((IEnumerable<object>)this.Context.SchemaProvider.mzo).FirstOrDefault();
                        if ((item != null))
                        {
                            if ((item is System.Dynamic.ExpandoObject))
                            {
                                var dictionary = (IDictionary<string, object>)item;
                                listProperties.AddRange(dictionary.Keys);
                            }
                            else
                            {
                                dynamic entity = item.GetType();
                                System.Reflection.PropertyInfo[] properties = entity.GetProperties();
                                System.Reflection.FieldInfo[] fields = entity.GetFields();
                                for (var index = 0; index < properties.Length; index++)
                                {
                                    var property = properties[index];
                                    if (property.GetIndexParameters().Length == 0) listProperties.Add(property.Name);
                                }
                                foreach (var field in fields) listProperties.Add(field.Name);
                            }
                        }
                    }
                }
            }

            // May be empty, for example when SchemaProvider is null or the source has no first
            // item.
            return listProperties;
        }
    }
}
