namespace Priletra.life.Content.Views.Editing;

/// <summary>
/// Legt fest, welcher Editor geöffnet werden soll.
/// </summary>
public enum EditType
{
   /// <summary>
   /// Normaler Teilnehmer-Editor wird verwendet.
   /// </summary>
   Teilnehmer = 0,
   /// <summary>
   /// Normaler Mitarbeiter-Editor wird verwendet.
   /// </summary>
   Mitarbeiter = 1,
   /// <summary>
   /// Normaler Fall-Editor wird verwendet.
   /// </summary>
   Fall = 2,
   /// <summary>
   /// Normaler Mitglied-Editor wird verwendet.
   /// </summary>
   Mitglied = 3,
   /// <summary>
   /// Normaler Ansprechpartner-Editor wird verwendet.
   /// </summary>
   Ansprechpartner = 4,
   /// <summary>
   /// Normaler Maßnahme-Editor wird verwendet.
   /// </summary>
   Maßnahme = 5,
   /// <summary>
   /// Normaler Kontakt-Editor wird verwendet.
   /// </summary>
   Kontakt = 6,
   /// <summary>
   /// Normaler Gruppe-Editor wird verwendet.
   /// </summary>
   Gruppe = 7,
   /// <summary>
   /// Normaler Mitgliedschaft-Editor wird verwendet.
   /// </summary>
   Mitgliedschaft = 8,
   /// <summary>
   /// Normaler Vorgang-Editor wird verwendet.
   /// </summary>
   Vorgang = 9,
   /// <summary>
   /// Normaler Arbeitsschritt-Editor wird verwendet.
   /// </summary>
   Arbeitsschritt = 10,
   /// <summary>
   /// Normaler Unterricht-Editor wird verwendet.
   /// </summary>
   Unterricht = 11,
   /// <summary>
   /// Normaler Vertrag-Editor wird verwendet.
   /// </summary>
   Vertrag = 12,
   /// <summary>
   /// Normaler Auftrag-Editor wird verwendet.
   /// </summary>
   Auftrag = 13,
   /// <summary>
   /// Normaler Resource-Editor wird verwendet.
   /// </summary>
   Resource = 14,
   /// <summary>
   /// Normaler PersonenAdresse-Editor wird verwendet.
   /// </summary>
   PersonenAdresse = 15,
   /// <summary>
   /// Normaler FirmenAdresse-Editor wird verwendet.
   /// </summary>
   FirmenaAdresse = 16
}
