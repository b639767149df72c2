namespace Priletra.life.Documents;

/// <summary>
/// Values start at 1, so a default value of zero matches no mode. Each Tnv variant differs from its
/// plain partner only by the TN suffix in the file name.
/// </summary>
public enum IndividualDocumentModes
{
   /// <summary>
   /// Eigentlicher Dateiname, Zielort nur auf Server-Festplatte (sichtbar nur für lifeADMIN-Benutzer)
   /// </summary>
   Online = 1,

   /// <summary>
   /// Eigentlicher Dateiname mit TN-Zusatz, Zielort nur auf Server-Festplatte (sichtbar nur für lifeADMIN-Benutzer)
   /// </summary>
   OnlineTnv = 2,

   /// <summary>
   /// Eigentlicher Dateiname, Zielort lokal in Ordner von Benutzer
   /// </summary>
   Local = 3,

   /// <summary>
   /// Eigentlicher Dateiname mit TN-Zusatz, Zielort lokal in Ordner von Benutzer
   /// </summary>
   LocalTnv = 4,
}
