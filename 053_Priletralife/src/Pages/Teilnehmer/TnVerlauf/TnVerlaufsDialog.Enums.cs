/*
 * Lists the debitor kinds for participation data and the edit modes of the participant history
 * dialog; most edit modes carry a Display2 short name.
 */
using Raldero.Types.Attributes;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf;

public enum MaßnahmedatenDebitorArten
{
    AuftragDebitor = 0,
    Kontakt = 1
}

/// <summary>
/// Values are implicit from 0, so unbekannt is the default, and inserting a member shifts every
/// later value by one.
/// </summary>
public enum TnEditModus
{
    unbekannt,
    [Display2(ShortName = "Meldung auflösen")]
    RückmeldungKontakt,
    [Display2(ShortName = "Neu")]
    MaßnahmeNeu,
    [Display2(ShortName = "Korrektur")]
    MaßnahmeKorrektur,
    [Display2(ShortName = "Beenden")]
    MaßnahmeBeenden,
    [Display2(ShortName = "Abbrechen")]
    MaßnahmeAbbrechen,
    [Display2(ShortName = "Nichtantritt")]
    MaßnahmeNichtantritt,
    MaßnahmeLöschen,
    [Display2(ShortName = "Aussetzen")]
    MaßnahmeAussetzen,
    [Display2(ShortName = "Fortsetzung")]
    MaßnahmeFortsetzen,
    [Display2(ShortName = "Umbuchen")]
    MaßnahmeUmbuchen,
    [Display2(ShortName = "Austritt aktualisieren")]
    MaßnahmeUmbuchenOhneAustrittsdaten,
    [Display2(ShortName = "Eintritt korrigieren")]
    EintrittKorrigieren,
    StufenWechsel,
    MaßnahmeZumNächstenGesetzTransferieren
}
