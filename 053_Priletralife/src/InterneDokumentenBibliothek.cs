/*
 * Builds an internal document library for one category. The constructor maps the category through
 * two switches, one giving a library name and one giving a display label. It passes both, together
 * with the shared database connection string and the category itself, to the base library. A
 * category with no mapping throws NotSupportedException before the base constructor runs.
 */
namespace Priletra.life;

public class InterneDokumentenBibliothek : OnlineDokumentenBibliothek
{
  /// <summary>
  /// Both helpers must handle the same categories, since either one throwing stops construction.
  /// </summary>
  public InterneDokumentenBibliothek(Raldero.Types.Enums.InterneBibliotheksarten KategorieArt)
    : base(GetLibraryName(KategorieArt), MainModule.DbConnectionString, GetKategorieBezeichnung(KategorieArt), KategorieArt)
  {
  }

  private static string GetLibraryName(Raldero.Types.Enums.InterneBibliotheksarten KategorieArt)
  {
    // Returns a fixed name for each category; for example, Diagramme gives "DiagrammeLib".
    return KategorieArt switch
    {
      Raldero.Types.Enums.InterneBibliotheksarten.Diagramme => "DiagrammeLib",
      Raldero.Types.Enums.InterneBibliotheksarten.Löschprotokolle => "LöschprotokolleLib",
      Raldero.Types.Enums.InterneBibliotheksarten.Seriendokumente => "SeriendokumenteLib",
      Raldero.Types.Enums.InterneBibliotheksarten.Berichte => "Berichtelib",
      Raldero.Types.Enums.InterneBibliotheksarten.LBRMessage => "LBRMessagelib",
      Raldero.Types.Enums.InterneBibliotheksarten.KursnetProtocols => "KursnetProtocolslib",
      Raldero.Types.Enums.InterneBibliotheksarten.TnAbrechnungen => "TnAbrechnungLib",
      _ => throw new System.NotSupportedException()
    };
  }

  private static string GetKategorieBezeichnung(Raldero.Types.Enums.InterneBibliotheksarten KategorieArt)
  {
    // Labels follow the pattern "[intern] Name_(Display)", except TnAbrechnungen, which has no
    // part in parentheses.
    return KategorieArt switch
    {
      Raldero.Types.Enums.InterneBibliotheksarten.Diagramme => "[intern] Diagramme_(Diagramme)",
      Raldero.Types.Enums.InterneBibliotheksarten.Löschprotokolle => "[intern] Löschprotokolle_(Löschprotokolle)",
      Raldero.Types.Enums.InterneBibliotheksarten.Seriendokumente => "[intern] Seriendokumente_(Seriendokumente)",
      Raldero.Types.Enums.InterneBibliotheksarten.Berichte => "[intern] Berichte_(Berichte)",
      Raldero.Types.Enums.InterneBibliotheksarten.LBRMessage => "[intern] LBRMessage_(LBR-Nachrichten)",
      Raldero.Types.Enums.InterneBibliotheksarten.KursnetProtocols => "[intern] KursnetProtocols_(KURSNET-Protokolle)",
      Raldero.Types.Enums.InterneBibliotheksarten.TnAbrechnungen => "[intern] Tn-Abrechnungen",
      _ => throw new System.NotSupportedException()
    };
  }
}
