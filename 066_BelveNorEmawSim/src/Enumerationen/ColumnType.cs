namespace BelveNor.EmawSim.Enumerationen;

/// <summary>
/// Datentyp einer Spalte
/// </summary>
public enum ColumnType
{
    /// <summary>
    /// Members have implicit values from 0 in declaration order, so new types go at the end to keep
    /// stored values stable.
    /// </summary>
    Text,
    BigText,
    Bool,
    Date,
    Array,
    Enum,
    Count,
    ChildCount,
    Number,
    Number25,
    IntNumber,
    TextMitVorschlag,
    Table,

    // names of the schema walk (KnownFields)
    String = Text,
    Double = Number,
    Double025 = Number25,
    Int = IntNumber

}
