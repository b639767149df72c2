/*
 * Resolves the columns a bulk operation will use by matching entity members and mapping names to
 * columns of the target table schema. Option lambdas are turned into member accessors by
 * ExpressionEvaluator.GetMemberNames, and these are matched against ColumnMappingState entries
 * held in the shared this.Context.PendingBatchNN collections. Matches are flagged, copied into
 * other collections, or given a SchemaColumn plus derived name fields. ResolveColumn is the
 * central name-to-column lookup that most paths call, and it draws on the dictionaries and
 * ambiguity sets of Context.TargetTable, so the target table must be loaded before any resolver
 * runs. Most resolvers capture any failure, or a false result, and rethrow it as one wrapper
 * exception whose inner exception holds the cause.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Linq;
using System.Reflection;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

namespace Z.BulkOperations
{
    public partial class BulkOperation : IDisposable
    {
        #region Methods Private

        /// <summary>
        /// Each member named in MergeMatchedAndConditionLambda selects the columns of
        /// PendingBatch36 that InputFilter.MatchesKey accepts, and each such column is added to
        /// PendingBatch15. No exception is wrapped here, so errors from the evaluator or the filter
        /// reach the caller directly.
        /// </summary>
        private void ResolveMergeMatchedAndConditionExpression()
        {
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberNames(MergeMatchedAndConditionLambda))
            {
                // A new filter is built per member, so the Where predicate below compares each
                // column against that member alone.
                InputFilter filter = new InputFilter { Key = member };

                foreach (ColumnMappingState column in this.Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    this.Context.PendingBatch15.Add(column);
                }
            }
        }

        /// <summary>
        /// Marks the PendingBatch36 columns that match a member of IgnoreOnMergeInsertLambda. The
        /// IsIncluded flag is only set to true here and is never cleared.
        /// </summary>
        private void ResolveIgnoreOnMergeInsertExpression()
        {
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberNames(IgnoreOnMergeInsertLambda))
            {
                NameFilter33 filter = new NameFilter33 { Key = member };

                foreach (ColumnMappingState column in this.Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    column.IsIncluded = true;
                }
            }
        }

        /// <summary>
        /// Uses the same matching scheme with NameFilter34 for IgnoreOnMergeUpdateLambda, setting
        /// IsSkipped to true on every matching column.
        /// </summary>
        private void ResolveIgnoreOnMergeUpdateExpression()
        {
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberNames(IgnoreOnMergeUpdateLambda))
            {
                NameFilter34 filter = new NameFilter34 { Key = member };

                foreach (ColumnMappingState column in this.Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    column.IsSkipped = true;
                }
            }
        }

        /// <summary>
        /// ColumnInputOutputLambda is evaluated twice: once to add input mappings and once to add
        /// output mappings. The output pass runs only after the input pass has succeeded, because a
        /// failed input pass throws first.
        /// </summary>
        private void ResolveInputOutputColumns()
        {
            bool isSuccess1 = false;
            Exception exception1 = null;

            try
            {
                IEnumerable<MemberAccessor> members = ExpressionEvaluator.GetMemberNames(ColumnInputOutputLambda);
                // A false return with no exception also fails this pass. In that case exception1
                // stays null, so the wrapper thrown below has no inner exception.
                isSuccess1 = AddInputColumnMappings(members);
            }
            catch (Exception exception)
            {
                exception1 = exception;
            }

            if (!isSuccess1)
            {
                throw new Exception("An error occured while resolving ColumnInputOutput expression or name. See the inner exception for details.", exception1);
            }

            bool isSuccess = false;
            Exception exception2 = null;
            try
            {
                // The member list is fetched again rather than reused, so this pass gets its own
                // enumeration of the expression's members.
                IEnumerable<MemberAccessor> members = ExpressionEvaluator.GetMemberNames(ColumnInputOutputLambda);
                isSuccess = AddOutputColumnMappings(members);
            }
            catch (Exception exception)
            {
                exception2 = exception;
            }

            if (!isSuccess)
            {
                throw new Exception("An error occured while resolving ColumnInputOutput expression or name. See the inner exception for details.", exception2);
            }
        }

        /// <summary>
        /// Adds member mappings from ColumnInputLambda. Failure is detected the same way as in the
        /// input/output pass, by an exception or a false return.
        /// </summary>
        private void ResolveColumnInput()
        {
            bool isSuccess = false;
            Exception exception = null;

            try
            {
                IEnumerable<MemberAccessor> members = ExpressionEvaluator.GetMemberNames(ColumnInputLambda);
                isSuccess = AddMemberMappings(members);
            }
            catch (Exception e)
            {
                exception = e;
            }

            if (!isSuccess)
            {
                throw new Exception("An error occured while resolving ColumnInput expression or name. See the inner exception for details.", exception);
            }
        }

        /// <summary>
        /// Adds output member mappings from ColumnOutputLambda, failing on an exception or a false
        /// return.
        /// </summary>
        private void ResolveColumnOutput()
        {
            bool isSuccess = false;
            Exception exception = null;

            try
            {
                IEnumerable<MemberAccessor> members = ExpressionEvaluator.GetMemberNames(ColumnOutputLambda);
                isSuccess = AddOutputMemberMappings(members);
            }
            catch (Exception e)
            {
                exception = e;
            }

            if (!isSuccess)
            {
                throw new Exception("An error occured while resolving ColumnOutput expression or name. See the inner exception for details.", exception);
            }
        }

        /// <summary>
        /// Marks a mapping as a primary key for each member named in ColumnPrimaryKeyLambda. If no
        /// existing mapping matches, a new one is created with Direction None and added to
        /// PendingBatch36, PendingBatch11 and PendingBatch23. The column name is chosen in this
        /// order: an exact ColumnNameMap key; then a single ColumnNameMap key accepted by the
        /// schema-prefix test; then the name from TryGetColumnName if it resolves; otherwise the
        /// raw member text.
        /// </summary>
        private void ResolvePrimaryKeys()
        {
            MemberInfo lastMember;
            string memberName;
            Column columnSchema;
            PropertyAccessor accessor;

            bool isSuccess = false;
            Exception exception = null;

            try
            {
                foreach (MemberAccessor item in ExpressionEvaluator.GetMemberNames(ColumnPrimaryKeyLambda))
                {
                    MappingBuilder builder = new MappingBuilder();
                    MemberAccessor member = item;

                    // Find Entity member name
                    builder.PrefixText = member.ToString();
                    lastMember = member.Members.Last();
                    memberName = null;

                    if (ColumnNameMap != null && ColumnNameMap.ContainsKey(builder.PrefixText))
                    {
                        memberName = ColumnNameMap[builder.PrefixText];
                    }
                    else if (ColumnNameMap != null && ColumnNameMap.Keys.Count(builder.HasSchemaPrefix1) == 1)
                    {
                        string key = ColumnNameMap.Keys.Single(builder.HasSchemaPrefix2);
                        // The member is replaced by one built from the map key, so the accessor
                        // below is built from that key and not from the original expression.
                        member = new MemberAccessor(key);
                        memberName = ColumnNameMap[key];
                    }
                    else if (!TryGetColumnName(lastMember, out memberName) || !TryResolveColumn(memberName, this.Context.KeepIdentity, this.IgnoreCase, false))
                    {
                        // if still unable to use from convention then default back to raw name
                        memberName = builder.PrefixText;
                    }

                    // The accessor's text is later compared with existing mappings' Metadata to
                    // decide whether this member is already mapped.
                    accessor = this.Context.SchemaProvider.GetPropertyAccessor(member);

                    // Find table schema column
                    columnSchema = ResolveColumn(memberName, this.Context.KeepIdentity, this.IgnoreCase, false);

                    // Because ResolveColumn is called with returnNullIfMissing false, it throws on
                    // a miss, so columnSchema can't be null from a miss.
                    bool exists = false;

                    foreach (ColumnMappingState column in this.Context.PendingBatch11)
                    {
                        // A match needs both the same Column instance and the same accessor text.
                        // SchemaColumn is compared by reference through the object casts. The same
                        // column reached from a different member therefore still gets its own
                        // mapping.
                        if ((object)column.SchemaColumn == (object)columnSchema && column.Metadata.ToString() == accessor.ToString())
                        {
                            exists = true;

                            // The IsPrimaryKey flag guards the add, so a key named twice in the
                            // expression is placed in PendingBatch23 only once.
                            if (!column.IsPrimaryKey)
                            {
                                column.IsPrimaryKey = true;
                                this.Context.PendingBatch23.Add(column);
                            }

                            break;
                        }
                    }

                    if (!exists)
                    {
                        ColumnMappingState newColumn = new ColumnMappingState() { Metadata = accessor, SchemaColumn = columnSchema, Direction = ColumnMappingDirectionType.None };

                        // Name goes to DefaultValue. EscapedName goes to DataType and is reused as
                        // TableName, since there is no Mapping here to supply a MappingName.
                        newColumn.DefaultValue = newColumn.SchemaColumn.Name;
                        newColumn.DataType = newColumn.SchemaColumn.EscapedName;
                        newColumn.TableName = newColumn.DataType;
                        newColumn.SchemaName = newColumn.SchemaColumn.FullTypeName;

                        // The new mapping joins PendingBatch11 as well, so a later member that
                        // resolves to the same column and accessor text finds it in the loop
                        // above.
                        this.Context.PendingBatch36.Add(newColumn);
                        this.Context.PendingBatch11.Add(newColumn);
                        this.Context.PendingBatch23.Add(newColumn);
                    }
                }

                isSuccess = true;
            }
            catch (Exception e)
            {
                exception = e;
            }

            if (!isSuccess)
            {
                throw new Exception("An error occured while resolving ColumnPrimaryKey expression or name. See the inner exception for details.", exception);
            }
        }

        /// <summary>
        /// Follows the same steps as ResolvePrimaryKeys for ColumnSynchronizeDeleteKeySubsetLambda,
        /// but with no schema-prefix fallback into ColumnNameMap. Membership in PendingBatch24 is
        /// tracked with Contains instead of a flag on the column.
        /// </summary>
        private void ResolveSynchronizeDeleteKeys()
        {
            MemberInfo lastMember;
            string memberName;
            Column columnSchema;
            string rawName;
            PropertyAccessor accessor;

            bool isSuccess = false;
            Exception exception = null;

            try
            {
                foreach (MemberAccessor item in ExpressionEvaluator.GetMemberNames(ColumnSynchronizeDeleteKeySubsetLambda))
                {
                    // Find Entity member name
                    rawName = item.ToString();
                    lastMember = item.Members.Last();
                    memberName = null;

                    // With an exact ColumnNameMap hit, the mapped name is used as is, without
                    // first checking that it resolves. A miss then surfaces from ResolveColumn
                    // below.
                    if (ColumnNameMap != null && ColumnNameMap.ContainsKey(rawName))
                    {
                        memberName = ColumnNameMap[rawName];
                    }
                    else if (!TryGetColumnName(lastMember, out memberName) || !TryResolveColumn(memberName, this.Context.KeepIdentity, this.IgnoreCase, false))
                    {
                        // if still unable to use from convention then default back to raw name
                        memberName = rawName;
                    }

                    accessor = this.Context.SchemaProvider.GetPropertyAccessor(item);

                    // Find table schema column
                    columnSchema = ResolveColumn(memberName, this.Context.KeepIdentity, this.IgnoreCase, false);

                    bool exists = false;

                    foreach (ColumnMappingState column in this.Context.PendingBatch11)
                    {
                        if ((object)column.SchemaColumn == (object)columnSchema && column.Metadata.ToString() == accessor.ToString())
                        {
                            exists = true;

                            // This Contains check prevents duplicates when a key already present
                            // in PendingBatch24 is named again.
                            if (!this.Context.PendingBatch24.Contains(column))
                            {
                                this.Context.PendingBatch24.Add(column);
                            }

                            break;
                        }
                    }

                    if (!exists)
                    {
                        ColumnMappingState newColumn = new ColumnMappingState() { Metadata = accessor, SchemaColumn = columnSchema, Direction = ColumnMappingDirectionType.None };

                        newColumn.DefaultValue = newColumn.SchemaColumn.Name;
                        newColumn.DataType = newColumn.SchemaColumn.EscapedName;
                        newColumn.TableName = newColumn.DataType;
                        newColumn.SchemaName = newColumn.SchemaColumn.FullTypeName;

                        this.Context.PendingBatch36.Add(newColumn);
                        this.Context.PendingBatch11.Add(newColumn);
                        // New mappings go into PendingBatch24 directly, with no Contains check,
                        // because a freshly created mapping can't be in it yet.
                        this.Context.PendingBatch24.Add(newColumn);
                    }
                }

                isSuccess = true;
            }
            catch (Exception e)
            {
                exception = e;
            }

            if (!isSuccess)
            {
                throw new Exception("An error occured while resolving SynchronizeDeletekey expression. See the inner exception for details.", exception);
            }
        }

        /// <summary>
        /// Each of these predicates reports only whether a given context collection is non-empty,
        /// or empty for IsColumnListEmpty. None of them inspects the contents.
        /// </summary>
        private bool HasInputMappings()
        {
            return (this.Context.PendingBatch07.Count > 0);
        }

        private bool HasOutputMappings()
        {
            return (this.Context.PendingBatch08.Count > 0);
        }

        private bool HasPrimaryKeyMappings()
        {
            return (this.Context.PendingBatch09.Count > 0);
        }

        private bool IsColumnListEmpty()
        {
            return (this.Context.PendingBatch05.Count == 0);
        }

        /// <summary>
        /// Resolves each PendingBatch06 mapping by exact, ordinal, case-sensitive lookup of its
        /// DefaultValue among the target table's column names.
        /// </summary>
        private void ResolveColumnsBySchema()
        {
            bool isSuccess = false;
            Exception exception = null;

            try
            {
                // Create dictionary for quick lookup
                Dictionary<string, Column> columns = new Dictionary<string, Column>();
                foreach (var column in this.Context.TargetTable.Columns)
                {
                    // Dictionary.Add throws if two table columns share a name. That throw is
                    // caught and wrapped like any resolution failure.
                    columns.Add(column.Name, column);
                }

                // Resolve
                foreach (ColumnMappingState item in this.Context.PendingBatch06)
                {
                    // A null DefaultValue makes ContainsKey throw ArgumentNullException, which is
                    // also wrapped. A missing name throws with the name in the message.
                    if (!columns.ContainsKey(item.DefaultValue))
                    {
                        throw new Exception(string.Format("The following column could not be found in the table schema: '{0}'", item.DefaultValue));
                    }
                    item.SchemaColumn = columns[item.DefaultValue];
                }

                isSuccess = true;
            }
            catch (Exception e)
            {
                exception = e;
            }

            if (!isSuccess)
            {
                throw new InvalidOperationException("An error occured while resolving a column expression. See the inner exception for details.", exception);
            }
        }

        /// <summary>
        /// Resolves PendingBatch05 mappings by invariant lower-cased name. Names that collide after
        /// lowering are rejected rather than guessed between.
        /// </summary>
        private void ResolveColumnsByLowerName()
        {
            bool isSuccess = false;
            Exception exception = null;

            try
            {
                // Create dictionary for quick lookup
                Dictionary<string, Column> columns = new Dictionary<string, Column>();
                HashSet<string> duplicates = new HashSet<string>();
                foreach (var column in this.Context.TargetTable.Columns)
                {
                    string key = column.Name.ToLower_InvariantCulture_Core();

                    // For example, table columns "Id" and "ID" both give the key "id". The first
                    // column is kept in the dictionary and "id" is recorded as a duplicate.
                    if (!columns.ContainsKey(key))
                    {
                        columns.Add(key, column);
                    }
                    else
                    {
                        duplicates.Add(key);
                    }
                }

                // Resolve
                foreach (ColumnMappingState item in this.Context.PendingBatch05)
                {
                    string key = item.DefaultValue.ToLower_InvariantCulture_Core();

                    // The duplicate check runs before the lookup, so a request for "id" fails even
                    // though the dictionary holds the first "Id" column.
                    if (duplicates.Contains(key))
                    {
                        throw new Exception(string.Format("The following column could not be found or has been found more than once in the table schema: '{0}'", item.DefaultValue));
                    }

                    if (!columns.ContainsKey(key))
                    {
                        throw new Exception(string.Format("The following column could not be found or has been found more than once in the table schema: '{0}'", item.DefaultValue));
                    }

                    item.SchemaColumn = columns[key];
                }

                isSuccess = true;
            }
            catch (Exception e)
            {
                exception = e;
            }

            if (!isSuccess)
            {
                throw new InvalidOperationException("An error occured while resolving a column expression. See the inner exception for details.", exception);
            }
        }

        /// <summary>
        /// Returns false both when ResolveColumn throws and when it returns null. Callers here pass
        /// returnNullIfMissing false, so only a throw produces false.
        /// </summary>
        private bool TryResolveColumn(string name, bool caseSensitive, bool ignoreCase, bool returnNullIfMissing)
        {
            try
            {
                return ResolveColumn(name, caseSensitive, ignoreCase, returnNullIfMissing) != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Looks up a table column by name, choosing between two pairs of TargetTable dictionaries
        /// with UseNameMatching. A missing or ambiguous name throws a Missing Column message, or
        /// returns null when returnNullIfMissing is true and the name simply isn't found. Callers
        /// in this file pass Context.KeepIdentity or item.IsComputed as caseSensitive.
        /// </summary>
        private Column ResolveColumn(string name, bool caseSensitive, bool ignoreCase, bool returnNullIfMissing)
        {
            // Without UseSmartMatchNames, dots become underscores, so "Address.City" becomes
            // "Address_City". With it, dots, underscores and spaces are removed, so
            // "Address.City_Name" becomes "AddressCityName".
            string smartMatch = !UseSmartMatchNames ? name.Replace(".", "_") : name.Replace(".", "").Replace("_", "").Replace(" ", "");

            Dictionary<string, Column> applicableCaseSensitiveList = this.UseNameMatching ? this.Context.TargetTable.TableCaseSensitiveSmartMatch : this.Context.TargetTable.TableCaseSensitive;
            Dictionary<string, Column> applicableCaseInSensitiveList = this.UseNameMatching ? this.Context.TargetTable.TableCaseInsensitiveSmartMatch : this.Context.TargetTable.TableCaseInsensitive;
            HashSet<string> ambiguousCaseInsentiveColumnNames = this.UseNameMatching ? this.Context.TargetTable.AmbiguousCaseInsentiveSmartMatchColumnNames : this.Context.TargetTable.AmbiguousCaseInsentiveColumnNames;

            if (caseSensitive)
            {
                // The case-sensitive path tries the name unchanged first, then the smart-match
                // form. For "Order.Id" with smart matching off, that is "Order.Id" and then
                // "Order_Id".
                if (applicableCaseSensitiveList.ContainsKey(name))
                {
                    return applicableCaseSensitiveList[name];
                }

                if (applicableCaseSensitiveList.ContainsKey(smartMatch))
                {
                    return applicableCaseSensitiveList[smartMatch];
                }

                // The ambiguity check uses the smart-match form, but the lookup that follows uses
                // the unmodified name in the case-insensitive dictionary.
                if (ignoreCase)
                {
                    if (ambiguousCaseInsentiveColumnNames.Contains(smartMatch))
                    {
                        throw new Exception(BuildMissingColumnMessage(name));
                    }

                    if (!applicableCaseInSensitiveList.ContainsKey(name))
                    {
                        throw new Exception(BuildMissingColumnMessage(name));
                    }

                    return applicableCaseInSensitiveList[name];
                }

                // With caseSensitive true and ignoreCase false, a miss always throws, even when
                // returnNullIfMissing is true.
                throw new Exception(BuildMissingColumnMessage(name));
            }

            // The non-case-sensitive path tries the plain name first and uses the smart-match form
            // only when UseSmartMatchNames is on. In both cases the smart-match form must not be
            // in the ambiguous set.
            if (applicableCaseInSensitiveList.ContainsKey(name))
            {
                if (ambiguousCaseInsentiveColumnNames.Contains(smartMatch))
                {
                    throw new Exception(BuildMissingColumnMessage(name));
                }

                return applicableCaseInSensitiveList[name];
            }

            if (UseSmartMatchNames && applicableCaseInSensitiveList.ContainsKey(smartMatch))
            {
                if (ambiguousCaseInsentiveColumnNames.Contains(smartMatch))
                {
                    throw new Exception(BuildMissingColumnMessage(name));
                }

                return applicableCaseInSensitiveList[smartMatch];
            }

            if (returnNullIfMissing)
            {
                return null;
            }

            throw new Exception(BuildMissingColumnMessage(name));
        }

        /// <summary>
        /// Builds the error text from newline-separated parts. The entity type name and the table's
        /// effective name are appended only when they are available.
        /// </summary>
        private string BuildMissingColumnMessage(string columnName)
        {
            string error = "Missing Column : " + columnName;

            if (this.EntityClrType != null)
            {
                error += "\nOn entity : " + this.EntityClrType.Name;
            }

            if (!string.IsNullOrEmpty(this.Context.EffectiveName))
            {
                error += "\nOn Table : " + this.Context.EffectiveName;
            }

            return error;
        }

        /// <summary>
        /// Sets TableName on each PendingBatch32 mapping from its MappingName, or from the
        /// unescaped column Name when MappingName is empty. SchemaName is set from FullTypeName.
        /// SchemaColumn must already be assigned; a null one throws, and the throw is wrapped in
        /// InvalidOperationException.
        /// </summary>
        private void ResolveMappingDirectNames()
        {
            bool isSuccess = false;
            Exception exception = null;

            try
            {
                foreach (ColumnMappingState item in this.Context.PendingBatch32)
                {
                    item.TableName = string.IsNullOrEmpty(item.Mapping.MappingName) ? item.SchemaColumn.Name : item.Mapping.MappingName;
                    item.SchemaName = item.SchemaColumn.FullTypeName;
                }

                isSuccess = true;
            }
            catch (Exception exc)
            {
                exception = exc;
            }

            if (!isSuccess)
            {
                throw new InvalidOperationException("An error occured while resolving mapping by expression. See the inner exception for details.", exception);
            }
        }

        /// <summary>
        /// Resolves each PendingBatch07 mapping from its lambda. A single Column-style attribute
        /// with a non-empty Name is tried first. If the attribute is absent, repeated or fails to
        /// resolve, the mapping falls back to the member or argument name. Both routes fill the
        /// same derived fields.
        /// </summary>
        private void ResolveMappingByExpression()
        {
            bool isSuccess = false;
            Exception exception = null;

            try
            {
                foreach (ColumnMappingState item in this.Context.PendingBatch07)
                {
                    PropertyInfo propertyInfo;
                    object attribute;

                    // The source expression is always the one inspected, since when the two
                    // references are equal they are the same expression.
                    LambdaExpression expression = item.Mapping.LambdaExpression == item.Mapping.LambdaExpressionSource ? item.Mapping.LambdaExpression : item.Mapping.LambdaExpressionSource;
                    Type type = expression.Type;

                    object[] attributes;

                    if (!type.IsEnumCore())
                    {
                        attributes = type.GetCustomAttributesCore(false).Where(AttributeFilter.Instance.IsColumnAttribute2).ToArray();
                    }
                    else
                    {
                        // For enum types, the attributes are read from the enum field named by the
                        // last dot-separated segment of the expression's text.
                        attributes = type.GetFieldCore(expression.ToString().Split('.').Last()).GetCustomAttributes(false).Where(AttributeFilter.Instance.IsColumnAttribute1).ToArray();
                    }

                    // 1 Use Column("Name") attribute override
                    if (attributes.Length == 1)
                    {
                        attribute = attributes[0];
                        propertyInfo = attribute.GetType().GetPropertyCore("Name");

                        if (propertyInfo != null)
                        {
                            object value = propertyInfo.GetValue(attribute, null);
                            if (value != null)
                            {
                                string name = value.ToString();

                                if (!string.IsNullOrEmpty(name))
                                {
                                    try
                                    {
                                        // The override name goes through the same case rules as a
                                        // member name, with item.IsComputed as the case-sensitive
                                        // flag.
                                        item.SchemaColumn = ResolveColumn(name, item.IsComputed, this.IgnoreCase, false);
                                        item.DefaultValue = item.SchemaColumn.Name;
                                        item.DataType = item.SchemaColumn.EscapedName;
                                        item.TableName = string.IsNullOrEmpty(item.Mapping.MappingName) ? item.DataType : item.Mapping.MappingName;
                                        item.SchemaName = item.SchemaColumn.FullTypeName;
                                        // Any failure while applying the override is swallowed by
                                        // the empty catch, and control falls through to resolution
                                        // by member name below.
                                        continue;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                    }

                    // When the two expressions are the same, the mapping's Metadata text is the
                    // name. Otherwise the argument name of the source expression is used.
                    string memberName = item.Mapping.LambdaExpression == item.Mapping.LambdaExpressionSource ? item.Metadata.ToString() : ExpressionEvaluator.GetArgumentName(item.Mapping.LambdaExpressionSource).ToString();

                    // A miss here throws, because returnNullIfMissing is false, and it fails the
                    // whole pass through the wrapper below.
                    item.SchemaColumn = ResolveColumn(memberName, item.IsComputed, this.IgnoreCase, false);
                    item.DefaultValue = item.SchemaColumn.Name;
                    item.DataType = item.SchemaColumn.EscapedName;

                    item.TableName = string.IsNullOrEmpty(item.Mapping.MappingName) ? item.DataType : item.Mapping.MappingName;
                    item.SchemaName = item.SchemaColumn.FullTypeName;
                }

                isSuccess = true;
            }
            catch (Exception exc)
            {
                exception = exc;
            }

            if (!isSuccess)
            {
                throw new Exception("An error occured while resolving mapping by expression. See the inner exception for details.", exception);
            }
        }

        /// <summary>
        /// Resolves each PendingBatch08 mapping by DestinationName. Indexed mappings may miss:
        /// ResolveColumn returns null for them instead of throwing, and they are then dropped. A
        /// miss on a mapping that isn't indexed throws and fails the pass.
        /// </summary>
        private void ResolveMappingByName()
        {
            bool isSuccess = false;
            Exception exception = null;
            try
            {
                List<ColumnMappingState> withErrors = new List<ColumnMappingState>();

                foreach (ColumnMappingState item in this.Context.PendingBatch08)
                {
                    item.SchemaColumn = ResolveColumn(item.Mapping.DestinationName, item.IsComputed, this.IgnoreCase, item.IsIndexed);

                    // Skipping ahead here matters, because the field assignments below would
                    // dereference the null SchemaColumn.
                    if (item.SchemaColumn == null && item.IsIndexed)
                    {
                        withErrors.Add(item);
                        continue;
                    }

                    item.DefaultValue = item.SchemaColumn.Name;
                    item.DataType = item.SchemaColumn.EscapedName;

                    item.TableName = string.IsNullOrEmpty(item.Mapping.MappingName) ? item.DataType : item.Mapping.MappingName;
                }

                // Removal is deferred until the loop ends, so nothing is removed while
                // PendingBatch08 is still being enumerated.
                if (withErrors.Count > 0)
                {
                    withErrors.ForEach(RemoveTrackedEntry);
                }

                isSuccess = true;
            }
            catch (Exception exc)
            {
                exception = exc;
            }

            if (!isSuccess)
            {
                throw new Exception("An error occured while resolving mapping by name. See the inner exception for details", exception);
            }
        }

        #endregion
    }
}
