/*
 * Saves a custom page's entered values and its page configuration, and keeps its in-memory tables
 * and tool tree in step. SaveUserData writes values with raw SQL into tables of the CUSTOM schema.
 * It takes the page table first and then only the sub-table that is currently selected, and for
 * each it chooses between an insert, an update, or a copy followed by a soft delete. New IDs are
 * written back into CurrentID or CurrentSubTableEntryID, and IsLoadingPending is set whenever rows
 * change. Save(CustomPageStates) stores the page definition through the Entity Framework
 * PageConfiguration set, while CurrentState and CurrentChangedUser read the stored state through a
 * short-lived cache that Save clears. The remaining members walk the tool tree recursively to
 * validate it, toggle read-only or enabled, capture grid settings, and copy tool values into
 * DataTable rows.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Runtime.Caching;
using DevExpress.Mvvm.Native;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.Configurator.Data;
using Priletra.life.Configurator.Managers;
using Priletra.life.Configurator.Models;
using Priletra.life.Configurator.Tools;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Permissions;
using GridControl = Raldero.Components.GridControl.GridControl;

namespace Priletra.life.Configurator
{
    public partial class CustomPageModel : ViewModelBase, IContainerTool, ITreeViewable, ISupportTable
    {
        #region ISupportTable Members

        /// <summary>
        /// AddedEntry must be non-null for sub-tables backed by a predefined lookup tool to be
        /// written at all. A non-null CopyFromKey switches to copy mode, where the live rows whose
        /// foreign key equals CopyFromKey are duplicated under the current foreign value.
        /// </summary>
        public void SaveUserData(object AddedEntry = null, int? CopyFromKey = null)
        {
            // Nothing is written unless tools report changes; ResetChangeTracker runs after each
            // table has been written.
            if (!HasToolChanges)
                return;

            CustomPageModel ViewModel = this;
            // The page table always comes first, followed by each TableTool's id in tool order;
            // being first is what marks the page table as EntirePage below.
            string[] TableNames = new string[] { TableID }.Concat(Tools.OfType<TableTool>().Select(x => x.TableId)).ToArray();
            // The whole loop runs inside the scope returned by IdLock.EnterScope, so each insert
            // and its following MAX(ID) read happen within that one scope.
            using (IdLock.EnterScope())
            {
                foreach (string TableName in TableNames)
                {
                    bool EntirePage = TableName == TableNames.First();

                    // Apart from the page table, a table is written only when the segment after
                    // its last dot equals the selected sub-table's TableId; for example "X.Y" is
                    // written only if CurrentSubTable.TableId is "Y", and every other sub-table is
                    // skipped.
                    if (EntirePage || (CurrentSubTable != null && TableName.Split('.').Last() == CurrentSubTable.TableId))
                    {
                        DataVersion refValueVersion = null;

                        // For pages with a reference tool, the version being saved must fit the
                        // mode. A new entry takes the first added version and needs its row ID to
                        // still be null. An existing entry takes the selected version and needs
                        // its row ID to equal CurrentID. Any mismatch throws, and First throws if
                        // there is no added version.
                        if (EntirePage && HasReferenceTool)
                        {
                            bool IsNewEntry = CurrentID == null;
                            refValueVersion = IsNewEntry ? ValueVersions.First(x => x.IsAdded) : SelectedValueVersion;

                            if (IsNewEntry ? refValueVersion.Row["ID"]?.DataBaseValue == null :
                                (refValueVersion.Row["ID"].DataBaseValue is int RowID && RowID == CurrentID))
                            {
                                var reference = refValueVersion.Reference;

                                // Saving is refused when a version that is already stored carries
                                // the same reference.
                                if (ValueVersions.Any(x => !x.IsAdded && x.Reference == reference))
                                    throw new ArgumentException(ReferenceTool.DisplayDuplicateException);
                                // The version is marked as no longer added before any SQL runs.
                                refValueVersion.IsAdded = false;
                            }
                            else
                                throw new Exception("Falscher Modus?");
                        }

                        string SubTableId = TableName.Split('.').Last();

                        // IsPreset is true when a TableTool with this id implements
                        // IPredefinedLookupTableTool; such tables are skipped unless AddedEntry is
                        // given.
                        bool IsPreset = Tools.OfType<TableTool>().Where(x => x.TableId == SubTableId).OfType<IPredefinedLookupTableTool>().Any();

                        if (IsPreset && AddedEntry == null)
                            continue;

                        Dictionary<ToolBase, string[]> dic = EntirePage ? GetSqlFieldList() : GetSqlFieldList(TableName);
                        // The page table links through the column named by GetForeignKeyFieldName,
                        // and a null name means no foreign key column and a ForeignValue of 0.
                        // Sub-tables always link through PrimaryID to the page's CurrentID, or to
                        // 0 if there is none.
                        string foreignKeyField = EntirePage ? GetForeignKeyFieldName() : "PrimaryID";
                        string foreignKeySetters = foreignKeyField == null ? "" : foreignKeyField + ", ";
                        int ForeignValue = foreignKeyField == null ? 0 : (EntirePage ? GetForeignKeyValue(PersonId, TnId, AuftragId) : CurrentID.GetValueOrDefault());
                        string foreignKeyPars = foreignKeyField == null ? "" : "@ForeignValue,";
                        // The flattened column names from the tool map, with empty names dropped;
                        // they drive every statement below.
                        string[] AddedTools = dic.SelectMany(x => x.Value).Where(x => !string.IsNullOrEmpty(x)).ToArray();
                        // Worked example with AddedTools ["A","B"]: strSelectorKeys "A,B",
                        // strIdentifierKeys "A,@B" and strPairs "A=@A,B=@B". These become
                        // parIdentifierKeys "@A,@B,", setters "A=@A,B=@B, " and selectors "A,B, ".
                        // With no columns, all three fall back to "" so the statements still
                        // parse.
                        string strSelectorKeys = string.Join(",", AddedTools),
                                strIdentifierKeys = string.Join(",@", AddedTools),
                                strPairs = string.Join(",", AddedTools.Select(x => x + "=@" + x));
                        string parIdentifierKeys = string.IsNullOrEmpty(strIdentifierKeys) ? "" : "@" + strIdentifierKeys + ",";
                        string setters = string.IsNullOrEmpty(strIdentifierKeys) ? "" : strPairs + ", ";
                        string selectors = string.IsNullOrEmpty(strIdentifierKeys) ? "" : strSelectorKeys + ", ";
                        // Insert statement: the foreign key, the tool columns and the creating
                        // user; for the example with foreign key F it reads INSERT INTO CUSTOM.[T]
                        // (F, A,B, TechDatenErstelltUser) VALUES (@ForeignValue,@A,@B,
                        // @UserAcronym).
                        string sql1 = $"INSERT INTO CUSTOM.[{TableName}] ({foreignKeySetters}{selectors}TechDatenErstelltUser) VALUES " +
                                      $"({foreignKeyPars}" +
                                      $"{parIdentifierKeys} " +
                                      $"@UserAcronym)";
                        // The update sets the tool columns plus the modification date and user for
                        // the row @ID.
                        string sql2 = $"UPDATE CUSTOM.[{TableName}] SET {setters}TechDatenGeaendertDatum=GetDate(), TechDatenGeaendertUser=@UserAcronym WHERE ID = @ID";
                        bool UseSelect = CopyFromKey != null;
                        // The copy inserts one row for each non-deleted source row whose foreign
                        // key equals @CopyFromKey, taking the column values from that source row
                        // and placing @ForeignValue in the foreign key column.
                        string sqlCopy = $"INSERT INTO CUSTOM.[{TableName}] ({foreignKeySetters}{selectors}TechDatenErstelltUser) " +
                                            $"SELECT @ForeignValue, {selectors} @UserAcronym FROM CUSTOM.[{TableName}] WHERE [{foreignKeyField}]=@CopyFromKey AND TechDatenGeloescht=0";
                        // Deletion is a soft delete: the row is flagged and dated but stays in the
                        // table.
                        string sql3 = "UPDATE CUSTOM.[" + TableName + "] SET TechDatenGeloescht=1, TechDatenGeloeschtDatum=GetDate() WHERE ID = @ID";
                        List<SqlParameter> Parameters = new()
                        {
                            new SqlParameter("@ForeignValue", ForeignValue),
                            new SqlParameter("@UserAcronym", MainModule.ActUser.Acronym)
                        };

                        // In copy mode the values come from the source rows, so no tool parameters
                        // are added. Otherwise the page table takes each parameter from the tool
                        // found by its SQL field name. A preset table takes them from the
                        // TableTool matching SubTableId, and any other sub-table from the
                        // TableTool whose TableId equals the full TableName; First throws if none
                        // matches.
                        if (!UseSelect)
                        {
                            if (EntirePage)
                                Parameters.AddRange(AddedTools.Select(x => FindToolBySqlFieldName(this, x).AddSqlParameter(x)));
                            else if (IsPreset)
                            {
                                Type ReflectionType = AddedEntry.GetType();
                                Parameters.AddRange(AddedTools.Select(x => Tools.OfType<TableTool>().First(t => t.TableId == SubTableId).AddSqlParameter(x)));
                            }
                            else
                                Parameters.AddRange(AddedTools.Select(x => Tools.OfType<TableTool>().First(x => x.TableId == TableName).AddSqlParameter(x)));
                        }

                        // Each table gets its own data context; the command is built on its raw
                        // connection, which is opened here and closed after the statements run.
                        using (QlDataContext Context = ConnectionManager.NewDataContext("SaveUserData"))
                        {
                            DbCommand Command = Context.Database.GetDbConnection().CreateCommand();
                            Context.Database.OpenConnection();

                            if (UseSelect)
                            {
                                Parameters.Add(new SqlParameter("@ID", CurrentID.GetValueOrDefault()));
                                Parameters.Add(new SqlParameter("@CopyFromKey", CopyFromKey.Value));
                                Command.Parameters.AddRange(Parameters.ToArray());
                                Command.CommandText = sqlCopy;
                                // The follow-up steps run only when exactly one row was copied. In
                                // that case the previously open entry (@ID = CurrentID) is
                                // soft-deleted through sql3 and a reload is flagged.
                                if (Command.ExecuteNonQuery() == 1)
                                {
                                    if (CurrentID != null)
                                    {
                                        Command.CommandText = sql3;
                                        Command.ExecuteNonQuery();
                                    }

                                    IsLoadingPending = true;
                                }
                            }
                            else
                            {
                                // An update is chosen when the row already exists: for the page,
                                // when CurrentID is set; for a sub-table, when
                                // CurrentSubTableEntryID is positive. Otherwise a new row is
                                // inserted.
                                if ((EntirePage && CurrentID != null) || (!EntirePage && CurrentSubTableEntryID > 0))
                                {
                                    Parameters.Add(new SqlParameter("@ID", EntirePage ? CurrentID.Value : CurrentSubTableEntryID.Value));
                                    Command.CommandText = sql2;
                                    Command.Parameters.AddRange(Parameters.ToArray());
                                    Command.ExecuteNonQuery();
                                    IsLoadingPending = true;
                                }
                                else
                                {
                                    Command.CommandText = sql1;
                                    Command.Parameters.AddRange(Parameters.ToArray());
                                    Command.ExecuteNonQuery();

                                    // The new ID is read back as MAX(ID), limited to the foreign
                                    // key when there is one; for example, foreign key PersonID
                                    // with value 42 gives SELECT MAX(ID) FROM CUSTOM.[T] WHERE
                                    // [PersonID]=@PersonID with @PersonID = 42.
                                    string strCondition = foreignKeyField == null ? "" : " WHERE [" + foreignKeyField + "]=@" + foreignKeyField;
                                    string newIDQuery = "SELECT MAX(ID) FROM CUSTOM.[" + TableName + "]" + strCondition;

                                    Command.CommandText = newIDQuery;
                                    // The insert's parameters are cleared so that only the foreign
                                    // key parameter used by this query is bound.
                                    Command.Parameters.Clear();
                                    Command.Parameters.Add(new SqlParameter("@" + foreignKeyField, ForeignValue));

                                    if (EntirePage)
                                    {
                                        // A null or unparsable result becomes 0. On reference
                                        // pages the version row receives the new ID, so the next
                                        // save of this entry passes the CurrentID check above.
                                        ViewModel.CurrentID = int.TryParse(Command.ExecuteScalar()?.ToString(), out int i) ? i : 0;
                                        if (HasReferenceTool)
                                            refValueVersion.Row["ID"] = new ToolValue(CurrentID);
                                    }
                                    else
                                        ViewModel.CurrentSubTableEntryID = int.TryParse(Command.ExecuteScalar()?.ToString(), out int i) ? i : 0;

                                    IsLoadingPending = true;
                                }
                            }

                            Context.Database.CloseConnection();

                            // After a page save, the selected version takes the reference tool's
                            // current value if it differs.
                            if (EntirePage && HasReferenceTool && ReferenceTool.Value != null && SelectedValueVersion != null &&
                                !Equals(SelectedValueVersion.Reference, ReferenceTool.Value))
                            {
                                SelectedValueVersion.Reference = ReferenceTool.Value;
                            }

                            ResetChangeTracker();
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs only in Database save mode, and only when the page is stored or State is 0.
        /// NeedsUpdateInfo holds only when State is an editing state and the last changer is the
        /// current user; only then are validation, the technical data and the description
        /// refreshed. OnlyDbEntry skips validation, grid capture, the version stamp and description
        /// generation, but still stamps TechDaten.
        /// </summary>
        internal void Save(CustomPageStates NewState, bool OnlyDbEntry = false)
        {
            if (SaveMode == CustomPageSaveModes.Database)
            {
                if (DbEntry != null || State == 0)
                {
                    Log.Info($"Start saving site {TableID} ({RibbonTitle})");

                    using (QlDataContext Ctx = ConnectionManager.NewDataContext("Save"))
                    {
                        bool NeedsUpdateInfo = EditingStates.Contains(State) && TechDaten?.GeaendertUser == MainModule.RightManager().User.Acronym;
                        IsSaving = true;

                        // ValidateModel throws on the first problem before the entity is touched
                        // or SaveChanges runs, so an invalid model writes nothing.
                        if (!OnlyDbEntry && NeedsUpdateInfo)
                            ValidateModel();

                        // A new configuration is added with an empty ID. An existing one is
                        // re-read through this context so that the changes below are tracked by
                        // Ctx and written by SaveChanges.
                        if (DbEntry == null)
                        {
                            _DbEntry = new PageConfiguration() { ID = string.Empty };
                            Ctx.PageConfiguration.Add(_DbEntry);
                        }
                        else
                            _DbEntry = Ctx.PageConfiguration.SingleOrDefault(x => x.ID == DbEntry.ID);

                        if (NeedsUpdateInfo)
                        {
                            TechDaten ??= new TechDatenType();
                            TechDaten.GeaendertUser = MainModule.RightManager().User.Acronym;
                            TechDaten.GeaendertDatum = DateTime.Now;
                        }

                        if (!OnlyDbEntry && NeedsUpdateInfo)
                        {
                            StartUpdateTableInitialSettings();
                            AppVersion = App.Settings.SoftwareVersion;
                            Stream stream = null;
                            GeneratePageDescription(ref stream, false);
                        }

                        // Copies the model, including NewState, onto _DbEntry, which SaveChanges
                        // then persists.
                        ApplyModelToDbEntry(NewState);

                        Log.Info("Save allowed");
                        Ctx.SaveChanges();

                        // Dropping both cache entries makes the next CurrentState or
                        // CurrentChangedUser call read the values just saved.
                        CurrentDataCache.Remove("PageState");
                        CurrentDataCache.Remove("TechDaten");

                        Log.Info("Changes saved");
                        IsSaving = false;
                    }
                }
            }
        }

        /// <summary>
        /// Grid settings are captured on the dispatcher thread: directly when already on it,
        /// otherwise through a blocking Invoke.
        /// </summary>
        void StartUpdateTableInitialSettings()
        {
            if (App.Dispatcher.CheckAccess())
            {
                UpdateTableInitialSettings(this);
            }
            else
            {
                App.Dispatcher.Invoke(() =>
                {
                    UpdateTableInitialSettings(this);
                });
            }
        }

        /// <summary>
        /// One untracked query reads State and TechDaten for DbEntry.ID, and Single throws unless
        /// exactly one row matches. Both values are cached with an absolute expiry of 10 seconds,
        /// so another user's change shows up here after at most that long.
        /// </summary>
        void LoadCachedStateData()
        {
            using (QlDataContext Ctx = ConnectionManager.NewDataContext("LoadCachedStateData"))
            {
                var res = Ctx.PageConfiguration.AsNoTracking().Where(p => p.ID == DbEntry.ID).Select(p => new { p.TechDaten, p.State }).Single();

                CacheItemPolicy Policy = new() { AbsoluteExpiration = new DateTimeOffset(DateTime.Now.AddSeconds(10)) };
                CurrentDataCache.Set("PageState", res.State, Policy);
                CurrentDataCache.Set("TechDaten", res.TechDaten, Policy);
            }
        }

        /// <summary>
        /// A stored page reports the cached database state, reloaded when the entry is missing or
        /// has expired; a page not yet stored reports its in-memory State.
        /// </summary>
        internal CustomPageStates CurrentState()
        {
            if (DbEntry != null)
            {
                if (CurrentDataCache["PageState"] == null)
                    LoadCachedStateData();

                return (CustomPageStates)CurrentDataCache["PageState"];
            }
            else
            {
                return State;
            }
        }

        /// <summary>
        /// Follows the same cache rule as CurrentState, but returns the last changing user from the
        /// technical data.
        /// </summary>
        internal string CurrentChangedUser()
        {
            if (DbEntry != null)
            {
                if (CurrentDataCache["TechDaten"] == null)
                    LoadCachedStateData();

                return ((TechDatenType)CurrentDataCache["TechDaten"]).GeaendertUser;
            }
            else
            {
                return TechDaten?.GeaendertUser;
            }
        }

        /// <summary>
        /// Field names are checked across the whole tree before the tool-layout rules run.
        /// </summary>
        private void ValidateModel()
        {
            ValidateFieldNames(this);
            ValidateTools(this);
        }

        /// <summary>
        /// In a table layout no ExpanderTool may appear at any nesting level. The first one found
        /// is selected and an ArgumentException is thrown, with wording chosen by the expander
        /// count through SelectCaseNz. Child containers are checked recursively, and the rule is
        /// applied only while this page's PageLayout is Tabelle.
        /// </summary>
        void ValidateTools(IContainerTool Parent)
        {
            if (PageLayout == PageLayouts.Tabelle)
            {
                var PlacedExpanderTools = Parent.Tools.Where(x => x is ExpanderTool).ToArray();
                if (PlacedExpanderTools.Any())
                {
                    Parent.SelectedTool = PlacedExpanderTools.First();
                    throw new ArgumentException("Es " + PlacedExpanderTools.Length.SelectCaseNz("wird ein Seitenelement verwendet", "werden {} Seitenelemente verwendet") + ", die in einem Tabellenlayout nicht verwendet werden dürfen. Im Tabellenlayout ist das Element Expander unzulässig. Entfernen Sie die Elemente, um fortzufahren.");
                }

                Parent.Tools.OfType<IContainerTool>().ForEach(ValidateTools);
            }
        }

        /// <summary>
        /// GetError returns null for a valid name. The first invalid field is selected before the
        /// exception is thrown, so the user is taken to it; containers are then checked
        /// recursively.
        /// </summary>
        void ValidateFieldNames(IContainerTool parent)
        {
            foreach (ToolBase Field in parent.Tools)
            {
                string error = ToolFieldNameValidator.GetError(Field, Field.FieldName, parent);
                if (error != null)
                {
                    parent.SelectedTool = Field;
                    throw new ArgumentException(error + " Ein betroffenes Feld wurde automatisch selektiert.");
                }
            }

            parent.Tools.OfType<IContainerTool>().ForEach(ValidateFieldNames);
        }

        public void SetReadOnly(bool IsReadOnly)
        {
            SetReadOnlyInternal(this, IsReadOnly);
        }

        /// <summary>
        /// Every tool, containers included, gets the flag in the first loop, and the recursion then
        /// reaches the tools nested inside each container; SetEnabledInternal follows the same
        /// pattern.
        /// </summary>
        void SetReadOnlyInternal(IContainerTool Container, bool IsReadOnly)
        {
            foreach (ToolBase Tool in Container.Tools)
            {
                Tool.IsReadOnly = IsReadOnly;
            }

            foreach (IContainerTool Container2 in Container.Tools.OfType<IContainerTool>())
            {
                SetReadOnlyInternal(Container2, IsReadOnly);
            }
        }

        public void SetEnabled(bool IsEnabled)
        {
            SetEnabledInternal(this, IsEnabled);
        }

        void SetEnabledInternal(IContainerTool Container, bool IsEnabled)
        {
            foreach (ToolBase Tool in Container.Tools)
            {
                Tool.IsEnabled = IsEnabled;
            }

            foreach (IContainerTool Container2 in Container.Tools.OfType<IContainerTool>())
            {
                SetEnabledInternal(Container2, IsEnabled);
            }
        }

        /// <summary>
        /// Writes the page description into the given file, replacing any existing file through
        /// FileMode.Create.
        /// </summary>
        internal void Save(string Filename)
        {
            using (FileStream fs = new FileStream(Filename, FileMode.Create, FileAccess.Write))
            {
                Stream stream = fs;
                GeneratePageDescription(ref stream, true);
            }
        }

        /// <summary>
        /// Transfer values are stored first, then the description is generated with no stream and
        /// returned from PageDescription.
        /// </summary>
        internal string Save()
        {
            SaveTransferValues(this);

            Stream stream = null;
            GeneratePageDescription(ref stream, true);
            return PageDescription;
        }

        /// <summary>
        /// Mirrors the current tool values into the in-memory row of the page's or table tool's
        /// DataTable, wrapped in the grid's data-update calls.
        /// </summary>
        internal void ApplyValuesOnDataTable(IContainerTool ContainerTool)
        {
            ((GridControl)UiInstance)?.BeginDataUpdate();

            bool RowFound = false;
            CustomPageModel? PageModel = ContainerTool as CustomPageModel;
            bool MultiLookupSelected = false;
            // For predefined lookup tables the data collection is pushed into the table first, and
            // every row is then treated as the target row.
            IPredefinedLookupTableTool? PredefinedLookupTable = ContainerTool as IPredefinedLookupTableTool;
            if (PredefinedLookupTable != null)
            {
                PredefinedLookupTable.ApplyDataCollectionToDataTable();
                MultiLookupSelected = true;
            }
            TableTool? TableTool = ContainerTool as TableTool;
            DataTable DataTable = ContainerTool is CustomPageModel ? PageModel.Data : TableTool.Data;
            // The target row ID is CurrentSubTableEntryID for a table tool, and CurrentID, or 0
            // when it is missing, for the page.
            int ID = TableTool != null ? CurrentSubTableEntryID.Value : CurrentID.GetValueOrDefault();

            foreach (DataRow Row in DataTable.Rows)
            {
                if (MultiLookupSelected || (int)Row["ID"].DataBaseValue == ID)
                {
                    RowFound = true;
                }
            }

            // When no row matches, a new row is appended carrying the ID, plus a ForeignID equal
            // to CurrentID for sub-tables.
            if (!RowFound)
            {
                DataRow Row = DataTable.NewRow();
                if (!MultiLookupSelected)
                    Row["ID"].DataBaseValue = ID;

                if (TableTool != null)
                    Row["ForeignID"].DataBaseValue = CurrentID.Value;

                DataTable.Rows.Add(Row);
            }

            foreach (DataRow Row in DataTable.Rows.ToArray())
            {
                if (MultiLookupSelected || (int)Row["ID"].DataBaseValue == ID)
                {
                    foreach (DataColumn Column in DataTable.Columns)
                    {
                        if (Column.ColumnName != "ID" && Column.ColumnName != "ForeignID")
                        {
                            // ID and ForeignID are never overwritten. A column ending in "#DT"
                            // receives the display text of the column named without that suffix,
                            // so "Status#DT" is filled from GetDisplayText2 for "Status"; every
                            // other column receives GetValue2.
                            object? value = Column.ColumnName.EndsWith("#DT") ? GetDisplayText2(ContainerTool, Column.ColumnName.Substring(0, Column.ColumnName.Length - "#DT".Length)) : GetValue2(ContainerTool, Column.ColumnName);

                            if (Row[Column.ColumnName].DataBaseValue != value)
                                Row[Column.ColumnName].DataBaseValue = value;
                        }
                    }
                }
            }

            ((GridControl)UiInstance)?.EndDataUpdate();
        }

        internal void ApplyValuesOnDataTable()
        {
            ApplyValuesOnDataTable(this);
        }

        /// <summary>
        /// Removes the page row whose ID equals CurrentID; throws InvalidOperationException when
        /// CurrentID is null or no row matches.
        /// </summary>
        internal void DeleteCurrentFromDataTable()
        {
            DataRow Row = null;
            foreach (DataRow row in Data.Rows)
            {
                if (CurrentID != null && (int)row["ID"].DataBaseValue == CurrentID)
                {
                    Row = row;
                    break;
                }
            }

            Data.Rows.Remove(Row ?? throw new InvalidOperationException());
        }

        /// <summary>
        /// Stamps the modification date, the current user's acronym and the running software
        /// version.
        /// </summary>
        internal void UpdateModifiedValues()
        {
            LastModifiedDate = DateTime.Now;
            LastModifiedUser = MainModule.ActUser.Acronym;
            AppVersion = App.Settings.SoftwareVersion;
        }

        /// <summary>
        /// Captures the current grid layouts as initial settings: the page grid only at the top
        /// level, each TableTool that has a UI instance, and nested containers recursively.
        /// </summary>
        void UpdateTableInitialSettings(IContainerTool Tool)
        {
            if (Tool == this && UiInstance != null)
            {
                this._InitialSettings = ((GridControl)UiInstance).GetSettings(false);
            }

            foreach (TableTool TableTool in Tool.Tools.OfType<TableTool>().Where(x => x.UiInstance != null))
            {
                TableTool._InitialSettings = ((GridControl)TableTool.UiInstance).GetSettings(false);
            }

            foreach (IContainerTool Container in Tool.Tools.OfType<IContainerTool>())
            {
                UpdateTableInitialSettings(Container);
            }
        }

        /// <summary>
        /// Builds a page model bound to its stored configuration, its ribbon group and its sort
        /// position.
        /// </summary>
        internal static CustomPageModel Create(PageConfiguration DbEntry, RibbonGroup Group, int SortOrder)
        {
            return new CustomPageModel()
            {
                DbEntry = DbEntry,
                Parent = Group,
                Reihenfolge = SortOrder,
            };
        }

        /// <summary>
        /// Calls Changed for both Image and ShowMenuResolved on the tool.
        /// </summary>
        void NotifyImageTool(ImageTool Tool)
        {
            Tool.Changed("Image");
            Tool.Changed("ShowMenuResolved");
        }
    }

}
