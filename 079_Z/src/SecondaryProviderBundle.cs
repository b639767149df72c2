/// <summary>
/// Configures TableSchemaReader with a SecondaryCommandSet as MappingWriter and a
/// SecondaryProviderOptions as MappingReader.
/// </summary>
internal class SecondaryProviderBundle : TableSchemaReader
{
    public SecondaryProviderBundle()
    {
        MappingWriter = new SecondaryCommandSet();
        MappingReader = new SecondaryProviderOptions();
    }
}
