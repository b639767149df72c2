namespace Raldero.ai.core.Enums;

/// <summary>
/// Explicit numbers keep stored or transmitted scope values stable when members are added.
/// </summary>
public enum Scopes
{
    DokuAusbildung = 10, // Only Doku-Ausbildung
    DokuSozPäd = 20, // Only Doku-Sozialpädagogik
    DokuVerlaufErfolg = 30, // Only Dokumentation Verlauf und Erfolg
    DokuGespräche = 40, // Only Dokumentation Gespräche
    DokuNotizen = 50 // Only Klient-Notizen
}
