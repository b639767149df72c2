/*
 * Rebuilds a CustomPageModel in one of three ways: from the base64-encoded XML description stored
 * in a PageConfiguration row, by reloading that description into an existing page, or from an XML
 * file. Each path deserializes through the shared static XmlSerializer after InitSerializer, then
 * rewires tool parents and optionally switches to design mode. LoadData fills a DataTable built by
 * CreateTable from a raw SQL command. Each reader row is read by position: ID columns come first,
 * then every tool's SQL fields in SqlFieldList enumeration order. The command's select list must
 * therefore follow that same order.
 */
using DevExpress.Xpf.Core;
using JetBrains.Annotations;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Configurator.Data;
using Priletra.life.Configurator.Models;
using Priletra.life.Configurator.Tools;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Messaging;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Reflection;
using System.Windows.Input;
using System.Xml;
using System.Xml.Serialization;
using Raldero.Components.Primitives;
#pragma warning disable CA1416

namespace Priletra.life.Configurator
{
    public partial class CustomPageModel : ViewModelBase, 
        IContainerTool,
        ITreeViewable,
        ISupportTable
    {
        #region Deserialisierung

        /// <summary>
        /// Builds a new page from a database row. Categories listed in NoPageDesCategories, or an
        /// empty description, produce a model constructed directly from the row. Otherwise the
        /// description is base64-decoded and deserialized. Invalid base64 is rethrown as a
        /// FormatException naming the page. Any deserialization failure, including a null result,
        /// becomes a PageNotCompatibleException carrying the page title and ID.
        /// </summary>
        internal static CustomPageModel? Load([NotNull] PageConfiguration dbEntry, RibbonGroup Group, bool InDesignMode)
        {
            CustomPageModel? viewModel;
            if (!NoPageDesCategories.Contains((DataCategories)dbEntry.DataCategory) && !string.IsNullOrEmpty(dbEntry.PageDescription))
            {
                InitSerializer();
                try
                {
                    using (var stream = new MemoryStream(Convert.FromBase64String(dbEntry.PageDescription!)))
                    {
                        var events = new XmlDeserializationEvents
                        {
                            OnUnknownAttribute = OnUnknownAttribute,
                            OnUnknownElement = OnUnknownElement,
                            OnUnknownNode = OnUnknownNode,
                            OnUnreferencedObject = OnUnreferencedObject
                        };

                        try
                        {
                            viewModel = (CustomPageModel?)XmlSerializer!.Deserialize(XmlReader.Create(stream), events);
                            if (viewModel != null)
                            {
                                // The model stays marked as loading through the parent, DbEntry
                                // and design-mode setup below, and is reset to false only at the
                                // end.
                                viewModel.IsLoading = true;
                            }
                            else
                            {
                                // This is thrown inside the try so that the catch below turns a
                                // null result into the same PageNotCompatibleException as any
                                // other deserialization error.
                                throw new Exception("Could not deserialize page. Result is null.");
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new PageNotCompatibleException("Die Seite '" + dbEntry.PageTitle + "' konnte nicht geladen werden. Sie ist entweder nicht oder nicht mehr kompatibel mit dieser Programmversion.", ex)
                            {
                                PageTitle = dbEntry.PageTitle,
                                PageId = dbEntry.ID
                            };
                        }
                    }
                }
                catch (FormatException ex)
                {
                    throw new FormatException("Die Seite " + "\"" + dbEntry.PageTitle + "\"" + " konnte nicht geladen werden, weil die Seitenbeschreibung ungültig ist.", ex);
                }
            }
            else
            {
                viewModel = new(dbEntry, InDesignMode);
            }

            // Both branches meet here, so the deserialized model and the freshly constructed model
            // get the same wiring. Parent and DbEntry are assigned before ApplyDbEntryToModel
            // runs.
            FixToolParents(viewModel);
            viewModel.Parent = Group;
            viewModel.DbEntry = dbEntry;
            viewModel.ApplyDbEntryToModel();

            if (InDesignMode)
            {
                viewModel.ActivateDesignMode();
            }

            viewModel.IsLoading = false;
            viewModel.IsLayoutLoaded = true;
            return viewModel;

        }

        /// <summary>
        /// Reloads the stored layout into the existing Page instance and returns that same
        /// instance, not the deserialized one. The fresh data context is disposed on return. The
        /// database is queried only when Page has no DbEntry or its description is empty.
        /// </summary>
        internal static CustomPageModel Load([NotNull] CustomPageModel Page, bool InDesignMode)
        {
            using var context = ConnectionManager.NewDataContext(nameof(Load));

            InitSerializer();
            Page.IsLoading = true;
            CustomPageModel? viewModel = null;

            PageConfiguration? dbEntry = Page.DbEntry;
            // SingleOrDefault yields null when no row has this ID and throws if several do. A null
            // dbEntry skips deserialization further down.
            if (string.IsNullOrEmpty(dbEntry?.PageDescription))
            {
                var pageId = Page.TableID;
                dbEntry = context.PageConfiguration.SingleOrDefault(p => p.ID == pageId);
            }

            if (!NoPageDesCategories.Contains(Page.DataCategory))
            {
                if (!string.IsNullOrEmpty(dbEntry?.PageDescription))
                {
                    byte[]? serializedData = null;

                    // A description that is not valid base64 is ignored here. serializedData stays
                    // null, nothing is deserialized, and Page keeps its current properties.
                    try
                    {
                        serializedData = Convert.FromBase64String(dbEntry.PageDescription!);
                    }
                    catch
                    {
                    }
                    if (serializedData is not null)
                    {
                        using (var stream = new MemoryStream(serializedData))
                        {
                            var events = new XmlDeserializationEvents
                            {
                                OnUnknownAttribute = OnUnknownAttribute,
                                OnUnknownElement = OnUnknownElement,
                                OnUnknownNode = OnUnknownNode,
                                OnUnreferencedObject = OnUnreferencedObject
                            };

                            // Holding left Ctrl and left Alt during loading writes the raw XML to
                            // a per-title file in a temp subfolder. FileMode.Create overwrites any
                            // earlier dump.
                            if (Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.LeftAlt))
                            {
                                using (var file = new FileStream(Path.Combine(FileSystemHelper.EnsureDirectory(Path.GetTempPath(), "Priletra.life.PageConfigurator"), dbEntry.PageTitle.AsFilenameName() + ".xml"), FileMode.Create))
                                {
                                    stream.CopyTo(file);
                                    file.Close();
                                }
                                // CopyTo left the stream at its end, so it is rewound before the
                                // serializer reads it.
                                stream.Position = 0;
                            }

                            try
                            {
                                viewModel = (CustomPageModel?)XmlSerializer!.Deserialize(XmlReader.Create(stream), events);
                            }
                            catch (Exception ex)
                            {
                                throw new PageNotCompatibleException("Die Seite '" + dbEntry.PageTitle + "' konnte nicht geladen werden. Sie ist entweder nicht oder nicht mehr kompatibel mit dieser Programmversion.", ex)
                                {
                                    PageTitle = dbEntry.PageTitle,
                                    PageId = dbEntry.ID
                                };
                            }
                        }
                    }
                }

                // viewModel is still null when the category is excluded, the description is
                // missing, or the base64 was invalid. Page is then left untouched apart from the
                // steps after this block.
                if (viewModel != null)
                {
                    FixToolParents(Page);
                    // Public instance properties of the deserialized model are copied onto Page.
                    // FixToolParents runs on Page both before and after, so its tools are rewired
                    // again once the copied values are in place.
                    viewModel.CopyProperties(Page, BindingFlags.Instance | BindingFlags.Public);
                    FixToolParents(Page);
                }
            }

            // The entry is assigned even when the lookup returned null.
            Page.DbEntry = dbEntry;
            Page.FixHasChanges();
            Page.UnselectAllTools();
            Page.IsLoading = false;

            if (InDesignMode)
            {
                Page.ActivateDesignMode();
            }

            return Page;
        }

        /// <summary>
        /// Loads a page exported to an XML file. An empty filename returns null without touching
        /// the file system. FileShare.None blocks other handles to the file while it is being read.
        /// Unlike the database paths, this path sets neither DbEntry nor IsLoading. Pages saved in
        /// Local mode also get their transfer values loaded.
        /// </summary>
        internal static CustomPageModel? Load(string Filename, RibbonGroup Group, bool InDesignMode)
        {
            CustomPageModel? viewModel = null;
            InitSerializer();

            if (!string.IsNullOrEmpty(Filename))
            {
                using (var reader = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    var events = new XmlDeserializationEvents
                    {
                        OnUnknownAttribute = OnUnknownAttribute,
                        OnUnknownElement = OnUnknownElement,
                        OnUnknownNode = OnUnknownNode,
                        OnUnreferencedObject = OnUnreferencedObject
                    };

                    viewModel = (CustomPageModel?)XmlSerializer!.Deserialize(XmlReader.Create(reader), events);
                }
            }

            if (viewModel != null)
            {
                FixToolParents(viewModel);

                if (viewModel.SaveMode == CustomPageSaveModes.Local)
                    LoadTransferValues(viewModel);

                viewModel.Parent = Group;

                if (InDesignMode)
                {
                    viewModel.ActivateDesignMode();
                }
            }

            return viewModel;
        }

        internal static bool LoadData(
            QlDataContext context,
            CustomPageModel ViewModel,
            ref DataTable Table,
            string TableName,
            bool IsRootTable,
            Dictionary<ToolBase, string[]> SqlFieldList,
            int ForeignValue,
            int[] ForeignKeyList,
            string LoadDataCommand)
        {
            var conn = context.Database.GetDbConnection();
            var command = conn.CreateCommand();
            command.CommandText = LoadDataCommand;
            command.Parameters.Add(new SqlParameter("@ForeignValue", ForeignValue));
            command.Parameters.Add(new SqlParameter("@ForeignKeyList", string.Join(";", ForeignKeyList)));

            context.Database.OpenConnection();
            var table = CreateTable(ViewModel, TableName, IsRootTable, SqlFieldList, ForeignValue);

            using (var result = command.ExecuteReader())
            {
                // Resolved once before the row loop. Each SQL field name is matched to the tool
                // property named in that tool's SqlMapping. Single throws when a field appears
                // zero or several times in the mapping. A mapping that names no existing property
                // raises InvalidOperationException.
                var toolMap = (from x in SqlFieldList
                               select new
                               {
                                   Tool = x.Key,
                                   Fields = (from subField in x.Value
                                             select new
                                             {
                                                 SqlField = subField,
                                                 ToolProperty = x.Key.GetType().GetProperty((from m in x.Key.SqlMapping
                                                                                             where m.SqlFieldName == subField
                                                                                             select m.MappedToolPropertyName).Single()
                                                                                            ) ?? throw new InvalidOperationException($"Property für SQL-Feld '{subField}' wurde nicht gefunden.")
                                             })
                                            .ToArray()
                               })
                               .ToArray();

                if (result.HasRows)
                {
                    while (result.Read())
                    {
                        // Fields start after the ID columns: column 2 in delegated mode
                        // (ForeignID, then ID), otherwise column 1. For example, in normal mode
                        // with tool A on fields [x, y] and tool B on [z], x reads column 1, y
                        // column 2 and z column 3. The counter is declared inside the loop, so it
                        // restarts for each row.
                        var IdCount = ViewModel.IsInDelegatedPageMode ? 2 : 1;

                        // CurrentID is overwritten for every row, so after the loop it holds
                        // column 0 of the last row read.
                        if (IsRootTable && ViewModel.PageLayout == PageLayouts.Formular)
                            ViewModel.CurrentID = result.GetInt32(0);

                        var row = table.NewRow();

                        if (ViewModel.IsInDelegatedPageMode)
                        {
                            row["ForeignID"].DataBaseValue = result.GetInt32(0);
                            row["ID"].DataBaseValue = result.GetInt32(1);
                        }
                        else
                        {
                            row["ID"].DataBaseValue = result.GetInt32(0);
                        }

                        foreach (var item in toolMap)
                        {
                            // The tool itself receives each row's values through reflection, and
                            // its resulting Value is then stored in the row column named after its
                            // InternalFieldName.
                            var viewModel = item.Tool;

                            foreach (var field in item.Fields)
                            {
                                object? value = GetSqlFieldValue(result, IdCount++);
                                field.ToolProperty.SetValue(viewModel, value);
                            }

                            row[viewModel.InternalFieldName].DataBaseValue = viewModel.Value?.DeepClone();
                        }

                        table.Rows.Add(row);
                    }
                }

                Table = table;
                result.Close();
            }
            context.Database.CloseConnection();

            return true;
        }


        /// <summary>
        /// Returns null for DBNull. Otherwise it picks the typed getter that matches the
        /// provider-specific or plain CLR type, for example SqlInt32 goes to GetInt32. SqlChars
        /// also falls through to null. Any other type, such as SqlDecimal or SqlBinary, throws
        /// NotSupportedException.
        /// </summary>
        private static object? GetSqlFieldValue(DbDataReader Result, int Counter)
        {
            if (!Result.IsDBNull(Counter))
            {
                var type = Result.GetProviderSpecificFieldType(Counter);

                if (type == typeof(SqlBoolean) || type == typeof(bool))
                    return Result.GetBoolean(Counter);
                else if (type == typeof(SqlByte))
                    return Result.GetByte(Counter);
                else if (type == typeof(SqlDateTime) || type == typeof(DateTime))
                    return Result.GetDateTime(Counter);
                else if (type == typeof(SqlDouble) || type == typeof(double))
                    return Result.GetDouble(Counter);
                else if (type == typeof(SqlSingle) || type == typeof(float))
                    return Result.GetFloat(Counter);
                else if (type == typeof(SqlGuid) || type == typeof(Guid))
                    return Result.GetGuid(Counter);
                else if (type == typeof(SqlInt32) || type == typeof(int))
                    return Result.GetInt32(Counter);
                else if (type == typeof(SqlInt64) || type == typeof(long))
                    return Result.GetInt64(Counter);
                else if (type == typeof(SqlString) || type == typeof(string))
                    return Result.GetString(Counter);
                else if (type != typeof(SqlChars))
                {
                    throw new NotSupportedException($"Der SQL-Datentyp \"{type}\" wird nicht unterstützt. Bitte DER LISTE HINZUFÜGEN!");
                }
            }
            return null;
        }

        /// <summary>
        /// These suffixes keep derived columns apart from tool columns: "Betrag" becomes
        /// "Betrag#DT", "Name" becomes "Name#SD", and a reference kind with ID 5 becomes
        /// "5#Ref#SD".
        /// </summary>
        private static string GetDisplayTextColumnName(string FieldName)
        {
            return FieldName + "#DT";
        }

        private static string GetEntityColumnName(string FieldName)
        {
            return FieldName + "#SD";
        }

        private static string GetRefEntityColumnName(string FieldName)
        {
            return FieldName + "#Ref#SD";
        }

        /// <summary>
        /// Static entry point used by LoadData; it forwards to the instance overload on the given
        /// page.
        /// </summary>
        internal static DataTable CreateTable(CustomPageModel ViewModel, string TableName, bool IsRootTable, Dictionary<ToolBase, string[]> SqlFieldList, int ForeignValue)
            => ViewModel.CreateTable(TableName, IsRootTable, SqlFieldList, ForeignValue);

        /// <summary>
        /// The root table is named after the page. A sub-table takes the InternalFieldName of the
        /// one TableTool whose TableId ends TableName, for example TableName "Detail_Pos" with
        /// TableId "Pos". Single throws if no tool or several tools match.
        /// </summary>
        internal DataTable CreateTable(string TableName, bool IsRootTable, Dictionary<ToolBase, string[]> SqlFieldList, int ForeignValue)
        {
            var tableName = IsRootTable ? this.PageInternalName : this.Tools.OfType<TableTool>().Single(x => TableName.EndsWith(x.TableId)).InternalFieldName;
            DataTable table = new DataTable(tableName);
            table.Columns.Add("ID", typeof(int));
            // Sub-tables and delegated root tables carry ForeignID, defaulting to ForeignValue so
            // that added rows point at the parent record.
            if (!IsRootTable || this.IsInDelegatedPageMode)
            {
                table.Columns.Add("ForeignID", typeof(int));
                table.Columns["ForeignID"]!.DefaultValue = ForeignValue;
            }

            // Delegated pages add object holders plus person columns suffixed "#SD". They also add
            // one column per reference-number kind that is person-related, not deleted, and either
            // global or belonging to the current client.
            if (this.IsInDelegatedPageMode)
            {
                table.Columns.Add("ForeignDataObject", typeof(object));
                table.Columns.Add("ForeignDataObjectReferenceValues", typeof(object));

                table.Columns.Add(
                    new DataColumn(GetEntityColumnName("Name"), typeof(string))
                    {
                        Caption = "Name",
                    });
                table.Columns.Add(
                    new DataColumn(GetEntityColumnName("Nachname"), typeof(string))
                    {
                        Caption = "Nachname",
                    });
                table.Columns.Add(
                    new DataColumn(GetEntityColumnName("Vorname"), typeof(string))
                    {
                        Caption = "Vorname",
                    });
                table.Columns.Add(
                    new DataColumn(GetEntityColumnName("Geburtsdatum"), typeof(DateTime))
                    {
                        Caption = "Geburtsdatum",
                    });
                table.Columns.Add(
                    new DataColumn(GetEntityColumnName("Geschlecht"), typeof(string))
                    {
                        Caption = "Geschlecht",
                    });
                foreach (var arten in Enumerations.Listings.ReferenzNrArten.Where(x => x.IstPerson && !x.TechDaten.Geloescht && (x.MandantID == null || x.MandantID == IdentityManager.ClientId)))
                {
                    table.Columns.Add(
                        new DataColumn(GetRefEntityColumnName(arten.ID.ToString()), typeof(string))
                        {
                            Caption = arten.Kurzname,
                        });
                }

                // Only these two categories get the order name and participant status columns.
                switch (this.DataCategory)
                {
                    case DataCategories.TeilnehmerMitAuftrag:
                    case DataCategories.FälleMitAuftrag:
                        table.Columns.Add(
                            new DataColumn(GetEntityColumnName("Anzeigename"), typeof(string))
                            {
                                Caption = "Auftrag",
                            });
                        table.Columns.Add(
                            new DataColumn(GetEntityColumnName("Status"), typeof(string))
                            {
                                Caption = "Tn-Status",
                            });
                        break;
                }
            }

            // Each tool in SqlFieldList gets one column. It takes the system type of its SQL
            // mapping when it has exactly one; tools with several mapped fields get an object
            // column.
            foreach (var entry in SqlFieldList)
            {
                var control = entry.Key;
                var controlCaption = control.NormalizedCaption;

                if (table.Columns.IndexOf(control) == -1)
                {
                    table.Columns.Add(
                        new DataColumn(control.InternalFieldName, control.SqlMapping.Length == 1 ? control.SqlMapping.First().GetSqlDataTypeSystemType() : typeof(object))
                        {
                            Caption = controlCaption,
                            Tool = control,
                        });

                }
            }

            return table;
        }

        /// <summary>
        /// Builds the table for a TableTool's rows: ID, ForeignID defaulting to ForeignValue, and
        /// the two foreign object holders. The fields of all entries are flattened and resolved to
        /// tools inside AssignedTool.
        /// </summary>
        internal DataTable CreateTable(TableTool AssignedTool, Dictionary<ToolBase, string[]> SqlFieldList, int ForeignValue)
        {
            var tableName = AssignedTool.InternalFieldName;
            DataTable table = new DataTable(tableName);

            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("ForeignID", typeof(int));
            table.Columns.Add("ForeignDataObject", typeof(object));
            table.Columns.Add("ForeignDataObjectReferenceValues", typeof(object));
            table.Columns["ForeignID"]!.DefaultValue = ForeignValue;

            foreach (var sqlField in SqlFieldList.SelectMany(x => x.Value))
            {
                var control = FindToolBySqlFieldName(AssignedTool, sqlField);
                var controlCaption = control.NormalizedCaption;
                var internalFieldName = control.InternalFieldName;

                // Several SQL fields that resolve to the same tool yield a single column, typed by
                // the first of those fields encountered.
                if (table.Columns.IndexOf(internalFieldName) == -1)
                {
                    table.Columns.Add(
                        new DataColumn(internalFieldName, GetSqlSystemType(sqlField))
                        {
                            Caption = controlCaption,
                            Tool = control,
                        });

                    // Tools that show display text get a companion string column named
                    // "<field>#DT" with the caption suffix "_Text".
                    if (control.UseDisplayText)
                    {
                        table.Columns.Add(
                            new DataColumn(GetDisplayTextColumnName(internalFieldName), typeof(string))
                            {
                                Caption = controlCaption + "_Text",
                                Tool = control,
                            });
                    }
                }
            }

            return table;
        }

        #endregion
    }
}
