/*
 * Classifies how a source column is handled, from plain values and enums to alias merges and
 * contact fields.
 */
namespace Priletra.life.Content.Allgemein;

public enum SourceColumnTypes
{
    Normal = 0,
    Enum = 1,
    TnReferenznummern = 2,
    MnFilterfelder = 3,
    PsFilterfelder = 4,
    Zuständigkeiten = 5,
    DateMergeByAlias = 6,
    SpaceMergeByAlias = 7,
    Birthday = 8,
    Phone = 9,
    Mail = 10,
    Url = 11
}
