/*
 * Takes a column mapping passed as a plain object, casts it to ColumnMappingState, and returns one
 * property of its SchemaColumn: the temporary name, the database type or the size.
 */
namespace Z.BulkOperations
{
	public static class BulkOperationReflection
    {
		public static string Get_InternalColumnMapping_DestinationColumn_TemporaryName(object internalColumnMapping) 
		{
			// A null argument throws NullReferenceException, and an object of another type throws
			// InvalidCastException.
			return ((ColumnMappingState)(internalColumnMapping)).SchemaColumn.TemporaryName;
		}

		public static object Get_InternalColumnMapping_DestinationColumn_DbType(object internalColumnMapping)
		{
			// The database type is returned as object, so callers must cast it back themselves.
			return ((ColumnMappingState)(internalColumnMapping)).SchemaColumn.DbType;
		}

		public static int Get_InternalColumnMapping_DestinationColumn_Size(object internalColumnMapping)
		{
			return ((ColumnMappingState)(internalColumnMapping)).SchemaColumn.Size;
		}
	}
}
