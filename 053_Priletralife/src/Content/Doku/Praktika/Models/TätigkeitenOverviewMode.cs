/*
 * Selects whether the Tätigkeiten overview is shown by Personen or Kontakt.
 */
namespace Priletra.life.Content.Doku.Praktika.Models
{
    public enum TätigkeitenOverviewMode
    {
        Personen,
        Kontakt
    }
}
