/// <summary>
/// Holds the library's exception texts as static members. Most are fields built once at type
/// initialization, with a report-the-issue suffix from ExceptionMessage appended to the message.
/// Because these fields are public and not readonly, callers can replace them at run time. The two
/// const members are fixed and carry format placeholders.
/// </summary>
internal class ExceptionMessages
{
  /// <summary>
  /// The suffix is joined to the message only once, so replacing this field later replaces the
  /// whole text, suffix included.
  /// </summary>
  public static string DestinationTableNotFoundMessage = "Oops! The destination table name could not be found. That typically happens for an unsupported provider. If you use a custom connection, contact us to learn how to set it up within our library." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue20();
  public static string UpdateEntriesErrorMessage = "An error occurred while updating the entries. See the inner exception for details.";
  /// <summary>
  /// The {0} slot comes before the appended suffix, so any format argument lands inside the message
  /// itself.
  /// </summary>
  public static string EntityTypeNotFoundMessage = "Oops! We could not find the entityType '{0}'." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue4();
  public static string StreamSizeUntypedMessage = "Oops! The StreamSize option is not available with untyped list: {0}";
  public static string IncludeGraphUntypedMessage = "Oops! The IncludeGraph option is not available with untyped list: {0}";
  public static string UntypedMultipleInheritanceTpcMessage = "Oops! Untyped list is not compatible with multiple inheritance entity type (TPC, TPH, TPT).";
  public static string UntypedMultipleInheritanceMessage = "Oops! Untyped list is not compatible with multiple inheritance entity type.";
  public static string UntypedFunctionMappingMessage = "Oops! Untyped list is not compatible with function mapping.";
  public static string UntypedParallelMessage = "Oops! Untyped list is not compatible with parallel option.";
  public static string IncludeGraphUntypedListMessage = "Oops! The IncludeGraph option is not available with untyped list.";
  public static string IncludeGraphBulkDeleteMessage = "Oops! 'IncludeGraph' is not supported for 'BulkDelete' or 'BulkSynchronize'." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue21();
  /// <summary>
  /// AddEntitiesToContext uses this text to wrap any AddRange failure it does not rethrow as is,
  /// and it keeps the original exception as the inner exception.
  /// </summary>
  public static string IncludeGraphErrorMessage = "Oops! An error with `IncludeGraph` occurred, see the InnerException. If you use `Proxy` entities, the option `UnsafeMode` must be turned on (options.UnsafeMode = true)." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue13();
  public static string ModelNameNotFoundMessage = "Oops! The model name could not be found from either the workspace or the connection string. You can hardcode the model name using `EntityFrameworkManager.ModelName`." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue13();
  /// <summary>
  /// ResolveContext throws this when neither factory gives a context and the type has no
  /// parameterless constructor. AddEntitiesToContext checks for it with StartsWith and rethrows it
  /// without wrapping.
  /// </summary>
  public static string MissingDefaultConstructorMessage = "Your context doesn't have a default constructor. A working context must be provided using EntityFrameworkManager.ContextFactory. This setting is required for some features like IncludeGraph. Read more: https://docs.example/context-factory";
  /// <summary>
  /// Const values are copied into calling code at compile time, unlike the static fields above.
  /// </summary>
  public const string CommandTextMissingMessage = "CommandText is missing for one of your commands.";
  /// <summary>
  /// The first placeholder is the parameter limit and the second is the count found in the command.
  /// </summary>
  public const string ParameterLimitMessage = "A command is limited to {0} parameters, one of your command contains {1} parameters";
  internal static string GeneralErrorMessage = "A general error occured." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue18();
  public static string GeneratedKeysParameterMessage = "Oops! A parameter named 'generated_keys' has been found in the SQL Command." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue18();
  public static string GeneratedDralavelKeysParameterMessage = "Oops! A parameter named 'generated_dralavel_keys_' has been found in the SQL Command." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue18();
}
