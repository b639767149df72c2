using System;
using System.Data.SqlClient;

namespace Z.BulkOperations
{
    /// <summary>
    ///     Represents all options you can use to perform bulk insert, merge, update, synchronize or delete.
    /// </summary>
    public partial class BulkOperationOptions : IDisposable
    {
        ///<summary>
        /// property to check if information schema cache has to be disabled 
        ///</summary>
        public bool DisableInformationSchemaCache
        {
            // Every setter in this class follows one pattern: the value goes through a new setter
            // object, is stored in the backing field at once so the getter sees it immediately,
            // and that object's Apply method is queued for the running operation.
            get => OptionFlag208;
            set
            {
                // A fresh setter object per assignment keeps each queued action bound to the value
                // given at that moment, so later assignments never alter earlier queued ones.
                var setter = new DisableInformationSchemaCacheSetter();
                setter.DisableInformationSchemaCache2 = value;
                // The stored value is read back from the setter object rather than taken from
                // value, so the field holds whatever that object returns.
                OptionFlag208 = setter.DisableInformationSchemaCache2;
                // Each assignment queues another action, even when the value is unchanged, so
                // setting a flag twice queues two actions in order.
                PendingActions.Add(setter.ApplyDisableInformationSchemaCache);
            }
        }

        /// <summary>
        /// Result info of the bulkoperation
        /// </summary>
        public ResultInfo ResultInfo
        {
            get => Result;
            set
            {
                // Replacing ResultInfo swaps the object that RowsAffected reads and writes
                // through, so set ResultInfo before RowsAffected or an earlier RowsAffected value
                // is left on the old object.
                var setter = new ResultInfoSetter();
                setter.ResultInfo2 = value;
                Result = setter.ResultInfo2;
                PendingActions.Add(setter.ApplyResultInfo);
            }
        }

        /// <summary>
        /// Number of rows affected by the underlying sql command. 
        /// </summary>
        public int RowsAffected {
           // RowsAffected has no field of its own and lives on Result, so Result must be non-null
           // for both get and set.
           get => Result.RowsAffected;
            set
            {
                var setter = new RowsAffectedSetter();
                setter.RowsAffected2 = value;
                // The value is written into the shared Result object before the action is queued,
                // so anyone holding that ResultInfo sees the change right away.
                Result.RowsAffected = setter.RowsAffected2;
                PendingActions.Add(setter.ApplyRowsAffected);
            }
        }

        ///<summary>
        ///     special property to get or set if RowsAffected must be used.
        ///</summary>
        public bool UseRowsAffected
        {
            get => OptionFlag210;
            set
            {
                // The flag is stored and queued whatever RowsAffected currently holds; the two
                // settings are independent here.
                var setter = new UseRowsAffectedSetter();
                setter.UseRowsAffected2 = value;
                OptionFlag210 = setter.UseRowsAffected2;
                PendingActions.Add(setter.ApplyUseRowsAffected);
            }
        }

        /// <summary>
        /// Gets or sets whether the source is validated to contain no duplicate key.
        /// </summary>
        public bool ValidateNoDuplicateKey
        {
            get => OptionFlag224;
            set
            {
                var setter = new ValidateNoDuplicateKeySetter();
                setter.ValidateNoDuplicateKey2 = value;
                OptionFlag224 = setter.ValidateNoDuplicateKey2;
                PendingActions.Add(setter.ApplyValidateNoDuplicateKey);
            }
        }

        ///<summary>
        ///     Set to enable or disable the creation of a clustered index on the temporary table.
        ///</summary>
        public bool DisableTemporaryTableClusteredIndex
        {
            get => OptionFlag225;
            set
            {
                var setter = new DisableTemporaryTableClusteredIndexSetter();
                setter.DisableTemporaryTableClusteredIndex2 = value;
                OptionFlag225 = setter.DisableTemporaryTableClusteredIndex2;
                PendingActions.Add(setter.ApplyDisableTemporaryTableClusteredIndex);
            }
        }

