/// <summary>
/// Exposes a single read-only, untyped object through the InternalAdvanced property.
/// </summary>
internal interface BasicColumnMappingSource
{
    object InternalAdvanced { get; }
}
