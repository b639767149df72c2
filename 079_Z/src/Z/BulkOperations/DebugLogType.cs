namespace Z.BulkOperations
{
    /// <summary>(Internal) Represents a DebugLogType.</summary>
    public enum DebugLogType
    {
        /// <summary>Test when AccessorIterator_IsEmpty_IsTrue.</summary>
        AccessorIterator_IsEmpty_IsTrue,

        /// <summary>Test when AccessorIterator_IsEmpty_IsFalse.</summary>
        AccessorIterator_IsEmpty_IsFalse,

        /// <summary>Test when AccessorIterator_IsEnumerable_IsTrue.</summary>
        AccessorIterator_IsEnumerable_IsTrue,

        /// <summary>Test when AccessorIterator_IsEnumerable_IsFalse.</summary>
        AccessorIterator_IsEnumerable_IsFalse,

        /// <summary>Test when AccessorIterator_IsStreaming_IsTrue.</summary>
        AccessorIterator_IsStreaming_IsTrue,

        /// <summary>Test when AccessorIterator_IsStreaming_IsFalse.</summary>
        AccessorIterator_IsStreaming_IsFalse,

        /// <summary>Test when AccessorIterator_IsStreamingAllowed_IsTrue.</summary>
        AccessorIterator_IsStreamingAllowed_IsTrue,

        /// <summary>Test when AccessorIterator_IsStreamingAllowed_IsFalse.</summary>
        AccessorIterator_IsStreamingAllowed_IsFalse,

        /// <summary>Test when AccessorIterator_ResolveEnumerableToList_IsTrue.</summary>
        AccessorIterator_ResolveEnumerableToList_IsTrue,

        /// <summary>Test when AccessorIterator_ResolveEnumerableToList_IsFalse.</summary>
        AccessorIterator_ResolveEnumerableToList_IsFalse,

        /// <summary>Test when AccessorIterator_ResolveToMemory_IsTrue.</summary>
        AccessorIterator_ResolveToMemory_IsTrue,

        /// <summary>Test when AccessorIterator_ResolveToMemory_IsFalse.</summary>
        AccessorIterator_ResolveToMemory_IsFalse,

        /// <summary>Test when AutoMap_HasColumnMapping_IsTrue.</summary>
        AutoMap_HasColumnMapping_IsTrue,

        /// <summary>Test when AutoMap_HasColumnMapping_IsFalse.</summary>
        AutoMap_HasColumnMapping_IsFalse,

        /// <summary>Test when AutoMap_IsByIndexerName_IsTrue.</summary>
        AutoMap_IsByIndexerName_IsTrue,

        /// <summary>Test when AutoMap_IsByIndexerName_IsFalse.</summary>
        AutoMap_IsByIndexerName_IsFalse,

        /// <summary>Test when AutoMap_IsByName_IsTrue.</summary>
        AutoMap_IsByName_IsTrue,

        /// <summary>Test when AutoMap_IsByName_IsFalse.</summary>
        AutoMap_IsByName_IsFalse,

        /// <summary>Test when AutoMap_IsByOrdinal_IsTrue.</summary>
        AutoMap_IsByOrdinal_IsTrue,

        /// <summary>Test when AutoMap_IsByOrdinal_IsFalse.</summary>
        AutoMap_IsByOrdinal_IsFalse,

        /// <summary>Test when AutoMap_ResolveSetByIndexerName_IsTrue.</summary>
        AutoMap_ResolveSetByIndexerName_IsTrue,

        /// <summary>Test when AutoMap_ResolveSetByIndexerName_IsFalse.</summary>
        AutoMap_ResolveSetByIndexerName_IsFalse,

        /// <summary>Test when AutoMap_ResolveSetByName_IsTrue.</summary>
        AutoMap_ResolveSetByName_IsTrue,

        /// <summary>Test when AutoMap_ResolveSetByName_IsFalse.</summary>
        AutoMap_ResolveSetByName_IsFalse,

        /// <summary>Test when AutoMap_ResolveSetByOrdinal_IsTrue.</summary>
        AutoMap_ResolveSetByOrdinal_IsTrue,

        /// <summary>Test when AutoMap_ResolveSetByOrdinal_IsFalse.</summary>
        AutoMap_ResolveSetByOrdinal_IsFalse,

        /// <summary>Test when Batch_ValidateIsBatchDelayIntervalInRange_IsTrue.</summary>
        Batch_ValidateIsBatchDelayIntervalInRange_IsTrue,

        /// <summary>Test when Batch_ValidateIsBatchDelayIntervalInRange_IsFalse.</summary>
        Batch_ValidateIsBatchDelayIntervalInRange_IsFalse,

        /// <summary>Test when Batch_ValidateIsBatchSizeInRange_IsTrue.</summary>
        Batch_ValidateIsBatchSizeInRange_IsTrue,

        /// <summary>Test when Batch_ValidateIsBatchSizeInRange_IsFalse.</summary>
        Batch_ValidateIsBatchSizeInRange_IsFalse,

        /// <summary>Test when Batch_ValidateIsBatchTimeoutInRange_IsTrue.</summary>
        Batch_ValidateIsBatchTimeoutInRange_IsTrue,

        /// <summary>Test when Batch_ValidateIsBatchTimeoutInRange_IsFalse.</summary>
        Batch_ValidateIsBatchTimeoutInRange_IsFalse,

        /// <summary>Test when ColumnExpression_HasConcurrency_IsTrue.</summary>
        ColumnExpression_HasConcurrency_IsTrue,

        /// <summary>Test when ColumnExpression_HasConcurrency_IsFalse.</summary>
        ColumnExpression_HasConcurrency_IsFalse,

        /// <summary>Test when ColumnExpression_HasInput_IsTrue.</summary>
        ColumnExpression_HasInput_IsTrue,

        /// <summary>Test when ColumnExpression_HasInput_IsFalse.</summary>
        ColumnExpression_HasInput_IsFalse,

        /// <summary>Test when ColumnName_HasInput_IsTrue.</summary>
        ColumnName_HasInput_IsTrue,

        /// <summary>Test when ColumnName_HasInput_IsFalse.</summary>
        ColumnName_HasInput_IsFalse,

        /// <summary>Test when ColumnExpression_HasOutput_IsTrue.</summary>
        ColumnExpression_HasOutput_IsTrue,

        /// <summary>Test when ColumnExpression_HasOutput_IsFalse.</summary>
        ColumnExpression_HasOutput_IsFalse,

        /// <summary>Test when ColumnName_HasOutput_IsTrue.</summary>
        ColumnName_HasOutput_IsTrue,

        /// <summary>Test when ColumnName_HasOutput_IsFalse.</summary>
        ColumnName_HasOutput_IsFalse,

        /// <summary>Test when ColumnExpression_HasPrimaryKey_IsTrue.</summary>
        ColumnExpression_HasPrimaryKey_IsTrue,

        /// <summary>Test when ColumnExpression_HasPrimaryKey_IsFalse.</summary>
        ColumnExpression_HasPrimaryKey_IsFalse,

        /// <summary>Test when ColumnName_HasPrimaryKey_IsTrue.</summary>
        ColumnName_HasPrimaryKey_IsTrue,

        /// <summary>Test when ColumnName_HasPrimaryKey_IsFalse.</summary>
        ColumnName_HasPrimaryKey_IsFalse,

        /// <summary>Test when ColumnExpression_HasSynchronizeDeleteKey_IsTrue.</summary>
        ColumnExpression_HasSynchronizeDeleteKey_IsTrue,

        /// <summary>Test when ColumnExpression_HasSynchronizeDeleteKey_IsFalse.</summary>
        ColumnExpression_HasSynchronizeDeleteKey_IsFalse,

        /// <summary>Test when ColumnExpression_ResolveSetConcurrency_IsTrue.</summary>
        ColumnExpression_ResolveSetConcurrency_IsTrue,

        /// <summary>Test when ColumnExpression_ResolveSetConcurrency_IsFalse.</summary>
        ColumnExpression_ResolveSetConcurrency_IsFalse,

        /// <summary>Test when ColumnExpression_ResolveSetInput_IsTrue.</summary>
        ColumnExpression_ResolveSetInput_IsTrue,

        /// <summary>Test when ColumnExpression_ResolveSetInput_IsFalse.</summary>
        ColumnExpression_ResolveSetInput_IsFalse,

        /// <summary>Test when ColumnStagingTableFormulaExpression_IsTrue.</summary>
        ColumnStagingTableFormulaExpression_IsTrue,

        /// <summary>Test when ColumnStagingTableFormulaExpression_IsFalse.</summary>
        ColumnStagingTableFormulaExpression_IsFalse,

        /// <summary>Test when ColumnExpression_ResolveSetOutput_IsTrue.</summary>
        ColumnExpression_ResolveSetOutput_IsTrue,

        /// <summary>Test when ColumnExpression_ResolveSetOutput_IsFalse.</summary>
        ColumnExpression_ResolveSetOutput_IsFalse,

        /// <summary>Test when ColumnExpression_ResolveSetPrimaryKey_IsTrue.</summary>
        ColumnExpression_ResolveSetPrimaryKey_IsTrue,

        /// <summary>Test when ColumnExpression_ResolveSetPrimaryKey_IsFalse.</summary>
        ColumnExpression_ResolveSetPrimaryKey_IsFalse,

        /// <summary>Test when ColumnExpression_ResolveSetSynchronizeDeleteKey_IsTrue.</summary>
        ColumnExpression_ResolveSetSynchronizeDeleteKey_IsTrue,

        /// <summary>Test when ColumnExpression_ResolveSetSynchronizeDeleteKey_IsFalse.</summary>
        ColumnExpression_ResolveSetSynchronizeDeleteKey_IsFalse,

        /// <summary>Test when ColumnMapping_HasColumn_IsTrue.</summary>
        ColumnMapping_HasColumn_IsTrue,

        /// <summary>Test when ColumnMapping_HasColumn_IsFalse.</summary>
        ColumnMapping_HasColumn_IsFalse,

        /// <summary>Test when ColumnMapping_IsStagingColumnRequired_IsTrue.</summary>
        ColumnMapping_IsStagingColumnRequired_IsTrue,

        /// <summary>Test when ColumnMapping_IsStagingColumnRequired_IsFalse.</summary>
        ColumnMapping_IsStagingColumnRequired_IsFalse,

        /// <summary>Test when ColumnMapping_ResolveAddStagingColumn_IsTrue.</summary>
        ColumnMapping_ResolveAddStagingColumn_IsTrue,

        /// <summary>Test when ColumnMapping_ResolveAddStagingColumn_IsFalse.</summary>
        ColumnMapping_ResolveAddStagingColumn_IsFalse,

        /// <summary>Test when ColumnMapping_ResolveCombineColumnMappings_IsTrue.</summary>
        ColumnMapping_ResolveCombineColumnMappings_IsTrue,

        /// <summary>Test when ColumnMapping_ResolveCombineColumnMappings_IsFalse.</summary>
        ColumnMapping_ResolveCombineColumnMappings_IsFalse,

        /// <summary>Test when ColumnMapping_ResolveSetInsertColumn_IsTrue.</summary>
        ColumnMapping_ResolveSetInsertColumn_IsTrue,

        /// <summary>Test when ColumnMapping_ResolveSetInsertColumn_IsFalse.</summary>
        ColumnMapping_ResolveSetInsertColumn_IsFalse,

        /// <summary>Test when ColumnMapping_ResolveSetMapping_IsTrue.</summary>
        ColumnMapping_ResolveSetMapping_IsTrue,

        /// <summary>Test when ColumnMapping_ResolveSetMapping_IsFalse.</summary>
        ColumnMapping_ResolveSetMapping_IsFalse,

        /// <summary>Test when ColumnMapping_ResolveSetOutputDeletedColumn_IsTrue.</summary>
        ColumnMapping_ResolveSetOutputDeletedColumn_IsTrue,

        /// <summary>Test when ColumnMapping_ResolveSetOutputDeletedColumn_IsFalse.</summary>
        ColumnMapping_ResolveSetOutputDeletedColumn_IsFalse,

        /// <summary>Test when ColumnMapping_ResolveSetOutputInsertedColumn_IsTrue.</summary>
        ColumnMapping_ResolveSetOutputInsertedColumn_IsTrue,

        /// <summary>Test when ColumnMapping_ResolveSetOutputInsertedColumn_IsFalse.</summary>
        ColumnMapping_ResolveSetOutputInsertedColumn_IsFalse,

        /// <summary>Test when ColumnMapping_ResolveSetStagingColumn_IsTrue.</summary>
        ColumnMapping_ResolveSetStagingColumn_IsTrue,

        /// <summary>Test when ColumnMapping_ResolveSetStagingColumn_IsFalse.</summary>
        ColumnMapping_ResolveSetStagingColumn_IsFalse,

        /// <summary>Test when ColumnMapping_ResolveSetStagingPKColumn_IsTrue.</summary>
        ColumnMapping_ResolveSetStagingPKColumn_IsTrue,

        /// <summary>Test when ColumnMapping_ResolveSetStagingPKColumn_IsFalse.</summary>
        ColumnMapping_ResolveSetStagingPKColumn_IsFalse,

        /// <summary>Test when ColumnMapping_ResolveSetUpdateColumn_IsTrue.</summary>
        ColumnMapping_ResolveSetUpdateColumn_IsTrue,

        /// <summary>Test when ColumnMapping_ResolveSetUpdateColumn_IsFalse.</summary>
        ColumnMapping_ResolveSetUpdateColumn_IsFalse,

        /// <summary>Test when ColumnMappingDestination_HasExpression_IsTrue.</summary>
        ColumnMappingDestination_HasExpression_IsTrue,

        /// <summary>Test when ColumnMappingDestination_HasExpression_IsFalse.</summary>
        ColumnMappingDestination_HasExpression_IsFalse,

        /// <summary>Test when ColumnMappingDestination_HasName_IsTrue.</summary>
        ColumnMappingDestination_HasName_IsTrue,

        /// <summary>Test when ColumnMappingDestination_HasName_IsFalse.</summary>
        ColumnMappingDestination_HasName_IsFalse,

        /// <summary>Test when ColumnMappingDestination_HasOrdinal_IsTrue.</summary>
        ColumnMappingDestination_HasOrdinal_IsTrue,

        /// <summary>Test when ColumnMappingDestination_HasOrdinal_IsFalse.</summary>
        ColumnMappingDestination_HasOrdinal_IsFalse,

        /// <summary>Test when ColumnMappingDestination_IsCaseSensitive_IsTrue.</summary>
        ColumnMappingDestination_IsCaseSensitive_IsTrue,

        /// <summary>Test when ColumnMappingDestination_IsCaseSensitive_IsFalse.</summary>
        ColumnMappingDestination_IsCaseSensitive_IsFalse,

        /// <summary>Test when ColumnMappingDestination_ResolveDestination_IsTrue.</summary>
        ColumnMappingDestination_ResolveDestination_IsTrue,

        /// <summary>Test when ColumnMappingDestination_ResolveDestination_IsFalse.</summary>
        ColumnMappingDestination_ResolveDestination_IsFalse,

        /// <summary>Test when ColumnMappingDestination_ResolveDestinationCaseSensitive_IsTrue.</summary>
        ColumnMappingDestination_ResolveDestinationCaseSensitive_IsTrue,

        /// <summary>Test when ColumnMappingDestination_ResolveDestinationCaseSensitive_IsFalse.</summary>
        ColumnMappingDestination_ResolveDestinationCaseSensitive_IsFalse,

        /// <summary>Test when ColumnMappingDestination_ResolveSetFromExpression_IsTrue.</summary>
        ColumnMappingDestination_ResolveSetFromExpression_IsTrue,

        /// <summary>Test when ColumnMappingDestination_ResolveSetFromExpression_IsFalse.</summary>
        ColumnMappingDestination_ResolveSetFromExpression_IsFalse,

        /// <summary>Test when ColumnMappingDestination_ResolveSetFromName_IsTrue.</summary>
        ColumnMappingDestination_ResolveSetFromName_IsTrue,

        /// <summary>Test when ColumnMappingDestination_ResolveSetFromName_IsFalse.</summary>
        ColumnMappingDestination_ResolveSetFromName_IsFalse,

        /// <summary>Test when ColumnMappingDestination_ResolveSetFromOrdinal_IsTrue.</summary>
        ColumnMappingDestination_ResolveSetFromOrdinal_IsTrue,

        /// <summary>Test when ColumnMappingDestination_ResolveSetFromOrdinal_IsFalse.</summary>
        ColumnMappingDestination_ResolveSetFromOrdinal_IsFalse,

        /// <summary>Test when ColumnMappingDestination_ValidateIsAllMappingSingle_IsTrue.</summary>
        ColumnMappingDestination_ValidateIsAllMappingSingle_IsTrue,

        /// <summary>Test when ColumnMappingDestination_ValidateIsAllMappingSingle_IsFalse.</summary>
        ColumnMappingDestination_ValidateIsAllMappingSingle_IsFalse,

        /// <summary>Test when ColumnMappingDestination_ValidateIsAllSetted_IsTrue.</summary>
        ColumnMappingDestination_ValidateIsAllSetted_IsTrue,

        /// <summary>Test when ColumnMappingDestination_ValidateIsAllSetted_IsFalse.</summary>
        ColumnMappingDestination_ValidateIsAllSetted_IsFalse,

        /// <summary>Test when ColumnMappingDestination_ValidateIsOrdinalInRange_IsTrue.</summary>
        ColumnMappingDestination_ValidateIsOrdinalInRange_IsTrue,

        /// <summary>Test when ColumnMappingDestination_ValidateIsOrdinalInRange_IsFalse.</summary>
        ColumnMappingDestination_ValidateIsOrdinalInRange_IsFalse,

        /// <summary>Test when Column_HasGuidIdentity_IsTrue.</summary>
        Column_HasGuidIdentity_IsTrue,

        /// <summary>Test when Column_HasGuidIdentity_IsFalse.</summary>
        Column_HasGuidIdentity_IsFalse,

        /// <summary>Test when Column_ResolveGuidIdentity_IsTrue.</summary>
        Column_ResolveGuidIdentity_IsTrue,

        /// <summary>Test when Column_ResolveGuidIdentity_IsFalse.</summary>
        Column_ResolveGuidIdentity_IsFalse,

        /// <summary>Test when ColumnMappingSource_HasExpression_IsTrue.</summary>
        ColumnMappingSource_HasExpression_IsTrue,

        /// <summary>Test when ColumnMappingSource_HasExpression_IsFalse.</summary>
        ColumnMappingSource_HasExpression_IsFalse,

        /// <summary>Test when ColumnMappingSource_HasName_IsTrue.</summary>
        ColumnMappingSource_HasName_IsTrue,

        /// <summary>Test when ColumnMappingSource_HasName_IsFalse.</summary>
        ColumnMappingSource_HasName_IsFalse,

        /// <summary>Test when ColumnMappingSource_HasOrdinal_IsTrue.</summary>
        ColumnMappingSource_HasOrdinal_IsTrue,

        /// <summary>Test when ColumnMappingSource_HasOrdinal_IsFalse.</summary>
        ColumnMappingSource_HasOrdinal_IsFalse,

        /// <summary>Test when ColumnMappingSource_HasSourceValue_IsTrue.</summary>
        ColumnMappingSource_HasSourceValue_IsTrue,

        /// <summary>Test when ColumnMappingSource_HasSourceValue_IsFalse.</summary>
        ColumnMappingSource_HasSourceValue_IsFalse,

        /// <summary>Test when ColumnMappingSource_HasSourceValueFactory_IsTrue.</summary>
        ColumnMappingSource_HasSourceValueFactory_IsTrue,

        /// <summary>Test when ColumnMappingSource_HasSourceValueFactory_IsFalse.</summary>
        ColumnMappingSource_HasSourceValueFactory_IsFalse,

        /// <summary>Test when ColumnMappingSource_IsOrdinalImplicitSupported_IsTrue.</summary>
        ColumnMappingSource_IsOrdinalImplicitSupported_IsTrue,

        /// <summary>Test when ColumnMappingSource_IsOrdinalImplicitSupported_IsFalse.</summary>
        ColumnMappingSource_IsOrdinalImplicitSupported_IsFalse,

        /// <summary>Test when ColumnMappingSource_ResolveSetFromExpression_IsTrue.</summary>
        ColumnMappingSource_ResolveSetFromExpression_IsTrue,

        /// <summary>Test when ColumnMappingSource_ResolveSetFromExpression_IsFalse.</summary>
        ColumnMappingSource_ResolveSetFromExpression_IsFalse,

        /// <summary>Test when ColumnMappingSource_ResolveSetFromName_IsTrue.</summary>
        ColumnMappingSource_ResolveSetFromName_IsTrue,

        /// <summary>Test when ColumnMappingSource_ResolveSetFromName_IsFalse.</summary>
        ColumnMappingSource_ResolveSetFromName_IsFalse,

        /// <summary>Test when ColumnMappingSource_ResolveSetFromOrdinal_IsTrue.</summary>
        ColumnMappingSource_ResolveSetFromOrdinal_IsTrue,

        /// <summary>Test when ColumnMappingSource_ResolveSetFromOrdinal_IsFalse.</summary>
        ColumnMappingSource_ResolveSetFromOrdinal_IsFalse,

        /// <summary>Test when ColumnMappingSource_ResolveSetFromValue_IsTrue.</summary>
        ColumnMappingSource_ResolveSetFromValue_IsTrue,

        /// <summary>Test when ColumnMappingSource_ResolveSetFromValue_IsFalse.</summary>
        ColumnMappingSource_ResolveSetFromValue_IsFalse,

        /// <summary>Test when ColumnMappingSource_ResolveSetFromValueFactory_IsTrue.</summary>
        ColumnMappingSource_ResolveSetFromValueFactory_IsTrue,

        /// <summary>Test when ColumnMappingSource_ResolveSetFromValueFactory_IsFalse.</summary>
        ColumnMappingSource_ResolveSetFromValueFactory_IsFalse,

        /// <summary>Test when ColumnMappingSource_ValidateIsAllSetted_IsTrue.</summary>
        ColumnMappingSource_ValidateIsAllSetted_IsTrue,

        /// <summary>Test when ColumnMappingSource_ValidateIsAllSetted_IsFalse.</summary>
        ColumnMappingSource_ValidateIsAllSetted_IsFalse,

        /// <summary>Test when ColumnMappingSource_ValidateIsOrdinalInRange_IsTrue.</summary>
        ColumnMappingSource_ValidateIsOrdinalInRange_IsTrue,

        /// <summary>Test when ColumnMappingSource_ValidateIsOrdinalInRange_IsFalse.</summary>
        ColumnMappingSource_ValidateIsOrdinalInRange_IsFalse,

        /// <summary>Test when Connection_IsConnectionString_IsTrue.</summary>
        Connection_IsConnectionString_IsTrue,

        /// <summary>Test when Connection_IsConnectionString_IsFalse.</summary>
        Connection_IsConnectionString_IsFalse,

        /// <summary>Test when Connection_IsDynamicRequired_IsTrue.</summary>
        Connection_IsDynamicRequired_IsTrue,

        /// <summary>Test when Connection_IsDynamicRequired_IsFalse.</summary>
        Connection_IsDynamicRequired_IsFalse,

        /// <summary>Test when Connection_IsInstance_IsTrue.</summary>
        Connection_IsInstance_IsTrue,

        /// <summary>Test when Connection_IsInstance_IsFalse.</summary>
        Connection_IsInstance_IsFalse,

        /// <summary>Test when Connection_IsNameSetted_IsTrue.</summary>
        Connection_IsNameSetted_IsTrue,

        /// <summary>Test when Connection_IsNameSetted_IsFalse.</summary>
        Connection_IsNameSetted_IsFalse,

        /// <summary>Test when Connection_IsProviderNameSetted_IsTrue.</summary>
        Connection_IsProviderNameSetted_IsTrue,

        /// <summary>Test when Connection_IsProviderNameSetted_IsFalse.</summary>
        Connection_IsProviderNameSetted_IsFalse,

        /// <summary>Test when Connection_IsTypeSetted_IsTrue.</summary>
        Connection_IsTypeSetted_IsTrue,

        /// <summary>Test when Connection_IsTypeSetted_IsFalse.</summary>
        Connection_IsTypeSetted_IsFalse,

        /// <summary>Test when Connection_ResolveSetConnectionStringFromKey_IsTrue.</summary>
        Connection_ResolveSetConnectionStringFromKey_IsTrue,

        /// <summary>Test when Connection_ResolveSetConnectionStringFromKey_IsFalse.</summary>
        Connection_ResolveSetConnectionStringFromKey_IsFalse,

        /// <summary>Test when Connection_ResolveSetTypeByConnection_IsTrue.</summary>
        Connection_ResolveSetTypeByConnection_IsTrue,

        /// <summary>Test when Connection_ResolveSetTypeByConnection_IsFalse.</summary>
        Connection_ResolveSetTypeByConnection_IsFalse,

        /// <summary>Test when Connection_ResolveSetTypeFromAssembly_IsTrue.</summary>
        Connection_ResolveSetTypeFromAssembly_IsTrue,

        /// <summary>Test when Connection_ResolveSetTypeFromAssembly_IsFalse.</summary>
        Connection_ResolveSetTypeFromAssembly_IsFalse,

        /// <summary>Test when Connection_TryResolveSetTypeByProviderName_IsTrue.</summary>
        Connection_TryResolveSetTypeByProviderName_IsTrue,

        /// <summary>Test when Connection_TryResolveSetTypeByProviderName_IsFalse.</summary>
        Connection_TryResolveSetTypeByProviderName_IsFalse,

        /// <summary>Test when Connection_ValidateIsDynamic_IsTrue.</summary>
        Connection_ValidateIsDynamic_IsTrue,

        /// <summary>Test when Connection_ValidateIsDynamic_IsFalse.</summary>
        Connection_ValidateIsDynamic_IsFalse,

        /// <summary>Test when Connection_ValidateIsExclusive_IsTrue.</summary>
        Connection_ValidateIsExclusive_IsTrue,

        /// <summary>Test when Connection_ValidateIsExclusive_IsFalse.</summary>
        Connection_ValidateIsExclusive_IsFalse,

        /// <summary>Test when Connection_ValidateIsNameExists_IsTrue.</summary>
        Connection_ValidateIsNameExists_IsTrue,

        /// <summary>Test when Connection_ValidateIsNameExists_IsFalse.</summary>
        Connection_ValidateIsNameExists_IsFalse,

        /// <summary>Test when Connection_ValidateIsSetted_IsTrue.</summary>
        Connection_ValidateIsSetted_IsTrue,

        /// <summary>Test when Connection_ValidateIsSetted_IsFalse.</summary>
        Connection_ValidateIsSetted_IsFalse,

        /// <summary>Test when Connection_ValidateIsStateOpen_IsTrue.</summary>
        Connection_ValidateIsStateOpen_IsTrue,

        /// <summary>Test when Connection_ValidateIsStateOpen_IsFalse.</summary>
        Connection_ValidateIsStateOpen_IsFalse,

        /// <summary>Test when DataSource_ResolveToAccessorIterator_IsTrue.</summary>
        DataSource_ResolveToAccessorIterator_IsTrue,

        /// <summary>Test when DataSource_ResolveToAccessorIterator_IsFalse.</summary>
        DataSource_ResolveToAccessorIterator_IsFalse,

        /// <summary>Test when DataSource_ValidateIsSetted_IsTrue.</summary>
        DataSource_ValidateIsSetted_IsTrue,

        /// <summary>Test when DataSource_ValidateIsSetted_IsFalse.</summary>
        DataSource_ValidateIsSetted_IsFalse,

        /// <summary>Test when DestinationTableName_IsSetted_IsTrue.</summary>
        DestinationTableName_IsSetted_IsTrue,

        /// <summary>Test when DestinationTableName_IsSetted_IsFalse.</summary>
        DestinationTableName_IsSetted_IsFalse,

        /// <summary>Test when DestinationTableName_TryResolveFromDataSource_IsTrue.</summary>
        DestinationTableName_TryResolveFromDataSource_IsTrue,

        /// <summary>Test when DestinationTableName_TryResolveFromDataSource_IsFalse.</summary>
        DestinationTableName_TryResolveFromDataSource_IsFalse,

        /// <summary>Test when DestinationTableName_ValidateIsSetted_IsTrue.</summary>
        DestinationTableName_ValidateIsSetted_IsTrue,

        /// <summary>Test when DestinationTableName_ValidateIsSetted_IsFalse.</summary>
        DestinationTableName_ValidateIsSetted_IsFalse,

        /// <summary>Test when InformationSchemaTable_IsInMemory_IsTrue.</summary>
        InformationSchemaTable_IsInMemory_IsTrue,

        /// <summary>Test when InformationSchemaTable_IsInMemory_IsFalse.</summary>
        InformationSchemaTable_IsInMemory_IsFalse,

        /// <summary>Test when InformationSchemaTable_ResolveAddToMemory_IsTrue.</summary>
        InformationSchemaTable_ResolveAddToMemory_IsTrue,

        /// <summary>Test when InformationSchemaTable_ResolveAddToMemory_IsFalse.</summary>
        InformationSchemaTable_ResolveAddToMemory_IsFalse,

        /// <summary>Test when InformationSchemaTable_ResolveSetFromDatabase_IsTrue.</summary>
        InformationSchemaTable_ResolveSetFromDatabase_IsTrue,

        /// <summary>Test when InformationSchemaTable_ResolveSetFromDatabase_IsFalse.</summary>
        InformationSchemaTable_ResolveSetFromDatabase_IsFalse,

        /// <summary>Test when InformationSchemaTable_ResolveSetFromMemory_IsTrue.</summary>
        InformationSchemaTable_ResolveSetFromMemory_IsTrue,

        /// <summary>Test when InformationSchemaTable_ResolveSetFromMemory_IsFalse.</summary>
        InformationSchemaTable_ResolveSetFromMemory_IsFalse,

        /// <summary>Test when InformationSchemaTable_ResolveSetKey_IsTrue.</summary>
        InformationSchemaTable_ResolveSetKey_IsTrue,

        /// <summary>Test when InformationSchemaTable_ResolveSetKey_IsFalse.</summary>
        InformationSchemaTable_ResolveSetKey_IsFalse,

        /// <summary>Test when Internal_ResolveSetInternal_IsTrue.</summary>
        Internal_ResolveSetInternal_IsTrue,

        /// <summary>Test when Internal_ResolveSetInternal_IsFalse.</summary>
        Internal_ResolveSetInternal_IsFalse,

        /// <summary>Test when Notification_ValidateIsInRange_IsTrue.</summary>
        Notification_ValidateIsInRange_IsTrue,

        /// <summary>Test when Notification_ValidateIsInRange_IsFalse.</summary>
        Notification_ValidateIsInRange_IsFalse,

        /// <summary>Test when Parallel_IsEnabled_IsTrue.</summary>
        Parallel_IsEnabled_IsTrue,

        /// <summary>Test when Parallel_IsEnabled_IsFalse.</summary>
        Parallel_IsEnabled_IsFalse,

        /// <summary>Test when Parallel_ValidateIsBatchByTaskInRange_IsTrue.</summary>
        Parallel_ValidateIsBatchByTaskInRange_IsTrue,

        /// <summary>Test when Parallel_ValidateIsBatchByTaskInRange_IsFalse.</summary>
        Parallel_ValidateIsBatchByTaskInRange_IsFalse,

        /// <summary>Test when Parallel_ValidateIsMinBatchInRange_IsTrue.</summary>
        Parallel_ValidateIsMinBatchInRange_IsTrue,

        /// <summary>Test when Parallel_ValidateIsMinBatchInRange_IsFalse.</summary>
        Parallel_ValidateIsMinBatchInRange_IsFalse,

        /// <summary>Test when Parallel_ValidateIsMinRecordInRange_IsTrue.</summary>
        Parallel_ValidateIsMinRecordInRange_IsTrue,

        /// <summary>Test when Parallel_ValidateIsMinRecordInRange_IsFalse.</summary>
        Parallel_ValidateIsMinRecordInRange_IsFalse,

        /// <summary>Test when PrimaryKey_IsOperationRequired_IsTrue.</summary>
        PrimaryKey_IsOperationRequired_IsTrue,

        /// <summary>Test when PrimaryKey_IsOperationRequired_IsFalse.</summary>
        PrimaryKey_IsOperationRequired_IsFalse,

        /// <summary>Test when PrimaryKey_IsRequired_IsTrue.</summary>
        PrimaryKey_IsRequired_IsTrue,

        /// <summary>Test when PrimaryKey_IsRequired_IsFalse.</summary>
        PrimaryKey_IsRequired_IsFalse,

        /// <summary>Test when PrimaryKey_IsSetted_IsTrue.</summary>
        PrimaryKey_IsSetted_IsTrue,

        /// <summary>Test when PrimaryKey_IsSetted_IsFalse.</summary>
        PrimaryKey_IsSetted_IsFalse,

        /// <summary>Test when PrimaryKey_TryResolveSetFromDatabase_IsTrue.</summary>
        PrimaryKey_TryResolveSetFromDatabase_IsTrue,

        /// <summary>Test when PrimaryKey_TryResolveSetFromDatabase_IsFalse.</summary>
        PrimaryKey_TryResolveSetFromDatabase_IsFalse,

        /// <summary>Test when PrimaryKey_TryResolveSetFromIdentity_IsTrue.</summary>
        PrimaryKey_TryResolveSetFromIdentity_IsTrue,

        /// <summary>Test when PrimaryKey_TryResolveSetFromIdentity_IsFalse.</summary>
        PrimaryKey_TryResolveSetFromIdentity_IsFalse,

        /// <summary>Test when PrimaryKey_ValidateIsSetted_IsTrue.</summary>
        PrimaryKey_ValidateIsSetted_IsTrue,

        /// <summary>Test when PrimaryKey_ValidateIsSetted_IsFalse.</summary>
        PrimaryKey_ValidateIsSetted_IsFalse,

        /// <summary>Test when Provider_ResolveSetProvider_IsTrue.</summary>
        Provider_ResolveSetProvider_IsTrue,

        /// <summary>Test when Provider_ResolveSetProvider_IsFalse.</summary>
        Provider_ResolveSetProvider_IsFalse,

        /// <summary>Test when SqlBulkCopy_HasOptions_IsTrue.</summary>
        SqlBulkCopy_HasOptions_IsTrue,

        /// <summary>Test when SqlBulkCopy_HasOptions_IsFalse.</summary>
        SqlBulkCopy_HasOptions_IsFalse,

        /// <summary>Test when SqlBulkCopy_ValidateIsOptionsCompatible_IsTrue.</summary>
        SqlBulkCopy_ValidateIsOptionsCompatible_IsTrue,

        /// <summary>Test when SqlBulkCopy_ValidateIsOptionsCompatible_IsFalse.</summary>
        SqlBulkCopy_ValidateIsOptionsCompatible_IsFalse,

        /// <summary>Test when TemporaryTable_ValidateIsBatchByTableInRange_IsTrue.</summary>
        TemporaryTable_ValidateIsBatchByTableInRange_IsTrue,

        /// <summary>Test when TemporaryTable_ValidateIsBatchByTableInRange_IsFalse.</summary>
        TemporaryTable_ValidateIsBatchByTableInRange_IsFalse,

        /// <summary>Test when TemporaryTable_ValidateIsBatchInsertBatchSizeInRange_IsTrue.</summary>
        TemporaryTable_ValidateIsBatchInsertBatchSizeInRange_IsTrue,

        /// <summary>Test when TemporaryTable_ValidateIsBatchInsertBatchSizeInRange_IsFalse.</summary>
        TemporaryTable_ValidateIsBatchInsertBatchSizeInRange_IsFalse,

        /// <summary>Test when TemporaryTable_ValidateIsMinRecordInRange_IsTrue.</summary>
        TemporaryTable_ValidateIsMinRecordInRange_IsTrue,

        /// <summary>Test when TemporaryTable_ValidateIsMinRecordInRange_IsFalse.</summary>
        TemporaryTable_ValidateIsMinRecordInRange_IsFalse,

        /// <summary>Test when Transaction_IsTypeSetted_IsTrue.</summary>
        Transaction_IsTypeSetted_IsTrue,

        /// <summary>Test when Transaction_IsTypeSetted_IsFalse.</summary>
        Transaction_IsTypeSetted_IsFalse,

        /// <summary>Test when Transaction_ValidateIsExclusive_IsTrue.</summary>
        Transaction_ValidateIsExclusive_IsTrue,

        /// <summary>Test when Transaction_ValidateIsExclusive_IsFalse.</summary>
        Transaction_ValidateIsExclusive_IsFalse,

        /// <summary>Test when Transaction_ValidateIsValid_IsTrue.</summary>
        Transaction_ValidateIsValid_IsTrue,

        /// <summary>Test when Transaction_ValidateIsValid_IsFalse.</summary>
        Transaction_ValidateIsValid_IsFalse,

        /// <summary>Test when Transaction_ValidateTypeIsValid_IsTrue.</summary>
        Transaction_ValidateTypeIsValid_IsTrue,

        /// <summary>Test when Transaction_ValidateTypeIsValid_IsFalse.</summary>
        Transaction_ValidateTypeIsValid_IsFalse,

        /// <summary>Test when DbActionFactory_Update_ResolveSetTemporaryTableActions_IsTrue.</summary>
        DbActionFactory_Update_ResolveSetTemporaryTableActions_IsTrue,

        /// <summary>Test when DbActionFactory_Update_ResolveSetTemporaryTableActions_IsFalse.</summary>
        DbActionFactory_Update_ResolveSetTemporaryTableActions_IsFalse,

        /// <summary>Test when DbActionFactory_Update_ResolveSetSqlStatementActions_IsTrue.</summary>
        DbActionFactory_Update_ResolveSetSqlStatementActions_IsTrue,

        /// <summary>Test when DbActionFactory_Update_ResolveSetSqlStatementActions_IsFalse.</summary>
        DbActionFactory_Update_ResolveSetSqlStatementActions_IsFalse,

        /// <summary>Test when DbActionFactory_Update_Resolve_IsTrue.</summary>
        DbActionFactory_Update_Resolve_IsTrue,

        /// <summary>Test when DbActionFactory_Update_Resolve_IsFalse.</summary>
        DbActionFactory_Update_Resolve_IsFalse,

        /// <summary>Test when DbActionFactory_Update_IsSqlStatement_IsTrue.</summary>
        DbActionFactory_Update_IsSqlStatement_IsTrue,

        /// <summary>Test when DbActionFactory_Update_IsSqlStatement_IsFalse.</summary>
        DbActionFactory_Update_IsSqlStatement_IsFalse,

        /// <summary>Test when DbActionFactory_TemporaryTable_ResolveSplitByLimit_IsTrue.</summary>
        DbActionFactory_TemporaryTable_ResolveSplitByLimit_IsTrue,

        /// <summary>Test when DbActionFactory_TemporaryTable_ResolveSplitByLimit_IsFalse.</summary>
        DbActionFactory_TemporaryTable_ResolveSplitByLimit_IsFalse,

        /// <summary>Test when DbActionFactory_TemporaryTable_Resolve_IsTrue.</summary>
        DbActionFactory_TemporaryTable_Resolve_IsTrue,

        /// <summary>Test when DbActionFactory_TemporaryTable_Resolve_IsFalse.</summary>
        DbActionFactory_TemporaryTable_Resolve_IsFalse,

        /// <summary>Test when DbActionFactory_TemporaryTable_IsLimitEnabled_IsTrue.</summary>
        DbActionFactory_TemporaryTable_IsLimitEnabled_IsTrue,

        /// <summary>Test when DbActionFactory_TemporaryTable_IsLimitEnabled_IsFalse.</summary>
        DbActionFactory_TemporaryTable_IsLimitEnabled_IsFalse,

        /// <summary>Test when DbActionFactory_Synchronize_Resolve_IsTrue.</summary>
        DbActionFactory_Synchronize_Resolve_IsTrue,

        /// <summary>Test when DbActionFactory_Synchronize_Resolve_IsFalse.</summary>
        DbActionFactory_Synchronize_Resolve_IsFalse,

        /// <summary>Test when DbActionFactory_Parallel_ResolveSplitByParallel_IsTrue.</summary>
        DbActionFactory_Parallel_ResolveSplitByParallel_IsTrue,

        /// <summary>Test when DbActionFactory_Parallel_ResolveSplitByParallel_IsFalse.</summary>
        DbActionFactory_Parallel_ResolveSplitByParallel_IsFalse,

        /// <summary>Test when DbActionFactory_Parallel_Resolve_IsTrue.</summary>
        DbActionFactory_Parallel_Resolve_IsTrue,

        /// <summary>Test when DbActionFactory_Parallel_Resolve_IsFalse.</summary>
        DbActionFactory_Parallel_Resolve_IsFalse,

        /// <summary>Test when DbActionFactory_Parallel_IsEnabled_IsTrue.</summary>
        DbActionFactory_Parallel_IsEnabled_IsTrue,

        /// <summary>Test when DbActionFactory_Parallel_IsEnabled_IsFalse.</summary>
        DbActionFactory_Parallel_IsEnabled_IsFalse,

        /// <summary>Test when DbActionFactory_Merge_ResolveSetTemporaryTableActions_IsTrue.</summary>
        DbActionFactory_Merge_ResolveSetTemporaryTableActions_IsTrue,

        /// <summary>Test when DbActionFactory_Merge_ResolveSetTemporaryTableActions_IsFalse.</summary>
        DbActionFactory_Merge_ResolveSetTemporaryTableActions_IsFalse,

        /// <summary>Test when DbActionFactory_Merge_ResolveSetSqlStatementActions_IsTrue.</summary>
        DbActionFactory_Merge_ResolveSetSqlStatementActions_IsTrue,

        /// <summary>Test when DbActionFactory_Merge_ResolveSetSqlStatementActions_IsFalse.</summary>
        DbActionFactory_Merge_ResolveSetSqlStatementActions_IsFalse,

        /// <summary>Test when DbActionFactory_Merge_IsSqlStatement_IsTrue.</summary>
        DbActionFactory_Merge_IsSqlStatement_IsTrue,

        /// <summary>Test when DbActionFactory_Merge_IsSqlStatement_IsFalse.</summary>
        DbActionFactory_Merge_IsSqlStatement_IsFalse,

        /// <summary>Test when DbActionFactory_Insert_ResolveSetTemporaryTableActions_IsTrue.</summary>
        DbActionFactory_Insert_ResolveSetTemporaryTableActions_IsTrue,

        /// <summary>Test when DbActionFactory_Insert_ResolveSetTemporaryTableActions_IsFalse.</summary>
        DbActionFactory_Insert_ResolveSetTemporaryTableActions_IsFalse,

        /// <summary>Test when DbActionFactory_Insert_ResolveSetSqlStatementActions_IsTrue.</summary>
        DbActionFactory_Insert_ResolveSetSqlStatementActions_IsTrue,

        /// <summary>Test when DbActionFactory_Insert_ResolveSetSqlStatementActions_IsFalse.</summary>
        DbActionFactory_Insert_ResolveSetSqlStatementActions_IsFalse,

        /// <summary>Test when DbActionFactory_Insert_ResolveSetBulkCopyTableDirectActions_IsTrue.</summary>
        DbActionFactory_Insert_ResolveSetBulkCopyTableDirectActions_IsTrue,

        /// <summary>Test when DbActionFactory_Insert_ResolveSetBulkCopyTableDirectActions_IsFalse.</summary>
        DbActionFactory_Insert_ResolveSetBulkCopyTableDirectActions_IsFalse,

        /// <summary>Test when DbActionFactory_Insert_IsSqlStatement_IsTrue.</summary>
        DbActionFactory_Insert_IsSqlStatement_IsTrue,

        /// <summary>Test when DbActionFactory_Insert_IsSqlStatement_IsFalse.</summary>
        DbActionFactory_Insert_IsSqlStatement_IsFalse,

        /// <summary>Test when DbActionFactory_Insert_IsBulkCopyTableDirect_IsTrue.</summary>
        DbActionFactory_Insert_IsBulkCopyTableDirect_IsTrue,

        /// <summary>Test when DbActionFactory_Insert_IsBulkCopyTableDirect_IsFalse.</summary>
        DbActionFactory_Insert_IsBulkCopyTableDirect_IsFalse,

        /// <summary>Test when DbActionFactory_Delete_ResolveSetTemporaryTableActions_IsTrue.</summary>
        DbActionFactory_Delete_ResolveSetTemporaryTableActions_IsTrue,

        /// <summary>Test when DbActionFactory_Delete_ResolveSetTemporaryTableActions_IsFalse.</summary>
        DbActionFactory_Delete_ResolveSetTemporaryTableActions_IsFalse,

        /// <summary>Test when DbActionFactory_Delete_ResolveSetSqlStatementActions_IsTrue.</summary>
        DbActionFactory_Delete_ResolveSetSqlStatementActions_IsTrue,

        /// <summary>Test when DbActionFactory_Delete_ResolveSetSqlStatementActions_IsFalse.</summary>
        DbActionFactory_Delete_ResolveSetSqlStatementActions_IsFalse,

        /// <summary>Test when DbActionFactory_Delete_Resolve_IsTrue.</summary>
        DbActionFactory_Delete_Resolve_IsTrue,

        /// <summary>Test when DbActionFactory_Delete_Resolve_IsFalse.</summary>
        DbActionFactory_Delete_Resolve_IsFalse,

        /// <summary>Test when DbActionFactory_Delete_IsSqlStatement_IsTrue.</summary>
        DbActionFactory_Delete_IsSqlStatement_IsTrue,

        /// <summary>Test when DbActionFactory_Delete_IsSqlStatement_IsFalse.</summary>
        DbActionFactory_Delete_IsSqlStatement_IsFalse,

        /// <summary>Test when DbActionFactory_DeleteFromQuery_Resolve_IsTrue.</summary>
        DbActionFactory_DeleteFromQuery_Resolve_IsTrue,

        /// <summary>Test when DbActionFactory_DeleteFromQuery_Resolve_IsFalse.</summary>
        DbActionFactory_DeleteFromQuery_Resolve_IsFalse,

        /// <summary>Test when DbActionFactory_Action_IsUpdate_IsTrue.</summary>
        DbActionFactory_Action_IsUpdate_IsTrue,

        /// <summary>Test when DbActionFactory_Action_IsUpdate_IsFalse.</summary>
        DbActionFactory_Action_IsUpdate_IsFalse,

        /// <summary>Test when DbActionFactory_Action_IsSynchronize_IsTrue.</summary>
        DbActionFactory_Action_IsSynchronize_IsTrue,

        /// <summary>Test when DbActionFactory_Action_IsSynchronize_IsFalse.</summary>
        DbActionFactory_Action_IsSynchronize_IsFalse,

        /// <summary>Test when DbActionFactory_Action_IsMerge_IsTrue.</summary>
        DbActionFactory_Action_IsMerge_IsTrue,

        /// <summary>Test when DbActionFactory_Action_IsMerge_IsFalse.</summary>
        DbActionFactory_Action_IsMerge_IsFalse,

        /// <summary>Test when DbActionFactory_Action_IsInsert_IsTrue.</summary>
        DbActionFactory_Action_IsInsert_IsTrue,

        /// <summary>Test when DbActionFactory_Action_IsInsert_IsFalse.</summary>
        DbActionFactory_Action_IsInsert_IsFalse,

        /// <summary>Test when DbActionFactory_Action_IsDelete_IsTrue.</summary>
        DbActionFactory_Action_IsDelete_IsTrue,

        /// <summary>Test when DbActionFactory_Action_IsDelete_IsFalse.</summary>
        DbActionFactory_Action_IsDelete_IsFalse,

        /// <summary>Test when Action_IsDeleteFromQuery_IsTrue.</summary>
        Action_IsDeleteFromQuery_IsTrue,

        /// <summary>Test when Action_IsDeleteFromQuery_IsFalse.</summary>
        Action_IsDeleteFromQuery_IsFalse,

        /// <summary>Test when DbActionFactory_Merge_Resolve_IsTrue.</summary>
        DbActionFactory_Merge_Resolve_IsTrue,

        /// <summary>Test when DbActionFactory_Merge_Resolve_IsFalse.</summary>
        DbActionFactory_Merge_Resolve_IsFalse,

        /// <summary>Test when DbActionFactory_Insert_Resolve_IsTrue.</summary>
        DbActionFactory_Insert_Resolve_IsTrue,

        /// <summary>Test when DbActionFactory_Insert_Resolve_IsFalse.</summary>
        DbActionFactory_Insert_Resolve_IsFalse,

        /// <summary>Test when SqlCe_ResolveColumnIndexOrdinal_IsTrue.</summary>
        SqlCe_ResolveColumnIndexOrdinal_IsTrue,

        /// <summary>Test when SqlCe_ResolveColumnIndexOrdinal_IsFalse.</summary>
        SqlCe_ResolveColumnIndexOrdinal_IsFalse,

        /// <summary>Test when SqlCe_ResolveUniqueIndex_IsTrue.</summary>
        SqlCe_ResolveUniqueIndex_IsTrue,

        /// <summary>Test when SqlCe_ResolveUniqueIndex_IsFalse.</summary>
        SqlCe_ResolveUniqueIndex_IsFalse,

        /// <summary>Test when SqlCe_ValidateHasAllSettingSupported_IsTrue.</summary>
        SqlCe_ValidateHasAllSettingSupported_IsTrue,

        /// <summary>Test when SqlCe_ValidateHasAllSettingSupported_IsFalse.</summary>
        SqlCe_ValidateHasAllSettingSupported_IsFalse,

        /// <summary>Test when ColumnName_ResolveSetPrimaryKey_IsTrue.</summary>
        ColumnName_ResolveSetPrimaryKey_IsTrue,

        /// <summary>Test when ColumnName_ResolveSetPrimaryKey_IsFalse.</summary>
        ColumnName_ResolveSetPrimaryKey_IsFalse,

        /// <summary>Test when ColumnName_ResolveSetSynchronizeDeleteKey_IsTrue.</summary>
        ColumnName_ResolveSetSynchronizeDeleteKey_IsTrue,

        /// <summary>Test when ColumnName_ResolveSetSynchronizeDeleteKey_IsFalse.</summary>
        ColumnName_ResolveSetSynchronizeDeleteKey_IsFalse,

        /// <summary>Test when ColumnName_HasSynchronizeDeleteKey_IsTrue.</summary>
        ColumnName_HasSynchronizeDeleteKey_IsTrue,

        /// <summary>Test when ColumnName_HasSynchronizeDeleteKey_IsFalse.</summary>
        ColumnName_HasSynchronizeDeleteKey_IsFalse,
    }
}
