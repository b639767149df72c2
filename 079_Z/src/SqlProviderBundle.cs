/// <summary>
/// Configures ReaderExecutor with a SqlProviderCommandSet as MappingWriter and a SqlProviderOptions
/// as MappingReader.
/// </summary>
internal class SqlProviderBundle : ReaderExecutor
{
    public SqlProviderBundle()
    {
        MappingWriter = new SqlProviderCommandSet();
        MappingReader = new SqlProviderOptions();
    }
}