        ///<summary>
        ///     Set to enable or disable SqlBulkCopy directly.
        ///</summary>
        public bool DisableSqlBulkCopyDirect
        {
            get => OptionFlag223;
            set
            {
                var setter = new DisableSqlBulkCopyDirectSetter();
                setter.DisableSqlBulkCopyDirect2 = value;
                OptionFlag223 = setter.DisableSqlBulkCopyDirect2;
                PendingActions.Add(setter.ApplyDisableSqlBulkCopyDirect);
            }
        }

        ///<summary>
        ///     Setting to enable or disable the overriding of the output clause
        ///</summary>
        public bool ForceOutputFromUnmodifiedRow
        {
            get => OptionFlag222;
            set
            {
                var setter = new ForceOutputFromUnmodifiedRowSetter();
                setter.ForceOutputFromUnmodifiedRow2 = value;
                OptionFlag222 = setter.ForceOutputFromUnmodifiedRow2;
                PendingActions.Add(setter.ApplyForceOutputFromUnmodifiedRow);
            }
        }

        ///<summary>
        ///     Set to enable the truncating of the destination table
        ///</summary>
        public bool? AutoTruncate
        {
            // Null is kept as null and is a third state, distinct from false.
            get => NullableFlagValue211;
            set
            {
                var setter = new AutoTruncateSetter();
                setter.AutoTruncate2 = value;
                // A null assignment is stored and queued like any other value rather than being
                // skipped.
                NullableFlagValue211 = setter.AutoTruncate2;
                PendingActions.Add(setter.ApplyAutoTruncate);
            }
        }

        ///<summary>
        ///     Set to enable the setting to readonly
        ///</summary>
        public bool IsReadOnly
        {
            get => OptionFlag217;
            set
            {
                var setter = new IsReadOnlySetter();
                setter.IsReadOnly2 = value;
                OptionFlag217 = setter.IsReadOnly2;
                PendingActions.Add(setter.ApplyIsReadOnly);
            }
        }

        ///<summary>
        ///     Gets or sets whether check constraints are disabled on insert.
        ///</summary>
        public bool IsCheckConstraintOnInsertDisabled
        {
            get => OptionFlag221;
            set
            {
                // The same pattern holds here although this helper is named as a slot rather than
                // a setter.
                var setter = new CheckConstraintOnInsertSlot();
                setter.IsCheckConstraintOnInsertDisabled2 = value;
                OptionFlag221 = setter.IsCheckConstraintOnInsertDisabled2;
                PendingActions.Add(setter.ApplyIsCheckConstraintOnInsertDisabled);
            }
        }

        ///<summary>
        ///     Sets, or gets SqlBulkCopy options.
        ///</summary>
        public int? SqlBulkCopyOptions
        {
            // Null is stored as given and stays distinct from zero.
            get => NullableCountValue227;
            set
            {
                var setter = new SqlBulkCopyOptionsSetter();
                setter.SqlBulkCopyOptions2 = value;
                // The raw int is kept without checking it against any set of allowed option
                // values.
                NullableCountValue227 = setter.SqlBulkCopyOptions2;
                PendingActions.Add(setter.ApplySqlBulkCopyOptions);
            }
        }

        ///<summary>
        ///     Gets or sets the indication to indicate if the store identity values have to be kept.
        ///</summary>
        public bool MergeKeepIdentity
        {
            get => OptionFlag215;
            set
            {
                var setter = new MergeKeepIdentitySetter();
                setter.MergeKeepIdentity2 = value;
                OptionFlag215 = setter.MergeKeepIdentity2;
                PendingActions.Add(setter.ApplyMergeKeepIdentity);
            }
        }

