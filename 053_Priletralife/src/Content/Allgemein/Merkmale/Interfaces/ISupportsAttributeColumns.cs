/*
 * Extends attribute access so values are read and written by FilterFeldColumn instead of by
 * attribute id.
 */
namespace Priletra.life.Content.Allgemein.Merkmale.Interfaces;

internal interface ISupportsAttributeColumns : ISupportsAttributes
{
    object? GetAttributeValue(FilterFeldColumn column);
    void SetAttributeValue<T>(FilterFeldColumn column, T? value);
}
