/// <summary>
/// Empty subclass of FallbackProvider, used as the MappingReader by SecondaryProviderBundle.
/// </summary>
internal class SecondaryProviderOptions : FallbackProvider
{
}
