/// <summary>
/// Configures SchemaLoader with a MySqlCommandSet as MappingWriter and a MySqlProviderOptions as
/// MappingReader.
/// </summary>
internal class MySqlProviderRegistry : SchemaLoader
{
    public MySqlProviderRegistry()
    {
        MappingWriter = new MySqlCommandSet();
        MappingReader = new MySqlProviderOptions();
    }
}