        ///<summary>
        ///     Gets or sets the indication to indicate if the store identity values have to be kept.
        ///</summary>
        public bool SynchronizeKeepidentity
        {
            get => OptionFlag216;
            set
            {
                // Unlike the other setters, this one's property has no trailing 2, but the value
                // still round-trips through it before being stored.
                var setter = new SynchronizeKeepIdentitySetter();
                setter.SynchronizeKeepIdentity = value;
                OptionFlag216 = setter.SynchronizeKeepIdentity;
                PendingActions.Add(setter.ApplySynchronizeKeepIdentity);
            }
        }

        ///<summary>
        ///     Gets or sets the indication to indicate if the store identity values have to be kept.
        ///</summary>
        public bool InsertKeepIdentity
        {
            get => OptionFlag214;
            set
            {
                var setter = new InsertKeepIdentitySetter();
                setter.InsertKeepIdentity2 = value;
                OptionFlag214 = setter.InsertKeepIdentity2;
                PendingActions.Add(setter.ApplyInsertKeepIdentity);
            }
        }

        ///<summary>
        ///     Gets or sets the indication - Check if the insert of column encrypted must be handled in temp table.
        ///</summary>
        public bool HasColumnEncrypted
        {
            get => OptionFlag212;
            set
            {
                var setter = new HasColumnEncryptedSetter();
                setter.HasColumnEncrypted2 = value;
                OptionFlag212 = setter.HasColumnEncrypted2;
                PendingActions.Add(setter.ApplyHasColumnEncrypted);
            }
        }

        ///<summary>
        ///     Gets or sets whether tempdb is used for encrypted columns.
        ///</summary>
        public bool UseTempDbForColumnEncrypted
        {
            get => OptionFlag213;
            set
            {
                // The value is stored whether or not HasColumnEncrypted is set, and the two flags
                // are queued separately.
                var setter = new TempDbForColumnEncryptedSlot();
                setter.UseTempDbForColumnEncrypted2 = value;
                OptionFlag213 = setter.UseTempDbForColumnEncrypted2;
                PendingActions.Add(setter.ApplyUseTempDbForColumnEncrypted);
            }
        }

        ///<summary>
        ///     Property to check if only delete has to be used.
        ///</summary>
        public bool SynchronizeOnlyDelete
        {
            get => OptionFlag218;
            set
            {
                // Each Synchronize flag is stored and queued on its own, and nothing here checks
                // them against one another.
                var setter = new SynchronizeOnlyDeleteSetter();
                setter.SynchronizeOnlyDelete2 = value;
                OptionFlag218 = setter.SynchronizeOnlyDelete2;
                PendingActions.Add(setter.ApplySynchronizeOnlyDelete);
            }
        }

        ///<summary>
        ///     Property to check if only select, insert and delete has to be used.
        ///</summary>
        public bool SynchronizeIgnoreUpdate
        {
            get => OptionFlag219;
            set
            {
                var setter = new SynchronizeIgnoreUpdateSetter();
                setter.SynchronizeIgnoreUpdate2 = value;
                OptionFlag219 = setter.SynchronizeIgnoreUpdate2;
                PendingActions.Add(setter.ApplySynchronizeIgnoreUpdate);
            }
        }

        /// <summary>
        /// Property to check if the insert step of the synchronization has to be ignored.
        ///</summary>
        public bool SynchronizeIgnoreInsert
        {
            get => OptionFlag220;
            set
            {
                var setter = new SynchronizeIgnoreInsertSetter();
                setter.SynchronizeIgnoreInsert2 = value;
                OptionFlag220 = setter.SynchronizeIgnoreInsert2;
                PendingActions.Add(setter.ApplySynchronizeIgnoreInsert);
            }
        }

        ///<summary>
        ///     Gets or sets the query hint used for the destination.
        ///</summary>
        public string QueryHint
        {
            get => StringValue226;
            set
            {
                // The string, including null or empty, is stored and queued without being trimmed
                // or validated.
                var setter = new QueryHintSetter();
                setter.QueryHint2 = value;
                StringValue226 = setter.QueryHint2;
                PendingActions.Add(setter.ApplyQueryHint);
            }
        }
    }
}
