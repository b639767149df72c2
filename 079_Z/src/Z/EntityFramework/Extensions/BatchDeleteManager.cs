using System;

#nullable disable
namespace Z.EntityFramework.Extensions
{
  /// <summary>
  /// Represents a BatchDelete manager and can be used to by-pass the Database.BulkDelete / BatchDelete limitations.
  /// </summary>
  public class BatchDeleteManager
  {
    /// <summary>
    /// Static field, so one builder is shared by every batch delete in the process; null means no
    /// custom step is applied.
    /// </summary>
    private static Action<BatchDelete> batchDeleteBuilder;
    /// <summary>
    /// Defaults to true, so the schema name is included unless a caller turns it off.
    /// </summary>
    private static bool useMySqlSchema = true;
    /// <summary>
    /// Starts false, so queries run against the database unless a caller opts in.
    /// </summary>
    private static bool isInMemoryQuery;

    /// <summary>
    /// Gets or sets the BatchDelete builder.
    /// </summary>
    /// <value>The BatchDelete builder.</value>
    public static Action<BatchDelete> BatchDeleteBuilder
    {
      get => batchDeleteBuilder;
      // Replaces any builder set before; assigning null clears it for all later callers.
      set => batchDeleteBuilder = value;
    }

    /// <summary>
    /// Gets or sets a value indicatif the MySQL schema must be included in the query.
    /// <para>Default: True</para>
    /// </summary>
    /// <value>Use MySQL Schema in true or false.</value>
    public static bool UseMySqlSchema
    {
      get => useMySqlSchema;
      set => useMySqlSchema = value;
    }

    /// <summary>
    /// Gets or sets value indicating whether Query should be executed as In-Memory Query.
    /// </summary>
    /// <value>
    ///   <c>true</c> if to execute query against memeory instead of in Database; otherwise, <c>false</c>.
    /// </value>
    public static bool IsInMemoryQuery
    {
      get => isInMemoryQuery;
      set => isInMemoryQuery = value;
    }
  }
}
