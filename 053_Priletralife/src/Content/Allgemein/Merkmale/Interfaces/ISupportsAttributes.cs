/*
 * Reads attribute values as strings and writes typed values, both by attribute id.
 */
namespace Priletra.life.Content.Allgemein.Merkmale.Interfaces;

public interface ISupportsAttributes
{
    string? GetAttributeValue(int attributeId);
    void SetAttributeValue<T>(int attributeId, T? value);
}
