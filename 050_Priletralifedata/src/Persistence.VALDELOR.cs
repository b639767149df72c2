/*
 * Lists twenty-one names for the VALDELOR group. They cover KB documents with articles and
 * history, send orders, a phone journal, contracts with their details, and Vorgänge with steps,
 * statuses and follow-ups.
 */
namespace Priletra.life.data
{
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
        VorgängeWiedervorlage,
    }
}
