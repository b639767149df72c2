namespace Priletra.life.data.Extensions;

/// <summary>
/// Stellvertreter für Werte-Typen zur Verwnedung in DBSet (~ AddObject), DbQuery (~ Include), usw.
/// </summary>
/// <typeparam name="TValueType">Typ des Werte-Typs</typeparam>
public class ValueTypeProxy<TValueType>
{
    /// <summary>
    /// Wraps a single value so that it can pass where an entity-shaped type is expected.
    /// </summary>
    public TValueType Value { get; set; }
}
