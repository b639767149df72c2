/*
 * Six recipient kinds, numbered implicitly from 0 (Teilnehmer) to 5 (Ansprechpartner).
 */
namespace Priletra.life.Documents;

public enum RecipientTypes
{
   Teilnehmer,
   Kontakte,
   Mitglieder,
   Mitarbeiter,
   Fälle,
   Ansprechpartner
}
