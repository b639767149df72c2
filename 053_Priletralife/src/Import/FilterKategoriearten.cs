namespace Priletra.life.Import;

/// <summary>
/// The category kinds the import files new groups under: participant groups (Teilnehmerfilter)
/// take kind 0, contact categories (Kontaktefilter) the cooperating companies' kind, as in
/// TeilnehmerFeldObject.
/// </summary>
internal enum FilterKategoriearten
{
    Teilnehmer = 0,
    Kontakte = Raldero.Types.Enums.FilterKategorieArten.Kooperationsbetriebe
}
