/*
 * Names twenty-one entries valued 0 to 20 in declaration order; members sharing a prefix such as
 * Verträge or Vorgänge stand together, and several names contain umlauts.
 */
namespace Priletra.life.data.ZottelOrm;

public enum VALDELOR
{
    KbDokumente,
    KbDokumenteArtikel,
    KbDokumenteHistorie,
    KbDokumenteVorgänge,
    Sendeaufträge,
    SendeaufträgePositionen,
    Telefonjournal,
    Verträge,
    VerträgeBedingungen,
    VerträgePersonen,
    VerträgeStandorte,
    VerträgeZuständigkeiten,
    Vertragsarten,
    Vorgänge,
    VorgängeArbeitsschritte,
    VorgängeArbeitsschritteStatus,
    VorgängeKontaktarten,
    VorgängeOutlookConversations,
    VorgängeStatus,
    VorgängeStatuswechselGründe,
    VorgängeWiedervorlage
}
