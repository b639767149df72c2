/*
 * Four import kinds, numbered implicitly from 0 (Teilnehmer) to 3 (Mitarbeiter).
 */
namespace Priletra.life.Import;

public enum ImportArten
{
   Teilnehmer,
   Kontakt,
   Mitglieder,
   Mitarbeiter
}
