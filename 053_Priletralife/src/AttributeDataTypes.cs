/// <summary>
/// Eight record kinds with fixed codes 0 to 7, which ToAttributeDataTypeConverter picks from entity
/// objects.
/// </summary>
public enum AttributeDataTypes {
    PersonenAdresse = 0,
    FirmenAdresse = 1,
    Teilnehmer = 2,
    Mitarbeiter = 3,
    Fall = 4,
    Mitglied = 5,
    Ansprechpartner = 6,
    Maßnahme = 7
}
