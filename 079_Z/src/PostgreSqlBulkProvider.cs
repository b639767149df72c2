/// <summary>
/// Carries out bulk insert, update, delete and merge batches against PostgreSQL through
/// reflection-driven binary COPY and ADO.NET commands. Rows are streamed into a staging table by
/// ImportBinary, or straight into the target by ExecuteBinaryImport for simple actions, while the
/// Prepare, Populate and Finish hooks build, bind and run statements through the shared
/// CommandBuilder. When audit validation or output identities are requested, the Finish methods
/// read result tables instead of a row count. They match result rows back to source rows through an
/// index column, then hand them to RecordAudit and SetInsertedIdentities.
/// </summary>
internal class PostgreSqlBulkProvider : BulkExecutor {
/// <summary>
/// Copies each audited column's old value (the _zzzdeleted column) from the deleted-rows table onto
/// the result row with the same index, so RecordAudit can read old and new values from one table.
/// Result rows whose index has no match are left untouched, and a duplicate index in deletedTable
/// makes Dictionary.Add throw.
/// </summary>
internal void CopyDeletedFlags(BulkContext context, System.Data.DataTable deletedTable, System.Data.DataTable resultTable) {
System.Collections.Generic.Dictionary<int, System.Data.DataRow> rowsByIndex = new System.Collections.Generic.Dictionary<int, System.Data.DataRow>();
string indexColumn = "zzz_index";
// The index column is looked for first in lower case and then as ZZZ_Index. Both tables must share
// the same spelling, otherwise the method throws.
if (!deletedTable.Columns.Contains(indexColumn) || !resultTable.Columns.Contains(indexColumn)) {
indexColumn = "ZZZ_Index";
if (!deletedTable.Columns.Contains(indexColumn) || !resultTable.Columns.Contains(indexColumn)) {
throw new System.Exception("Oops! The internal column `zzz_index` has not been found." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue());
}
}
foreach (System.Data.DataRow deletedRow in deletedTable.Rows) {
// Convert.ToInt32 accepts whatever numeric or string type the provider returned for the index, so
// int, long or text values all key the dictionary the same way.
rowsByIndex.Add(System.Convert.ToInt32(deletedRow[indexColumn]), deletedRow);
}
foreach (System.Data.DataRow row in resultTable.Rows) {
System.Data.DataRow matchingRow = null;
if (rowsByIndex.TryGetValue(System.Convert.ToInt32(row[indexColumn]), out matchingRow)) {
foreach (ColumnMappingState column in context.Operation.Context.AuditUpdateColumns) {
row[column.DefaultValue + "_zzzdeleted"] = matchingRow[column.DefaultValue + "_zzzdeleted"];
}
}
}
}
public void Initialize(Z.BulkOperations.BulkOperation operation) {
}
/// <summary>
/// BatchDelayIntervalValue is passed to Thread.Sleep, so it is a delay in milliseconds. Zero yields without
/// waiting.
/// </summary>
public void WaitBetweenBatches(BulkContext context, Z.BulkOperations.BulkOperation operation) {
System.Threading.Thread.Sleep(operation.BatchDelayIntervalValue);
}
/// <summary>
/// Walks a result table whose $action column holds INSERT, UPDATE, DELETE or NOACTION for each row,
/// bumps the operation's counters and adds one AuditEntry to AuditBag for each acted-upon row.
/// Insert entries take new values from AuditInsertColumns through _zzzinserted columns. Update
/// entries use AuditUpdateColumns with _zzzdeleted for old values and _zzzinserted for new ones.
/// </summary>
public void RecordAudit(Z.BulkOperations.BulkOperation operation, System.Data.DataTable table) {
foreach (System.Data.DataRow row in table.Rows) {
// NOACTION rows are skipped entirely: they count toward no total and produce no audit entry.
if (row["$action"].ToString() == "NOACTION") {
continue;
}
// Each remaining row adds one to RowsAffected, plus one to the specific counter chosen below.
operation.AddRowsAffected(Z.BulkOperations.BulkOperation.OperationKind.RowsAffected, 1);
Z.BulkOperations.AuditEntry entry = null;
if (row["$action"].ToString() == "INSERT") {
operation.AddRowsAffected(Z.BulkOperations.BulkOperation.OperationKind.Inserted, 1);
entry = new Z.BulkOperations.AuditEntry(){TableName = operation.Context.FormattedTableName, Date = System.DateTime.Now, Action = Z.BulkOperations.AuditActionType.Insert, Values = new System.Collections.Generic.List<Z.BulkOperations.AuditEntryItem>()};
foreach (ColumnMappingState column in operation.Context.AuditInsertColumns) {
object newValue = row[column.DefaultValue + "_zzzinserted"];
entry.Values.Add(new Z.BulkOperations.AuditEntryItem(){ColumnName = column.DefaultValue, NewValue = newValue});
}
} else if (row["$action"].ToString() == "UPDATE") {
operation.AddRowsAffected(Z.BulkOperations.BulkOperation.OperationKind.Updated, 1);
entry = new Z.BulkOperations.AuditEntry(){TableName = operation.Context.FormattedTableName, Date = System.DateTime.Now, Action = Z.BulkOperations.AuditActionType.Update, Values = new System.Collections.Generic.List<Z.BulkOperations.AuditEntryItem>()};
foreach (ColumnMappingState column in operation.Context.AuditUpdateColumns) {
object oldValue = row[column.DefaultValue + "_zzzdeleted"];
object newValue = row[column.DefaultValue + "_zzzinserted"];
entry.Values.Add(new Z.BulkOperations.AuditEntryItem(){ColumnName = column.DefaultValue, OldValue = oldValue, NewValue = newValue});
}
} else if (row["$action"].ToString() == "DELETE") {
operation.AddRowsAffected(Z.BulkOperations.BulkOperation.OperationKind.Deleted, 1);
entry = new Z.BulkOperations.AuditEntry(){TableName = operation.Context.FormattedTableName, Date = System.DateTime.Now, Action = Z.BulkOperations.AuditActionType.Delete, Values = new System.Collections.Generic.List<Z.BulkOperations.AuditEntryItem>()};
// Delete entries also iterate AuditUpdateColumns, but carry only OldValue, read from the
// _zzzdeleted columns.
foreach (ColumnMappingState column in operation.Context.AuditUpdateColumns) {
object oldValue = row[column.DefaultValue + "_zzzdeleted"];
entry.Values.Add(new Z.BulkOperations.AuditEntryItem(){ColumnName = column.DefaultValue, OldValue = oldValue});
}
}
operation.AuditBag.Add(entry);
}
}
public override ConnectionHolder CreateConnectionScope(BulkContext context) {
return new ConfiguredConnectionInit(context.Operation);
}
/// <summary>
/// Used for simple actions: COPYs rows straight into the destination table rather than a staging
/// table, on the scope's connection.
/// </summary>
public virtual void ExecuteBinaryImport(BulkContext context) {
WriteBinaryImport(context, context.ConnectionScope.Connection, context.Transaction);
}
/// <summary>
/// Streams the source rows into the destination table with COPY ... FROM STDIN BINARY, calling the
/// connection and importer only through reflection. Each field is written by position, with a type
/// code or type name chosen from the column's schema. The importer is committed when a Commit or
/// Complete method exists, and it is disposed on both success and failure.
/// </summary>
public void WriteBinaryImport(BulkContext context, System.Data.Common.DbConnection connection, System.Data.Common.DbTransaction transaction) {
Z.BulkOperations.BulkOperation operation = context.Operation;
// With InsertKeepIdentityValue set, the BinaryImportColumnsWithSeparator list replaces
// BinaryImportColumns. Whichever list is chosen fixes the field order for both the COPY column
// list and the reader.
System.Collections.Generic.List<ColumnMappingState> columns = context.Operation.InsertKeepIdentityValue ? operation.Context.BinaryImportColumnsWithSeparator : operation.Context.BinaryImportColumns;
System.Reflection.MethodInfo beginBinaryImport = Z.BulkOperations.Internal.CoreExtensions.GetMethodCore(connection.GetType(), "BeginBinaryImport");
string tableName = operation.Context.FormattedTableName;
// Escaped schema names are joined by commas, so columns a and b produce `COPY t (a,b) FROM STDIN
// BINARY`.
string columnNames = string.Join(",", System.Linq.Enumerable.Select(columns, x => x.SchemaColumn.EscapedName));
string copyCommand = string.Format("COPY {0} ({1}) FROM STDIN BINARY", (object)tableName, (object)columnNames);
System.IDisposable importer = (System.IDisposable)beginBinaryImport.Invoke(connection, new object[]{copyCommand});
System.Reflection.MethodInfo startRow = Z.BulkOperations.Internal.CoreExtensions.GetMethodCore(importer.GetType(), "StartRow");
// The first two-parameter Write overload that GetMethodsCore returns is used as the (value, type
// code) writer. The second one, if any, is used as the (value, type name) writer, so this depends
// on the order in which the overloads are returned.
System.Reflection.MethodInfo writeMethod = System.Linq.Enumerable.First(Z.BulkOperations.Internal.CoreExtensions.GetMethodsCore(importer.GetType()), x => x.Name == "Write" && x.GetParameters().Length == 2);
System.Reflection.MethodInfo secondWriteMethod = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Skip(System.Linq.Enumerable.Where(Z.BulkOperations.Internal.CoreExtensions.GetMethodsCore(importer.GetType()), x => x.Name == "Write" && x.GetParameters().Length == 2), 1));
System.Reflection.MethodInfo writeNull = Z.BulkOperations.Internal.CoreExtensions.GetMethodCore(importer.GetType(), "WriteNull");
// Both Write overloads are generic. Closing them over object lets boxed values of any type pass
// through Invoke.
System.Reflection.MethodInfo writeWithType = writeMethod.MakeGenericMethod(new System.Type[]{typeof(object)});
System.Reflection.MethodInfo writeWithTypeName = secondWriteMethod != null ? secondWriteMethod.MakeGenericMethod(new System.Type[]{typeof(object)}) : null;
// These two connection-level flags switch on the enum conversion and the NodaTime handling further
// down.
bool convertEnums = Z.BulkOperations.Internal.CoreExtensions.HasNpgsqlDbTypeB(connection);
bool mapNodaTime = Z.BulkOperations.Internal.CoreExtensions.HasNpgsqlDbTypeA(connection);
try {
// The reader projects the source onto the same column list, so field index i always corresponds to
// columns[i].
System.Data.IDataReader reader = context.Source.CreateReader(System.Linq.Enumerable.Select(columns, x => x.Metadata));
while (reader.Read()) {
// Each source row must begin with StartRow before any of its fields are written.
startRow.Invoke(importer, new object[0]);
for (int index = 0; index < reader.FieldCount; index++) {
object rawValue = reader.GetValue(index);
object dbType = columns[index].SchemaColumn.DbType;
string udtTypeName = columns[index].SchemaColumn.UdtTypeName;
// A DbType whose text is "Int" is replaced by the numeric code 9, so the later check for "9" also
// catches it.
if (dbType != null && dbType.ToString() == "Int") {
dbType = 9;
}
// A DBNull writes a null field and skips all of the type handling below.
if (rawValue == (object)System.DBNull.Value) {
writeNull.Invoke(importer, new object[0]);
continue;
}
object value = reader.GetValue(index);
// When there is no type code, the value is written together with the column's UdtTypeName through
// the second Write overload.
if (dbType == null) {
writeWithTypeName.Invoke(importer, new object[]{value, udtTypeName});
continue;
}
// For type code 26, DateTime values are converted to UTC first. ToUniversalTime treats an
// Unspecified kind as local time and leaves a Utc kind unchanged.
if (dbType.ToString() == "26" && value is System.DateTime) {
writeWithType.Invoke(importer, new object[]{((System.DateTime)value).ToUniversalTime(), dbType});
continue;
}
// For NodaTime values, Instant forces code 26 and LocalDateTime forces code 21. LocalDate requires
// the column's code to already be 7 and throws otherwise, and any other NodaTime type throws.
if (mapNodaTime) {
System.Type valueType = value == null ? typeof(object) : value.GetType();
if (valueType.FullName.StartsWith("NodaTime.")) {
if (valueType.Name.Equals("Instant", System.StringComparison.OrdinalIgnoreCase)) {
dbType = 26;
} else if (valueType.Name.Equals("LocalDateTime", System.StringComparison.OrdinalIgnoreCase)) {
dbType = 21;
} else if (valueType.Name.Equals("LocalDate", System.StringComparison.OrdinalIgnoreCase)) {
if (dbType.ToString() != "7") {
throw new System.Exception("Oops! The LocalDate must be mapped correctly. The current DbType is '" + dbType.ToString() + "', when '7' was expecting. You can find more information here: https://github.com/npgsql/npgsql/issues/2623#issuecomment-627622215");
}
} else {
throw new System.Exception("Oops! The current type `" + valueType.FullName + "` is not yet supported." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue2());
}
}
}
// With enum conversion on, an enum is replaced by its underlying integral value, so a byte-backed
// enum becomes a byte.
if (value != null && convertEnums) {
if (value.GetType().IsEnum) {
System.Type underlyingType = System.Enum.GetUnderlyingType(value.GetType());
value = System.Convert.ChangeType(value, underlyingType);
}
}
// An enum that is still present for code 9, which happens when conversion is off, is cast to int
// before writing.
if (value != null && dbType.ToString() == "9" && value.GetType().IsEnum) {
value = (int)value;
}
writeWithType.Invoke(importer, new object[]{value, dbType});
}
}
// The COPY is finished through Commit, falling back to Complete. If neither method is found, only
// Dispose runs.
System.Reflection.MethodInfo commit = Z.BulkOperations.Internal.CoreExtensions.GetMethodCore(importer.GetType(), "Commit");
if (commit == null) {
commit = Z.BulkOperations.Internal.CoreExtensions.GetMethodCore(importer.GetType(), "Complete");
}
if (commit != null) {
commit.Invoke(importer, new object[0]);
}
} finally {
if (importer != null) {
importer.Dispose();
}
}
}
/// <summary>
/// Runs the command through a data adapter and returns every result set as a table, in order.
/// FinishMerge and FinishUpdate rely on that order to tell the deleted, result and inserted sets
/// apart. When ShouldTrackSqlTime is true, logging brackets the call and reports the number of
/// tables.
/// </summary>
public virtual System.Data.DataSet ExecuteDataSet(System.Data.Common.DbCommand command, Z.BulkOperations.BulkOperation operation, int option = 0) {
System.Data.DataSet dataSet = new System.Data.DataSet();
if (operation.ShouldTrackSqlTime()) {
operation.LogExecutingCommand(command);
}
if (operation.UsePostgreSqlUnprepare) {
OracleQuotingWorkarounds.CallUnprepare(command);
}
System.Data.Common.DbDataAdapter adapter = AdapterFactory.CreateNpgsqlAdapter();
try {
adapter.SelectCommand = command;
adapter.Fill(dataSet);
} finally {
if (adapter != null) {
((System.IDisposable)adapter).Dispose();
}
}
if (operation.ShouldTrackSqlTime()) {
operation.LogExecutedCommand(command, dataSet.Tables.Count.ToString() + " tables");
}
return dataSet;
}
/// <summary>
/// Works the same way as ExecuteDataSet but fills a single DataTable and logs its row count. If the
/// command returns several result sets, DataAdapter.Fill(DataTable) keeps only the first.
/// </summary>
public virtual System.Data.DataTable ExecuteDataTable(System.Data.Common.DbCommand command, Z.BulkOperations.BulkOperation operation, int option = 0) {
System.Data.DataTable table = new System.Data.DataTable();
if (operation.ShouldTrackSqlTime()) {
operation.LogExecutingCommand(command);
}
if (operation.UsePostgreSqlUnprepare) {
OracleQuotingWorkarounds.CallUnprepare(command);
}
System.Data.Common.DbDataAdapter adapter = AdapterFactory.CreateNpgsqlAdapter();
try {
adapter.SelectCommand = command;
adapter.Fill(table);
} finally {
if (adapter != null) {
((System.IDisposable)adapter).Dispose();
}
}
if (operation.ShouldTrackSqlTime()) {
operation.LogExecutedCommand(command, table.Rows.Count.ToString() + " rows");
}
return table;
}
/// <summary>
/// Returns the row count reported by the driver. With TestExecuteAsync set, the command runs
/// through the async method and the caller blocks on Result.
/// </summary>
public virtual int ExecuteNonQuery(System.Data.Common.DbCommand command, Z.BulkOperations.BulkOperation operation, int option = 0) {
if (operation.ShouldTrackSqlTime()) {
operation.LogExecutingCommand(command);
}
if (operation.UsePostgreSqlUnprepare) {
OracleQuotingWorkarounds.CallUnprepare(command);
}
int result;
if (operation.TestExecuteAsync) {
result = ExecuteNonQueryTask(command, operation, option).Result;
} else {
result = command.ExecuteNonQuery();
}
if (operation.ShouldTrackSqlTime()) {
operation.LogExecutedCommand(command, result.ToString());
}
return result;
}
public async System.Threading.Tasks.Task<int> ExecuteNonQueryTask(System.Data.Common.DbCommand command, Z.BulkOperations.BulkOperation operation, int option = 0) {
// ConfigureAwait(false) keeps the continuation off the caller's synchronization context, which
// matters because ExecuteNonQuery blocks on Result.
return await command.ExecuteNonQueryAsync().ConfigureAwait(false);
}
/// <summary>
/// COPYs the batch into the staging table named by context.TemporaryTableName.
/// </summary>
public virtual void ImportBinary(BulkContext context) {
WriteBinaryImportCore(context, context.ConnectionScope.Connection, context.Transaction, 0);
}
/// <summary>
/// Runs the same COPY loop as WriteBinaryImport, but targets the staging table, whose columns are
/// named by TableName rather than by escaped schema names. It adds two cases: DateTimeOffset values
/// with code 26 are written unchanged, and jsonb columns are written with the fixed code 36
/// whatever their DbType. Returns true whenever it finishes without throwing.
/// </summary>
public bool WriteBinaryImportCore(BulkContext context, System.Data.Common.DbConnection connection, System.Data.Common.DbTransaction transaction, int option = 0) {
Z.BulkOperations.BulkOperation operation = context.Operation;
// Delete operations copy DeleteTemporaryTableColumns when that list is non-empty, and
// DeleteKeyColumns otherwise. Every other action copies TemporaryTableColumns.
System.Collections.Generic.List<ColumnMappingState> columns = operation.ActionType == Z.BulkOperations.BulkOperationActionType.Delete ? operation.Context.DeleteTemporaryTableColumns.Count > 0 ? operation.Context.DeleteTemporaryTableColumns : operation.Context.DeleteKeyColumns : operation.Context.TemporaryTableColumns;
System.Reflection.MethodInfo beginBinaryImport = Z.BulkOperations.Internal.CoreExtensions.GetMethodCore(connection.GetType(), "BeginBinaryImport");
string tableName = context.TemporaryTableName;
string columnNames = string.Join(",", System.Linq.Enumerable.Select(columns, x => x.TableName));
string copyCommand = string.Format("COPY {0} ({1}) FROM STDIN BINARY", (object)tableName, (object)columnNames);
System.IDisposable importer = (System.IDisposable)beginBinaryImport.Invoke(connection, new object[]{copyCommand});
System.Reflection.MethodInfo startRow = Z.BulkOperations.Internal.CoreExtensions.GetMethodCore(importer.GetType(), "StartRow");
System.Reflection.MethodInfo writeMethod = System.Linq.Enumerable.First(Z.BulkOperations.Internal.CoreExtensions.GetMethodsCore(importer.GetType()), x => x.Name == "Write" && x.GetParameters().Length == 2);
System.Reflection.MethodInfo secondWriteMethod = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Skip(System.Linq.Enumerable.Where(Z.BulkOperations.Internal.CoreExtensions.GetMethodsCore(importer.GetType()), x => x.Name == "Write" && x.GetParameters().Length == 2), 1));
System.Reflection.MethodInfo writeNull = Z.BulkOperations.Internal.CoreExtensions.GetMethodCore(importer.GetType(), "WriteNull");
System.Reflection.MethodInfo writeWithType = writeMethod.MakeGenericMethod(new System.Type[]{typeof(object)});
System.Reflection.MethodInfo writeWithTypeName = secondWriteMethod != null ? secondWriteMethod.MakeGenericMethod(new System.Type[]{typeof(object)}) : null;
bool convertEnums = Z.BulkOperations.Internal.CoreExtensions.HasNpgsqlDbTypeB(connection);
bool mapNodaTime = Z.BulkOperations.Internal.CoreExtensions.HasNpgsqlDbTypeA(connection);
try {
System.Data.IDataReader reader = context.Source.CreateReader(System.Linq.Enumerable.Select(columns, x => x.Metadata));
while (reader.Read()) {
startRow.Invoke(importer, new object[0]);
for (int index = 0; index < reader.FieldCount; index++) {
object rawValue = reader.GetValue(index);
object dbType = columns[index].SchemaColumn.DbType;
string udtTypeName = columns[index].SchemaColumn.UdtTypeName;
if (dbType != null && dbType.ToString() == "Int") {
dbType = 9;
}
if (rawValue == (object)System.DBNull.Value) {
writeNull.Invoke(importer, new object[0]);
continue;
}
object value = reader.GetValue(index);
if (dbType == null) {
writeWithTypeName.Invoke(importer, new object[]{value, udtTypeName});
continue;
}
// A DateTimeOffset with code 26 is passed through without any UTC conversion, using the literal
// code 26.
if (dbType.ToString() == "26" && value is System.DateTimeOffset) {
writeWithType.Invoke(importer, new object[]{value, 26});
continue;
}
if (dbType.ToString() == "26" && value is System.DateTime) {
writeWithType.Invoke(importer, new object[]{((System.DateTime)value).ToUniversalTime(), dbType});
continue;
}
if (mapNodaTime) {
System.Type valueType = value == null ? typeof(object) : value.GetType();
if (valueType.FullName.StartsWith("NodaTime.")) {
if (valueType.Name.Equals("Instant", System.StringComparison.OrdinalIgnoreCase)) {
dbType = 26;
} else if (valueType.Name.Equals("LocalDateTime", System.StringComparison.OrdinalIgnoreCase)) {
dbType = 21;
} else if (valueType.Name.Equals("LocalDate", System.StringComparison.OrdinalIgnoreCase)) {
if (dbType.ToString() != "7") {
throw new System.Exception("Oops! The LocalDate must be mapped correctly. The current DbType is '" + dbType.ToString() + "', when '7' was expecting. You can find more information here: https://github.com/npgsql/npgsql/issues/2623#issuecomment-627622215");
}
} else {
throw new System.Exception("Oops! The current type `" + valueType.FullName + "` is not yet supported." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue2());
}
}
}
if (value != null && convertEnums) {
if (value.GetType().IsEnum) {
System.Type underlyingType = System.Enum.GetUnderlyingType(value.GetType());
value = System.Convert.ChangeType(value, underlyingType);
}
}
if (value != null && dbType.ToString() == "9" && value.GetType().IsEnum) {
value = (int)value;
}
// The jsonb check runs after the enum handling and overrides the column's own code with 36.
string dataTypeName = columns[index].SchemaColumn.DataTypeName;
if (dataTypeName != null && dataTypeName.Equals("jsonb", System.StringComparison.OrdinalIgnoreCase)) {
writeWithType.Invoke(importer, new object[]{value, 36});
continue;
}
writeWithType.Invoke(importer, new object[]{value, dbType});
}
}
System.Reflection.MethodInfo commit = Z.BulkOperations.Internal.CoreExtensions.GetMethodCore(importer.GetType(), "Commit");
if (commit == null) {
commit = Z.BulkOperations.Internal.CoreExtensions.GetMethodCore(importer.GetType(), "Complete");
}
if (commit != null) {
commit.Invoke(importer, new object[0]);
}
} finally {
if (importer != null) {
importer.Dispose();
}
}
return true;
}
/// <summary>
/// Writes database-generated output values back into the source. For every row that is not
/// NOACTION, ZZZ_Index gives the source row position, and each OutputIdentityColumns value is read
/// from its _zzzinserted column. The table must already carry ZZZ_Index, which OnInsertResult and
/// OnUpdateResult fill in before calling here.
/// </summary>
internal void SetInsertedIdentities(BulkContext context, System.Data.DataTable table) {
Z.BulkOperations.BulkOperation operation = context.Operation;
foreach (System.Data.DataRow row in table.Rows) {
if (row["$action"].ToString() != "NOACTION") {
int rowIndex = System.Convert.ToInt32(row["ZZZ_Index"]);
foreach (ColumnMappingState column in operation.Context.OutputIdentityColumns) {
object value = row[column.DefaultValue + "_zzzinserted"];
context.Source.SetValue(rowIndex, column.Metadata, value);
}
}
}
}
public override void OnSimpleAction(BulkContext context) {
ExecuteBinaryImport(context);
}
public override void PrepareDelete(BulkContext context, System.Data.Common.DbCommand command) {
CommandBuilder.BuildDeleteStatement(context, command);
}
public override void PopulateDelete(BulkContext context, System.Data.Common.DbCommand command) {
CommandBuilder.BindBatchParametersForDelete(context, command);
}
/// <summary>
/// No ZZZ_Index is added here, so any call to SetInsertedIdentities relies on the returned table
/// already holding that column.
/// </summary>
public override void OnDeleteResult(BulkContext context, System.Data.DataTable table) {
if (context.Operation.Context.KeepResultTable) {
context.ResultTable = table;
}
if (context.Operation.RequiresRowsAffectedValidation) {
RecordAudit(context.Operation, table);
}
if (context.Operation.Context.OutputIdentityColumns.Count > 0 && context.Operation.ActionType != Z.BulkOperations.BulkOperationActionType.Delete) {
SetInsertedIdentities(context, table);
}
}
public override void FinishDelete(BulkContext context, System.Data.Common.DbCommand command) {
// A result table is read only when audit or KeepResultTable needs one. Otherwise only a row count
// is executed.
if (context.Operation.RequiresRowsAffectedValidation || context.Operation.Context.KeepResultTable) {
System.Data.DataTable table = ExecuteDataTable(command, context.Operation, 0);
OnDeleteResult(context, table);
return;
}
ExecuteNonQuery(command, context.Operation, 0);
}
public override void PrepareInsert(BulkContext context, System.Data.Common.DbCommand command) {
CommandBuilder.BuildInsertStatement(context, command);
}
public override void PopulateInsert(BulkContext context, System.Data.Common.DbCommand command) {
CommandBuilder.BindBatchParametersForMerge(context, command);
}
/// <summary>
/// Insert output rows carry no index, so positions are assigned in row order from StartIndex. With
/// StartIndex 100, three rows get 100, 101 and 102, which requires the rows to come back in batch
/// order.
/// </summary>
public override void OnInsertResult(BulkContext context, System.Data.DataTable table) {
if (context.Operation.RequiresRowsAffectedValidation) {
RecordAudit(context.Operation, table);
}
if (context.Operation.Context.OutputIdentityColumns.Count > 0 && context.Operation.ActionType != Z.BulkOperations.BulkOperationActionType.Delete) {
// The column is added without a type, so it stores text such as "100", which Convert.ToInt32 in
// SetInsertedIdentities parses back.
table.Columns.Add("ZZZ_Index");
for (int index = 0; index < table.Rows.Count; index++) {
table.Rows[index]["ZZZ_Index"] = (object)(context.StartIndex + index);
}
SetInsertedIdentities(context, table);
}
}
public override void FinishInsert(BulkContext context, System.Data.Common.DbCommand command) {
// && binds tighter than ||, so this reads as audit OR (output identities AND not a delete).
bool needsResult = context.Operation.RequiresRowsAffectedValidation || context.Operation.Context.OutputIdentityColumns.Count > 0 && context.Operation.ActionType != Z.BulkOperations.BulkOperationActionType.Delete;
// With UseTemporaryTableIndexes set, the insert's results are read through FinishMerge's index
// matching instead of being numbered in row order.
if (context.Operation.UseTemporaryTableIndexes && needsResult) {
FinishMerge(context, command);
return;
}
if (needsResult) {
System.Data.DataTable table = ExecuteDataTable(command, context.Operation, 0);
OnInsertResult(context, table);
return;
}
ExecuteNonQuery(command, context.Operation, 0);
}
public override void PrepareMerge(BulkContext context, System.Data.Common.DbCommand command) {
CommandBuilder.BuildUpsertStatement(context, command);
}
public override void PopulateMerge(BulkContext context, System.Data.Common.DbCommand command) {
CommandBuilder.BindBatchParametersForUpdate(context, command);
}
/// <summary>
/// Reads every result set and builds one result table whose rows carry ZZZ_Index, so audit and
/// identity write-back can find each source row. A single set is used directly. With two or more
/// sets, the first holds existing or deleted rows and the last holds inserted rows without an
/// index. With three or more, Tables[1] is the result. Inserted rows are given indexes and appended
/// to the result.
/// </summary>
public override void FinishMerge(BulkContext context, System.Data.Common.DbCommand command) {
if (context.Operation.RequiresRowsAffectedValidation || context.Operation.Context.OutputIdentityColumns.Count > 0 && context.Operation.ActionType != Z.BulkOperations.BulkOperationActionType.Delete) {
System.Data.DataSet dataSet = ExecuteDataSet(command, context.Operation, 0);
System.Data.DataTable resultTable = dataSet.Tables[0];
if (dataSet.Tables.Count > 2) {
resultTable = dataSet.Tables[1];
}
// The filter formula applies only to Insert operations with a non-empty
// InsertStagingTableFilterFormula.
bool useFilterFormula = context.Operation.ActionType == Z.BulkOperations.BulkOperationActionType.Insert && !string.IsNullOrEmpty(context.Operation.InsertStagingTableFilterFormula);
if (dataSet.Tables.Count > 1) {
bool hasConditions;
// Merge or synchronize conditions, or the filter formula, select the set-based index assignment
// below instead of the sorted walk.
if (context.Operation.ActionType == Z.BulkOperations.BulkOperationActionType.Merge && (!string.IsNullOrEmpty(context.Operation.MergeMatchedAndFormulaValue) || context.Operation.Context.MergeUpdateConditionColumns.Count > 0 || context.Operation.Context.MergeInsertConditionColumns.Count > 0)) {
hasConditions = true;
} else if (context.Operation.ActionType == Z.BulkOperations.BulkOperationActionType.Synchronize) {
hasConditions = !string.IsNullOrEmpty(context.Operation.SynchronizeMatchedAndFormulaValue) || context.Operation.Context.SynchronizeDeleteConditionColumns.Count > 0 || context.Operation.Context.SynchronizeSoftDeleteColumns.Count > 0;
} else {
hasConditions = false;
}
bool useExistingIndexes = hasConditions | useFilterFormula;
System.Data.DataTable deletedTable = dataSet.Tables[0];
System.Data.DataTable insertedTable = dataSet.Tables[dataSet.Tables.Count - 1];
// A typed int column is added here, unlike the text column used in OnInsertResult.
insertedTable.Columns.Add("ZZZ_Index", typeof(int));
int position = 0;
int insertedPosition = 0;
int startIndex = context.StartIndex;
// Indexes listed in the first set are collected. With the filter formula, each index from
// StartIndex to EndIndex inclusive that appears in the first set goes in order to the next
// inserted row, and more matches than inserted rows throws. Otherwise, each index absent from the
// first set goes to the next inserted row. For example, StartIndex 0, first set {0,2} and two
// inserted rows give the inserted rows indexes 1 and 3.
if (useExistingIndexes) {
System.Collections.Generic.HashSet<int> existingIndexes = new System.Collections.Generic.HashSet<int>();
for (int rowIndex = 0; rowIndex < deletedTable.Rows.Count; rowIndex++) {
existingIndexes.Add(System.Convert.ToInt32(deletedTable.Rows[rowIndex]["ZZZ_Index"]));
}
int endIndex = startIndex + deletedTable.Rows.Count + insertedTable.Rows.Count;
if (insertedTable.Rows.Count > 0) {
if (useFilterFormula) {
for (int index = startIndex; index <= context.EndIndex; index++) {
if (existingIndexes.Contains(index)) {
if (insertedTable.Rows.Count == insertedPosition) {
throw new System.Exception("Oops! More rows than expected has been returned when using the option `InsertStagingTableFilterFormula`." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue40());
}
insertedTable.Rows[insertedPosition]["ZZZ_Index"] = (object)index;
insertedPosition++;
}
}
} else {
for (int index = startIndex; index < endIndex; index++) {
if (!existingIndexes.Contains(index)) {
insertedTable.Rows[insertedPosition]["ZZZ_Index"] = (object)index;
insertedPosition++;
}
}
}
}
} else {
// Walks the indexes from StartIndex up to StartIndex plus both row counts against the result rows
// sorted by ZZZ_Index. An index found at the current sorted position is consumed; any other index
// goes to the next inserted row. For example, StartIndex 10, result indexes 10 and 12 and one
// inserted row give 10 matched, 11 to the inserted row and 12 matched.
int endIndex = startIndex + resultTable.Rows.Count + insertedTable.Rows.Count;
System.Data.DataRow[] sortedRows = resultTable.Select("", "ZZZ_Index");
for (int index = startIndex; index < endIndex; index++) {
// Skips sorted rows that repeat the previous index, so result indexes 10,10 are both consumed
// before index 11 is tested.
while (position != 0 && (position < sortedRows.Length && System.Convert.ToInt32(sortedRows[position]["ZZZ_Index"]) == index - 1)) {
position++;
}
if (position + insertedPosition < endIndex) {
if (position < sortedRows.Length && System.Convert.ToInt32(sortedRows[position]["ZZZ_Index"]) == index) {
position++;
} else {
insertedTable.Rows[insertedPosition]["ZZZ_Index"] = (object)index;
insertedPosition++;
}
}
}
}
// With the filter formula, the inserted set may have columns the result set lacks. They are added
// first because ImportRow copies only columns that already exist in the target table.
if (useFilterFormula) {
foreach (System.Data.DataColumn column in insertedTable.Columns) {
if (!resultTable.Columns.Contains(column.ColumnName)) {
resultTable.Columns.Add(column.ColumnName, column.DataType);
}
}
}
// The indexed inserted rows are appended, so one table holds both the matched and the inserted
// rows.
foreach (System.Data.DataRow row in insertedTable.Rows) {
resultTable.ImportRow(row);
}
// With three or more sets and audit on, old values from the first set are copied onto the matching
// result rows by index.
if (dataSet.Tables.Count > 2 && context.Operation.RequiresRowsAffectedValidation && deletedTable.Rows.Count > 0 && resultTable.Rows.Count > 0) {
CopyDeletedFlags(context, deletedTable, resultTable);
}
}
if (context.Operation.Context.KeepResultTable) {
context.ResultTable = resultTable;
}
if (context.Operation.RequiresRowsAffectedValidation) {
RecordAudit(context.Operation, resultTable);
}
if (context.Operation.Context.OutputIdentityColumns.Count > 0 && context.Operation.ActionType != Z.BulkOperations.BulkOperationActionType.Delete) {
SetInsertedIdentities(context, resultTable);
}
} else {
ExecuteNonQuery(command, context.Operation, 0);
}
}
/// <summary>
/// Before any batch, this runs the synchronize soft-delete statement with the full index range
/// bound. With audit on, its result rows are audited like a batch's. The command uses the
/// operation's TransactionValue, whereas the temporary-table commands use context.Transaction.
/// </summary>
public override void OnActionStarting(BulkContext context) {
System.Data.Common.DbCommand command = context.ConnectionScope.Connection.CreateCommand();
try {
command.Transaction = context.Operation.TransactionValue;
command.CommandTimeout = context.Operation.Context.CommandTimeout;
CommandBuilder.AppendSynchronizeSoftDelete(context, command);
CommandBuilder.BindFullIndexRangeParameters(context, command);
if (context.Operation.RequiresRowsAffectedValidation) {
System.Data.DataTable table = ExecuteDataTable(command, context.Operation, 0);
RecordAudit(context.Operation, table);
} else {
ExecuteNonQuery(command, context.Operation, 0);
}
} finally {
if (command != null) {
((System.IDisposable)command).Dispose();
}
}
}
/// <summary>
/// Sets the transaction and timeout, then appends the staging-table creation SQL to the given
/// command.
/// </summary>
public override System.Data.Common.DbCommand CreateTemporaryTableCommand(BulkContext context, System.Data.Common.DbCommand command) {
command.Transaction = context.Transaction;
command.CommandTimeout = context.Operation.Context.CommandTimeout;
CommandBuilder.AppendCreateTemporaryTable(context, command);
return command;
}
/// <summary>
/// The caller owns the returned command and must dispose it.
/// </summary>
public override System.Data.Common.DbCommand CreateTemporaryTableCommand(BulkContext context) {
System.Data.Common.DbCommand command = context.ConnectionScope.Connection.CreateCommand();
command.Transaction = context.Transaction;
command.CommandTimeout = context.Operation.Context.CommandTimeout;
return CreateTemporaryTableCommand(context, command);
}
/// <summary>
/// Builds the unique index and cluster statements on a scratch command and returns only its text,
/// with the two statements separated by a newline.
/// </summary>
public string BuildTempTableIndexSql(BulkContext context) {
System.Data.Common.DbCommand command = context.ConnectionScope.Connection.CreateCommand();
CommandBuilder.AppendUniqueIndexStatement(context, command);
command.CommandText += System.Environment.NewLine;
CommandBuilder.AppendClusterStatement(context, command);
return command.CommandText;
}
/// <summary>
/// Creates the staging table and, in the same execution, adds its index and cluster statements.
/// Those statements are left out when ProviderInfo.IsSqlAzure is true, when
/// DisableTemporaryTableClusteredIndex is set, or inside a Snapshot isolation transaction.
/// </summary>
public override void OnRetrieveAction(BulkContext context) {
bool isSnapshot = false;
System.Data.Common.DbCommand command = CreateTemporaryTableCommand(context);
try {
isSnapshot = command.Transaction != null && command.Transaction.IsolationLevel == System.Data.IsolationLevel.Snapshot;
if (!context.Operation.Context.ProviderInfo.IsSqlAzure) {
if (!context.Operation.DisableTemporaryTableClusteredIndex) {
if (!isSnapshot) {
command.CommandText += System.Environment.NewLine;
command.CommandText += BuildTempTableIndexSql(context);
}
}
}
ExecuteNonQuery(command, context.Operation, 0);
} finally {
if (command != null) {
((System.IDisposable)command).Dispose();
}
}
}
/// <summary>
/// Sets the transaction and timeout, then appends the staging-table drop SQL to the given command.
/// </summary>
public override System.Data.Common.DbCommand DropTemporaryTableCommand(BulkContext context, System.Data.Common.DbCommand command) {
command.Transaction = context.Transaction;
command.CommandTimeout = context.Operation.Context.CommandTimeout;
CommandBuilder.AppendDropTemporaryTable(context, command);
return command;
}
public override System.Data.Common.DbCommand DropTemporaryTableCommand(BulkContext context) {
System.Data.Common.DbCommand command = context.ConnectionScope.Connection.CreateCommand();
command.Transaction = context.Transaction;
command.CommandTimeout = context.Operation.Context.CommandTimeout;
return DropTemporaryTableCommand(context, command);
}
/// <summary>
/// Drops the staging table on the scope's connection, disposing the command even when execution
/// fails.
/// </summary>
public override void OnSynchronizeAction(BulkContext context) {
System.Data.Common.DbCommand command = DropTemporaryTableCommand(context);
try {
ExecuteNonQuery(command, context.Operation, 0);
} finally {
if (command != null) {
((System.IDisposable)command).Dispose();
}
}
}
public override void OnPreparedAction(BulkContext context) {
ImportBinary(context);
}
public override void PrepareUpdate(BulkContext context, System.Data.Common.DbCommand command) {
CommandBuilder.AppendUpdateStatement(context, command);
}
public override void PopulateUpdate(BulkContext context, System.Data.Common.DbCommand command) {
CommandBuilder.BindBatchParametersForInsert(context, command);
}
/// <summary>
/// Update output returns its index as lowercase zzz_index. Its values are copied into a new
/// ZZZ_Index column for SetInsertedIdentities, and the method throws when zzz_index is missing.
/// </summary>
public override void OnUpdateResult(BulkContext context, System.Data.DataTable table) {
if (context.Operation.Context.KeepResultTable) {
context.ResultTable = table;
}
if (context.Operation.RequiresRowsAffectedValidation) {
RecordAudit(context.Operation, table);
}
if (context.Operation.Context.OutputIdentityColumns.Count > 0 && context.Operation.ActionType != Z.BulkOperations.BulkOperationActionType.Delete) {
if (!table.Columns.Contains("zzz_index")) {
throw new System.Exception("Oops! The internal column `zzz_index` has not been found." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue());
}
table.Columns.Add("ZZZ_Index");
for (int index = 0; index < table.Rows.Count; index++) {
table.Rows[index]["ZZZ_Index"] = table.Rows[index]["zzz_index"];
}
SetInsertedIdentities(context, table);
}
}
/// <summary>
/// With audit on and exactly two result sets, the second set holds the updated rows and the first
/// supplies their old values, copied in by index. In every other case, the first set is used as it
/// is.
/// </summary>
public override void FinishUpdate(BulkContext context, System.Data.Common.DbCommand command) {
if (context.Operation.RequiresRowsAffectedValidation || context.Operation.Context.OutputIdentityColumns.Count > 0 && context.Operation.ActionType != Z.BulkOperations.BulkOperationActionType.Delete) {
System.Data.DataSet dataSet = ExecuteDataSet(command, context.Operation, 0);
System.Data.DataTable table = dataSet.Tables[0];
if (context.Operation.RequiresRowsAffectedValidation && dataSet.Tables.Count == 2) {
table = dataSet.Tables[1];
CopyDeletedFlags(context, dataSet.Tables[0], table);
}
OnUpdateResult(context, table);
return;
}
ExecuteNonQuery(command, context.Operation, 0);
}
/// <summary>
/// Shared SQL builder: every Prepare, Populate and temporary-table method writes its statements and
/// parameters through this one instance.
/// </summary>
internal BulkSqlBuilder CommandBuilder = new BulkSqlBuilder();
public PostgreSqlBulkProvider() {
}
}
