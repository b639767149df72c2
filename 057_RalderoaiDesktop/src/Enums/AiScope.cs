/*
 * AI scopes: three Allgemein variants and five Doku variants.
 */
namespace Raldero.ai.Desktop.Enums;

public enum AiScope
{
    Allgemein,
    AllgemeinTn,
    AllgemeinProjekt,
    DokuAusbildung,
    DokuSozPaed,
    DokuVerlaufErfolg,
    DokuGespraeche,
    DokuNotizen
}
