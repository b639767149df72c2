/*
 * Plain enum of 25 members without attributes, numbered implicitly from Filterfelder = 0 to
 * Markierungen = 24, so inserting one mid-list renumbers every later member.
 */
namespace Priletra.life.Enumerations;

public enum CachedListToClear
{
   Filterfelder,
   Schulabschlüsse,
   RefNrArten,
   VorgängeStatus,
   VorgängeStatusWechselGründe,
   VorgängeKontaktarten,
   VorgängeArbeitsschritteStatus,
   VorgängeKategorien,
   Berufsfelder,
   Bankleitzahlen,
   Postleitzahlen,
   Wirtschaftszweige,
   Beziehungsarten,
   Branchen,
   Beendigungsgründe,
   Verbleibsgründe,
   Auftragstypen,
   FinanzKonten,
   FinanzKostenstellen,
   Länder,
   Icons,
   AwSchlüsselSummen,
   Fristenarten,
   Feiertage,
   Markierungen
}
